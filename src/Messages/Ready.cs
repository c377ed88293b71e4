/*
 * Parameterless notification: its body is fixed at construction as <m:Ready/>, and ToString
 * returns the message name looked up from its tag rather than the XML.
 */
namespace Overlord.Commands.GEIncell2000.Messages
{
    internal class Ready : RoboticsMessage
    {

        #region Constructors

        internal Ready()
        {

            CreateMessage();

        }

        #endregion

        #region ToString()

        public override string ToString()
        {

            return RoboticsMessage.GetMessageNameFromTag(RoboticsMessage.SoapMessageTagReady);

        }

        #endregion

        #region Create SOAP Message

        private void CreateMessage()
        {

            this.SoapMessageBody = "<m:Ready/>";

        }

        #endregion
             
    }
}
