using pelriTia.MobileApp.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]

    /// <summary>
    /// Form : Data Collection : Decleration Form Page
    /// Form which a teacher can fill for his students
    /// This page has a view model of type <see cref="pelriTia.MobileApp.Forms.DataCollectionMainForm"/>
    /// <see cref="pelriTia.MobileApp.Forms.DataCollectionMainForm"/>
    /// </summary>
    public partial class DataCollectionMainPage : ContentPageBase<DataCollectionMainForm>
	{
		/// <summary>
		/// Everything the page shows binds to DataCollectionMainForm through ContentPageBase; this
		/// constructor sets no binding context of its own.
		/// </summary>
		public DataCollectionMainPage ()
		{
			// Builds the compiled XAML; the x:Reference to dataCollectionMainPage inside row
			// templates resolves only after this runs.
			InitializeComponent();
        }
	}
}
