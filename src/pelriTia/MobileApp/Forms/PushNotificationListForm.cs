/*
 * Shows the user's pending push notifications and opens the module screen that a tapped
 * notification belongs to. On construction the page subscribes to the "refreshPushNotifications"
 * message, then fetches the list from the API with caching disabled and publishes it through that
 * same message, so the subscription handler is what fills UserPushNotifications and the empty-list
 * text. A tap closes the topmost popup, picks a target form from the notification's module name
 * and navigates to it. Before navigating, it removes SelectedPushNotification from the list and
 * saves the remaining count.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using pelriTia.Common.Helpers;
using pelriTia.Common.ViewModels;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using ReactiveUI.XamForms;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    public class PushNotificationListForm : ViewModelBase
    {
        private string _errorMessageText = string.Empty;
        private string _noNewPushNotifications;
        /// <summary>
        /// Built on each tap as NotificationType + "_" + UserRefId; for example, type "R" and user
        /// 42 give "R_42".
        /// </summary>
        private string _removeNotificationCacheKey = string.Empty;
        private UserPushNotificationView _selectedPushNotification = new UserPushNotificationView();

        public ICommand ListTappedCommand { get; set; }

        public string ErrorMessageText
        {
            get => _errorMessageText;
            set => this.RaiseAndSetIfChanged(ref _errorMessageText, value);
        }

        public string NoNewPushNotifications
        {
            get => _noNewPushNotifications;
            set => this.RaiseAndSetIfChanged(ref _noNewPushNotifications, value);
        }

        public UserPushNotificationView SelectedPushNotification
        {
            get => _selectedPushNotification;
            set => this.RaiseAndSetIfChanged(ref _selectedPushNotification, value);
        }

        public PushNotificationListForm(IScreen hostscreen = null) : base(hostscreen)
        {
            InitializePage();
        }

        private async void InitializePage()
        {
            PageTitle = TextResource.PushNotificationTitle;
            ListTappedCommand = new Command<UserPushNotificationView>(ListViewTapped);
            // The handler replaces the whole collection rather than merging, so every message sent
            // on this channel overwrites the current list.
            MessagingCenter.Subscribe<ObservableCollection<UserPushNotificationView>>(this, "refreshPushNotifications", notificationList =>
            {
                this.UserPushNotifications = new ObservableCollection<UserPushNotificationView>(notificationList);
                // An empty list shows the "no new notifications" message; any other count clears
                // it.
                this.ErrorMessageText = UserPushNotifications.Count > 0 ? String.Empty : TextResource.NoNewPushNotificationsMessage;
            });
            // The list starts from the notifications the portal keeps for the user.
            try
            {
                var notifications = await ApiHelper.GetObject<List<UserPushNotificationView>>(string.Format(TextResource.PushNotificationListApiUrl, AppSettings.Current.UserRefId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                // A null API result is sent as an empty collection, so the handler always gets a
                // list and shows the empty message instead of failing on Count.
                MessagingCenter.Send(new ObservableCollection<UserPushNotificationView>(notifications ?? new List<UserPushNotificationView>()), "refreshPushNotifications");
            }
            catch (System.Exception ex)
            {
                // Failures of the fetch are reported under the page title; the subscription stays
                // registered, so a later message can still fill the list.
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }
        /// <summary>
        /// Routes a tapped notification by its module name, compared after ToLower, so "Agenda" and
        /// "agenda" both match. A null module name throws inside the try and is reported by the
        /// catch.
        /// </summary>
        private async void ListViewTapped(UserPushNotificationView item)
        {
            try
            {
                if (item != null)
                {
                    _removeNotificationCacheKey = item.NotificationType + "_" + item.UserRefId;
                    // The topmost popup is the last entry of PopupStack; only that one is closed
                    // before navigating.
                    if (PopupNavigation.Instance.PopupStack.Any())
                    {
                        var dialog = PopupNavigation.Instance.PopupStack.Reverse().FirstOrDefault();
                        await PopupNavigation.Instance.RemovePageAsync(dialog);
                    }
                    if (item.NotificationModuleName.ToLower().Equals("agenda"))
                    {
                        var _form = new CalendarForm();
                        _form.PageTitle = item.ModuleCode;
                        _form.ToDate = DateTime.MinValue;
                        _form.AgendaTypeId = null;
                        // A type of "r" (any case) opens the calendar from now with reminder data
                        // shown; any other type starts from tomorrow, DateTime.Now.AddDays(1).
                        if (item.NotificationType.ToLower().Equals("r"))
                        {
                            _form.FromDate = DateTime.Now;
                            _form.ShowReminderData = true;
                        }
                        else
                        {
                            _form.FromDate = DateTime.Now.AddDays(1);
                        }
                        if (AppSettings.Current.IsParent)
                        {
                            // Selects the student whose ItemId, converted to an integer, equals
                            // the notification's UserRefId; with no match SelectedStudent becomes
                            // null.
                            AppSettings.Current.SelectedStudent = AppSettings.Current.StudentList.Where(i => i.ItemId.ToInteger() == item.UserRefId).FirstOrDefault();
                        }
                        OpenRelatedForm(_form, _removeNotificationCacheKey, item.NotificationCount);
                        // Runs after navigation has been started by OpenRelatedForm.
                        _form.OpenStudentSelection(false);
                    }
                    else if (item.NotificationModuleName.ToLower().Equals("circulars"))
                    {
                        var _form = new MessageFromSchoolForm();
                        _form.MenuVisible = true;
                        _form.PageTitle = TextResource.MessageFromSchoolPageTitle;
                        OpenRelatedForm(_form, _removeNotificationCacheKey, item.NotificationCount);
                    }
                    else if (item.NotificationModuleName.ToLower().Equals("inbox"))
                    {
                        var _form = new CommunicationForm();
                        _form.MenuVisible = true;
                        _form.PageTitle = TextResource.InboxText;
                        // Inbox updates the list and count itself instead of calling
                        // OpenRelatedForm, so no per-module count is cached for it.
                        UserPushNotifications.Remove(SelectedPushNotification);
                        PushNotificationSettings.Current.PushNotificationCount = UserPushNotifications.Count;
                        ICCacheManager.SaveObject(TextResource.PushNotificationsCountKey, UserPushNotifications.Count);
                        HostScreen.Router.Navigate.Execute(_form).Subscribe();

                    }
                    else if(item.NotificationModuleName.ToLower().Equals("customalerts") || 
                        item.NotificationModuleName.ToLower().Equals("alerts"))
                    {
                        var _form = new MessageFromSchoolForm();
                        _form.MenuVisible = true;
                        _form.PageTitle = TextResource.MessageFromSchoolPageTitle;
                        AppSettings.Current.IsAlertsFromPushNotifications = true;
                        OpenRelatedForm(_form, _removeNotificationCacheKey, item.NotificationCount);
                    }
                    else if (item.NotificationModuleName.ToLower().Equals("exams"))
                    {
                        var _form = new ExamForm();
                        _form.MenuVisible = true;
                        _form.PageTitle = TextResource.ExamPageTitle;
                        OpenRelatedForm(_form, _removeNotificationCacheKey, item.NotificationCount);
                    }
                    else if (item.NotificationModuleName.ToLower().Equals("teacherappointment"))
                    {
                        var _form = new TeacherAppointmentForm();
                        _form.MenuVisible = true;
                        _form.PageTitle = TextResource.TeacherAppointmentPageTitle;
                        OpenRelatedForm(_form, _removeNotificationCacheKey, item.NotificationCount);
                    }

                    // Reached for every module name, including ones no branch matches; those close
                    // the popup and navigate nowhere.
                    ErrorMessageText = UserPushNotifications.Count > 0 ? String.Empty : TextResource.NoNewPushNotificationsMessage;
                    // Clearing the selection lets the same row be tapped again.
                    SelectedPushNotification = null;
                }
            }
            catch (System.Exception ex)
            {
                HelperMethods.DisplayException(ex, string.Empty);
            }
        }

        /// <summary>
        /// Records the tapped notification's count under a key derived from
        /// removeNotificationCacheKey. It then removes the bound selection and stores the remaining
        /// total in both the cache and PushNotificationSettings before navigating. For example,
        /// with 3 items in the list, 2 is saved.
        /// </summary>
        private void OpenRelatedForm(IRoutableViewModel form, string removeNotificationCacheKey, int notificationCount)
        {
            ICCacheManager.SaveObject<int>(ConvertToModuleCodeCacheKey(removeNotificationCacheKey), notificationCount);
            UserPushNotifications.Remove(SelectedPushNotification);
            ICCacheManager.SaveObject<int>(TextResource.PushNotificationsCountKey, UserPushNotifications.Count);
            PushNotificationSettings.Current.PushNotificationCount = UserPushNotifications.Count;
            HostScreen.Router.Navigate.Execute(form).Subscribe();
        }
    }
}
