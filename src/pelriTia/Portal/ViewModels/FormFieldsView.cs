/*
 * Declares a form-fields type that has no members.
 */
namespace pelriTia.Portal.ViewModels
{
    public class FormFieldsView
    {
    }
}
