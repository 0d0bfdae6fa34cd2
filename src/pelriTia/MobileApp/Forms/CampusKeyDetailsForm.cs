/*
 * Shows the item lines of one cashless-card transaction, and nothing loads at construction.
 * Assigning StatementLine stores the line in CampusKeyObject and starts an un-awaited fetch by its
 * TransactionId. When the fetch returns, the totals, a list height and the empty-state text are
 * derived from the items. Assigning CampusKeyObject directly only stores the line and does not
 * load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using pelriTia.MobileApp.Helpers;
using pelriTia.MobileApp.PageModels;
using pelriTia.Portal.ViewModels;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The bill of a statement line of the cashless card: its items from the portal, with the
    /// total quantity and amount.
    /// </summary>
    public class CampusKeyDetailsForm : ViewModelBase
    {
        #region Variable(s)

        StatementLineItem _campusKeyObject;
        IList<InvoiceDetails> _inVoiceDetailsObject = new List<InvoiceDetails>();
        bool _isInvoiceDetailsAvailable;
        string _noDataFound;
        decimal _totalBalance;
        int _totalQuantity;
        int _listViewHeight;

        #endregion Variable(s)

        #region Public Properties

        /// <summary>The tapped statement line; setting it loads its bill.</summary>
        public StatementLineItem StatementLine
        {
            // No field of its own: it reads and writes CampusKeyObject, so change events come
            // under that property's name.
            get => CampusKeyObject;
            set
            {
                CampusKeyObject = value;
                // Every assignment starts a new request, even for the same line. The request is
                // not awaited, so the setter returns before the items arrive.
                GetInvoiceDetails();
            }
        }

        public StatementLineItem CampusKeyObject
        {
            get => _campusKeyObject;
            set => this.RaiseAndSetIfChanged(ref _campusKeyObject, value);
        }

        public IList<InvoiceDetails> InVoiceDetailsObject
        {
            get => _inVoiceDetailsObject;
            set => this.RaiseAndSetIfChanged(ref _inVoiceDetailsObject, value);
        }

        public bool IsInvoiceDetailsAvailable
        {
            get => _isInvoiceDetailsAvailable;
            set => this.RaiseAndSetIfChanged(ref _isInvoiceDetailsAvailable, value);
        }

        public string NoDataFound
        {
            get => _noDataFound;
            set => this.RaiseAndSetIfChanged(ref _noDataFound, value);
        }

        public decimal TotalBalance
        {
            get => _totalBalance;
            set => this.RaiseAndSetIfChanged(ref _totalBalance, value);
        }

        public int TotalQuantity
        {
            get => _totalQuantity;
            set => this.RaiseAndSetIfChanged(ref _totalQuantity, value);
        }

        public int ListViewHeight
        {
            get => _listViewHeight;
            set => this.RaiseAndSetIfChanged(ref _listViewHeight, value);
        }

        #endregion Public Properties

        #region Constructor(s)

        public CampusKeyDetailsForm(IScreen hostscreen = null) : base(hostscreen)
        {
        }

        #endregion Constructor(s)

        #region Private Methods

        async void GetInvoiceDetails()
        {
            try
            {
                // Looks the bill up by the line's TransactionId, and a null reply becomes an empty
                // list. A null line makes this statement throw inside the try, so the error is
                // shown instead of a bill.
                InVoiceDetailsObject = await ApiHelper.GetObject<List<InvoiceDetails>>(string.Format(TextResource.CampusKeyTransactionApiUrl,
                    CampusKeyObject.TransactionId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<InvoiceDetails>();
                // Sums over an empty list are zero. For example, quantities 2 and 3 with balances
                // 1.50 and 4.00 give a total quantity of 5 and a total balance of 5.50.
                TotalQuantity = InVoiceDetailsObject.Sum(i => i.Quantity);
                TotalBalance = InVoiceDetailsObject.Sum(i => i.BalanceAmount);
                // Grows by 40 per item, so three items give 120 and no items give 0.
                ListViewHeight = InVoiceDetailsObject.Count * 40;
                IsInvoiceDetailsAvailable = InVoiceDetailsObject.Count > 0;
                // Empty text when there are items, the no-items message when there are none.
                NoDataFound = IsInvoiceDetailsAvailable ? string.Empty : TextResource.NoTransactionItemsText;
            }
            catch (Exception ex)
            {
                // A failed request leaves the previous bill and totals in place.
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Private Methods
    }
}
