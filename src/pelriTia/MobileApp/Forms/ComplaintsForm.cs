/*
 * Lists the user's complaints. GetComplaintList loads them when the form is built and again after
 * a successful delete. Adding and editing both navigate to RaiseComplaintsForm with this form
 * passed in, and editing also passes the complaint. The attachment icon opens ComplaintsDetailForm
 * with this page's title. Deleting posts to the portal, shows the portal's message and reloads the
 * list when the portal reports success.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using pelriTia.Common.Helpers;
using pelriTia.MobileApp.Helpers;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The user's complaints from the portal with their state. A complaint opens for editing, its
    /// attachments open its detail, and the add button raises a new one.
    /// </summary>
    public class ComplaintsForm : ViewModelBase
    {
        #region Public property

        public ICommand RaiseComplaintClickCommand { get; set; }
        public ICommand EditClickCommand { get; set; }
        public ICommand AttachmentClickCommand { get; set; }
        public ICommand DeleteClickCommand { get; set; }

        IList<BindableComplaintView> _complaintList = new List<BindableComplaintView>();
        public IList<BindableComplaintView> ComplaintList
        {
            get => _complaintList;
            set => this.RaiseAndSetIfChanged(ref _complaintList, value);
        }

        BindableComplaintView _selectedComplaint;
        public BindableComplaintView SelectedComplaint
        {
            get => _selectedComplaint;
            set => this.RaiseAndSetIfChanged(ref _selectedComplaint, value);
        }

        bool _isNoRecordMsg;
        public bool IsNoRecordMsg
        {
            get => _isNoRecordMsg;
            set => this.RaiseAndSetIfChanged(ref _isNoRecordMsg, value);
        }

        string _noDataFound;
        public string NoDataFound
        {
            get => _noDataFound;
            set => this.RaiseAndSetIfChanged(ref _noDataFound, value);
        }
        #endregion

        #region Constructors

        public ComplaintsForm(IScreen hostscreen = null) : base(hostscreen)
        {
            // This page shows the menu button; the ComplaintsDetailForm opened below shows a back
            // button instead.
            MenuVisible = true;
            // Both the add and edit commands give RaiseComplaintsForm a reference to this list
            // form.
            RaiseComplaintClickCommand = new Command(() => OpenComplaint(new RaiseComplaintsForm(this)));
            EditClickCommand = new Command<BindableComplaintView>(complaint => OpenComplaint(new RaiseComplaintsForm(this, complaint)));
            AttachmentClickCommand = new Command<BindableComplaintView>(complaint =>
                OpenComplaint(new ComplaintsDetailForm(complaint) { PageTitle = PageTitle, BackVisible = true }));
            DeleteClickCommand = new Command<BindableComplaintView>(async complaint => await DeleteComplaint(complaint));
            // This call is not awaited, and the list fills in when the request completes.
            GetComplaintList();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// It is async void, so callers cannot await it, and its errors are caught and shown here.
        /// </summary>
        public async void GetComplaintList()
        {
            try
            {
                // A null response becomes an empty list, so the Count check below always has a
                // list to read.
                ComplaintList = await ApiHelper.GetObject<List<BindableComplaintView>>(string.Format(TextResource.ComplaintListApiUrl,
                    AppSettings.Current.UserRefId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<BindableComplaintView>();
                // With 0 complaints the page shows NoComplaintsMessage; any other count clears
                // that text.
                IsNoRecordMsg = ComplaintList.Count == 0;
                NoDataFound = IsNoRecordMsg ? TextResource.NoComplaintsMessage : string.Empty;
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        /// <summary>
        /// Deletes the complaint at the portal, shows the portal's message and reloads the list;
        /// true when the portal deleted it.
        /// </summary>
        public async Task<bool> DeleteComplaint(BindableComplaintView complaint)
        {
            try
            {
                var result = await ApiHelper.PostRequest<OperationDetails>(string.Format(TextResource.DeleteComplaintApiUrl,
                    complaint.ComplaintId), AppSettings.Current.ApiUrl);
                // The portal's message is shown whether the delete succeeded or not.
                await HelperMethods.ShowAlert(PageTitle, result.Message);
                // The list reloads only on success. The reload is not awaited, so this method
                // returns before the new list arrives.
                if (result.Success)
                    GetComplaintList();
                return result.Success;
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
                // A thrown error returns false, the same result as a refusal from the portal.
                return false;
            }
        }
        #endregion

        #region Private methods

        void OpenComplaint(ViewModelBase form)
        {
            // The router's Navigate command runs only once Subscribe is called.
            HostScreen.Router.Navigate.Execute(form).Subscribe();
        }
        #endregion
    }
}
