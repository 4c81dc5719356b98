/*
 * Attribute marking a property or field whose value must be a non-empty string; GetValidator
 * returns a new NotNullOrEmptyValidator.
 */
using System;

namespace Lanvania.Common.Settings.Validation
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class NotNullOrEmptyAttribute : Attribute, IValidationAttribute
    {
        public ValidatorBase GetValidator()
        {
            return new NotNullOrEmptyValidator();
        }
    }
}
