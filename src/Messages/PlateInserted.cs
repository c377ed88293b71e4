/*
 * Parameterless notification: its body is fixed at construction as <m:PlateInserted/>, and
 * ToString returns the message name looked up from its tag rather than the XML.
 */
namespace Overlord.Commands.GEIncell2000.Messages
{
    internal class PlateInserted : RoboticsMessage
    {

        #region Constructors

        internal PlateInserted()
        {

            CreateMessage();

        }

        #endregion

        #region ToString()

        public override string ToString()
        {

            return RoboticsMessage.GetMessageNameFromTag(RoboticsMessage.SoapMessageTagPlateInserted);

        }

        #endregion

        #region Create SOAP Message

        private void CreateMessage()
        {

            this.SoapMessageBody = "<m:PlateInserted/>";

        }

        #endregion
        
    }
}
