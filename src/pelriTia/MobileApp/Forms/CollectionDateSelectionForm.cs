/*
 * Loads the collection dates for the student chosen in a BooksReservationForm as soon as the form
 * is built, and lets the user pick one. The two forms share state through the reservation
 * reference passed in. A tapped date is written into that reservation, its save-and-confirm
 * controls are turned on, and the router then navigates back to it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using pelriTia.MobileApp.Forms.UserModules.BooksReservation;
using pelriTia.MobileApp.Helpers;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The collection dates that the portal offers for the reservation's child; the tapped one
    /// goes back to the reservation, which can then be saved.
    /// </summary>
    public class CollectionDateSelectionForm : ViewModelBase
    {
        #region Variable(s)

        readonly BooksReservationForm _reservation;
        IList<string> _collectionDates = new List<string>();

        #endregion Variable(s)

        #region Command(s)

        public ICommand DateSelectedCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public IList<string> CollectionDates
        {
            get => _collectionDates;
            set => this.RaiseAndSetIfChanged(ref _collectionDates, value);
        }

        #endregion Public Properties

        #region Constructor(s)

        public CollectionDateSelectionForm(BooksReservationForm reservation = null, IScreen hostscreen = null) : base(hostscreen)
        {
            _reservation = reservation;
            BackVisible = true;
            DateSelectedCommand = new Command<string>(date =>
            {
                // With no reservation there is nowhere to store the date, so a tap does nothing
                // and the page stays open.
                if (_reservation == null)
                    return;
                _reservation.SelectedDateTime = date;
                _reservation.SaveAndConfirmVisibility = true;
                HostScreen.Router.NavigateBack.Execute().Subscribe();
            });
            // This call is not awaited. The constructor returns while the request runs, and
            // CollectionDates updates the page when the response arrives.
            LoadCollectionDates();
        }

        #endregion Constructor(s)

        #region Private Methods

        async void LoadCollectionDates()
        {
            try
            {
                // The student id comes from the reservation. A null response becomes an empty
                // list, so the page shows no dates instead of a null list.
                CollectionDates = await ApiHelper.GetObject<List<string>>(string.Format(TextResource.CollectionDatesApiUrl,
                    _reservation?.SelectedStudentForBooksReservation?.StudentId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled)
                    ?? new List<string>();
            }
            catch (Exception ex)
            {
                // Errors are shown under this page's title; the list keeps its empty starting
                // value.
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Private Methods
    }
}
