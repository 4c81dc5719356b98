using System;
using System.Collections.Generic;
using Lanvania.Common.Logging;

namespace Lanvania.Common.Tests
{
    /// <summary>
    /// The application's log as a test sees it: it records each entry it is given.
    /// </summary>
    public class RecordingLog : ILog
    {
        /// <summary>
        /// Set in a test to let PreLogger send exceptions through LogExtended.
        /// </summary>
        public bool SupportsExtendedLogging { get; set; }
        /// <summary>
        /// Defaults to Verbose, the lowest level, so every level is enabled unless a test raises
        /// it.
        /// </summary>
        public LogLevel EnabledFrom { get; set; }
        /// <summary>
        /// Holds both plain and extended entries, in arrival order.
        /// </summary>
        public List<KeyValuePair<LogLevel, string>> Entries = new List<KeyValuePair<LogLevel, string>>();
        /// <summary>
        /// Gets an item only from LogExtended, so its indexes line up with extended entries, not
        /// with Entries.
        /// </summary>
        public List<Exception> Exceptions = new List<Exception>();

        public bool IsLevelEnabled(LogLevel level) { return level >= EnabledFrom; }

        public void LogExtended(LogLevel level, LogType logType, object message, Exception e)
        {
            // The text is prefixed with the log type, so an exception entry for "m" reads
            // "Exception: m".
            Entries.Add(new KeyValuePair<LogLevel, string>(level, logType + ": " + message));
            Exceptions.Add(e);
        }

        public void Log(LogLevel level, string message) { Entries.Add(new KeyValuePair<LogLevel, string>(level, message)); }
    }
}
