/*
 * Accepts a value that converts to a long no smaller than MinValue. The parameterless constructor
 * and settable property let XmlSerializer recreate it.
 */
using System;

namespace Lanvania.Common.Settings.Validation
{
    public class MinValidator : ValidatorBase
    {
        public long MinValue { get; set; }

        public MinValidator()
        {
        }

        public MinValidator(long minValue)
        {
            MinValue = minValue;
        }

        public override bool IsValid(object value)
        {
            try
            {
                // Convert.ToInt64 rounds fractions, so 9.6 becomes 10 and passes a minimum of 10.
                // Null converts to 0, and non-numeric text throws and fails in the catch.
                long amount = Convert.ToInt64(value);

                return amount >= MinValue;
            }
            catch
            {
                return false;
            }
        }

        public override string GetErrorMessage()
        {
            return string.Format("The value must be greater than {0}", MinValue);
        }

        public override ValidatorBase Copy()
        {
            return new MinValidator(MinValue);
        }

        public override string ToString()
        {
            return string.Format("Must be {0} or greater", MinValue);
        }
    }
}
