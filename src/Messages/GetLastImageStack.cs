/*
 * Request with no parameters: the constructor fixes the body as the empty element
 * <m:GetLastImageStack/>, and ToString returns the message name looked up from its tag, not the
 * XML.
 */
namespace Overlord.Commands.GEIncell2000.Messages
{
    internal class GetLastImageStack : RoboticsMessage
    {

        #region Constructors

        internal GetLastImageStack()
        {

            CreateMessage();

        }

        #endregion

        #region ToString()

        public override string ToString()
        {

            return RoboticsMessage.GetMessageNameFromTag(RoboticsMessage.SoapMessageTagGetLastImageStack);

        }

        #endregion

        #region Create SOAP Message

        private void CreateMessage()
        {

            this.SoapMessageBody = "<m:GetLastImageStack/>";

        }

        #endregion

    }
}
