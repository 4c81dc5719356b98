namespace Lanvania.Common.Settings.Validation
{
    /// <summary>
    /// An attribute that supplies a validator for the member it is placed on.
    /// </summary>
    public interface IValidationAttribute
    {
        ValidatorBase GetValidator();
    }
}
