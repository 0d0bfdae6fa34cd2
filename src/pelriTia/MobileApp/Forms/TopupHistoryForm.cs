/*
 * Reads the selected child's top-up history from the portal into an observable list, and shows a
 * no-data message when that list is empty. The constructor starts the first read. After that,
 * GetStudentData reads again only while this form is the router's current page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using pelriTia.MobileApp.Helpers;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>The portal top-ups made for the selected child.</summary>
    public class TopupHistoryForm : ViewModelBase
    {
        #region Public Properties

        private ObservableCollection<BindablePaymentHistoryView> _topupHistoryList;
        public ObservableCollection<BindablePaymentHistoryView> TopupHistoryList
        {
            get { return _topupHistoryList; }
            set
            {
                this.RaiseAndSetIfChanged(ref _topupHistoryList, value);
                // NoDataFoundVisibility is derived from the list, so its change is raised by hand
                // with each new list.
                this.RaisePropertyChanged(nameof(NoDataFoundVisibility));
            }
        }

        /// <summary>
        /// The list is null before the first read, so the message stays hidden until a read gives
        /// an empty list.
        /// </summary>
        public bool NoDataFoundVisibility => TopupHistoryList?.Any() == false;
        public string NoDataFound => TextResource.NoTopupFoundMessage;

        #endregion Public Properties

        #region Constructor(s)

        public TopupHistoryForm() : base()
        {
            PageTitle = TextResource.TopupHistoryPageTitle;
            MenuVisible = true;
            GetTopupHistory();
        }

        #endregion Constructor(s)

        #region Override Methods

        public override async void GetStudentData()
        {
            // A child change made while another page is current does not reload this list.
            if (HostScreen.Router.GetCurrentViewModel() == this)
                await GetTopupHistory();
        }

        #endregion Override Methods

        #region Private Methods

        private async Task GetTopupHistory()
        {
            try
            {
                var topups = await ApiHelper.GetObject<List<BindablePaymentHistoryView>>(string.Format(TextResource.TopupHistoryApiUrl,
                    AppSettings.Current.SelectedStudent?.ItemId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                // A null reply becomes an empty list, which shows the no-data message.
                TopupHistoryList = new ObservableCollection<BindablePaymentHistoryView>(topups ?? new List<BindablePaymentHistoryView>());
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Private Methods
    }
}
