namespace Overlord.Commands.GEIncell2000.Messages
{
    /// <summary>
    ///   The Imager's host sends the Cancel message to the imager when Cancel is
    ///   necessary to interrupt the current activity of the imager. For example,
    ///   a user has initiated a cancel from the liaison application, or there is
    ///   a request for the imager to abort the scan.
    /// </summary>
    /// <remarks>
    ///   * No response is expected by the host from the imager, therefore
    ///   * the message used to make cancel is not used to check start/stop
    ///   * states.
    /// </remarks>
    /// <example>
    ///   2a	Cancel	Any State	Any State	None
    ///   <?xml version="1.0" encoding="utf-8"?>
    ///   <SOAP-ENV:Envelope xmlns:SOAP-ENV="http://schemas.xmlsoap.org/soap/envelope/"
    ///   xmlns:SOAP-ENC="http://schemas.xmlsoap.org/soap/encoding/"
    ///   xmlns:xsd="http://www.w3.org/2001/XMLSchema"
    ///   xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance"
    ///   xmlns:m="urn:/">
    ///   <SOAP-ENV:Body SOAP-ENV:encodingStyle="http://schemas.xmlsoap.org/soap/encoding/">
    ///   <m:Cancel>
    ///   <m:Reason>This is the reason for the cancel request</m:Reason>
    ///   </m:Cancel>
    ///   </SOAP-ENV:Body>
    ///   </SOAP-ENV:Envelope>
    /// </example>
    internal class Cancel : RoboticsMessage
    {
        #region Constructors

        // reason defaults to 'unknown'
        private string _reason = "unknown";

        /// <summary>
        /// Built at once with the default reason "unknown", so the message can be sent without
        /// calling SetReason.
        /// </summary>
        internal Cancel()
        {
            CreateMessage();
        }

        #endregion

        /// <summary>
        /// The body is rebuilt on every set, so it always matches the latest reason.
        /// </summary>
        internal void SetReason(string reason)
        {
            _reason = reason;
            CreateMessage();
        }

        internal string GetReason()
        {
            return _reason;
        }

        public override string ToString()
        {
            return GetMessageNameFromTag(SoapMessageTagCancel);
        }

        private void CreateMessage()
        {
            // _reason is XML-escaped, so characters such as '<' or '&' in a reason arrive as text.
            SoapMessageBody = "<m:Cancel>" +
                              "<m:Reason>" + System.Security.SecurityElement.Escape(_reason) + "</m:Reason>" +
                              "</m:Cancel>";
        }
    }
}
