/*
 * Contract for anything that carries a settable IsValid flag, alongside IValidationRule in the
 * form validation namespace.
 */
namespace pelriTia.MobileApp.Library.FormValidation
{
    public interface IValidity
    {
        bool IsValid { get; set; }
    }
}
