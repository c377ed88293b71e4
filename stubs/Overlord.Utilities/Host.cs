// Stand-in for small parts of the host's Overlord.Utilities assembly: the attribute that marks a
// command plug-in, the host's operating system check and the step action of Overlord.Model.
using System;

namespace Overlord.Utilities
{
    /// <summary>
    /// Marks the class the host loads from a command plug-in assembly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class GARBEMEXCommandAttribute : Attribute
    {
    }

    public static class OperatingSystem
    {
        public enum eVersion { Unknown, Windows7 }

        /// <summary>
        /// Windows7 on Windows 7 (NT 6.1) and later, Unknown anywhere else.
        /// </summary>
        public static eVersion Version
        {
            get
            {
                var os = Environment.OSVersion;
                return os.Platform == PlatformID.Win32NT && os.Version >= new Version(6, 1) ? eVersion.Windows7 : eVersion.Unknown;
            }
        }
    }
}

namespace Overlord.Model
{
    /// <summary>
    /// One step of a layout; the command keeps its settings in Parameters.
    /// </summary>
    public class Action
    {
        public string Parameters { get; set; }
    }
}
