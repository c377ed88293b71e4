// Stand-in for the host's Overlord.Utilities.Core: the host's shared state (trace, abort flag,
// variables, install folder, command store) as a plug-in sees it.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Overlord.Utilities
{
    public static class Core
    {
        /// <summary>
        /// Set by the host when the operator stops a run.
        /// </summary>
        public static bool RunEngineAborted { get; set; }

        public static VariableCollection Variables { get; } = new VariableCollection();

        /// <summary>
        /// The host's folder; by default the folder the program runs from.
        /// </summary>
        public static DirectoryInfo InstallDirectory { get; set; } = new DirectoryInfo(System.AppDomain.CurrentDomain.BaseDirectory);

        public static CommandStore Commands { get; } = new CommandStore();

        public static void OverlordTraceSourceWrite(string message)
        {
            Trace.WriteLine(message);
        }
    }

    /// <summary>
    /// The host's store of configured commands. The host writes them to its layout file; this
    /// stand-in keeps a copy of the options each command hands it.
    /// </summary>
    public class CommandStore
    {
        public Dictionary<Command, Dictionary<string, string>> PersistedOptions { get; } = new Dictionary<Command, Dictionary<string, string>>();

        public void PersistCommand(Command command)
        {
            PersistedOptions[command] = new Dictionary<string, string>(command.Options);
        }
    }
}
