using System;

namespace Lanvania.Common.Settings
{
    /// <summary>
    /// Classes with this attribute can be serialized as settings
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class SettingAttribute : Attribute
    {
    }
}
