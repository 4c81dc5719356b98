using System;

namespace Lanvania.Common.Diagnostics
{
	/// <summary>
	/// This class was originally used to serialize exceptions for the Logger.
	/// It shouldn't be important other than to show why I removed the Serializable property from the RawLogEntry
	/// </summary>
	public class SerializableException
	{
		/// <summary>
		/// Indicates the type of the exception.
		/// This usually indicates why a message was logged.
		/// </summary>
		public string ExceptionType { get; set; }
		/// <summary>
		/// The error message of the exception
		/// </summary>
		public string Message { get; set; }
		/// <summary>
		/// The stack trace at the time of the exception.
		/// </summary>
		public string StackTrace { get; set; }
		/// <summary>
		/// Some exceptions have InnerExceptions.
		/// This member captures that value.
		/// </summary>
		public SerializableException InnerException { get; set; }
		/// <summary>
		/// Use this to capture the ToString() of an Exception as it shows the exception, message, stack trace, and all inner exceptions.
		/// </summary>
		public string FullDetails { get; set; }
		/// <summary>
		/// Creates an instance of this class
		/// </summary>
		public SerializableException()
		{ }

		/// <summary>
		/// Creates an instance of this class
		/// </summary>
		/// <param name="e">The exception that needs to be captured for serialization</param>
		/// <param name="root">Should this exception capture the FullDetails member.  Should only be set to false for internal calls.</param>
		/// <remarks>
		/// Creating this class from an exception can take a long time on heavily abstracted systems.
		/// If there's any way you can avoid it, do so.
		/// </remarks>
		public SerializableException(Exception e, bool root = true)
		{
			// Type.ToString() gives the namespace-qualified type name. A null exception throws
			// NullReferenceException here.
			ExceptionType = e.GetType().ToString();
			Message = e.Message;
			StackTrace = e.StackTrace;
			// Recurses once per InnerException, so depth equals the length of the chain. Only
			// InnerException is followed.
			InnerException = (e.InnerException == null ? null : new SerializableException(e.InnerException, false));
			// Only the outermost instance captures FullDetails. Exception.ToString() already
			// includes every inner exception, so capturing it at each level would repeat them.
			if (root)
				FullDetails = e.ToString();
		}
	}
}
