/*
 * Parameterless notification: its body is fixed at construction as <m:Loaded/>, and ToString
 * returns the message name looked up from its tag rather than the XML.
 */
namespace Overlord.Commands.GEIncell2000.Messages
{
    internal class Loaded : RoboticsMessage
    {

        #region Constructors

        internal Loaded()
        {

            CreateMessage();

        }

        #endregion

        #region ToString()

        public override string ToString()
        {

            return RoboticsMessage.GetMessageNameFromTag(RoboticsMessage.SoapMessageTagLoaded);

        }

        #endregion

        #region Create SOAP Message

        private void CreateMessage()
        {

            this.SoapMessageBody = "<m:Loaded/>";

        }

        #endregion

    }
}
