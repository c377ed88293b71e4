using System.Text;
using System;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using Overlord.Utilities;
using Overlord.Commands.GEIncell2000.Exceptions;

namespace Overlord.Commands.GEIncell2000
{
    /// <summary>
    /// Communication class implementing TCP from Overlord to the Remote CommServer
    /// Use internal or external helper methods, SendMessage for most cases
    /// This version of this class uses ASCII encoding
    /// Not implemented as COM/Singleton/Static, each instance currently has its own client
    /// </summary>
    class Communicate
    {
        /// <summary>
        /// No connection exists until the first SendMessage. Connect creates the client lazily and
        /// Disconnect clears it.
        /// </summary>
        private TcpClient _tcpClient;
        readonly IPAddress _hostname;
        readonly int _port;
        /// <summary>
        /// Each instance has its own event and error slot, so connects on other instances do not
        /// touch them.
        /// </summary>
        private readonly ManualResetEvent ConnectEvent = new ManualResetEvent(false);
        private Exception _connectError;

        internal Communicate(IPAddress hostname, int port)
        {
            Core.OverlordTraceSourceWrite($"GEINCell.Communicate.New - hostname={hostname} | port={port}");
            _hostname = hostname;
            _port = port;
        }

        /// <summary>
        /// This runs on a callback thread. It always signals the event, even on failure, so the
        /// waiting Connect is released. A null client counts as success.
        /// </summary>
        public void ConnectCallback(IAsyncResult ar)
        {
            try
            {
                // The client that is connecting
                TcpClient client = ar.AsyncState as TcpClient;
                if (client != null) client.EndConnect(ar);
                // Clear any error that might have happened
                _connectError = null;
            }
            catch (Exception ex)
            {
                Core.OverlordTraceSourceWrite($"GEINCell.Communicate.ConnectCallback - error={ex}");
                // Just store any exception
                _connectError = ex;
            }
            // Unblock main thread
            ConnectEvent.Set();
        }

        private void Connect()
        {
            try
            {
                if (_tcpClient == null)
                {
                    Core.OverlordTraceSourceWrite("GEINCell.Communicate.Connect - Create TCP Client");
                    _tcpClient = new TcpClient();
                    if (Properties.Settings.Default.ClientLingerState)
                    {
                        // A linger time of 0 makes Close reset the connection rather than finish a
                        // graceful close, discarding unsent data.
                        _tcpClient.Client.LingerState = new LingerOption(true, 0); // linger time turned down to 0
                    }
                    // Socket timeouts are in milliseconds. A send or receive that exceeds them
                    // throws, which leads to the catch that disconnects.
                    _tcpClient.Client.SendTimeout = Properties.Settings.Default.ClientSendTimeout;
                    _tcpClient.Client.ReceiveTimeout = Properties.Settings.Default.ClientReceiveTimeout;
                }
                
                // Connected reflects the last I/O, so a dropped peer is only noticed when a send
                // or receive fails, which then disconnects.
                if (!_tcpClient.Connected)
                {
                    Core.OverlordTraceSourceWrite("GEINCell.Communicate.Connect - Connect");
                    // Reset the event (setting to non-signaled state)
                    ConnectEvent.Reset();
                    // Clear any previous error
                    _connectError = null;
                    // Start async connect
                    _tcpClient.Client.BeginConnect(_hostname, _port, ConnectCallback, _tcpClient);
                    // Wait for a connection
                    ConnectEvent.WaitOne();
                    // Check for a connect error
                    if (_connectError != null)
                    {
                        Exception realError = _connectError;
                        _connectError = null;
                        throw realError;
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure, the client is dropped so the next call builds a new one. The 2
                // second pause limits the rate of retries.
                Core.OverlordTraceSourceWrite($"GEINCell.Communicate.Connect - error={ex}");
                // Clean up the associated connection
                Disconnect();

                // Slow things down on connection establishment errors
                System.Threading.Thread.Sleep(2000);

                // Errors to re-throw
                throw;
            }
        }

        /// <summary>
        /// ASCII encoding is used in this send 
        /// </summary>
        internal string SendMessage(string message, bool waitForResponse)
        {
            try
            {
                Core.OverlordTraceSourceWrite($"GEINCell.Communicate.SendMessage - waitForResponse={waitForResponse} | message={message}");
                // Make sure that we are connected
                Connect();

                _tcpClient.Client.ReceiveBufferSize = 65536;
                ASCIIEncoding encoding = new ASCIIEncoding();
                byte[] messageBytes = encoding.GetBytes(message);
                Core.OverlordTraceSourceWrite($"GEINCell.Communicate.SendMessage - messageBytes.Length={messageBytes.Length}");
                int sendResponse = _tcpClient.Client.Send(messageBytes, messageBytes.Length, SocketFlags.None);
                Core.OverlordTraceSourceWrite($"GEINCell.Communicate.SendMessage - sendResponse={sendResponse}");
                int bufferSize = _tcpClient.Client.ReceiveBufferSize;
                Core.OverlordTraceSourceWrite($"GEINCell.Communicate.SendMessage - bufferSize={bufferSize}");


                if (waitForResponse)
                {
                    // This is one byte less than the buffer size, so 65535 bytes. A single Receive
                    // returns whatever has arrived up to that size, so reads go on until the text
                    // ends with an envelope's closing tag, or the peer closes the connection.
                    byte[] bytesToRead = new byte[bufferSize - 1];
                    string response = string.Empty;
                    int numBytesRead;
                    do
                    {
                        numBytesRead = _tcpClient.Client.Receive(bytesToRead, bytesToRead.Length, SocketFlags.None);
                        Core.OverlordTraceSourceWrite($"GEINCell.Communicate.SendMessage - byteCount={numBytesRead}");
                        // ASCII decoding turns bytes above 127 into '?'.
                        response += encoding.GetString(bytesToRead, 0, numBytesRead);
                    } while (numBytesRead > 0 && !response.TrimEnd().EndsWith(":Envelope>", StringComparison.Ordinal));
                    Core.OverlordTraceSourceWrite($"GEINCell.Communicate.SendMessage - response={response}");
                    return response;
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                Core.OverlordTraceSourceWrite($"GEINCell.Communicate.SendMessage - error={ex}");
                // Clean up the associated connection
                Disconnect();

                // Slow things down on connection establishment errors
                System.Threading.Thread.Sleep(2000);

                // Errors to re-throw
                throw;
            }
        }

        internal void Disconnect()
        {
            if (_tcpClient != null)
            {
                Core.OverlordTraceSourceWrite("GEINCell.Communicate.Disconnect - Shutdown");
                // Each step has its own try, so a Shutdown that throws on an unconnected socket
                // still lets Close run. This is safe to call when already disconnected.
                try
                {
                    _tcpClient.Client.Shutdown(SocketShutdown.Both);
                }
                catch (Exception shutdownException)
                {
                    Core.OverlordTraceSourceWrite($"GEINCell.Communicate.Disconnect - A - error={shutdownException}");
                }
                Core.OverlordTraceSourceWrite("GEINCell.Communicate.Disconnect - Close");
                try
                {
                    _tcpClient.Client.Close();
                }
                catch (Exception closeException)
                {
                    Core.OverlordTraceSourceWrite($"GEINCell.Communicate.Disconnect - B - error={closeException}");
                }

                try
                {
                    _tcpClient = null;
                }
                catch (Exception refException)
                {
                    Core.OverlordTraceSourceWrite($"GEINCell.Communicate.Disconnect - C - error={refException}");
                }
            }

            Core.OverlordTraceSourceWrite("GEINCell.Communicate.Disconnect - Complete");
        }

    }
}
