/*
 * Gathers the whole imager status into one <m:ImagerStatus> body: plate, lamp, plate heater, state
 * number, last image stack folder, protocol list and protocol-loaded flag. Each setter stores one
 * field and calls CreateMessage. CreateMessage rebuilds the body from scratch by concatenating
 * seven section builders in a fixed order, and their XML matches the standalone Plate, Lamp,
 * PlateHeater, ImagerState, LastImageStack and ProtocolList messages. The constructor sets the
 * temperature format before its first build, since the heater section reads it.
 */
using System;
using System.Collections.Generic;

namespace Overlord.Commands.GEIncell2000.Messages
{
    internal class ImagerStatus : RoboticsMessage
    {

        #region Internal Variables

        /// <summary>
        /// Defaults used until the setters run. The first body therefore reports plate LOADED, lamp
        /// READY with 0 seconds, heater OFF at target 25.0 and current 10.0, state 0 and last stack
        /// "unknown".
        /// </summary>
        private string _plateStatus = "LOADED";

        private string _lampStatus = "READY";
        private int _lampSecondsUntilReady = 0;

        private string _plateHeaterStatus = "OFF";
        private float _plateHeaterTargetTemperature = 25;
        private float _plateHeaterCurrentTemperature = 10;

        private int _imagerState;

        private string _lastImageStackFolderPath = "unknown";

        /// <summary>
        /// Null means no protocols. Both null and an empty list produce an empty
        /// &lt;m:ProtocolList&gt;&lt;/m:ProtocolList&gt;.
        /// </summary>
        private List<String> _protocolList = null;

        private readonly string _temperatureFormat;

        /// <summary>
        /// Kept as text and written verbatim into the protocol section's &lt;m:Status&gt;, so the
        /// default sends "false".
        /// </summary>
        private string _protocolLoaded = "false";

        #endregion

        #region Constructors

        internal ImagerStatus()
        {
            // The format "0.0" gives temperatures one decimal place.
            _temperatureFormat = "0.0";
            _protocolList = null;
            
            CreateMessage();
        }

        #endregion

        // !Plate

        #region Set/Get Method(s) for Plate

        internal string GetPlateStatus()
        {

            return _plateStatus;

        }
        /// <summary>
        /// Status strings such as this one are inserted without escaping, so they must already be
        /// valid XML text.
        /// </summary>
        internal void SetPlateStatus(string status)
        {

            _plateStatus = status;

            CreateMessage();

        }

        #endregion

        // !Lamp

        #region Set/Get Method(s) for Lamp

        public string GetLampStatus()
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
        /// No range check is made; the value is written as given.
        /// </summary>
        internal void SetLampSecondsUntilReady(int seconds)
        {

            _lampSecondsUntilReady = seconds;

            CreateMessage();

        }

        #endregion

        // !PlateHeater

        #region Set/Get Method(s) for PlateHeater

        internal string GetPlateHeaterStatus()
        {

            return _plateHeaterStatus;

        }
        internal void SetPlateHeaterStatus(string status)
        {

            _plateHeaterStatus = status;

            CreateMessage();

        }
        internal float GetPlateHeaterTargetTemperature()
        {

            return _plateHeaterTargetTemperature;

        }
        /// <summary>
        /// Only the stored float changes here; rounding to one decimal happens when the body is
        /// rebuilt. GetPlateHeaterTargetTemperature therefore returns the unrounded value: 37.26f
        /// is stored as set but sent as "37.3".
        /// </summary>
        internal void SetPlateHeaterTargetTemperature(float t)
        {

            _plateHeaterTargetTemperature = t;

            CreateMessage();

        }
        internal float GetPlateHeaterCurrentTemperature()
        {

            return _plateHeaterCurrentTemperature;

        }
        internal void SetPlateHeaterCurrentTemperature(float t)
        {

            _plateHeaterCurrentTemperature = t;

            CreateMessage();

        }

        #endregion

        // !ImagerState

        #region Set/Get Method(s) for ImagerState

        internal void SetImagerState(int state)
        {

            _imagerState = state;

            CreateMessage();

        }
        internal int GetImagerState()
        {

            return _imagerState;

        }

        #endregion

        // !LastImagerStack

        #region LastImageStack

        internal void SetLastImageStack(string imageStackFolderPath)
        {

            _lastImageStackFolderPath = imageStackFolderPath;

            CreateMessage();

        }
        internal string GetLastImageStack()
        {

            return _lastImageStackFolderPath;

        }

        #endregion

        // !ProtocolList

        #region Set/Get Method(s) for ProtocolList

        internal void SetProtocolList(List<String> list)
        {

            // Stores the caller's list itself, not a copy. Items added to it later appear in the
            // body only after some setter rebuilds it.
            _protocolList = list;

            CreateMessage();

        }
        internal List<String> GetProtocolList()
        {

            return _protocolList;

        }

        #endregion
        
        // !Protocol

        #region Set/Get Method(s) for Protocol

        internal void SetProtocolLoaded(string protocolLoaded)
        {

            _protocolLoaded = protocolLoaded;

            CreateMessage();

        }
        internal string GetProtocolLoaded()
        {

            return _protocolLoaded;

        }

        #endregion
        
        #region ToString()

        public override string ToString()
        {

            return RoboticsMessage.GetMessageNameFromTag(RoboticsMessage.SoapMessageTagImagerStatus);

        }

        #endregion

        // !CreateMessage
        
        #region Create SOAP Message

        private void CreateMessage()
        {

            // Every call starts from a fresh opening tag, so repeated setter calls replace the
            // previous body rather than appending to it.
            this.SoapMessageBody = "<m:ImagerStatus>";
            
            // Sections appear in this order: Plate, Lamp, PlateHeater, ImagerState,
            // LastImageStack, ProtocolList, Protocol. Reordering these lines changes the order a
            // receiver sees.
            this.SoapMessageBody = this.SoapMessageBody + CreatePlateSoapMessage();
            this.SoapMessageBody = this.SoapMessageBody + CreateLampSoapMessage();
            this.SoapMessageBody = this.SoapMessageBody + CreatePlateHeaterSoapMessage();
            this.SoapMessageBody = this.SoapMessageBody + CreateImageStateSoapMessage();
            this.SoapMessageBody = this.SoapMessageBody + CreateLastImageStackSoapMessage();
            this.SoapMessageBody = this.SoapMessageBody + CreateProtocolListSoapMessage();
            this.SoapMessageBody = this.SoapMessageBody + CreateProtocolLoadedSoapMessage();

            this.SoapMessageBody = this.SoapMessageBody + "</m:ImagerStatus>";

        }

        private string CreatePlateSoapMessage()
        {

            return "<m:Plate>" +
                "<m:Status>" + _plateStatus + "</m:Status>" +
                "</m:Plate>";

        }
        private string CreateImageStateSoapMessage()
        {

            // Same XML as the standalone ImagerState message, built from this class's own
            // _imagerState.
            return "<m:ImagerState>" +
                "<m:Number>" + _imagerState + "</m:Number>" +
                "</m:ImagerState>";

        }
        private string CreateLastImageStackSoapMessage()
        {

            // The folder path is escaped and sits directly inside <m:LastImageStack>, with no
            // child element.
            return "<m:LastImageStack>" + System.Security.SecurityElement.Escape(_lastImageStackFolderPath) + "</m:LastImageStack>";

        }
        private string CreateLampSoapMessage()
        {

            // Lamp seconds are written as a bare integer, so 45 gives
            // <m:SecondsUntilReady>45</m:SecondsUntilReady>.
            return "<m:Lamp>" +
                "<m:Status>" + _lampStatus + "</m:Status>" +
                "<m:SecondsUntilReady>" + _lampSecondsUntilReady + "</m:SecondsUntilReady>" +
                "</m:Lamp>";

        }
        /// <summary>
        /// Temperatures use the invariant culture, so 25.5 appears as "25.5" on every system.
        /// </summary>
        private string CreatePlateHeaterSoapMessage()
        {

            return "<m:PlateHeater>" +
                "<m:Status>" + _plateHeaterStatus + "</m:Status>" +
                "<m:TargetTemperature>" + GetRequiredFloatFormatString(_plateHeaterTargetTemperature, _temperatureFormat) + "</m:TargetTemperature>" +
                "<m:CurrentTemperature>" + GetRequiredFloatFormatString(_plateHeaterCurrentTemperature, _temperatureFormat) + "</m:CurrentTemperature>" +
                "</m:PlateHeater>";

        }
        private string CreateProtocolListSoapMessage()
        {

            string soapMessage = "<m:ProtocolList>";

            // Null and empty lists both skip the loop. With ["A", "B&C"] the section becomes
            // <m:ProtocolList><m:Protocol>A</m:Protocol><m:Protocol>B&amp;C</m:Protocol></m:ProtocolList>.
            if ((_protocolList != null) && (_protocolList.Count > 0))
            {

                for (int i = 0; i < _protocolList.Count; i++)
                {

                    soapMessage = soapMessage + "<m:Protocol>" + System.Security.SecurityElement.Escape(_protocolList[i].ToString()) + "</m:Protocol>";

                }

            }

            soapMessage = soapMessage + "</m:ProtocolList>";


            return soapMessage;
        }
        /// <summary>
        /// Uses the same &lt;m:Protocol&gt; element name as the list entries, but with a
        /// &lt;m:Status&gt; child. The default is
        /// &lt;m:Protocol&gt;&lt;m:Status&gt;false&lt;/m:Status&gt;&lt;/m:Protocol&gt;.
        /// </summary>
        private string CreateProtocolLoadedSoapMessage()
        {

            return "<m:Protocol>" +
                "<m:Status>" + _protocolLoaded + "</m:Status>" +
                "</m:Protocol>";

        }

        #endregion

        #region Get Required Float Format String

        /// <summary>
        /// Formats the float with the formatter in the invariant culture, for example 10 gives
        /// "10.0" and 37.5f gives "37.5" with "0.0".
        /// </summary>
        internal string GetRequiredFloatFormatString(float input, string formatter)
        {

            string output;

            try
            {

                output = input.ToString(formatter, System.Globalization.CultureInfo.InvariantCulture);

            }
            catch (Exception)
            {

                // If the format string makes ToString throw, the value falls back to the invariant
                // culture's default text, so 37.5f becomes "37.5" with no forced decimal place.
                output = input.ToString(System.Globalization.CultureInfo.InvariantCulture);

            }

            return output;

        }

        #endregion

    }
}
