/*
 * Marker attribute with no data, allowed once on a field or property and inherited.
 */
namespace Lanvania.Common.Settings
{
    using System;

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property,
                    AllowMultiple = false,
                    Inherited = true)]
    public class DebugAttribute : Attribute
    {
         
    }
}
