using pelriTia.MobileApp.Forms;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.PopUpViews
{
    /// <summary>
    /// The side menu: the modules of AppSettings.Current.MenuStructureList and the user's
    /// children. A chosen child becomes AppSettings.Current.SelectedStudent and the page's Form
    /// reloads its data for it.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SideMenuPanel : PopupPage
    {
        readonly ViewModelBase _pageForm;

        public SideMenuPanel(ViewModelBase pageForm)
        {
            _pageForm = pageForm;
            InitializeComponent();
            BindingContext = new SideMenuPanelForm(null);
        }

        void MenuTapped(object sender, ItemTappedEventArgs e)
        {
            ((SideMenuPanelForm)BindingContext).ListTappedCommand.Execute(e.Item);
        }

        async void StudentTapped(object sender, ItemTappedEventArgs e)
        {
            AppSettings.Current.SelectedStudent = (BindableStudentPickListItem)e.Item;
            await PopupNavigation.Instance.RemovePageAsync(this, true);
            _pageForm.GetStudentData();
        }
    }
}
