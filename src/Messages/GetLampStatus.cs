/*
 * Request with no parameters: the constructor fixes the body as the empty element
 * <m:GetLampStatus/>, and ToString returns the message name looked up from its tag, not the XML.
 */
namespace Overlord.Commands.GEIncell2000.Messages
{
    internal class GetLampStatus : RoboticsMessage
    {

        #region Constructors

        internal GetLampStatus()
        {

            CreateMessage();

        }

        #endregion

        #region ToString()

        public override string ToString()
        {

            return RoboticsMessage.GetMessageNameFromTag(RoboticsMessage.SoapMessageTagGetLampStatus);

        }

        #endregion

        #region Create SOAP Message

        private void CreateMessage()
        {

            this.SoapMessageBody = "<m:GetLampStatus/>";

        }

        #endregion

    }
}
