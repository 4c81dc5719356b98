using System;
using System.Reflection;

namespace Lanvania.Common.Util
{
    public static class AssemblyUtil
    {
        /// <summary>
        /// Returns the type of the given full name from the named assembly, which may be given by
        /// its full or its short name. Throws if either cannot be found.
        /// </summary>
        public static Type GetType(string typeName, string assemblyName)
        {
            return Assembly.Load(assemblyName).GetType(typeName, true);
        }
    }
}
