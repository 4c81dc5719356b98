/*
 * A description attribute whose text is always a fixed deprecation notice naming the replacement
 * settings.
 */
namespace Lanvania.Common.Settings
{
    public class DeprecatedSettingAttribute : DescriptionAttribute
    {
        public const string MigratedDescription =
            "**SETTING DEPRECATED** Editing this setting here will not do anything. See Lanvania Configuration Manager to alter this setting. New setting name(s): '{0}'";

        /// <summary>
        /// For example, new names "A" and "B" are joined into "A, B" and put into the {0} slot of
        /// MigratedDescription.
        /// </summary>
        public DeprecatedSettingAttribute(params string[] newNames)
            : base(GetFullDescription(newNames))
        {
        }

        private static string GetFullDescription(params string[] newNames)
        {
            return string.Format(MigratedDescription, string.Join(", ", newNames));
        }
    }
}
