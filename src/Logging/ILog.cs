using System;

namespace Lanvania.Common.Logging
{
    /// <summary>
    /// The application's log, handed to PreLogger by the caller.
    /// </summary>
    public interface ILog
    {
        bool SupportsExtendedLogging { get; }

        bool IsLevelEnabled(LogLevel level);

        void LogExtended(LogLevel level, LogType logType, object message, Exception e);

        void Log(LogLevel level, string message);
    }
}
