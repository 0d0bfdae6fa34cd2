/*
 * Gives the page a parameterless constructor whose body just loads the page's XAML layout.
 */
using pelriTia.SharedModels.ExceptionHandling;
using pelriTia.MobileApp.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class CommunicationDetails : ContentPageBase<CommunicationDetailsForm>
  {
    public CommunicationDetails()
    {
      // Elements named in the XAML stay null until this call builds them.
      InitializeComponent();
    }
  }
}
