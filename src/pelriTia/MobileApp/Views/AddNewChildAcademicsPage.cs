using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views
{
    /// <summary>The registration step "Academics Details", in the shape all steps share.</summary>
    public class AddNewChildAcademicsPage : ContentPageBase<AddNewChildAcademicsForm>
    {
        public AddNewChildAcademicsPage()
        {
            Content = new RegistrationStepView();
        }
    }
}
