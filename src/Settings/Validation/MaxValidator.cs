/*
 * Accepts a value that converts to a long no greater than MaxValue. The parameterless constructor
 * and settable property let XmlSerializer recreate it.
 */
using System;

namespace Lanvania.Common.Settings.Validation
{
    public class MaxValidator : ValidatorBase
    {
        public long MaxValue { get; set; }

        public MaxValidator()
        {
        }

        public MaxValidator(long maxValue)
        {
            MaxValue = maxValue;
        }

        public override bool IsValid(object value)
        {
            try
            {
                // Convert.ToInt64 rounds fractions, so 10.4 passes a maximum of 10. Null converts
                // to 0, and non-numeric text throws and fails in the catch.
                long amount = Convert.ToInt64(value);

                return amount <= MaxValue;
            }
            catch
            {
                return false;
            }
        }

        public override string GetErrorMessage()
        {
            return string.Format("The value must be less than {0}", MaxValue);
        }

        public override ValidatorBase Copy()
        {
            return new MaxValidator(MaxValue);
        }

        public override string ToString()
        {
            return string.Format("Must be {0} or less", MaxValue);
        }
    }
}
