/*
 * Wraps one free-text message as <m:ImagerMessage><m:Message>…</m:Message></m:ImagerMessage>. The
 * constructor builds the body with the default "unknown", and it is rebuilt whenever
 * SetImagerMessage is called, so the stored text and the body stay in step.
 */
namespace Overlord.Commands.GEIncell2000.Messages
{
    internal class ImagerMessage : RoboticsMessage
    {

        #region Internal Variables

        private string _imagerMessage = "unknown";

        #endregion

        #region Constructors

        internal ImagerMessage()
        {

            CreateMessage();

        }

        #endregion

        #region Set Method(s)

        /// <summary>
        /// Rebuilding here is what updates the body. A message text such as "x &lt; y" ends up as
        /// "x &amp;lt; y" inside &lt;m:Message&gt;.
        /// </summary>
        internal void SetImagerMessage(string message)
        {

            _imagerMessage = message;

            CreateMessage();

        }
        
        #endregion

        #region Get Method(s)

        internal string GetImagerMessage()
        {

            return _imagerMessage;

        }

        #endregion
        
        #region ToString()

        public override string ToString()
        {

            return RoboticsMessage.GetMessageNameFromTag(RoboticsMessage.SoapMessageTagImagerMessage);

        }

        #endregion

        #region Create SOAP Message

        private void CreateMessage()
        {

            // The text is placed between the tags XML-escaped.
            this.SoapMessageBody = "<m:ImagerMessage>" +
                "<m:Message>" + System.Security.SecurityElement.Escape(_imagerMessage) + "</m:Message>" +
                "</m:ImagerMessage>";
                
        }

        #endregion

    }
}
