/*
 * Request with no parameters: the constructor fixes the body as the empty element
 * <m:GetPlateHeaterStatus/>, and ToString returns the message name looked up from its tag, not the
 * XML.
 */
namespace Overlord.Commands.GEIncell2000.Messages
{
    internal class GetPlateHeaterStatus : RoboticsMessage
    {

        #region Constructors

        internal GetPlateHeaterStatus()
        {

            CreateMessage();

        }

        #endregion

        #region ToString()

        public override string ToString()
        {

            return RoboticsMessage.GetMessageNameFromTag(RoboticsMessage.SoapMessageTagGetPlateHeaterStatus);

        }

        #endregion

        #region Create SOAP Message

        private void CreateMessage()
        {

            this.SoapMessageBody = "<m:GetPlateHeaterStatus/>";

        }

        #endregion

    }
}
