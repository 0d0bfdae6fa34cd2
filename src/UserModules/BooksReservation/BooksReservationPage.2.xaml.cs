using pelriTia.Common.Framework.Forms.Controls;
using pelriTia.Common.Framework.Forms.Pages;
using pelriTia.MobileApp.DependencyServices;
using pelriTia.MobileApp.Forms.Base;
using pelriTia.MobileApp.Utilities;
using pelriTia.Portal.ViewModels.Client;
using pelriTia.Portal.ViewModels.Common;
using pelriTia.Portal.ViewModels.Common.Constants;
using pelriTia.Portal.ViewModels.Converter.Client;
using pelriTia.Portal.ViewModels.Common.RequestParameters;
using pelriTia.Common.Framework.Extensions.ErrorHandler;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Views.UserModules.OrderBookModule;

namespace pelriTia.MobileApp.Views.UserModules.BooksReservation
{
    public partial class BooksReservationPage : ContentPage
    {
        #region Constructor

        public BooksReservationPage(BooksReservationViewModel viewModel)
        {
            InitializeComponent();
            // Item cells reach CheckBoxCheckedCommand and IsListviewEnabled through the list
            // view's BindingContext, so they need this view model.
            BindingContext = viewModel;
        }

        #endregion

        #region Event handling methods

        /// <summary>
        /// Page apperaing override method
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            #region Local variables

            // Throws if BindingContext was replaced with another type; if it was cleared, the next
            // line throws instead.
            var context = (BooksReservationViewModel)BindingContext;

            #endregion

            #region Update view model

            // Runs on every appearance, including returning to this page from another one, so the
            // page's data is refreshed each time, not only on first open.
            context.OnAppearingCommand.Execute(null);

            #endregion
        }
        #endregion
    }
}
