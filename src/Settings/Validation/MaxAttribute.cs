/*
 * Attribute holding an upper bound for a property or field; GetValidator returns a new
 * MaxValidator with that bound on every call.
 */
using System;

namespace Lanvania.Common.Settings.Validation
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class MaxAttribute : Attribute, IValidationAttribute
    {
        private readonly long _maxValue;

        public MaxAttribute(long maxValue)
        {
            _maxValue = maxValue;
        }

        public ValidatorBase GetValidator()
        {
            return new MaxValidator(_maxValue);
        }
    }
}
