/*
 * Attaches a read-only text, set once in the constructor, to a class, field or property; one per
 * target, inherited, and the base of DeprecatedSettingAttribute.
 */
namespace Lanvania.Common.Settings
{
    using System;

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class, 
                    AllowMultiple = false,
                    Inherited = true)]
    public class DescriptionAttribute : Attribute
    {
        public DescriptionAttribute(string text)
        {
            this.Text = text;
        }

        public string Text { get; private set; }
    }
}
