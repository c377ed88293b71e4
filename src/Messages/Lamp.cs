/*
 * Reports the lamp's status text and its seconds until ready as
 * <m:Lamp><m:Status>…</m:Status><m:SecondsUntilReady>…</m:SecondsUntilReady></m:Lamp>. Both
 * setters store their value and rebuild the body, which starts as READY with 0 seconds.
 */
namespace Overlord.Commands.GEIncell2000.Messages
{
    internal class Lamp : RoboticsMessage
    {

        #region Internal Variables

        private string _lampStatus = "READY";

        private int _lampSecondsUntilReady = 0;

        #endregion

        #region Constructors

        internal Lamp()
        {

            CreateMessage();

        }

        #endregion

        #region Get/Set Message(s)

        internal string GetLampStatus()
        {

            return _lampStatus;

        }
        internal void SetLampStatus(string status)
        {

            _lampStatus = status;

            CreateMessage();

        }
        internal int GetLampSecondsUntilReady()
        {

            return _lampSecondsUntilReady;

        }
        /// <summary>
        /// No range check is made: any int, negative included, is written into the body as given.
        /// </summary>
        internal void SetLampSecondsUntilReady(int seconds)
        {

            _lampSecondsUntilReady = seconds;

            CreateMessage();

        }

        #endregion

        #region ToString()

        public override string ToString()
        {

            return RoboticsMessage.GetMessageNameFromTag(RoboticsMessage.SoapMessageTagLamp);

        }

        #endregion

        #region Create SOAP Message

        private void CreateMessage()
        {

            // The status text goes in without escaping, so it must already be valid XML text. With
            // the defaults the body reads
            // <m:Status>READY</m:Status><m:SecondsUntilReady>0</m:SecondsUntilReady>.
            this.SoapMessageBody = "<m:Lamp>" +
                "<m:Status>" + _lampStatus + "</m:Status>" +
                "<m:SecondsUntilReady>" + _lampSecondsUntilReady + "</m:SecondsUntilReady>" +
                "</m:Lamp>";

        }

        #endregion

    }
}
