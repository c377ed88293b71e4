/*
 * Reports the imager's state as a number inside
 * <m:ImagerState><m:Number>…</m:Number></m:ImagerState>. The nested StateValue enum maps names
 * onto the base class's state constants. The message itself stores and sends a plain int, which
 * SetImagerState overwrites, rebuilding the body each time.
 */
namespace Overlord.Commands.GEIncell2000.Messages
{
    internal class ImagerState : RoboticsMessage
    {

        #region Enumerations

        /// <summary>
        /// The state numbers the imager reports; Error follows the last of them.
        /// </summary>
        internal enum StateValue
        {
            Idle = ImagerStateIdle,
            WaitingForPlate = ImagerStateWaitingForNextPlate,
            LoadDelay = ImagerStateLoadDelay,
            WaitingForStartScan = ImagerStateWaitingForStartScan,
            LampWarmup = ImagerStateLampWarmUp,
            Scanning = ImagerStateScanning,
            Error
        }

        #endregion

        #region Internal Variables

        /// <summary>
        /// Starts at 0, so a freshly built message sends &lt;m:Number&gt;0&lt;/m:Number&gt;.
        /// </summary>
        private int _imagerState;

        #endregion

        #region Constructors

        internal ImagerState()
        {

            CreateMessage();

        }

        #endregion

        #region Set Method(s)

        /// <summary>
        /// Any int is accepted without a check against StateValue, so a value outside the enum is
        /// sent as given.
        /// </summary>
        internal void SetImagerState(int state)
        {

            _imagerState = state;

            CreateMessage();

        }
        
        #endregion

        #region Get Method(s)

        internal int GetImagerState()
        {

            return _imagerState;

        }

        #endregion
        
        #region ToString()

        public override string ToString()
        {

            return RoboticsMessage.GetMessageNameFromTag(RoboticsMessage.SoapMessageTagImagerState);

        }

        #endregion

        #region Create SOAP Message

        private void CreateMessage()
        {

            this.SoapMessageBody = "<m:ImagerState>" +
                "<m:Number>" + _imagerState + "</m:Number>" +
                "</m:ImagerState>";
                
        }

        #endregion

    }
}
