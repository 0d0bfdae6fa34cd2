/*
 * Builds on the incident search with a second tab of vaccination records. One flag,
 * IsIncidentsVisible, drives both tabs, their opacities and the filter button, and its setter
 * announces each of those computed values. Loading fetches incidents through the base search and
 * then the vaccinations, each with its own error handling. The filter popup is given this form as
 * its binding, so the popup's search runs the override here, which closes the popup before
 * reloading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using pelriTia.MobileApp.Helpers;
using pelriTia.MobileApp.Views.UserModules.Medical;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.Medical
{
    /// <summary>
    /// The selected child's medical records: the incidents and ailments tab, which the filter
    /// popup narrows to a type and dates, and the vaccination records tab.
    /// </summary>
    public class MedicalForm : MedicalSearchForm
    {
        #region Variable(s)

        /// <summary>
        /// Incidents is the tab shown first.
        /// </summary>
        private bool _isIncidentsVisible = true;
        private IList<VaccinationRecordView> _vaccinationRecordsList = new List<VaccinationRecordView>();
        private bool _isVaccinationNoDataFoundVisibility;

        #endregion Variable(s)

        #region Command(s)

        public ICommand IncidentsTabbedCommand { get; set; }
        public ICommand VaccinationTabbedCommand { get; set; }
        public ICommand FilterClickCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public bool IsIncidentsVisible
        {
            get { return _isIncidentsVisible; }
            set
            {
                this.RaiseAndSetIfChanged(ref _isIncidentsVisible, value);
                // IsVaccinationVisible, the search button and both opacities are computed from
                // this flag, so each is announced here; without this the bound views would keep
                // showing the old tab.
                this.RaisePropertyChanged(nameof(IsVaccinationVisible));
                this.RaisePropertyChanged(nameof(IsSearchButtonVisible));
                this.RaisePropertyChanged(nameof(IncidentstButtonOpacity));
                this.RaisePropertyChanged(nameof(VaccinationButtonOpacity));
            }
        }

        public bool IsVaccinationVisible => !IsIncidentsVisible;

        /// <summary>The filter is of incidents: it shows on their tab.</summary>
        public bool IsSearchButtonVisible => IsIncidentsVisible;

        public double IncidentstButtonOpacity => IsIncidentsVisible ? 1 : 0.5;

        public double VaccinationButtonOpacity => IsVaccinationVisible ? 1 : 0.5;

        public IList<VaccinationRecordView> VaccinationRecordsList
        {
            get { return _vaccinationRecordsList; }
            set { this.RaiseAndSetIfChanged(ref _vaccinationRecordsList, value); }
        }

        public bool IsVaccinationNoDataFoundVisibility
        {
            get { return _isVaccinationNoDataFoundVisibility; }
            set { this.RaiseAndSetIfChanged(ref _isVaccinationNoDataFoundVisibility, value); }
        }

        #endregion Public Properties

        #region Constructor(s)

        public MedicalForm(IScreen hostscreen = null) : base(hostscreen)
        {
            IncidentsTabbedCommand = new Command(() => IsIncidentsVisible = true);
            VaccinationTabbedCommand = new Command(() => IsIncidentsVisible = false);
            // The popup gets this form itself, so its date, type and search bindings act on the
            // fields the incident list is loaded from.
            FilterClickCommand = new Command(async () => await PopupNavigation.Instance.PushAsync(new MedicalFilterPage(this), true));
            GetStudentData();
        }

        #endregion Constructor(s)

        #region Public Methods

        /// <summary>Loads the incidents and the vaccinations of AppSettings.Current.SelectedStudent.</summary>
        public override async void GetStudentData()
        {
            // GetIncidents catches its own errors, so a failed incident load does not stop the
            // vaccinations from loading. On this first load no type is chosen yet, so the request
            // goes out with an empty type and the default one-year range.
            await GetIncidents();
            try
            {
                VaccinationRecordsList = await ApiHelper.GetObject<List<VaccinationRecordView>>(string.Format(TextResource.VaccinationRecordsApiUrl,
                    AppSettings.Current.SelectedStudent?.ItemId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<VaccinationRecordView>();
                // Set only on success; a failed request leaves the flag as it was.
                IsVaccinationNoDataFoundVisibility = !VaccinationRecordsList.Any();
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Public Methods

        #region Command/Button Clicked(s)

        protected override async void SearchClicked()
        {
            // A refused search leaves the popup open with its error messages showing.
            if (IsSearchRefused())
                return;
            // The popup is closed before the reload, so the results arrive on the page itself.
            await PopupNavigation.Instance.PopAsync(true);
            await GetIncidents();
        }

        #endregion Command/Button Clicked(s)
    }
}
