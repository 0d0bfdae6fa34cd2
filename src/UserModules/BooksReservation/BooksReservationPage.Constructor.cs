using pelriTia.MobileApp.Forms.UserModules.BooksReservation;

namespace pelriTia.MobileApp.Views.UserModules.BooksReservation
{
    public partial class BooksReservationPage : ContentPageBase<BooksReservationForm>
    {
        #region Constructor

        public BooksReservationPage(BooksReservationForm viewModel) : this()
        {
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
            var context = (BooksReservationForm)BindingContext;

            #endregion

            #region Update view model

            // Runs on every appearance, including returning to this page from the collection date.
            context.OnAppearingCommand.Execute(null);

            #endregion
        }
        #endregion
    }
}
