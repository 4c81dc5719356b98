/*
 * Attribute holding a lower bound for a property or field; GetValidator returns a new MinValidator
 * with that bound on every call.
 */
using System;

namespace Lanvania.Common.Settings.Validation
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class MinAttribute : Attribute, IValidationAttribute
    {
        private readonly long _minValue;

        public MinAttribute(long minValue)
        {
            _minValue = minValue;
        }

        public ValidatorBase GetValidator()
        {
            return new MinValidator(_minValue);
        }
    }
}
