/*
 * Attribute placed once on a property to give the setting name by which SettingPropertyManager
 * finds that property.
 */
using System;

namespace Lanvania.Common.Settings
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class SettingPropertyAttribute : Attribute
    {
        public string SettingName { get; private set; }

        public SettingPropertyAttribute(string settingName)
        {
            SettingName = settingName;
        }
    }
}
