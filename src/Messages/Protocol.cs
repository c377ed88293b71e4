/*
 * Names a protocol file for the imager as <m:Protocol><m:XAQP>…</m:XAQP></m:Protocol>. The name
 * starts as "unknown", and SetProtocolName replaces it and rebuilds the body.
 */
namespace Overlord.Commands.GEIncell2000.Messages
{
    internal class Protocol : RoboticsMessage
    {

        #region Internal Variables

        private string _protocolName = "unknown";

        #endregion

        #region Constructors

        internal Protocol()
        {

            CreateMessage();

        }

        #endregion

        #region Set/Get Method(s)

        internal void SetProtocolName(string protocolName)
        {

            _protocolName = protocolName;

            CreateMessage();

        }
        internal string GetProtocolName()
        {

            return _protocolName;

        }

        #endregion

        #region ToString()

        public override string ToString()
        {

            return RoboticsMessage.GetMessageNameFromTag(RoboticsMessage.SoapMessageTagProtocol);

        }

        #endregion

        #region Create SOAP Message

        private void CreateMessage()
        {

            // Only the name is escaped, and ".xaqp" is appended after it. So "Assay 1" is sent as
            // Assay 1.xaqp, and a name already ending in .xaqp gets the extension twice.
            this.SoapMessageBody = "<m:Protocol><m:XAQP>" + System.Security.SecurityElement.Escape(_protocolName) + ".xaqp</m:XAQP></m:Protocol>";

        }

        #endregion

    }
}
