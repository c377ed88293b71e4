/*
 * Loads the plug-in assembly from the program's own folder and takes the first type marked with
 * GARBEMEXCommandAttribute. It then drives one command through Setup, Edit, Validate, ToString and
 * Runtime in that order, printing each result. Construction has its own try block because a
 * refused licence surfaces there, wrapped by Activator in TargetInvocationException. Once the
 * command exists, every path ends in OnRuntimeShutdown. The process returns 0 on success or a
 * cancelled edit, and 1 on a refused licence, validation errors or any exception.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Overlord.Utilities;
using Overlord.Utilities.Commands;

namespace Overlord.Commands.GEIncell2000.Example
{
    /// <summary>
    /// Does the lab scheduler host's part, and no more: loads the plug-in, creates its command and
    /// calls it in the host's order, printing what each call returns.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The port the example's command is given; the README starts the imager stand-in on it.
        /// </summary>
        private const string Port = "5025";

        [STAThread]
        private static int Main()
        {
            // Trace output from the plug-in goes to the console, mixed in with the example's own
            // lines.
            Trace.Listeners.Add(new ConsoleTraceListener());

            var assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Overlord.Commands.GEIncell2000.dll"));
            // First throws InvalidOperationException if no type carries the attribute; passing
            // false means only an attribute declared on the type itself counts.
            var type = assembly.GetTypes().First(t => t.IsDefined(typeof(GARBEMEXCommandAttribute), false));
            Console.WriteLine($"Loaded command {type.FullName}");

            Command command;
            try
            {
                // Activator picks the constructor by these argument types: a fresh Guid, the port
                // string and the name string.
                command = (Command)Activator.CreateInstance(type, Guid.NewGuid(), Port, "Imager1");
            }
            catch (TargetInvocationException ex)
            {
                Console.WriteLine($"The host's licence check refused the command: {ex.InnerException.Message}");
                return 1;
            }

            try
            {
                command.Setup();
                Console.WriteLine("Setup: " + string.Join(", ", command.Options.Select(option => option.Key + "=" + option.Value)));

                // A null action from Edit is taken as a cancel and ends the run with 0 before
                // Validate.
                var action = command.Edit(null);
                Console.WriteLine("Edit: " + (action == null ? "cancelled" : action.Parameters));
                if (action == null) return 0;

                var errors = new ValidationErrorCollection();
                command.Validate(action, errors);
                Console.WriteLine($"Validate: {errors.Count} error(s)");
                errors.ForEach(error => Console.WriteLine($"  {error.Level}: {error.Message}"));
                // Any error, whatever its level, stops the run before ToString and Runtime.
                if (errors.Count > 0) return 1;

                Console.WriteLine("ToString: " + command.ToString(action));
                command.Runtime(action);
                Console.WriteLine("Runtime: complete");
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Failed: " + ex.Message);
                return 1;
            }
            finally
            {
                // Runs after every return and exception in the block above, so the command is
                // always shut down once it has been created.
                command.OnRuntimeShutdown();
            }
        }
    }
}
