/*
 * Fetches the selected student's bus assignment at construction and again on each GetStudentData
 * call, then derives three flags from it. A trip counts as available when its bus number is
 * non-empty, and NoDataExist is set only when neither trip is available. The track command takes a
 * trip type string from the page. It builds a BusTrackingDetailForm with this form's title, which
 * loads its own data, and pushes that form on the host router.
 */
using System;
using System.Windows.Input;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The selected child's buses from the portal, to school and from school; "Track your bus"
    /// opens the pick-ups of that trip.
    /// </summary>
    public class BusTrackingForm : ViewModelBase
    {
        #region Variable(s)

        BusTrackingView _busTrackingInformation;
        bool _pickUpDataAvailable;
        bool _dropOffDataAvailable;
        bool _noDataExist;

        #endregion Variable(s)

        #region Command(s)

        public ICommand TrackButtonCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public BusTrackingView BusTrackingInformation
        {
            get => _busTrackingInformation;
            set => this.RaiseAndSetIfChanged(ref _busTrackingInformation, value);
        }

        public bool PickUpDataAvailable
        {
            get => _pickUpDataAvailable;
            set => this.RaiseAndSetIfChanged(ref _pickUpDataAvailable, value);
        }

        public bool DropOffDataAvailable
        {
            get => _dropOffDataAvailable;
            set => this.RaiseAndSetIfChanged(ref _dropOffDataAvailable, value);
        }

        public bool NoDataExist
        {
            get => _noDataExist;
            set => this.RaiseAndSetIfChanged(ref _noDataExist, value);
        }

        #endregion Public Properties

        #region Constructor(s)

        public BusTrackingForm(IScreen hostscreen = null) : base(hostscreen)
        {
            // The trip type comes from the button's command parameter. Navigate is a
            // ReactiveCommand, and Execute returns an observable that does nothing until Subscribe
            // is called.
            TrackButtonCommand = new Command<string>(tripType =>
                HostScreen.Router.Navigate.Execute(new BusTrackingDetailForm(tripType) { PageTitle = PageTitle }).Subscribe());
            GetStudentData();
        }

        #endregion Constructor(s)

        #region Public Methods

        /// <summary>Loads the buses of AppSettings.Current.SelectedStudent.</summary>
        public override async void GetStudentData()
        {
            try
            {
                // A null reply leaves BusTrackingInformation null; the ?. below then makes both
                // flags false and NoDataExist true.
                BusTrackingInformation = await ApiHelper.GetObject<BusTrackingView>(string.Format(TextResource.BusTrackingApiUrl,
                    AppSettings.Current.SelectedStudent?.ItemId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                // For example, pick-up bus "12" and an empty drop-off number give pick-up true and
                // drop-off false, so NoDataExist is false.
                PickUpDataAvailable = !string.IsNullOrEmpty(BusTrackingInformation?.PickUpBusNumber);
                DropOffDataAvailable = !string.IsNullOrEmpty(BusTrackingInformation?.DropOffBusNumber);
                NoDataExist = !PickUpDataAvailable && !DropOffDataAvailable;
            }
            catch (Exception ex)
            {
                // A failed request assigns nothing, so the flags keep the values of the previous
                // load.
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Public Methods
    }
}
