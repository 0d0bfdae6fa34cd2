/*
 * Page for TeacherResourcesForm whose back button defers to the bound view model's menu handling.
 */
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.Resources;
using Xamarin.Forms;
namespace pelriTia.MobileApp.Views.UserModules.Resources;

public partial class TeacherResourcesPage : ContentPageBase<TeacherResourcesForm>
{
    public TeacherResourcesPage()
    {
        InitializeComponent();
    }
    protected override bool OnBackButtonPressed()
    {
        // A context that is not a ViewModelBase yields null and is skipped.
        ViewModelBase viewModel = BindingContext as ViewModelBase;
        if (viewModel != null)
            viewModel.HandleMenuSelectionOnBack();
        // Returning true cancels the default back navigation.
        return true;
    }
}
