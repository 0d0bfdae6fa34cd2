/*
 * Holds the incident search state shared with MedicalForm: a date range, a type chosen from a list
 * the portal supplies, and the matching incident list. Building the form fetches the type list
 * without waiting. The search command calls the virtual SearchClicked, which checks the input
 * through IsSearchRefused and, if it is accepted, reloads through GetIncidents. A derived form may
 * override it to add steps, as MedicalForm does to close its popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using pelriTia.Common.ViewModels;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.Medical
{
    /// <summary>
    /// The search of the selected child's incidents and ailments: a type is needed and the From
    /// date may not be after the To date; then the portal's records of those dates and type show.
    /// </summary>
    public class MedicalSearchForm : ViewModelBase
    {
        #region Variable(s)

        /// <summary>
        /// The default range runs from one year before today up to today.
        /// </summary>
        private DateTime _fromDate = DateTime.Today.AddYears(-1);
        private DateTime _toDate = DateTime.Today;
        private bool _dateErrorMessageVisibility;
        private IList<PickListItem> _medicalIncidentsTypeList = new List<PickListItem>();
        private PickListItem _selectedType;
        private bool _isTypeErrVisible;
        private IList<MedicalIncidentView> _incidantsAndAilmentsDataList = new List<MedicalIncidentView>();
        private bool _isIncidentsAndAilmentsNoDataFoundVisibility;

        #endregion Variable(s)

        #region Command(s)

        public ICommand SearchClickCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public DateTime FromDate
        {
            get { return _fromDate; }
            set { this.RaiseAndSetIfChanged(ref _fromDate, value); }
        }

        public DateTime ToDate
        {
            get { return _toDate; }
            set { this.RaiseAndSetIfChanged(ref _toDate, value); }
        }

        public bool DateErrorMessageVisibility
        {
            get { return _dateErrorMessageVisibility; }
            set { this.RaiseAndSetIfChanged(ref _dateErrorMessageVisibility, value); }
        }

        public IList<PickListItem> MedicalIncidentsTypeList
        {
            get { return _medicalIncidentsTypeList; }
            set { this.RaiseAndSetIfChanged(ref _medicalIncidentsTypeList, value); }
        }

        public PickListItem SelectedType
        {
            get { return _selectedType; }
            set { this.RaiseAndSetIfChanged(ref _selectedType, value); }
        }

        public bool IsTypeErrVisible
        {
            get { return _isTypeErrVisible; }
            set { this.RaiseAndSetIfChanged(ref _isTypeErrVisible, value); }
        }

        public IList<MedicalIncidentView> IncidantsAndAilmentsDataList
        {
            get { return _incidantsAndAilmentsDataList; }
            set { this.RaiseAndSetIfChanged(ref _incidantsAndAilmentsDataList, value); }
        }

        public bool IsIncidentsAndAilmentsNoDataFoundVisibility
        {
            get { return _isIncidentsAndAilmentsNoDataFoundVisibility; }
            set { this.RaiseAndSetIfChanged(ref _isIncidentsAndAilmentsNoDataFoundVisibility, value); }
        }

        public string NoDataFound => TextResource.NoMedicalRecordFoundText;

        #endregion Public Properties

        #region Constructor(s)

        public MedicalSearchForm(IScreen hostscreen = null) : base(hostscreen)
        {
            // The delegate is built from a virtual method, so a tap runs the most derived override
            // rather than this class's version.
            SearchClickCommand = new Command(SearchClicked);
            // Not awaited: the constructor returns before the types arrive, and the picker fills
            // when MedicalIncidentsTypeList is set.
            GetIncidentTypes();
        }

        #endregion Constructor(s)

        #region Command/Button Clicked(s)

        protected virtual async void SearchClicked()
        {
            if (!IsSearchRefused())
                await GetIncidents();
        }

        #endregion Command/Button Clicked(s)

        #region Protected Method(s)

        /// <summary>Shows what the search lacks: a type, or dates in order.</summary>
        protected bool IsSearchRefused()
        {
            // Both checks run every time, so an error corrected since the last try is hidden
            // again, and two problems show together. Example: with no type chosen and From after
            // To, both flags are set and the search is refused.
            IsTypeErrVisible = SelectedType == null;
            DateErrorMessageVisibility = FromDate > ToDate;
            return IsTypeErrVisible || DateErrorMessageVisibility;
        }

        /// <summary>Loads the child's incidents from FromDate to ToDate, of SelectedType if one is chosen.</summary>
        protected async Task GetIncidents()
        {
            try
            {
                // Dates are sent as four-digit year, month and day, with no time part. With no
                // type chosen, SelectedType?.ItemId is null and string.Format writes an empty
                // string in that place.
                IncidantsAndAilmentsDataList = await ApiHelper.GetObject<List<MedicalIncidentView>>(string.Format(TextResource.MedicalIncidentsApiUrl,
                    AppSettings.Current.SelectedStudent?.ItemId, FromDate.ToString("yyyy-MM-dd"), ToDate.ToString("yyyy-MM-dd"),
                    SelectedType?.ItemId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<MedicalIncidentView>();
                // A null reply became an empty list above, so an empty answer shows the no-record
                // message.
                IsIncidentsAndAilmentsNoDataFoundVisibility = !IncidantsAndAilmentsDataList.Any();
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Protected Method(s)

        #region Private Method(s)

        private async void GetIncidentTypes()
        {
            try
            {
                // A null reply gives an empty picker rather than a null list.
                MedicalIncidentsTypeList = await ApiHelper.GetObject<List<PickListItem>>(TextResource.MedicalIncidentTypesApiUrl, false, true, true, ApiHelper.CacheTypeParam.CachingDisabled)
                    ?? new List<PickListItem>();
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Private Method(s)
    }
}
