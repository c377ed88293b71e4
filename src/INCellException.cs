/*
 * A serializable exception type with the usual constructors for a bare, message-only or
 * inner-exception-wrapping instance.
 */
using System;

namespace Overlord.Commands.GEIncell2000
{
    [System.Serializable]
    public class INCellException : Exception
    {
        public INCellException() { }
        public INCellException(string message) : base(message) { }
        public INCellException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Deserialization constructor that restores the base exception's state; it pairs with the
        /// Serializable attribute on the class.
        /// </summary>
        protected INCellException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }
}
