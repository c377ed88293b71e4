namespace Overlord.Commands.GEIncell2000.Exceptions
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Represents errors while performing image scan.
	/// </summary>
	[Serializable]
	public class ScanFailedException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ScanFailedException"/> class.
		/// </summary>
		public ScanFailedException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ScanFailedException"/> class with a specified error message. 
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public ScanFailedException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ScanFailedException"/> class with a specified error message. 
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="inner">A <see cref="Exception"/> that is the cause of the current exception.</param>
		public ScanFailedException(string message, Exception inner) : base(message, inner)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ScanFailedException"/> class with serialized data.
		/// </summary>
		/// <param name="info">The object that holds the serialized object data.</param>
		/// <param name="context">The contextual information about the source or destination.</param>
		protected ScanFailedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	/// <summary>
	/// Represents errors from INCell Imager.
	/// </summary>
	[Serializable]
	public class INCellException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="INCellException"/> class.
		/// </summary>
		public INCellException()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="INCellException"/> class with a specified error message. 
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public INCellException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="INCellException"/> class with a specified error message. 
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="inner">A <see cref="Exception"/> that is the cause of the current exception.</param>
		public INCellException(string message, Exception inner) : base(message, inner)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="INCellException"/> class with serialized data.
		/// </summary>
		/// <param name="info">The object that holds the serialized object data.</param>
		/// <param name="context">The contextual information about the source or destination.</param>
		protected INCellException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
