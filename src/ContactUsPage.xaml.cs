/*
 * Sets up a contact page whose binding context is a new ContactUsForm, with a back button that
 * hands control to the view model. ContentPageBase remembers the last view model and calls
 * ViewModelBound when a new one appears.
 */
using System.ComponentModel.Design.Serialization;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUsPage : ContentPageBase<Forms.ContactUsForm>
    {
        public ContactUsPage()
        {
            InitializeComponent();

            BindingContext = new Forms.ContactUsForm(null);
        }

        protected override bool OnBackButtonPressed()
        {
            if (BindingContext is Forms.ViewModelBase baseViewModel)
                baseViewModel.HandleMenuSelectionOnBack();
            // Returning true marks the back press handled, so the page stays even when the context
            // is not a ViewModelBase.
            return true;
        }
    }

    public class ContentPageBase<TViewModel> : ReactiveUI.XamForms.ReactiveContentPage<TViewModel> where TViewModel : class
    {
        TViewModel _boundViewModel;

        /// <summary>Called once for each view model that the page is given.</summary>
        protected virtual void ViewModelBound(TViewModel viewModel)
        {
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // A null ViewModel, or the same instance again, causes no call.
            if (ViewModel != null && ViewModel != _boundViewModel)
                ViewModelBound(_boundViewModel = ViewModel);
        }
    }
}
