using System;
using Lanvania.Common.Logging;

namespace Lanvania.Common.Configuration
{
    /// <summary>
	/// This is a simple logger that is used before configuration is loaded.
	/// Some applications require a logging facility to determine whether or not a configuration can be loaded before all configuration can be loaded, however.
	/// To prevent NullReferenceExceptions, check pre-loaded facilities and use the PreLogger as a fallback
    /// </summary>
    public class PreLogger : IPreLogger
    {
        private readonly Func<ILog> _getLogDelegate;

        /// <summary>
        /// Gets the application's log implementation by invoking the provided delegate.
        /// </summary>
        public PreLogger(Func<ILog> getLogDelegate)
        {
            // The delegate is stored rather than invoked here, so a log that only becomes
            // available after construction is still used.
            _getLogDelegate = getLogDelegate;
        }

        /// <summary>
        /// Log an information-level log message
        /// </summary>
        public void LogInfo(string message, params object[] parameters)
        {
            Log(LogLevel.Info, message, parameters);
        }

        /// <summary>
        /// Log a debug-level log message.
        /// </summary>
        public void LogDebug(string message, params object[] parameters)
        {
            Log(LogLevel.Debug, message, parameters);
        }

        /// <summary>
        /// Log a warning-level log message.
        /// </summary>
        public void LogWarn(string message, params object[] parameters)
        {
            Log(LogLevel.Warn, message, parameters);
        }

        /// <summary>
        /// Log an error-level log message.
        /// </summary>
        public void LogError(string message, params object[] parameters)
        {
            Log(LogLevel.Error, message, parameters);
        }

        /// <summary>
        /// Log a verbose-level log message.
        /// </summary>
        /// <param name="message">Log Message.</param>
        /// <param name="parameters"></param>
        public void LogVerbose(string message, params object[] parameters)
        {
            Log(LogLevel.Verbose, message, parameters);
        }

        public void Exception(LogLevel level, Exception e, object message = null)
        {
            // The delegate is invoked on every call. A null delegate or a null log drops the entry
            // silently instead of throwing.
            var logger = _getLogDelegate == null ? null : _getLogDelegate();
            if (logger == null) return;
            // Entries are logged only when the log supports extended logging and the level is
            // enabled. Otherwise the exception is dropped, with no fallback to plain Log.
            if (logger.SupportsExtendedLogging && logger.IsLevelEnabled(level))
                logger.LogExtended(level, LogType.Exception, message, e);
        }

        /// <summary>
        /// Log an message, logging level will be determined at run-time.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="message">Log Message.</param>
        /// <param name="parameters"></param>
        public void Log(LogLevel level, string message, params object[] parameters)
        {
            var logger = _getLogDelegate == null ? null : _getLogDelegate();
            if (logger == null) return;
            // string.Format throws FormatException if the message has unescaped braces or refers
            // to a missing parameter. Level filtering is left to the log itself.
            logger.Log(level, string.Format(message, parameters));
        }
    }
}
