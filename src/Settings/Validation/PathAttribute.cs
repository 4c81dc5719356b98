/*
 * Attribute whose public fields AllowEmpty and AllowedExtensions are set by name where it is
 * applied; GetValidator passes both into a new PathValidator.
 */
using System;

namespace Lanvania.Common.Settings.Validation
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class PathAttribute : Attribute, IValidationAttribute
    {
        public bool AllowEmpty;
        public string[] AllowedExtensions;

        public ValidatorBase GetValidator()
        {
            return new PathValidator { AllowEmpty = AllowEmpty, AllowedExtensions = AllowedExtensions};
        }
    }
}
