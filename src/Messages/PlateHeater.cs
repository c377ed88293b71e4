/*
 * Reports the plate heater's status with its target and current temperatures inside
 * <m:PlateHeater>. Each setter stores one value and rebuilds the entire body. Both temperatures
 * pass through GetRequiredFloatFormatString with the "0.0" pattern, which the constructor assigns
 * before its first CreateMessage call because that call already reads it.
 */
using System;

namespace Overlord.Commands.GEIncell2000.Messages
{
    internal class PlateHeater : RoboticsMessage
    {

        #region Internal Variables

        private string _plateHeaterStatus = "OFF";

        /// <summary>
        /// With these defaults the first body sends status OFF, target 25.0 and current 10.0.
        /// </summary>
        private float _targetTemperature = 25;

        private float _currentTemperature = 10;

        /// <summary>
        /// Readonly, so the format is fixed once per instance in the constructor.
        /// </summary>
        private readonly string _temperatureFormat;

        #endregion

        #region Constructors

        internal PlateHeater()
        {
            // The format "0.0" gives temperatures one decimal place.
            _temperatureFormat = "0.0";
            CreateMessage();

        }

        #endregion

        #region Get/Set Message(s)

        internal string GetPlateHeaterStatus()
        {

            return _plateHeaterStatus;

        }
        internal void SetPlateHeaterStatus(string status)
        {

            _plateHeaterStatus = status;

            CreateMessage();

        }
        internal float GetTargetTemperature()
        {

            return _targetTemperature;

        }
        /// <summary>
        /// The float is stored unrounded; only the body rounds it to one decimal. So 36.96f is
        /// returned as set but sent as "37.0".
        /// </summary>
        internal void SetTargetTemperature(float t)
        {

            _targetTemperature = t;

            CreateMessage();

        }
        internal float GetCurrentTemperature()
        {

            return _currentTemperature;

        }
        internal void SetCurrentTemperature(float t)
        {

            _currentTemperature = t;

            CreateMessage();

        }

        #endregion

        #region ToString()

        public override string ToString()
        {

            return RoboticsMessage.GetMessageNameFromTag(RoboticsMessage.SoapMessageTagPlateHeater);

        }

        #endregion

        #region Create SOAP Message

        private void CreateMessage()
        {

            // Status text goes in without escaping, so it must already be valid XML text.
            this.SoapMessageBody = "<m:PlateHeater>" +
                "<m:Status>" + _plateHeaterStatus + "</m:Status>" +
                "<m:TargetTemperature>" + GetRequiredFloatFormatString(_targetTemperature, _temperatureFormat) + "</m:TargetTemperature>" +
                "<m:CurrentTemperature>" + GetRequiredFloatFormatString(_currentTemperature, _temperatureFormat) + "</m:CurrentTemperature>" +
                "</m:PlateHeater>";

        }

        #endregion
        
        #region Get Required Float Format String

        /// <summary>
        /// Uses the formatter in the invariant culture, so the decimal separator is always a
        /// point.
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

                // Reached only if ToString rejects the format string. The value then uses the
                // default invariant formatting, so 25f becomes "25" with no decimal place.
                output = input.ToString(System.Globalization.CultureInfo.InvariantCulture);

            }

            return output;

        }

        #endregion

    }
}
