using System;

namespace Lanvania.Common.Util
{
    /// <summary>
    /// Utility to help convert an Assembly Name structure into its individual components.
    /// </summary>
    public static class AssemblyNameUtility
    {
        /// <summary>
        /// Parse the Name from an Assembly Name.
        /// </summary>
        /// <param name="fullname">Full Assembly Name.</param>
        /// <returns>Just the assembly name.</returns>
        public static string GetName(string fullname)
        {
            return fullname.Split(',')[0];
        }

        /// <summary>
        /// Parse the assembly version from an Assembly Name.
        /// </summary>
        /// <param name="fullname">Full Assembly Name.</param>
        /// <returns>Just the version.</returns>
        public static Version GetVersion(string fullname)
        {
            string[] assemblyParts = fullname.Split(',');
            for (int i = 0; i < assemblyParts.Length; i ++)
            {
                var attribute = assemblyParts[i].Trim();
                // Matching is by case-sensitive prefix; the first part starting with "Version"
                // wins.
                if (attribute.StartsWith("Version"))
                {
                    return new Version(assemblyParts[i].Split('=')[1]);
                }
            }
            // Reached when no part starts with "Version", as with a bare name.
            throw new ArgumentException("Invalid Assembly Name Format");
        }
    }
}
