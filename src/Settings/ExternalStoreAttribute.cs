/*
 * Marker attribute without data, usable once on a field or property and inherited by derived
 * members.
 */
namespace Lanvania.Common.Settings
{
    #region Usings

    using System;

    #endregion

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property,
                    AllowMultiple = false,
                    Inherited = true)]
    public class ExternalStoreAttribute : Attribute
    {
    }
}
