using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
{
    /// <summary>The registration step "Other Details", in the shape all steps share.</summary>
    public class AddNewChildOtherPage : ContentPageBase<AddNewChildOtherForm>
    {
        public AddNewChildOtherPage()
        {
            Content = new RegistrationStepView();
        }
    }
}
