/*
 * Builds the scan-cancelled notice: the constructor sets the SOAP body to an empty m:ScanCancelled
 * element, and ToString gives the name the base class maps from the matching tag.
 */
namespace Overlord.Commands.GEIncell2000.Messages
{
    /// <summary>
    /// Notice with an empty body that the scan was cancelled.
    /// </summary>
    internal class ScanCancelled : RoboticsMessage
    {

        #region Constructors

        internal ScanCancelled()
        {

            CreateMessage();

        }

        #endregion

        #region ToString()

        public override string ToString()
        {

            return RoboticsMessage.GetMessageNameFromTag(RoboticsMessage.SoapMessageTagScanCancelled);

        }

        #endregion

        #region Create SOAP Message

        private void CreateMessage()
        {

            this.SoapMessageBody = "<m:ScanCancelled/>";

        }

        #endregion

    }
}
