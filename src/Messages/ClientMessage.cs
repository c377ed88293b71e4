namespace Overlord.Commands.GEIncell2000.Messages
{
    /// <summary>
    ///   The host can send the ClientMessage to the Imager for displaying on the Imager's user
    ///   interface. For example, with new plates the host may remind the user via the Imager
    ///   connected display to remove the lid from the plate or nudge the user to insert a plate.
    ///   "ClientMessage Received" message is sent to the client from the Imager.
    ///   Note that it is not needed to confirm by it, whether a message is really displayed
    ///   on the user interface. The plugin simply passes text to it.stream.
    ///   There is no need for the Imager to display the ClientMessage until the end of a run, i.e.
    ///   by that time the imager must be 'Ready' to receive the ClientMessage and the imager is expected
    ///   to put up the ClientMessage when received.
    /// </summary>
    /// <remarks>3.1	Client Messages</remarks>
    /// <example>
    ///   From Host
    ///   1c	ClientMessage	Any State	Any State	None
    ///   <?xml version="1.0" encoding="utf-8"?>
    ///   <SOAP-ENV:Envelope xmlns:SOAP-ENV="http://schemas.xmlsoap.org/soap/envelope/"
    ///   xmlns:SOAP-ENC="http://schemas.xmlsoap.org/soap/encoding/"
    ///   xmlns:xsd="http://www.w3.org/2001/XMLSchema"
    ///   xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance"
    ///   xmlns:m="urn:/">
    ///   <SOAP-ENV:Body SOAP-ENV:encodingStyle="http://schemas.xmlsoap.org/soap/encoding/">
    ///   <m:ClientMessage>
    ///   <m:Message>Your Message</m:Message>
    ///   </m:ClientMessage>
    ///   </SOAP-ENV:Body>
    ///   </SOAP-ENV:Envelope>
    /// </example>
    /// <example>
    ///   From Host
    ///   1.		Liaison issues a Cancel request to the Imager (which sends a ClientMessage
    ///   containing the UserCancelled string to the user interface). [UserCancelled]
    ///   <?xml version="1.0" encoding="utf-8"?>
    ///       <SOAP-ENV:Envelope xmlns:SOAP-ENV="http://schemas.xmlsoap.org/soap/envelope/"
    ///   xmlns:SOAP-ENC="http://schemas.xmlsoap.org/soap/encoding/"
    ///   xmlns:xsd="http://www.w3.org/2001/XMLSchema"
    ///   xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance"
    ///   xmlns:m="urn:/">
    ///       <SOAP-ENV:Body SOAP-ENV:encodingStyle="http://schemas.xmlsoap.org/soap/encoding/">
    ///       <m:ClientMessage>
    ///       <m:Message>UserCancelled</m:Message>
    ///       </m:ClientMessage>
    ///       </SOAP-ENV:Body>
    ///       </SOAP-ENV:Envelope>
    /// </example>
    /// <example>
    ///   From Host
    ///   2.		User hits the Stop button at the user interface after the protocol is down.
    ///   (Scan resource is freed at this point. Normal case). Liaison issues a ImagerMessage
    ///   ScanComplete to the Imager. Imager returns to an idle state and obtains a new run
    ///   definition. The definition does not define any plates and now it sends a ClientMessage
    ///   containing the NoExistingPlates string to the Liaison, which sends it to the user
    ///   interface. The timing of this message is quite variable. [NoExistingPlates]
    ///   <?xml version="1.0" encoding="utf-8"?>
    ///   <SOAP-ENV:Envelope xmlns:SOAP-ENV="http://schemas.xmlsoap.org/soap/envelope/"
    ///   xmlns:SOAP-ENC="http://schemas.xmlsoap.org/soap/encoding/"
    ///   xmlns:xsd="http://www.w3.org/2001/XMLSchema"
    ///   xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance"
    ///   xmlns:m="urn:/">
    ///   <SOAP-ENV:Body SOAP-ENV:encodingStyle="http://schemas.xmlsoap.org/soap/encoding/">
    ///   <m:ClientMessage>
    ///   <m:Message>NoExistingPlates</m:Message>
    ///   </m:ClientMessage>
    ///   </SOAP-ENV:Body>
    ///   </SOAP-ENV:Envelope>
    /// </example>
    internal class ClientMessage : RoboticsMessage
    {
        #region Constructors

        private string _clientMessage = "unknown";

        /// <summary>
        /// The body is built at once with the placeholder text "unknown", so sending without
        /// SetClientMessage shows that text.
        /// </summary>
        internal ClientMessage()
        {
            CreateMessage();
        }

        #endregion

        /// <summary>
        /// Each call rebuilds the SOAP body, so the last text set is the one sent.
        /// </summary>
        internal void SetClientMessage(string message)
        {
            _clientMessage = message;
            CreateMessage();
        }

        internal string GetClientMessage()
        {
            return _clientMessage;
        }

        public override string ToString()
        {
            return GetMessageNameFromTag(SoapMessageTagClientMessage);
        }

        private void CreateMessage()
        {
            // The text is XML-escaped, so '<' or '&' in the message arrive as text.
            SoapMessageBody = "<m:ClientMessage>" +
                              "<m:Message>" + System.Security.SecurityElement.Escape(_clientMessage) + "</m:Message>" +
                              "</m:ClientMessage>";
        }
    }
}
