// Stand-in for the host's Overlord.Utilities.Commands: the validation errors a command reports
// to the layout editor.
using System.Collections.Generic;

namespace Overlord.Utilities.Commands
{
    public class ValidationError
    {
        public enum ValidationLevels { Fatal }

        public ValidationError(Command command, Overlord.Model.Action action, string message, ValidationLevels level)
        {
            Message = message;
            Level = level;
        }

        public string Message { get; }

        public ValidationLevels Level { get; }
    }

    public class ValidationErrorCollection : List<ValidationError>
    {
    }
}
