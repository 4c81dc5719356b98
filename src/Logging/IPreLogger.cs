namespace Lanvania.Common.Logging
{
    /// <summary>
    /// The log that the settings code writes to; PreLogger implements it.
    /// </summary>
    public interface IPreLogger
    {
        void LogDebug(string message, params object[] parameters);

        void LogWarn(string message, params object[] parameters);

        void LogError(string message, params object[] parameters);
    }
}
