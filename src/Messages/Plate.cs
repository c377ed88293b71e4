/*
 * Reports the plate's status text as <m:Plate><m:Status>…</m:Status></m:Plate>, starting from
 * LOADED. SetPlateStatus stores the new text and rebuilds the body, so the body and the getter
 * agree.
 */
namespace Overlord.Commands.GEIncell2000.Messages
{
    internal class Plate : RoboticsMessage
    {

        #region Internal Variables

        private string _plateStatus = "LOADED";

        #endregion

        #region Constructors

        internal Plate()
        {

            CreateMessage();

        }

        #endregion
        
        #region Get/Set Message(s)

        internal string GetPlateStatus()
        {

            return _plateStatus;

        }
        internal void SetPlateStatus(string status)
        {

            _plateStatus = status;

            CreateMessage();

        }

        #endregion

        #region ToString()

        public override string ToString()
        {

            return RoboticsMessage.GetMessageNameFromTag(RoboticsMessage.SoapMessageTagPlate);

        }

        #endregion

        #region Create SOAP Message

        private void CreateMessage()
        {

            // The status text is inserted without escaping, so it must already be valid XML text,
            // such as LOADED.
            this.SoapMessageBody = "<m:Plate>" +
                "<m:Status>" + _plateStatus + "</m:Status>" +
                "</m:Plate>";
                
        }

        #endregion
        
    }
}
