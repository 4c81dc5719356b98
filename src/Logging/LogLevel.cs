namespace Lanvania.Common.Logging
{
    /// <summary>
    /// How important a log entry is, from the least to the most.
    /// </summary>
    public enum LogLevel
    {
        Verbose,
        Debug,
        Info,
        Warn,
        Error
    }
}
