using System;

namespace Lanvania.Common.Attributes
{
    /// <summary>
    /// Marks an assembly, type or member that shared code validation should skip.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly
                    | AttributeTargets.Class
                    | AttributeTargets.Property
                    | AttributeTargets.Field, AllowMultiple = true)]
    public class IgnoreForSharedCodeValidationAttribute : Attribute
    {
        /// <summary>
        /// The lower-cased type or namespace that should be ignored.
        /// </summary>
        public string TargetTypeOrNamespace { get; private set; }

        /// <summary>
        /// Ignores the element the attribute is placed on.
        /// </summary>
        public IgnoreForSharedCodeValidationAttribute()
        {
        }

        /// <summary>
        /// Ignores the given type or namespace.
        /// </summary>
        /// <param name="targetTypeOrNamespace">The type or namespace to ignore.</param>
        public IgnoreForSharedCodeValidationAttribute(string targetTypeOrNamespace)
        {
            // Stored lower-cased with the current culture, so comparisons must use lower-cased
            // names. A null argument throws NullReferenceException. The parameterless constructor
            // leaves this property null. AllowMultiple lets several targets be listed on one
            // element.
            TargetTypeOrNamespace = targetTypeOrNamespace.ToLower();
        }
    }
}
