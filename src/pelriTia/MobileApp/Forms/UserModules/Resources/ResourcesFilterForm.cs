/*
 * The page reuses the base loading on the same child route. After each load, it builds its course
 * choices from the loaded resources. Its Narrow replaces the base text search, so SearchText has
 * no effect here. Until a search click passes the date check, Narrow returns every resource; after
 * that, each later refresh also applies the current dates, course and term. The constructor starts
 * the term and resource loads without awaiting them, so they run side by side and either can
 * finish first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using AutoMapper;
using pelriTia.Common.ViewModels;
using pelriTia.MobileApp.Helpers;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.Resources
{
    /// <summary>
    /// The filter of the child's resources: its search narrows the list to the resources dated
    /// from FromDate to ToDate, of the chosen course and term (all courses and terms when none is
    /// chosen).
    /// </summary>
    public class ResourcesFilterForm : ResourceListForm
    {
        #region Variable(s)

        /// <summary>
        /// The default range runs from one month before today to today; for example, on 15 March it
        /// is 15 February to 15 March.
        /// </summary>
        private DateTime _fromDate = DateTime.Today.AddMonths(-1);
        private DateTime _toDate = DateTime.Today;
        private bool _dateErrorMessageVisibility;
        /// <summary>
        /// False until the first valid search, and nothing sets it back to false afterwards.
        /// </summary>
        private bool _isFiltered;
        private IList<BindableResourceClassView> _courseList = new List<BindableResourceClassView>();
        private BindableResourceClassView _selectedCourse;
        private IList<BindableResourcesPickListItem> _termList = new List<BindableResourcesPickListItem>();
        private BindableResourcesPickListItem _selectedTerm;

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

        public IList<BindableResourceClassView> CourseList
        {
            get { return _courseList; }
            set { this.RaiseAndSetIfChanged(ref _courseList, value); }
        }

        public BindableResourceClassView SelectedCourse
        {
            get { return _selectedCourse; }
            set { this.RaiseAndSetIfChanged(ref _selectedCourse, value); }
        }

        public IList<BindableResourcesPickListItem> TermList
        {
            get { return _termList; }
            set { this.RaiseAndSetIfChanged(ref _termList, value); }
        }

        public BindableResourcesPickListItem SelectedTerm
        {
            get { return _selectedTerm; }
            set { this.RaiseAndSetIfChanged(ref _selectedTerm, value); }
        }

        #endregion Public Properties

        #region Constructor(s)

        public ResourcesFilterForm(IScreen hostscreen = null) : base(hostscreen)
        {
            SearchClickCommand = new Command(SearchClicked);
            // GetTermList is async void and returns at its first await, so the constructor neither
            // waits for it nor sees its errors.
            GetTermList();
            GetResourceList();
        }

        #endregion Constructor(s)

        #region Protected Methods

        protected override string ResourceListUrl => string.Format(TextResource.StudentResourceListApiUrl, AppSettings.Current.SelectedStudent?.ItemId);

        /// <summary>The courses to choose from are those of the child's resources.</summary>
        protected override void ResourcesLoaded(List<BindableResourceView> resources)
        {
            // Courses are distinct by CurriculumId, and each takes its name from the first
            // resource in its group; resources without an id are left out. For example, resources
            // with ids A, A and B give two courses. The list is rebuilt on each load, but Narrow
            // matches by id, so an earlier SelectedCourse still filters correctly.
            CourseList = resources.Where(resource => !string.IsNullOrEmpty(resource.CurriculumId))
                .GroupBy(resource => resource.CurriculumId)
                .Select(course => new BindableResourceClassView { CurriculumId = course.Key, CurriculumName = course.First().CurriculumName })
                .ToList();
        }

        protected override IEnumerable<BindableResourceView> Narrow(IEnumerable<BindableResourceView> resources)
        {
            if (!_isFiltered)
                return resources;
            // Only the date parts are compared, and both ends are inclusive: with 1 to 31 March, a
            // resource dated 31 March at 18:00 is kept. A null course or term places no limit.
            return resources.Where(resource => resource.ResourceDate.Date >= FromDate.Date && resource.ResourceDate.Date <= ToDate.Date
                && (SelectedCourse == null || resource.CurriculumId == SelectedCourse.CurriculumId)
                && (SelectedTerm == null || resource.TermId == SelectedTerm.ItemId));
        }

        #endregion Protected Methods

        #region Command/Button Clicked(s)

        private void SearchClicked()
        {
            // The error shows only when FromDate is after ToDate, and in that case the list is
            // left as it is. Equal dates are accepted.
            DateErrorMessageVisibility = FromDate.Date > ToDate.Date;
            if (DateErrorMessageVisibility)
                return;
            _isFiltered = true;
            ShowResources();
        }

        #endregion Command/Button Clicked(s)

        #region Private Method(s)

        private async void GetTermList()
        {
            try
            {
                var terms = await ApiHelper.GetObject<List<PickListItem>>(string.Format(TextResource.ResourceTermListApiUrl, AppSettings.Current.SelectedStudent?.ItemId),
                    false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                // A null response gives an empty term list.
                TermList = Mapper.Map<List<BindableResourcesPickListItem>>(terms ?? new List<PickListItem>());
            }
            catch (Exception ex)
            {
                // On failure, TermList keeps its previous contents, which are empty on the first
                // load.
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Private Method(s)
    }
}
