// Stand-in for the host's named variables (Overlord.Utilities.Variable and the collection that
// Core.Variables holds), which the steps of a run read and write.
using System;
using System.Collections.Generic;

namespace Overlord.Utilities
{
    public class Variable
    {
        public Variable(object value)
        {
            Value = value;
        }

        public object Value { get; set; }
    }

    public class VariableCollection : Dictionary<string, Variable>
    {
        /// <summary>
        /// The value of the variable that text names, as text; any other text is returned as it is.
        /// </summary>
        public string QueryAsString(string text)
        {
            return ContainsKey(text) ? Convert.ToString(this[text].Value) : text;
        }
    }
}
