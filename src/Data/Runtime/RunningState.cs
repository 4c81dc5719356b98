namespace Lanvania.Data.Runtime
{
    /// <summary>
    /// The states that an engine can be in.
    /// </summary>
    public enum RunningState
    {
        Running,
        NotRunning,
        Initializing,
        InitializingDatabase,
        Starting
    }
}
