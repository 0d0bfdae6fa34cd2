using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using pelriTia.MobileApp.Forms;
using ReactiveUI;
using ReactiveUI.XamForms;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using Splat;


namespace pelriTia.MobileApp.Views
{
    /// <summary>
    /// Circular detail.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CircularDetail : ContentPageBase<CircularDetailForm>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:pelriTia.MobileApp.Views.CircularDetail"/> class.
        /// </summary>
        public CircularDetail()
        {
            // Builds the XAML tree, in which the attachment and download taps bind through
            // cirularDetailsPage, so the x:Name on the page root must stay as spelled for those
            // bindings to resolve.
            InitializeComponent();

        }
    }
}
