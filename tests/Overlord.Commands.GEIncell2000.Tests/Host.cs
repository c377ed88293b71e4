using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Overlord.Utilities;
using Xunit;
using Action = Overlord.Model.Action;

// The host's state (licence, variables, abort flag) is shared, and the dialogs need one thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Overlord.Commands.GEIncell2000.Tests
{
    /// <summary>
    /// Does the host's part for a test: grants the licence, clears the host's state and makes
    /// commands and steps as the host and the plug-in's own forms do.
    /// </summary>
    public abstract class Host
    {
        protected Host()
        {
            Overlord.Utilities.Security.Control.GrantSockets(1);
            Core.Variables.Clear();
            Core.RunEngineAborted = false;
            Properties.Settings.Default.Reload();
        }

        internal static Command NewCommand(string port = "5025")
        {
            return new Command(Guid.NewGuid(), port, "Imager1");
        }

        /// <summary>
        /// Stores the options as Setup does.
        /// </summary>
        internal static Command Configured(string port = "5025", string checkPlate = "False", string model = "e2000")
        {
            var command = NewCommand(port);
            command.Options.Add("hostName", "127.0.0.1");
            command.Options.Add("incellType", model);
            command.Options.Add("checkPlate", checkPlate);
            command.Options.Add("runTimeout", "10");
            command.Options.Add("savetype", "UNIQUE");
            return command;
        }

        internal static Action Step(Command.ActionTypeEnum type, Action<ParameterHelper> fill = null)
        {
            var parms = new ParameterHelper(null) { ActionType = type };
            fill?.Invoke(parms);
            return new Action { Parameters = parms.ToString() };
        }

        /// <summary>
        /// A port on which nothing listens.
        /// </summary>
        internal static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        internal static string NewFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            return folder;
        }

        internal static string WriteProtocol(string folder, string name)
        {
            var path = Path.Combine(folder, name);
            File.WriteAllText(path, "<protocol/>");
            return path;
        }

        internal static void SetVariable(string name, object value)
        {
            Core.Variables[name] = new Variable(value);
        }
    }
}
