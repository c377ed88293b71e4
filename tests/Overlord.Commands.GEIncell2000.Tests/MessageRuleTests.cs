/*
 * Checks how INCell.GetReturnMessage turns one read of imager text into message objects. Each SOAP
 * envelope in the read becomes one message, and the result can be filtered by message type.
 * Identical replies repeated within the read collapse to one. A scan-failure report raises
 * ScanFailedException while the CheckForMessageErrors setting is on, and is returned as an
 * ordinary ImagerMessage when it is off.
 */
using Imager;
using Overlord.Commands.GEIncell2000.Exceptions;
using Overlord.Commands.GEIncell2000.Messages;
using Overlord.Commands.GEIncell2000.Properties;
using Xunit;

namespace Overlord.Commands.GEIncell2000.Tests
{
    /// <summary>
    /// The rules INCell applies to what one read from the imager returned.
    /// </summary>
    public class MessageRuleTests : Host
    {
        [Fact]
        public void Each_envelope_of_a_read_gives_a_message_in_either_envelope_form()
        {
            var state = new ImagerState();
            state.SetImagerState(3);
            // Two envelopes come from the message classes' own GetSoapMessage and one from
            // ImagerStandIn.Envelope, so both envelope forms must parse from a single concatenated
            // string.
            var read = new ImagerStatus().GetSoapMessage() + state.GetSoapMessage() +
                       ImagerStandIn.Envelope("<m:Plate><m:Status>UNLOADED</m:Status></m:Plate>");

            var messages = INCell.GetReturnMessage(read);
            Assert.Equal(3, messages.Count);
            Assert.IsType<ImagerStatus>(messages[0]);
            Assert.Equal(3, ((ImagerState)messages[1]).GetImagerState());
            // Passing typeof(Plate) keeps only the Plate message out of the three.
            Assert.Equal("UNLOADED", ((Plate)Assert.Single(INCell.GetReturnMessage(read, typeof(Plate)))).GetPlateStatus());
            // An empty read gives an empty list rather than an error.
            Assert.Empty(INCell.GetReturnMessage(string.Empty));
        }

        [Fact]
        public void Duplicate_replies_in_one_read_are_dropped()
        {
            var reply = ImagerStandIn.Envelope("<m:ImagerState><m:Number>5</m:Number></m:ImagerState>");
            // The same envelope twice in one read yields a single message.
            Assert.Single(INCell.GetReturnMessage(reply + reply));
        }

        [Fact]
        public void A_scan_failure_report_raises_only_when_message_errors_are_checked()
        {
            var read = ImagerStandIn.Envelope("<m:ImagerMessage><m:Message>Scan Failed : No scan area is defined</m:Message></m:ImagerMessage>");

            var error = Assert.Throws<ScanFailedException>(() => INCell.GetReturnMessage(read));
            Assert.Equal("Scan Failed : No scan area is defined", error.Message);

            // With message-error checking off, the same text comes back as a message instead of an
            // exception.
            Settings.Default["CheckForMessageErrors"] = false;
            Assert.Equal("Scan Failed : No scan area is defined", ((ImagerMessage)Assert.Single(INCell.GetReturnMessage(read))).GetImagerMessage());
        }
    }
}
