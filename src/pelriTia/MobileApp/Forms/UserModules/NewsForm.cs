/*
 * Fetches the news list for the logged-in user (AppSettings.Current.UserRefId, not the selected
 * child) when the form is built and again on each pull-to-refresh. Replacing NewsList announces
 * NewsStatus, which is true when any news came back. A tap opens NewsDetailForm on the router with
 * this form's title and a back button, then clears the selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules
{
    /// <summary>
    /// The school's news from the portal; pulling the list down loads it again and a tap opens
    /// the item's details.
    /// </summary>
    public class NewsForm : ViewModelBase
    {
        #region Variable(s)

        private ObservableCollection<SiteNewsView> _newsList = new ObservableCollection<SiteNewsView>();
        private SiteNewsView _selectedNews;
        private bool _isRefreshing;
        /// <summary>
        /// Starts true; nothing in this form changes it.
        /// </summary>
        private bool _isNewsSelectedFromFooter = true;

        #endregion Variable(s)

        #region Public Properties

        public ICommand ListTappedCommand { get; set; }
        public ICommand RefreshedCommand { get; set; }

        public ObservableCollection<SiteNewsView> NewsList
        {
            get { return _newsList; }
            set
            {
                this.RaiseAndSetIfChanged(ref _newsList, value);
                this.RaisePropertyChanged(nameof(NewsStatus));
            }
        }

        public bool NewsStatus => NewsList.Any();

        public SiteNewsView SelectedNews
        {
            get { return _selectedNews; }
            set { this.RaiseAndSetIfChanged(ref _selectedNews, value); }
        }

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set { this.RaiseAndSetIfChanged(ref _isRefreshing, value); }
        }

        public bool IsNewsSelectedFromFooter
        {
            get { return _isNewsSelectedFromFooter; }
            set { this.RaiseAndSetIfChanged(ref _isNewsSelectedFromFooter, value); }
        }

        #endregion Public Properties

        #region Constructor(s)

        public NewsForm(IScreen hostscreen = null) : base(hostscreen)
        {
            PageTitle = TextResource.NewsPageTitle;
            ListTappedCommand = new Command<SiteNewsView>(OnNewsClicked);
            // IsRefreshing is cleared only after LoadNews finishes, and LoadNews catches its own
            // errors, so the refresh indicator stops even when the fetch fails.
            RefreshedCommand = new Command(async () =>
            {
                await LoadNews();
                IsRefreshing = false;
            });
            // Not awaited; the constructor returns and the list fills when the reply arrives.
            LoadNews();
        }

        #endregion Constructor(s)

        #region Private Methods

        private async System.Threading.Tasks.Task LoadNews()
        {
            try
            {
                // A null reply becomes an empty collection, so NewsStatus comes out false.
                NewsList = new ObservableCollection<SiteNewsView>(await ApiHelper.GetObject<List<SiteNewsView>>(string.Format(TextResource.NewsListApiUrl, AppSettings.Current.UserRefId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<SiteNewsView>());
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        private void OnNewsClicked(SiteNewsView news)
        {
            // A null parameter is ignored.
            if (news == null)
                return;
            var screen = new NewsDetailForm(news) { PageTitle = PageTitle, BackVisible = true };
            HostScreen.Router.Navigate.Execute(screen).Subscribe();
            // Clearing the selection after navigating leaves no row selected when the user comes
            // back.
            SelectedNews = null;
        }

        #endregion Private Methods
    }
}
