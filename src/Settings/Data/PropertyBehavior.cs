namespace Lanvania.Common.Settings.Data
{
    /// <summary>
    /// How a property takes a remote value when merged; UseLocal is the default.
    /// </summary>
    public enum PropertyBehavior
    {
        UseLocal,
        UseRemoteKeepLocal,
        UseRemoteReplaceLocal
    }
}
