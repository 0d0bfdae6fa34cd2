/*
 * GetResourceList fetches the list from the route each subclass supplies and maps it to bindable
 * views. It keeps the full result in _resourceList and lets the subclass react through
 * ResourcesLoaded. ShowResources then rebuilds FilteredResourceList from whatever Narrow returns.
 * Search and pull-to-refresh both end in ShowResources. The unfiltered list stays in memory, so
 * narrowing again or relaxing the search needs no new request.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using AutoMapper;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.Resources
{
    /// <summary>
    /// What the resource pages share: the resources loaded from the portal, the ones shown after
    /// the search, pulling down to load them again, a resource's details and its attachment.
    /// </summary>
    public abstract class ResourceListForm : ViewModelBase
    {
        #region Variable(s)

        /// <summary>
        /// The full mapped result of the last successful load. Only GetResourceList replaces it,
        /// and Narrow reads it every time the shown list is rebuilt.
        /// </summary>
        private List<BindableResourceView> _resourceList = new List<BindableResourceView>();
        /// <summary>
        /// Replaced with a new collection on each ShowResources rather than edited in place.
        /// </summary>
        private ObservableCollection<BindableResourceView> _filteredResourceList = new ObservableCollection<BindableResourceView>();
        private bool _isNoRecordMsg;
        private bool _isRefreshing;
        private string _searchText;

        #endregion Variable(s)

        #region Command(s)

        public ICommand RefreshedCommand { get; set; }

        public ICommand SearchCommand { get; set; }

        public ICommand ArrowClickedCommand { get; set; }

        public ICommand AttachmentClickCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public ObservableCollection<BindableResourceView> FilteredResourceList
        {
            get { return _filteredResourceList; }
            set { this.RaiseAndSetIfChanged(ref _filteredResourceList, value); }
        }

        public bool IsNoRecordMsg
        {
            get { return _isNoRecordMsg; }
            set { this.RaiseAndSetIfChanged(ref _isNoRecordMsg, value); }
        }

        public string NoDataFound => TextResource.NoResourcesFoundText;

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set { this.RaiseAndSetIfChanged(ref _isRefreshing, value); }
        }

        public string SearchText
        {
            get { return _searchText; }
            set { this.RaiseAndSetIfChanged(ref _searchText, value); }
        }

        #endregion Public Properties

        #region Constructor(s)

        protected ResourceListForm(IScreen hostscreen = null) : base(hostscreen)
        {
            PageTitle = TextResource.ResourcesPageTitle;
            RefreshedCommand = new Command(async () =>
            {
                // GetResourceList catches its own exceptions, so this line is reached even when
                // the load fails, and the refresh spinner always stops.
                await GetResourceList();
                IsRefreshing = false;
            });
            // Searching only re-narrows the list already loaded; it sends no request.
            SearchCommand = new Command(ShowResources);
            ArrowClickedCommand = new Command<BindableResourceView>(ArrowClicked);
            AttachmentClickCommand = new Command<BindableResourceView>(AttachmentClicked);
        }

        #endregion Constructor(s)

        #region Public Methods

        /// <summary>Loads the resources from the portal at ResourceListUrl and shows them.</summary>
        public async Task GetResourceList()
        {
            try
            {
                // With caching disabled, each call goes to the portal.
                var resources = await ApiHelper.GetObject<List<ResourceView>>(ResourceListUrl, false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                // A null response becomes an empty list, so the page shows the no-records message
                // instead of failing on the mapping.
                _resourceList = Mapper.Map<List<BindableResourceView>>(resources ?? new List<ResourceView>());
                // The hook runs before ShowResources, so any state a subclass derives from the new
                // list is in place before that list is narrowed.
                ResourcesLoaded(_resourceList);
                ShowResources();
            }
            catch (Exception ex)
            {
                // On failure, _resourceList and FilteredResourceList keep their previous contents.
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>The portal route of the resources that the page lists.</summary>
        protected abstract string ResourceListUrl { get; }

        /// <summary>
        /// A hook for subclasses; here it does nothing.
        /// </summary>
        protected virtual void ResourcesLoaded(List<BindableResourceView> resources)
        {
        }

        /// <summary>The resources that the page shows: those whose title, description, course or
        /// author holds the search text.</summary>
        protected virtual IEnumerable<BindableResourceView> Narrow(IEnumerable<BindableResourceView> resources)
        {
            // Whitespace-only text trims to empty and shows every resource.
            var text = SearchText?.Trim();
            if (string.IsNullOrEmpty(text))
                return resources;
            // The match ignores case, so "alg" matches the title "Algebra". A null field gives
            // null, and null >= 0 is false, so a null field never matches.
            return resources.Where(resource => new[] { resource.Title, resource.Data, resource.CurriculumName, resource.UserName }
                .Any(value => value?.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0));
        }

        protected void ShowResources()
        {
            FilteredResourceList = new ObservableCollection<BindableResourceView>(Narrow(_resourceList));
            // Set after the new collection is assigned, so the message always reflects the list
            // being shown.
            IsNoRecordMsg = FilteredResourceList.Count == 0;
        }

        #endregion Protected Methods

        #region Command/Button Clicked(s)

        /// <summary>Shows or hides the resource's description, date, course and attachments.</summary>
        private void ArrowClicked(BindableResourceView resource)
        {
            if (resource == null)
                return;
            resource.DescriptionVisibility = !resource.DescriptionVisibility;
            // The arrow image follows the new visibility: up when the details are open, down when
            // closed.
            resource.ArrowImageSource = resource.DescriptionVisibility ? "up_arrow.png" : "down_arrow.png";
        }

        /// <summary>Opens the resource's attachment as the app opens links.</summary>
        private void AttachmentClicked(BindableResourceView resource)
        {
            // Only the first attachment that has a non-empty path is opened. If there is none, the
            // tap does nothing.
            var attachment = resource?.AttachmentFileList?.FirstOrDefault(file => !string.IsNullOrEmpty(file.FilePath));
            if (attachment != null)
                HelperMethods.OpenWebsiteLinks(attachment.FilePath, attachment.FileName, HostScreen);
        }

        #endregion Command/Button Clicked(s)
    }
}
