namespace Lanvania.Common.Settings.Data
{
    /// <summary>
    /// Whether a setting type is simple, an object or a list.
    /// </summary>
    public enum TypeClassification
    {
        Simple,
        Object,
        List
    }
}
