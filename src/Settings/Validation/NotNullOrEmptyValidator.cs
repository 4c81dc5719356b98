/*
 * Validator that passes only strings with at least one character.
 */
namespace Lanvania.Common.Settings.Validation
{
    public class NotNullOrEmptyValidator : ValidatorBase
    {
        public override bool IsValid(object value)
        {
            // Any non-string value, such as the number 5, becomes null here and therefore fails.
            var amount = value as string;

            return !string.IsNullOrEmpty(amount);
        }

        public override string GetErrorMessage()
        {
            return "The value cannot be null or empty";
        }

        public override ValidatorBase Copy()
        {
            return new NotNullOrEmptyValidator();
        }

        public override string ToString()
        {
            return "Cannot be null or blank";
        }
    }
}
