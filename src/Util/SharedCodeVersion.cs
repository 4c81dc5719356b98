/*
 * Holds two mutable public static strings naming a shared code version and date.
 */
namespace Lanvania.Common.Util
{
    public class SharedCodeVersion
    {
        public static string CurrentSharedCodeVersion = "13.5.35.4";
        public static string CurrentSharedCodeDate = "05/19/2014";
    }
}
