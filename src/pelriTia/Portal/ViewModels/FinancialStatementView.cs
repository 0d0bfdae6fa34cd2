/*
 * One type serves both as the statement and as each line in StatementList; a line carries a
 * nullable date, a document number, a description and nullable credit, debit and balance amounts,
 * and the statement its currency.
 */
using System;
using System.Collections.Generic;
using pelriTia.Portal.ViewModels.Setup.Lookup;

namespace pelriTia.Portal.ViewModels
{
    /// <summary>A child's statement: its balance and currency, and its lines in StatementList.</summary>
    public class FinancialStatementView
    {
        public DateTime? FinancialStatementDate { get; set; }
        public string DocumentNumber { get; set; }
        public string Description { get; set; }
        public decimal? CreditAmount { get; set; }
        public decimal? DebitAmount { get; set; }
        public decimal? BalanceAmount { get; set; }
        public CurrencyView CurrencyData { get; set; }
        /// <summary>
        /// Lines are of this same type, so each line also has its own StatementList and
        /// CurrencyData properties.
        /// </summary>
        public List<FinancialStatementView> StatementList { get; set; }
    }
}
