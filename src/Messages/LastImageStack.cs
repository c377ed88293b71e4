/*
 * Carries the folder path of the most recent image stack as the text of <m:LastImageStack>. The
 * body is built at construction with "unknown" and rebuilt by SetLastImageStack, so the getter and
 * the body hold the same path.
 */
namespace Overlord.Commands.GEIncell2000.Messages
{
    internal class LastImageStack : RoboticsMessage
    {

        #region Internal Variables

        private string _lastImageStackFolderPath = "unknown";
        
        #endregion

        #region Constructors

        internal LastImageStack()
        {

            CreateMessage();

        }

        #endregion
        
        #region Set/Get Method(s)

        internal void SetLastImageStack(string imageStackFolderPath)
        {

            _lastImageStackFolderPath = imageStackFolderPath;

            CreateMessage();

        }
        internal string GetLastImageStack()
        {

            return _lastImageStackFolderPath;

        }

        #endregion
        
        #region ToString()

        public override string ToString()
        {

            return RoboticsMessage.GetMessageNameFromTag(RoboticsMessage.SoapMessageTagLastImageStack);

        }

        #endregion

        #region Create SOAP Message

        private void CreateMessage()
        {

            // The path is XML-escaped with no child element, so "D:\a&b" becomes
            // <m:LastImageStack>D:\a&amp;b</m:LastImageStack>.
            this.SoapMessageBody = "<m:LastImageStack>" + System.Security.SecurityElement.Escape(_lastImageStackFolderPath) + "</m:LastImageStack>";

        }

        #endregion

    }
}
