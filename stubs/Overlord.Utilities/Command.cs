// Stand-in for the host's Overlord.Utilities.Command: the base class of every command plug-in.
// It holds what the host hands a command (port, alias, options, the step's action) and names the
// members the host calls on it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Overlord.Utilities.Commands;
using Overlord.Utilities.Help;

namespace Overlord.Utilities
{
    public abstract class Command
    {
        public enum DeviceTypes { SimPlateFormat }

        public enum ComTypes { TCP }

        /// <summary>
        /// File name of the plug-in assembly, which names its help file.
        /// </summary>
        protected string m_assemblyName;

        protected Command(Guid id, string port, string commandAlias)
        {
            Port = port;
            CommandAlias = commandAlias;
            m_assemblyName = Path.GetFileName(GetType().Assembly.Location);
        }

        /// <summary>
        /// The settings stored by the command's Setup; the host keeps them with the layout.
        /// </summary>
        public Dictionary<string, string> Options { get; } = new Dictionary<string, string>();

        public string Port { get; }

        public string CommandAlias { get; }

        public Overlord.Model.Action Action { get; set; }

        public abstract DeviceTypes DeviceType { get; }

        public abstract ComTypes ComType { get; }

        public abstract string CommandName { get; }

        public abstract Image Image { get; }

        public abstract Image DisabledImage { get; }

        public abstract Image HighlightedImage { get; }

        /// <summary>
        /// Opens the command's setup; the host calls it from its device list.
        /// </summary>
        public abstract void Setup();

        public abstract Overlord.Model.Action Edit(Overlord.Model.Action currentAction);

        public abstract void Initialize();

        public abstract void OnRuntimeInitialize();

        public abstract void OnRuntimeShutdown();

        public abstract void Runtime(Overlord.Model.Action action);

        public abstract void Validate(Overlord.Model.Action action, ValidationErrorCollection errorList);

        public abstract string ToString(Overlord.Model.Action action);

        public abstract HelpCategory DynamicHelpCategory();
    }
}
