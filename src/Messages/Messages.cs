/*
 * Builds SOAP request texts for an imager. A base class holds a body fragment and wraps it in a
 * fixed XML declaration, envelope and body element, and each message subclass writes that
 * fragment. The Abort subclass rebuilds its body in its constructor and again in its setter, so
 * GetSoapMessage returns the latest reason whenever it is called. The base class also holds tag
 * names, numeric imager states with their display texts, and status words.
 */
namespace Overlord.Commands.GEIncell2000.Messages
{
	using System;
	using System.Text;

	internal class RoboticsMessage
	{
		#region Protected fields

		/// <summary>
		/// Fragment placed between the body tags. It stays empty until a subclass assigns it, and
		/// then GetSoapMessage yields an envelope with an empty body.
		/// </summary>
		protected string	SoapMessageBody = string.Empty;

		#endregion
		#region Constants

		/// <summary>
		/// The output of GetSoapMessage begins with this marker.
		/// </summary>
		internal const	string	SoapMessageStartingPattern = "<?xml";
		/// <summary>
		/// GetSoapMessage appends this same constant as the envelope's closing tag, so the message
		/// end and this marker cannot drift apart.
		/// </summary>
		internal const	string	SoapMessageEndingPattern = "</soap:Envelope>";

		// tags
		internal const	string	SoapMessageTagEnvelopeBody = "soap:Body";
		internal const	string	SoapMessageTagGetStatus = "m:GetStatus";
		internal const	string	SoapMessageTagAbort = "m:Abort";
		internal const	string	SoapMessageTagReason = "m:Reason";
		internal const	string	SoapMessageTagProtocol = "m:Protocol";
		internal const	string	SoapMessageTagXdce = "m:XDCE";
		internal const	string	SoapMessageTagXaqp = "m:XAQP";
		internal const	string	SoapMessageTagPassword = "m:Password";
		internal const	string	SoapMessageTagImageStack = "m:ImageStack";
		internal const	string	SoapMessageTagBaseFolder = "m:BaseFolder";
		internal const	string	SoapMessageTagFolderNaming = "m:FolderNaming";
		internal const	string	SoapMessageTagCancel = "m:Cancel";
		internal const	string	SoapMessageTagClientMessage = "m:ClientMessage";
		internal const	string	SoapMessageTagMessage = "m:Message";
		internal const	string	SoapMessageTagImagerMessage = "m:ImagerMessage";
		internal const	string	SoapMessageTagReady = "m:Ready";
		internal const	string	SoapMessageTagLoaded = "m:Loaded";
		internal const	string	SoapMessageTagStartScan = "m:StartScan";
		internal const	string	SoapMessageTagProtocolList = "m:ProtocolList";
		internal const	string	SoapMessageTagImagerState = "m:ImagerState";
		internal const	string	SoapMessageTagNumber = "m:Number";
		internal const	string	SoapMessageTagLastImageStack = "m:LastImageStack";
		internal const	string	SoapMessageTagImagerStatus = "m:ImagerStatus";
		internal const	string	SoapMessageTagScanComplete = "m:ScanComplete";
		internal const	string	SoapMessageTagScanCancelled = "m:ScanCancelled";
		internal const	string	SoapMessageTagPlateInserted = "m:PlateInserted";
		internal const	string	SoapMessageTagStatus = "m:Status";
		internal const	string	SoapMessageTagTargetTemperature = "m:TargetTemperature";
		internal const	string	SoapMessageTagCurrentTemperature = "m:CurrentTemperature";
		internal const	string	SoapMessageTagLampSecondsUntilReady = "m:SecondsUntilReady";
		internal const	string	SoapMessageTagGetImagerState = "m:GetImagerState";
		internal const	string	SoapMessageTagGetLastImageStack = "m:GetLastImageStack";
		internal const	string	SoapMessageTagGetPlateHeaterStatus = "m:GetPlateHeaterStatus";
		internal const	string	SoapMessageTagPlateHeater = "m:PlateHeater";
		internal const	string	SoapMessageTagGetLampStatus = "m:GetLampStatus";
		internal const	string	SoapMessageTagLamp = "m:Lamp";
		internal const	string	SoapMessageTagGetPlateStatus = "m:GetPlateStatus";
		internal const	string	SoapMessageTagPlate = "m:Plate";
		internal const	string	SoapMessageTagAnnotation = "m:Annotation";

		// imager states
		internal const	int		ImagerStateIdle = 0;
		/// <summary>
		/// These numbers, with the Idle value above, run from 0 to 5. Each has a description
		/// constant below with the same suffix, for example 5 pairs with "Scanning".
		/// </summary>
		internal const	int		ImagerStateWaitingForNextPlate = 1;
		internal const	int		ImagerStateLoadDelay = 2;
		internal const	int		ImagerStateWaitingForStartScan = 3;
		internal const	int		ImagerStateLampWarmUp = 4;
		internal const	int		ImagerStateScanning = 5;

		/// <summary>
		/// Display texts matched to the numeric states by name only; no code here maps one to the
		/// other.
		/// </summary>
		internal const	string	ImagerStateDescriptionIdle = "Idle";
		internal const	string	ImagerStateDescriptionWaitingForNextPlate = "Waiting for Next Plate";
		internal const	string	ImagerStateDescriptionLoadDelay = "Load delay";
		internal const	string	ImagerStateDescriptionWaitingForStartScan = "Waiting for StartScan";
		internal const	string	ImagerStateDescriptionLampWarmUp = "Lamp Warm Up";
		internal const	string	ImagerStateDescriptionScanning = "Scanning";

		// image stack folder naming
		internal const	string	ImageStackFolderNamingDatatime = "DATATIME";
		internal const	string	ImageStackFolderNamingUnique = "UNIQUE";
		internal const	string	ImageStackFolderNamingScratch = "SCRATCH";

		// plate statuses
		internal const	string	PlateStatusLoaded = "LOADED";
		internal const	string	PlateStatusUnloaded = "UNLOADED";

		// lamp statuses
		internal const	string	LampStatusReady = "READY";
		internal const	string	LampStatusWarming = "WARMING";
		internal const	string	LampStatusCooling = "COOLING";
		internal const	string	LampStatusOff = "OFF";

		// plate heater statuses
		internal const	string	PlateHeaterStatusOn = "ON";
		internal const	string	PlateHeaterStatusOff = "OFF";
	
		#endregion
		#region Internal members

		/// <summary>
		/// Assembles the full message by plain concatenation. The body is inserted as is, so any
		/// text a subclass places in it must already be escaped. The capacity of 200 is only a
		/// starting size, and the builder grows for longer bodies.
		/// </summary>
		internal string GetSoapMessage()
		{
			StringBuilder	sb = new StringBuilder(200);

			sb.Append("<?xml version='1.0'?>");
			sb.Append("<soap:Envelope xmlns:soap='http://www.w3.org/2001/12/soap-envelop' soap:encodingStyle='http://www.w3.org/2001/12/soap-encoding'>");
			sb.Append("<soap:Body>");
			sb.Append(SoapMessageBody);
			sb.Append("</soap:Body>");
			sb.Append(SoapMessageEndingPattern);
			return sb.ToString();
		}

		internal string GetSoapMessageBody()
		{
			return SoapMessageBody;
		}

		/// <summary>
		/// Replace removes every "m:" in the text, not just a leading one: "m:Abort" gives "Abort".
		/// A null tag throws.
		/// </summary>
		internal static string GetMessageNameFromTag(string tag)
		{
			return tag.Replace("m:", string.Empty);
		}
		#endregion
	}

	internal class Abort : RoboticsMessage
	{
		#region Constructor

		/// <summary>
		/// Builds the body at once, so a new Abort already carries the default reason "unknown".
		/// </summary>
		internal Abort()
		{
			CreateMessage();
		}
		#endregion
		#region Internal members

		/// <summary>
		/// The body must be rebuilt after the reason is stored; otherwise GetSoapMessage would
		/// still return the old reason.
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

		/// <summary>
		/// Yields "Abort", the abort tag without its prefix.
		/// </summary>
		public override string ToString()
		{
			return GetMessageNameFromTag(SoapMessageTagAbort);
		}
		#endregion
		#region Private members

		/// <summary>
		/// Default used until SetReason is called.
		/// </summary>
		private string	_reason = "unknown";

		/// <summary>
		/// Overwrites the whole body each time, so only the latest reason is kept.
		/// </summary>
		private void CreateMessage()
		{
			// The reason is XML-escaped, so markup characters in it appear as text.
			SoapMessageBody = "<m:Abort><m:Reason>" + System.Security.SecurityElement.Escape(_reason) + "</m:Reason></m:Abort>";
		}
		#endregion
	}
}
