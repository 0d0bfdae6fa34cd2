/*
 * Loads the selected student's card at construction and on each GetStudentData call. It splits the
 * card into statement lines and an availability flag with its empty-state text. Editing takes two
 * steps that share state on this form. EditDailyLimitCommand copies the current limit and minimum
 * balance into editable strings and opens EditDailyLimitPopup bound to this form.
 * SaveDailyLimitCommand checks those strings and posts them; on success it closes that same popup
 * and reloads the card. The popup instance is kept in a field so the save step removes exactly the
 * one it opened.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Input;
using pelriTia.Common.Helpers;
using pelriTia.MobileApp.Helpers;
using pelriTia.MobileApp.PageModels;
using pelriTia.MobileApp.Views.PopUpViews;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The selected child's cashless card from the portal: balance, daily limit, minimum balance
    /// and statement lines; the daily limit and minimum balance are changed in EditDailyLimitPopup.
    /// </summary>
    public class CampusKeyForm : ViewModelBase
    {
        #region Variable(s)

        /// <summary>
        /// Null before the first load and when the server returns no card.
        /// </summary>
        CampusKeyView _campusKeyInformation;
        IList<StatementLineItem> _statementLines = new List<StatementLineItem>();
        bool _isCardAvailable;
        string _noDataFound;
        /// <summary>
        /// Text rather than decimals because the popup edits them as strings. They are written and
        /// parsed with the invariant culture, so a dot is the decimal separator.
        /// </summary>
        string _updatingDailyLimitAmount;
        string _updatingMinimumBalanceAmount;
        string _dailyLimitErrorMessage;
        bool _isDailyLimitErrorVisible;
        /// <summary>
        /// The popup opened last; SaveDailyLimit removes this exact instance on success.
        /// </summary>
        EditDailyLimitPopup _editDailyLimitPopup;

        #endregion Variable(s)

        #region Command(s)

        public ICommand EditDailyLimitCommand { get; set; }

        public ICommand SaveDailyLimitCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public CampusKeyView CampusKeyInformation
        {
            get => _campusKeyInformation;
            set => this.RaiseAndSetIfChanged(ref _campusKeyInformation, value);
        }

        public IList<StatementLineItem> StatementLines
        {
            get => _statementLines;
            set => this.RaiseAndSetIfChanged(ref _statementLines, value);
        }

        public bool IsCardAvailable
        {
            get => _isCardAvailable;
            set => this.RaiseAndSetIfChanged(ref _isCardAvailable, value);
        }

        public string NoDataFound
        {
            get => _noDataFound;
            set => this.RaiseAndSetIfChanged(ref _noDataFound, value);
        }

        public string UpdatingDailyLimitAmount
        {
            get => _updatingDailyLimitAmount;
            set => this.RaiseAndSetIfChanged(ref _updatingDailyLimitAmount, value);
        }

        public string UpdatingMinimumBalanceAmount
        {
            get => _updatingMinimumBalanceAmount;
            set => this.RaiseAndSetIfChanged(ref _updatingMinimumBalanceAmount, value);
        }

        public string DailyLimitErrorMessage
        {
            get => _dailyLimitErrorMessage;
            set => this.RaiseAndSetIfChanged(ref _dailyLimitErrorMessage, value);
        }

        public bool IsDailyLimitErrorVisible
        {
            get => _isDailyLimitErrorVisible;
            set => this.RaiseAndSetIfChanged(ref _isDailyLimitErrorVisible, value);
        }

        #endregion Public Properties

        #region Constructor(s)

        public CampusKeyForm(IScreen hostscreen = null) : base(hostscreen)
        {
            EditDailyLimitCommand = new Command(async () => await EditDailyLimitClicked());
            SaveDailyLimitCommand = new Command(async () => await SaveDailyLimit());
            // The first load starts here without being awaited.
            GetStudentData();
        }

        #endregion Constructor(s)

        #region Public Methods

        /// <summary>Loads the card of AppSettings.Current.SelectedStudent.</summary>
        public override async void GetStudentData()
        {
            try
            {
                CampusKeyInformation = await ApiHelper.GetObject<CampusKeyView>(string.Format(TextResource.CampusKeyApiUrl,
                    AppSettings.Current.SelectedStudent?.ItemId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                // With no card the statement list is empty rather than null.
                StatementLines = CampusKeyInformation?.StatementLines ?? new List<StatementLineItem>();
                IsCardAvailable = CampusKeyInformation != null;
                NoDataFound = IsCardAvailable ? string.Empty : TextResource.NoCampusKeyText;
            }
            catch (Exception ex)
            {
                // A failed load keeps the previous card and flags.
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Public Methods

        #region Command / Button Clicked(s)

        async System.Threading.Tasks.Task EditDailyLimitClicked()
        {
            // Without a loaded card there is nothing to edit, so no popup opens.
            if (CampusKeyInformation == null)
                return;
            // Invariant formatting matches the parsing in SaveDailyLimit, so 12.5 shows as "12.5"
            // even where the culture writes a comma.
            UpdatingDailyLimitAmount = CampusKeyInformation.DailyLimit.ToString(CultureInfo.InvariantCulture);
            UpdatingMinimumBalanceAmount = CampusKeyInformation.MinimumBalance.ToString(CultureInfo.InvariantCulture);
            // Hides an error left over from an earlier edit.
            IsDailyLimitErrorVisible = false;
            // The popup binds to this form's properties and commands.
            _editDailyLimitPopup = new EditDailyLimitPopup { BindingContext = this };
            await PopupNavigation.Instance.PushAsync(_editDailyLimitPopup);
        }

        /// <summary>
        /// Posts the new daily limit and minimum balance; amounts out of range are refused in the
        /// popup with no request. The portal's message is shown, and on success the card reloads.
        /// </summary>
        async System.Threading.Tasks.Task SaveDailyLimit()
        {
            // Both amounts must parse with NumberStyles.Number in the invariant culture. The daily
            // limit must be above zero, and the minimum balance zero or more. For example, "25"
            // and "0" pass, a limit of "0" fails, and "1,000.50" parses as 1000.50. If the limit
            // fails, the balance is not parsed.
            if (!decimal.TryParse(UpdatingDailyLimitAmount, NumberStyles.Number, CultureInfo.InvariantCulture, out var dailyLimit) || dailyLimit <= 0
                || !decimal.TryParse(UpdatingMinimumBalanceAmount, NumberStyles.Number, CultureInfo.InvariantCulture, out var minimumBalance) || minimumBalance < 0)
            {
                DailyLimitErrorMessage = TextResource.DailyLimitRangeMessage;
                IsDailyLimitErrorVisible = true;
                return;
            }
            // Cleared before the request so a corrected entry no longer shows the old error.
            IsDailyLimitErrorVisible = false;
            try
            {
                // The parsed values are written back with the invariant culture, so "1,000.50" is
                // sent as 1000.50. The request goes to AppSettings.Current.ApiUrl.
                var result = await ApiHelper.PostRequest<OperationDetails>(string.Format(TextResource.SaveDailyLimitApiUrl,
                    AppSettings.Current.SelectedStudent?.ItemId, dailyLimit.ToString(CultureInfo.InvariantCulture),
                    minimumBalance.ToString(CultureInfo.InvariantCulture)), AppSettings.Current.ApiUrl);
                // On failure the popup stays open with the entered amounts; the portal's message
                // is shown either way.
                if (result.Success)
                {
                    await PopupNavigation.Instance.RemovePageAsync(_editDailyLimitPopup);
                    // Not awaited, so the alert below appears while the card reloads.
                    GetStudentData();
                }
                await HelperMethods.ShowAlert(PageTitle, result.Message);
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Command / Button Clicked(s)
    }
}
