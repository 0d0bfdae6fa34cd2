/*
 * Serves as a whole statement and as each line of it, because StatementList nests further
 * instances of this same type. Each instance holds a date, a document number, credit, debit and
 * balance amounts, and the currency as a CurrencyView from the portal's lookup models. Every
 * stored value is set through RaiseAndSetIfChanged. An expandable line keeps its open state and
 * its arrow image as two separate properties, which a caller sets together.
 */
using System;
using System.Collections.Generic;
using pelriTia.Portal.ViewModels.Setup.Lookup;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>A child's statement (balance, currency, lines) or one line of it; a line shows its details when opened.</summary>
    public class BindableFinancialStatementView : BindableViewBase
    {
        DateTime? _financialStatementDate;
        public DateTime? FinancialStatementDate
        {
            get => _financialStatementDate;
            set => this.RaiseAndSetIfChanged(ref _financialStatementDate, value);
        }

        string _documentNumber;
        public string DocumentNumber
        {
            get => _documentNumber;
            set => this.RaiseAndSetIfChanged(ref _documentNumber, value);
        }

        string _description;
        public string Description
        {
            get => _description;
            set => this.RaiseAndSetIfChanged(ref _description, value);
        }

        /// <summary>
        /// Credit, debit and balance are nullable and independent: nothing here computes the
        /// balance from the other two.
        /// </summary>
        decimal? _creditAmount;
        public decimal? CreditAmount
        {
            get => _creditAmount;
            set => this.RaiseAndSetIfChanged(ref _creditAmount, value);
        }

        decimal? _debitAmount;
        public decimal? DebitAmount
        {
            get => _debitAmount;
            set => this.RaiseAndSetIfChanged(ref _debitAmount, value);
        }

        decimal? _balanceAmount;
        public decimal? BalanceAmount
        {
            get => _balanceAmount;
            set => this.RaiseAndSetIfChanged(ref _balanceAmount, value);
        }

        CurrencyView _currencyData;
        public CurrencyView CurrencyData
        {
            get => _currencyData;
            set => this.RaiseAndSetIfChanged(ref _currencyData, value);
        }

        /// <summary>
        /// Has no initializer, so it is null until a caller assigns the nested lines; changes made
        /// inside the list raise no notice.
        /// </summary>
        List<BindableFinancialStatementView> _statementList;
        public List<BindableFinancialStatementView> StatementList
        {
            get => _statementList;
            set => this.RaiseAndSetIfChanged(ref _statementList, value);
        }

        bool _detailsVisibility;
        public bool DetailsVisibility
        {
            get => _detailsVisibility;
            set => this.RaiseAndSetIfChanged(ref _detailsVisibility, value);
        }

        string _arrowImageSource = "down_arrow.png";
        public string ArrowImageSource
        {
            get => _arrowImageSource;
            set => this.RaiseAndSetIfChanged(ref _arrowImageSource, value);
        }

        /// <summary>
        /// Formats with the TextResource.DateFormatKey3 pattern; a null date yields null.
        /// </summary>
        public string FormattedFinancialStatementDate => FinancialStatementDate?.ToString(MobileApp.TextResource.DateFormatKey3);
    }
}
