/*
 * Sends a password as the escaped text of <m:Password>. The body starts with "unknown" and is
 * rebuilt each time SetPassword is called. GetPassword returns the stored plain string, not the
 * escaped form.
 */
namespace Overlord.Commands.GEIncell2000.Messages
{
    internal class Password : RoboticsMessage
    {

        #region Internal Variables

        private string _password = "unknown";

        #endregion

        #region Constructors

        internal Password()
        {

            CreateMessage();

        }

        #endregion

        #region Set/Get Method(s)

        /// <summary>
        /// The body changes only through this setter. A password like "a&lt;b" is sent as
        /// &lt;m:Password&gt;a&amp;lt;b&lt;/m:Password&gt;.
        /// </summary>
        internal void SetPassword(string password)
        {

            _password = password;

            CreateMessage();

        }
        internal string GetPassword()
        {

            return _password;

        }

        #endregion
        
        #region ToString()

        public override string ToString()
        {

            return RoboticsMessage.GetMessageNameFromTag(RoboticsMessage.SoapMessageTagPassword);

        }

        #endregion

        #region Create SOAP Message

        private void CreateMessage()
        {

            // The password is placed between the tags XML-escaped.
            this.SoapMessageBody = "<m:Password>" + System.Security.SecurityElement.Escape(_password) + "</m:Password>";

        }

        #endregion

    }
}
