namespace Lanvania.Common.Logging
{
    /// <summary>
    /// The kind of a log entry.
    /// </summary>
    public enum LogType
    {
        Logging,
        Exception,
        Audit
    }
}
