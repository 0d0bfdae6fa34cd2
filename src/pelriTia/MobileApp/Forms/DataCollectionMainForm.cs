/*
 * Lists the data-collection forms from the portal and opens one for editing. The list loads in the
 * constructor and again on pull-to-refresh. The Edit and Submit buttons share one command, which
 * pushes a DataCollectionForm for the tapped entry. After each load the list height is announced
 * again, because it is computed from the row count.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using AutoMapper;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The forms that the school asks the parent to fill, for each child or once for the family;
    /// Submit (a form not sent yet) and Edit (a sent one) open the form's page.
    /// </summary>
    public class DataCollectionMainForm : ViewModelBase
    {
        #region Variable(s)

        private List<BindableDataCollectionFormView> _parentDataCollectionList = new List<BindableDataCollectionFormView>();
        private bool _noDataExist;
        private bool _isRefreshing;

        #endregion Variable(s)

        #region Command(s)

        public ICommand EditClickCommand { get; set; }

        public ICommand SubmitClickCommand { get; set; }

        public ICommand RefreshedCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public List<BindableDataCollectionFormView> ParentDataCollectionList
        {
            get { return _parentDataCollectionList; }
            set { this.RaiseAndSetIfChanged(ref _parentDataCollectionList, value); }
        }

        public bool NoDataExist
        {
            get { return _noDataExist; }
            set { this.RaiseAndSetIfChanged(ref _noDataExist, value); }
        }

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set { this.RaiseAndSetIfChanged(ref _isRefreshing, value); }
        }

        /// <summary>Grows with the list; -1 (the list's own size) when it is empty.</summary>
        public double ListViewHeight => ParentDataCollectionList.Count == 0 ? -1 : ParentDataCollectionList.Count * 100;

        #endregion Public Properties

        #region Constructor(s)

        public DataCollectionMainForm(IScreen hostscreen = null) : base(hostscreen)
        {
            PageTitle = "Data Collection";
            EditClickCommand = new Command<BindableDataCollectionFormView>(OpenForm);
            // The same command instance serves both buttons, so new and sent forms open the same
            // page.
            SubmitClickCommand = EditClickCommand;
            // Refresh reruns the loader, which clears IsRefreshing when it ends.
            RefreshedCommand = new Command(GetDataCollectionList);
            GetDataCollectionList();
        }

        #endregion Constructor(s)

        #region Private Methods

        private async void GetDataCollectionList()
        {
            try
            {
                // A null answer becomes an empty list, so Count and ListViewHeight never see null.
                ParentDataCollectionList = Mapper.Map<List<BindableDataCollectionFormView>>(await ApiHelper.GetObject<List<DataCollectionFormView>>(
                    TextResource.DataCollectionFormListApiUrl, false, true, true, ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<DataCollectionFormView>());
                NoDataExist = ParentDataCollectionList.Count == 0;
                // ListViewHeight is computed, not stored, so its change must be raised by hand
                // after the list changes; three forms give a height of 300.
                this.RaisePropertyChanged(nameof(ListViewHeight));
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
            finally
            {
                // Runs on success and on failure, so the refresh spinner always stops.
                IsRefreshing = false;
            }
        }

        private void OpenForm(BindableDataCollectionFormView form)
        {
            // A null parameter does nothing. Otherwise the form page gets this page's title and a
            // back button.
            if (form != null)
                HostScreen.Router.Navigate.Execute(new DataCollectionForm(form, HostScreen) { PageTitle = PageTitle, BackVisible = true }).Subscribe();
        }

        #endregion Private Methods
    }
}
