/*
 * Loads the students of one agenda item, with whether each submitted, and shows a filtered view of
 * them. The constructor starts GetSubmissions, which keeps the full mapped list in _allStudents
 * and builds the distinct class names. ApplyFilter then rebuilds AgendaClassStudentList from that
 * stored list each time it runs. Choosing a class filters at once, while the search text and the
 * submitted-only box take effect through their commands.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using AutoMapper;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.Calendar
{
    /// <summary>
    /// The students of a teacher's post and what they submitted, narrowed by class, by a search
    /// on the name and to those who submitted.
    /// </summary>
    public class ViewSubmissionsForm : ViewModelBase
    {
        #region Public property

        /// <summary>
        /// Every student the portal returned for the agenda. Filtering only reads this list, so
        /// clearing a filter brings rows back without another request.
        /// </summary>
        List<BindableAgendaClassStudentView> _allStudents = new List<BindableAgendaClassStudentView>();

        ObservableCollection<BindableAgendaClassStudentView> _agendaClassStudentList = new ObservableCollection<BindableAgendaClassStudentView>();
        public ObservableCollection<BindableAgendaClassStudentView> AgendaClassStudentList
        {
            get => _agendaClassStudentList;
            set => this.RaiseAndSetIfChanged(ref _agendaClassStudentList, value);
        }

        ObservableCollection<string> _classList = new ObservableCollection<string>();
        public ObservableCollection<string> ClassList
        {
            get => _classList;
            set => this.RaiseAndSetIfChanged(ref _classList, value);
        }

        string _selectedClass;
        public string SelectedClass
        {
            get => _selectedClass;
            // Filtering runs right after the new value is stored, so picking a class updates the
            // list without a command. A null or empty class means all classes.
            set { this.RaiseAndSetIfChanged(ref _selectedClass, value); ApplyFilter(); }
        }

        string _searchText;
        public string SearchText
        {
            get => _searchText;
            // Setting the text does not filter. The list changes only when SearchClickCommand runs
            // ApplyFilter.
            set => this.RaiseAndSetIfChanged(ref _searchText, value);
        }

        bool _isSubmittedOnly;
        public bool IsSubmittedOnly
        {
            get => _isSubmittedOnly;
            // Like SearchText, ticking the box does not filter by itself;
            // IsSubmittedCheckboxChangeCommand runs ApplyFilter.
            set => this.RaiseAndSetIfChanged(ref _isSubmittedOnly, value);
        }

        bool _isAcademicYearsVisible;
        public bool IsAcademicYearsVisible
        {
            get => _isAcademicYearsVisible;
            set => this.RaiseAndSetIfChanged(ref _isAcademicYearsVisible, value);
        }

        public bool IsSubmittedOnlyVisible => true;

        public ICommand SearchClickCommand { get; set; }
        public ICommand IsSubmittedCheckboxChangeCommand { get; set; }
        #endregion

        #region Constructors

        public ViewSubmissionsForm(BindableAgendaView agenda = null, IScreen hostscreen = null) : base(hostscreen)
        {
            PageTitle = TextResource.ViewSubmissionsPageTitle;
            SearchClickCommand = new Command(ApplyFilter);
            IsSubmittedCheckboxChangeCommand = new Command(ApplyFilter);
            // Without an agenda the form stays empty. The load is not awaited, so the lists fill
            // in after the constructor returns, and errors appear as an alert from GetSubmissions.
            if (agenda != null)
                GetSubmissions(agenda.AgendaId);
        }
        #endregion

        #region Private methods

        async void GetSubmissions(int agendaId)
        {
            try
            {
                // The request is made with caching disabled, so submissions come from the portal
                // rather than from a stored copy.
                var students = await ApiHelper.GetObject<List<AgendaClassStudentView>>(string.Format(TextResource.AgendaSubmissionsApiUrl, agendaId),
                    false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                // A null reply maps to an empty list, so the class list and the filtered list end
                // up empty instead of failing.
                _allStudents = Mapper.Map<List<BindableAgendaClassStudentView>>(students ?? new List<AgendaClassStudentView>());
                ClassList = new ObservableCollection<string>(_allStudents.Select(s => s.ClassName).Distinct());
                // The class picker shows only when there is a choice. Students from classes 5A and
                // 5B give two names and show it; students all from one class hide it.
                IsAcademicYearsVisible = ClassList.Count > 1;
                ApplyFilter();
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        void ApplyFilter()
        {
            // Builds a new collection rather than editing the old one, and all three conditions
            // must hold. An empty class, blank search or unticked box each let every student pass.
            // The search is trimmed and case-insensitive anywhere in the name, so " ann " matches
            // "Joanna".
            AgendaClassStudentList = new ObservableCollection<BindableAgendaClassStudentView>(_allStudents.Where(s =>
                (string.IsNullOrEmpty(SelectedClass) || s.ClassName == SelectedClass)
                && (string.IsNullOrWhiteSpace(SearchText) || s.StudentName.IndexOf(SearchText.Trim(), StringComparison.OrdinalIgnoreCase) >= 0)
                && (!IsSubmittedOnly || s.IsSubmitted)));
        }
        #endregion
    }
}
