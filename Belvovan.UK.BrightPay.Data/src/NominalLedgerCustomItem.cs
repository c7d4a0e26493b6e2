using System;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A line the user adds to one journal (not saved with the mapping): a debit or credit of an
    /// amount to an account on a date in the journal's range.
    /// </summary>
    public class NominalLedgerCustomItem
    {
        public NominalLedgerCustomItem(NominalLedgerMapping mapping, bool isCredit)
        {
            Mapping = mapping;
            IsCredit = isCredit;
        }

        public NominalLedgerMapping Mapping { get; }

        public bool IsCredit { get; set; }

        public DateTime? Date { get; set; }

        public string Description { get; set; }

        public decimal Amount { get; set; }

        public string ApiCode { get; set; }

        public string CsvCode { get; set; }

        public string Code => Mapping.SubmissionMethod == NominalLedgerMappingSubmissionMethod.Api ? ApiCode : CsvCode;

        /// <summary>
        /// True once the line has a date, an account and an amount; only such lines go in the journal.
        /// </summary>
        public bool IsPopulated()
        {
            return Date.HasValue && !string.IsNullOrEmpty(Code) && Amount != decimal.Zero;
        }
    }
}
