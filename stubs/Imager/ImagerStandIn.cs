// Stand-in for the IN Cell imager's robotics interface: listens on 127.0.0.1, reads the plug-in's
// SOAP-style messages, keeps the imager's state number and answers the requests that want a reply,
// in the imager's documented envelope. A test may host it in-process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace Imager
{
    public sealed class ImagerStandIn : IDisposable
    {
        // The imager's state numbers.
        public const int Idle = 0;
        public const int WaitingForNextPlate = 1;
        public const int WaitingForStartScan = 3;
        public const int Scanning = 5;

        private const string EndingPattern = "</soap:Envelope>";

        private readonly object _lock = new object();
        private readonly TcpListener _listener;
        private readonly TextWriter _log;
        private readonly TimeSpan _scanTime;
        private readonly List<string> _received = new List<string>();
        private int _state = Idle;
        private DateTime _scanEnd;
        private string _pendingReport;

        /// <summary>
        /// Listens on 127.0.0.1 at the port (0 takes a free one); a scan lasts scanSeconds.
        /// </summary>
        public ImagerStandIn(int port, TextWriter log, int scanSeconds = 5)
        {
            _log = log;
            _scanTime = TimeSpan.FromSeconds(scanSeconds);
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port { get; }

        /// <summary>
        /// What GetPlateStatus answers: LOADED or UNLOADED.
        /// </summary>
        public string PlateStatus { get; set; } = "LOADED";

        /// <summary>
        /// When set, the next scan fails: the imager reports this text in an ImagerMessage.
        /// </summary>
        public string ScanFailure { get; set; }

        /// <summary>
        /// When set, each reply goes out in two writes, a moment apart.
        /// </summary>
        public bool SplitReplies { get; set; }

        public string Protocol { get; private set; }
        public string BaseFolder { get; private set; }
        public string Annotation { get; private set; }
        public string FolderNaming { get; private set; }

        /// <summary>
        /// The names of the messages received, in order.
        /// </summary>
        public List<string> Received
        {
            get { lock (_lock) return new List<string>(_received); }
        }

        public int State
        {
            get { lock (_lock) return CurrentState(); }
        }

        /// <summary>
        /// Wraps a body in the imager's documented envelope.
        /// </summary>
        public static string Envelope(string body)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                   "<SOAP-ENV:Envelope xmlns:SOAP-ENV=\"http://schemas.xmlsoap.org/soap/envelope/\" " +
                   "xmlns:SOAP-ENC=\"http://schemas.xmlsoap.org/soap/encoding/\" " +
                   "xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" " +
                   "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:m=\"urn:/\">" +
                   "<SOAP-ENV:Body SOAP-ENV:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">" +
                   body +
                   "</SOAP-ENV:Body></SOAP-ENV:Envelope>";
        }

        public void Dispose()
        {
            _listener.Stop();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = _listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // The listener was stopped.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(TcpClient client)
        {
            _log.WriteLine($"Imager: client connected from {client.Client.RemoteEndPoint}");
            var text = new StringBuilder();
            var buffer = new byte[65536];
            try
            {
                using (client)
                {
                    var socket = client.Client;
                    int read;
                    while ((read = socket.Receive(buffer)) > 0)
                    {
                        text.Append(Encoding.ASCII.GetString(buffer, 0, read));
                        int end;
                        while ((end = text.ToString().IndexOf(EndingPattern, StringComparison.Ordinal)) >= 0)
                        {
                            var message = text.ToString(0, end + EndingPattern.Length);
                            text.Remove(0, end + EndingPattern.Length);
                            var reply = Handle(message);
                            if (reply != null)
                            {
                                var bytes = Encoding.ASCII.GetBytes(reply);
                                var first = SplitReplies ? bytes.Length / 2 : bytes.Length;
                                socket.Send(bytes, first, SocketFlags.None);
                                if (SplitReplies)
                                {
                                    Thread.Sleep(200);
                                    socket.Send(bytes, first, bytes.Length - first, SocketFlags.None);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException)
            {
            }
            catch (XmlException ex)
            {
                // The imager drops a client that sends a message it cannot read.
                _log.WriteLine($"Imager: rejected a malformed message: {ex.Message}");
            }
            _log.WriteLine("Imager: client disconnected");
        }

        /// <summary>
        /// Takes one message and gives the reply to send, or null for messages that get none.
        /// </summary>
        private string Handle(string message)
        {
            var document = new XmlDocument();
            using (var reader = new XmlTextReader(new StringReader(message.Trim())) { Namespaces = false })
            {
                document.Load(reader);
            }
            var body = document.DocumentElement.FirstChild;
            var request = (XmlElement)body.FirstChild;
            var name = request.Name.Replace("m:", string.Empty);
            _log.WriteLine($"Imager: received {name}: {request.InnerXml}");

            lock (_lock)
            {
                _received.Add(name);
                var state = CurrentState();
                switch (name)
                {
                    case "GetImagerState":
                        return Reply($"<m:ImagerState><m:Number>{state}</m:Number></m:ImagerState>");
                    case "GetPlateStatus":
                        return Reply($"<m:Plate><m:Status>{PlateStatus}</m:Status></m:Plate>");
                    case "GetStatus":
                        return Reply("<m:ImagerStatus>" +
                                     $"<m:Plate><m:Status>{PlateStatus}</m:Status></m:Plate>" +
                                     "<m:Lamp><m:Status>READY</m:Status><m:SecondsUntilReady>0</m:SecondsUntilReady></m:Lamp>" +
                                     "<m:PlateHeater><m:Status>OFF</m:Status><m:TargetTemperature>25</m:TargetTemperature><m:CurrentTemperature>25</m:CurrentTemperature></m:PlateHeater>" +
                                     $"<m:ImagerState><m:Number>{state}</m:Number></m:ImagerState>" +
                                     $"<m:LastImageStack>{SecurityElement.Escape(BaseFolder)}</m:LastImageStack>" +
                                     $"<m:ProtocolList><m:Protocol>{SecurityElement.Escape(Protocol)}</m:Protocol></m:ProtocolList>" +
                                     $"<m:Protocol><m:Status>{(Protocol != null).ToString().ToLower()}</m:Status></m:Protocol>" +
                                     "</m:ImagerStatus>");
                    case "Protocol":
                        Protocol = request["m:XAQP"].InnerText;
                        break;
                    case "ImageStack":
                        BaseFolder = request["m:BaseFolder"].InnerText;
                        Annotation = request["m:Annotation"].InnerText;
                        FolderNaming = request["m:FolderNaming"].InnerText;
                        break;
                    case "PlateInserted":
                        SetState(WaitingForStartScan);
                        break;
                    case "StartScan":
                        if (ScanFailure != null)
                        {
                            _pendingReport = ScanFailure;
                            ScanFailure = null;
                            _log.WriteLine($"Imager: scan failed: {_pendingReport}");
                            SetState(WaitingForNextPlate);
                        }
                        else
                        {
                            _scanEnd = DateTime.Now + _scanTime;
                            SetState(Scanning);
                        }
                        break;
                    case "Cancel":
                        SetState(WaitingForNextPlate);
                        break;
                }
                return null;
            }
        }

        /// <summary>
        /// One reply in one write; a failure report waiting to be told goes with it.
        /// </summary>
        private string Reply(string body)
        {
            var reply = Envelope(body);
            if (_pendingReport != null)
            {
                reply += Envelope($"<m:ImagerMessage><m:Message>{_pendingReport}</m:Message></m:ImagerMessage>");
                _pendingReport = null;
            }
            return reply;
        }

        /// <summary>
        /// A scan ends once its time is up.
        /// </summary>
        private int CurrentState()
        {
            if (_state == Scanning && DateTime.Now >= _scanEnd)
            {
                SetState(WaitingForNextPlate);
            }
            return _state;
        }

        private void SetState(int state)
        {
            if (state == _state) return;
            _log.WriteLine($"Imager: state {_state} -> {state}");
            _state = state;
        }
    }
}
