/*
 * Marker attribute with no data, allowed on properties and fields.
 */
using System;

namespace Lanvania.Common.Settings
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class UseRemoteReplaceLocalAttribute : Attribute
    {
        public UseRemoteReplaceLocalAttribute()
        {
        }
    }
}
