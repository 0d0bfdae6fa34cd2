using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using System.Windows.Input;
using ReactiveUI;
using pelriTia.Common.ViewModels;
using Rg.Plugins.Popup.Services;
using Splat;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// Base of every routed view model: the host screen whose Router it navigates on, and the
    /// state that the common header shows (title, menu and back buttons).
    /// </summary>
    public class ViewModelBase : ReactiveObject, IRoutableViewModel
    {
        #region Public property

        public IScreen HostScreen { get; protected set; }
        public string UrlPathSegment => GetType().Name;

        public ICommand SideMenuClickCommand { get; set; }
        public ICommand RightMenuClickCommand { get; set; }

        string _pageTitle;
        public string PageTitle
        {
            get => _pageTitle;
            set => this.RaiseAndSetIfChanged(ref _pageTitle, value);
        }

        bool _menuVisible;
        public bool MenuVisible
        {
            get => _menuVisible;
            set => this.RaiseAndSetIfChanged(ref _menuVisible, value);
        }

        bool _backVisible;
        public bool BackVisible
        {
            get => _backVisible;
            set => this.RaiseAndSetIfChanged(ref _backVisible, value);
        }

        bool _isPopUpPage;
        public bool IsPopUpPage
        {
            get => _isPopUpPage;
            set => this.RaiseAndSetIfChanged(ref _isPopUpPage, value);
        }

        ObservableCollection<UserPushNotificationView> _userPushNotifications = new ObservableCollection<UserPushNotificationView>();
        public ObservableCollection<UserPushNotificationView> UserPushNotifications
        {
            get => _userPushNotifications;
            set => this.RaiseAndSetIfChanged(ref _userPushNotifications, value);
        }
        #endregion

        #region Common methods
        public static readonly CommonMethods _commonMethods = new CommonMethods();
        #endregion

        #region Constructors

        public ViewModelBase(IScreen hostscreen = null)
        {
            HostScreen = hostscreen ?? Locator.Current.GetService<IScreen>();
            SideMenuClickCommand = new Command(async () => await SideMenuClicked());
            RightMenuClickCommand = new Command(async () => await PopupNavigation.Instance.PushAsync(new Views.PopUpViews.RightMenuPanel(), true));
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Opens the side menu over the current page; a child chosen there is handed back to this
        /// view model through GetStudentData.
        /// </summary>
        public async Task SideMenuClicked()
        {
            await PopupNavigation.Instance.PushAsync(new Views.PopUpViews.SideMenuPanel(this), true);
        }

        /// <summary>
        /// Called after AppSettings.Current.SelectedStudent changed; forms that show one child's
        /// data override it to reload.
        /// </summary>
        public virtual void GetStudentData()
        {
        }

        /// <summary>
        /// With isOpen, shows the child selection (the side menu, which lists the children) over
        /// the page.
        /// </summary>
        public async void OpenStudentSelection(bool isOpen)
        {
            if (isOpen)
                await SideMenuClicked();
        }

        /// <summary>
        /// The cache key of one module's notification count, from the notification's key (its
        /// type and user ref joined by an underscore, as "R_12").
        /// </summary>
        public string ConvertToModuleCodeCacheKey(string notificationKey)
        {
            return TextResource.PushNotificationsCountKey + "_" + notificationKey;
        }

        /// <summary>
        /// The hardware back button: closes an open popup first, else goes back one page; on the
        /// first page of the stack it does nothing.
        /// </summary>
        public void HandleMenuSelectionOnBack()
        {
            if (PopupNavigation.Instance.PopupStack.Any())
                PopupNavigation.Instance.PopAllAsync(true);
            else if (HostScreen.Router.NavigationStack.Count > 1)
                HostScreen.Router.NavigateBack.Execute(Unit.Default).Subscribe();
        }
        #endregion
    }
}
