/*
 * Starts the application: it loads App's XAML, runs the bootstrapper's steps in order, and sets
 * the page they build as MainPage. The static properties hold state that the rest of the app reads
 * and writes through App, such as the device ID, a refreshed token, the navigation service, and
 * the survey and data-collection flags. The assembly attribute compiles every XAML page at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace pelriTia.MobileApp
{
    public partial class App : Application
    {
        #region Public property

        public static bool IsInitialized { get; set; }
        /// <summary>
        /// Starts as an empty string, so readers get "" rather than null before a value is set.
        /// </summary>
        public static string DeviceID { get; set; } = string.Empty;
        public static string RefreshedToken { get; set; } = string.Empty;
        /// <summary>
        /// Created once with the class and has no setter, so every caller shares one instance.
        /// </summary>
        public static NavigationService NavigationService { get; } = new NavigationService();
        public static bool IsMandateSurvey { get; set; }
        public static bool IsSurveyFromLogin { get; set; }
        public static bool IsSurveyOn { get; set; }
        public static bool IsMandateDataCollection { get; set; }
        public static bool IsDataCollectionOn { get; set; }
        #endregion

        #region Constructors

        public App()
        {
            InitializeComponent();

            // The order AppBootsrapper asks for: mappings and cache first, then the router and the
            // login page, then the page that shows the router.
            var bootstrapper = new AppBootsrapper();
            bootstrapper.AppInitialization();
            bootstrapper.CheckForAutoLogin();
            MainPage = bootstrapper.CreateMainPage();
        }
        #endregion
    }
}
