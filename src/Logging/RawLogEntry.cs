using System;
using System.Runtime.Serialization;
using Lanvania.Common.Attributes;
using Lanvania.Common.Diagnostics;
using Lanvania.Common.Util;

namespace Lanvania.Common.Logging
{
    /// <summary>
    /// A log message that will be passed to iOS.EngineLogger to be inserted into the maria Database and forwarded to any nLog targets
    /// </summary>
    [DataContract]
    public class RawLogEntry
    {
        /// <summary>
        /// Designates the message, as will appear in the Log List.  Can use [] (square brackets) as a separator where the thing before is the category, and the thing after is a specific instance or reason. e.g. [MyOperationId] A restful webservice call failed.
        /// </summary>
		[DataMember]
		public string LogName { get; set; }

        /// <summary>
        /// Logging Levels determine how important the log is.  
        /// </summary>
		[DataMember, DeprecatedSharedCode("Change Level [DataMember] attribute to [XmlIgnore] to remove direct enum serialization.", "5/19/2014", "13.5.34.17")] 
		public LogLevel Level { get; set; }

        /// <summary>
        /// Type of log, e.g. logging, exception, audit, etc.
        /// </summary>
		[DataMember, DeprecatedSharedCode("Change LogType [DataMember] attribute to [XmlIgnore] to remove direct enum serialization.", "5/19/2014", "13.5.34.17")] 
		public LogType LogType { get; set; }

        /// <summary>
        /// The message being sent.
        /// </summary>
		[DataMember]
		public string Message { get; set; }

		/// <summary>
		/// NOT USED
		/// </summary>
		[DataMember]
		public string[] DetailsStrings { get; set; }

		/// <summary>
		/// NOT USED
		/// </summary>
		[DataMember]
		public byte[] DetailsBytes { get; set; }

        /// <summary>
        /// An object that gives more details about the log (like the exception if one was thrown)
        /// </summary>
		[DataMember]
		public SerializableDictionary DetailsDictionary { get; set; }

		/// <summary>
		/// NOT USED
		/// </summary>
		[DataMember]
		public SerializableException DetailsException { get; set; }

        /// <summary>
        /// Host that created the message
        /// </summary>
		[DataMember]
		public string HostName { get; set; }

        /// <summary>
        /// Name of the application that threw the message (e.g. Runtime.exe or ClearModel)
        /// </summary>
		[DataMember]
		public string AppName { get; set; }

		/// <summary>
		/// The thread that the message was thrown on
		/// </summary>
		[DataMember]
		public int ThreadId { get; set; }

		/// <summary>
		/// Thhe operating system process id of the application running on host.
		/// </summary>
		[DataMember]
		public int ProcessId { get; set; }

		/// <summary>
        /// The time when the message was created (not sent)
        /// </summary>
		[DataMember]
		public DateTime TimeStamp { get; set; }

		/// <summary>
		/// Name of the user being represented by the log.
		/// </summary>
		[DataMember]
		public string UserName { get; set; }

		/// <summary>
		/// String conversion of Level to string (required for using inside Silverlight/Isolated Storage Model/View Model)
		/// </summary>
        [DataMember]
        public string LevelStr { get { return Level.ToString(); } set { Level = StringToEnumHelper.Convert<LogLevel>(value); } }

        /// <summary>
        /// String conversion of LogType to string (required for using inside Silverlight/Isolated Storage Model/View Model)
        /// </summary>
        [DataMember]
        public string LogTypeStr { get { return LogType.ToString(); } set { LogType = StringToEnumHelper.Convert<LogType>(value); } }
	}
}
