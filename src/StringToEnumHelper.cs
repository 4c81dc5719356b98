using System;
using System.Collections.Generic;
using System.Linq;

namespace Lanvania.Common
{
    /// <summary>
    /// Helper class to convert strings into enums.
    /// </summary>
    public static class StringToEnumHelper
    {
        /// <summary>
        /// Converts a collection of strings to enum values.
        /// This is helpful for converting from clients or from serialized objects, and back since we can't serialize enums
        /// Only concrete values are converted, we will skip any undefined values.
        /// </summary>
        /// <typeparam name="T">Any Enum type.</typeparam>
        /// <param name="values">Collection of Strings to be converted from</param>
        /// <returns>Returns a collection of enum values </returns>
        public static T[] Convert<T>(IEnumerable<string> values) where T : struct
        {
            // Input order and duplicates are kept. A null collection throws when enumerated.
            List<T> rvalues = new List<T>();
            foreach (string o in values)
            {
                // IsDefined on a string matches exact, case-sensitive member names only. Numeric
                // strings such as "1" and Flags combinations such as "A, B" are skipped. A null
                // item throws ArgumentNullException, and a T that is not an enum throws
                // ArgumentException.
                if (System.Enum.IsDefined(typeof(T), o))
                    rvalues.Add((T)System.Enum.Parse(typeof(T), o, false));
            }
            return rvalues.ToArray();
        }

        /// <summary>
        /// Returns an emum of indicated type, but only if the value string can parse to one of it's defined values.
        /// If it cannot parse or finds an undefined value, it will just return a 'default'
        /// </summary>
        /// <typeparam name="T">An Enum type to return</typeparam>
        /// <param name="value">The string to be parsed in to one of the defined values.</param>
        /// <returns>The concrete (non-Flags types) enum for the given string. If not an undefined enum.</returns>
        public static T Convert<T>(string value) where T : struct
        {
            // The same exact-name rule applies: a different casing, a number or a combined Flags
            // string falls through to default.
            if (System.Enum.IsDefined(typeof(T), value)) //Will only be defined if value is in String type enum list
                return (T)System.Enum.Parse(typeof(T), value, false);
            // default(T) is the zero value, which need not be a defined member. Callers cannot
            // tell it apart from a successful parse of the zero member; the out overload exists
            // for that.
            return default(T);
        }

        /// <summary>
        /// Returns an emum of indicated type, but only if the value string can parse to one of it's defined values.
        /// If it cannot parse or find an undefined value, it will just return a 'default' and a value indicating that a result was not found. 
        /// </summary>
        /// <typeparam name="T">An Enum type to return</typeparam>
        /// <param name="value">The string to be parsed in to one of the defined values.</param>
        /// <param name="result">The concrete (non-Flags types) enum for the given string. If not returns an undefined enum.</param>
        /// <returns>A bool indicating if the value was successfully converted or not.</returns>
        public static bool Convert<T>(string value, out T result) where T : struct
        {
            if (System.Enum.IsDefined(typeof(T), value)) //Will only be defined if value is in String type enum list
            {
                // Parse is case-sensitive (ignoreCase false), matching what IsDefined accepted, so
                // it cannot throw here.
                result = (T)System.Enum.Parse(typeof(T), value, false);
                return true;
            }
            // result is always assigned, as an out parameter requires, even on failure.
            result = default(T);
            return false;
        }

    }
}
