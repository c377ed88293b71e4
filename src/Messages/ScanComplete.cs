/*
 * Builds the scan-complete notice: the constructor sets the SOAP body to an empty m:ScanComplete
 * element, and ToString gives the name the base class maps from the matching tag.
 */
namespace Overlord.Commands.GEIncell2000.Messages
{
    /// <summary>
    /// Notice with an empty body that the scan has completed.
    /// </summary>
    internal class ScanComplete : RoboticsMessage
    {

        #region Constructors

        internal ScanComplete()
        {

            CreateMessage();

        }

        #endregion

        #region ToString()

        public override string ToString()
        {

            return RoboticsMessage.GetMessageNameFromTag(RoboticsMessage.SoapMessageTagScanComplete);

        }

        #endregion

        #region Create SOAP Message

        private void CreateMessage()
        {

            this.SoapMessageBody = "<m:ScanComplete/>";

        }

        #endregion

    }
}
