using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules.CovidTest;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.CovidTest;

public partial class TestDetails : ContentPageBase<TestDetailsForm>
{
    public TestDetails()
    {
	    InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Rows change height when an entry's details are shown or hidden; "ExpandCollapse"
        // has the list re-measure them.
        MessagingCenter.Subscribe<string>(this, "ExpandCollapse", (arg) =>
        {
            ForceNativeTableUpdate(listview);
        });
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        MessagingCenter.Unsubscribe<string>(this, "ExpandCollapse");
    }

    protected override bool OnBackButtonPressed()
    {
        var pageContext = this.BindingContext as ViewModelBase;
        if (pageContext != null)
        {
            pageContext.HandleMenuSelectionOnBack();
        }
        // Returning true always suppresses the default back navigation, even without a
        // ViewModelBase context.
        return true;
    }     

    public void ForceNativeTableUpdate(ListView listView)
    {
        // The Android RecyclerView refresh has no platform here: Xamarin.Forms re-measures the
        // rows itself.
    }
}
