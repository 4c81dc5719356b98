/*
 * Data-free marker for fields and properties; at most one per member, inherited.
 */
namespace Lanvania.Common.Settings
{
    using System;

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property,
                    AllowMultiple = false,
                    Inherited = true)]
    public class NonPersistentAttribute : Attribute
    {
    }
}
