/*
 * Contract for one validation rule: Check reports whether a value passes, paired with a settable
 * ValidationMessage.
 */
namespace pelriTia.MobileApp.Library.FormValidation
{
    public interface IValidationRule<T>
    {
        string ValidationMessage { get; set; }

        bool Check(T value);
    }
}
