/*
 * Loads the pick-up list of one trip for the selected student as soon as the form is constructed,
 * reading the server with caching disabled. The load is not awaited, so the constructor returns
 * first and the list appears when the property's change event fires.
 */
using System;
using System.Collections.Generic;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The pick-ups of the selected child's bus on one trip ("PickUp" to school, "DropOff" from
    /// school), from the portal.
    /// </summary>
    public class BusTrackingDetailForm : ViewModelBase
    {
        #region Variable(s)

        /// <summary>
        /// Starts empty, so the page binds to a list before the request answers.
        /// </summary>
        IList<BusAttendanceView> _busAttendanceList = new List<BusAttendanceView>();

        #endregion Variable(s)

        #region Public Properties

        public IList<BusAttendanceView> BusAttendanceList
        {
            get => _busAttendanceList;
            set => this.RaiseAndSetIfChanged(ref _busAttendanceList, value);
        }

        #endregion Public Properties

        #region Constructor(s)

        public BusTrackingDetailForm(string tripType, IScreen hostscreen = null) : base(hostscreen)
        {
            // Not awaited; any error is caught and shown inside GetBusAttendance.
            GetBusAttendance(tripType);
        }

        #endregion Constructor(s)

        #region Private Methods

        async void GetBusAttendance(string tripType)
        {
            try
            {
                // A null reply becomes an empty list. With no student selected, the ?. yields
                // null, which string.Format writes as an empty id in the URL.
                BusAttendanceList = await ApiHelper.GetObject<List<BusAttendanceView>>(string.Format(TextResource.BusAttendanceApiUrl,
                    AppSettings.Current.SelectedStudent?.ItemId, tripType), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled)
                    ?? new List<BusAttendanceView>();
            }
            catch (Exception ex)
            {
                // A failed request assigns nothing, so the list keeps its previous value.
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Private Methods
    }
}
