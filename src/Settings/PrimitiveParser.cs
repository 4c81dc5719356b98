/*
 * Turns a SimpleValue's string into a typed object by resolving its TypeName with Type.GetType and
 * calling that type's public static Parse by reflection. Only CLR primitive types and TimeSpan
 * qualify; IsPrimitive applies the same test without parsing.
 */
namespace Lanvania.Common.Settings
{
    using System;
    using System.Reflection;

    using Lanvania.Common.Settings.Data;

    public static class PrimitiveParser
    {
        public static object Parse(SimpleValue value)
        {
            return Parse(value, value.Value);
        }

        public static object Parse(SimpleValue typeInformation, string value)
        {
            // Type.GetType returns null for a name it cannot resolve, and t.IsPrimitive then
            // throws; "System.Int32" resolves but a bare "int" does not.
            var t = Type.GetType(typeInformation.Type.TypeName);
            if (t.IsPrimitive || t == typeof(TimeSpan))
            {
                return t.InvokeMember(
                    "Parse",
                    BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod,
                    null,
                    null,
                    new object[] { value });
            }

            throw new ArgumentException("Value provided was not a simple type");
        }

        public static bool IsPrimitive(SimpleValue value)
        {
            var t = Type.GetType(value.Type.TypeName);
            return t.IsPrimitive || t == typeof(TimeSpan);
        }
    }
}
