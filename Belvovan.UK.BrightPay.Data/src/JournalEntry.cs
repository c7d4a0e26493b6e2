using System;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// One line of a payroll journal: an amount debited or credited to a nominal account on a date,
    /// with the line's reference (the employee, or after a date-level rollup the number of
    /// employees) and the tracking option (department) it is tracked under.
    /// </summary>
    public class JournalEntry
    {
        public DateTime Date { get; set; }

        /// <summary>
        /// The nominal account: its id at the service when the journal is sent, else its code in the file.
        /// </summary>
        public string Code { get; set; }

        public string Description { get; set; }

        public string Reference { get; set; }

        public decimal Amount { get; set; }

        public bool IsCredit { get; set; }

        public string TrackingOptionName { get; set; }

        public int RollupCount { get; set; }

        /// <summary>
        /// True for a custom line: a date-level rollup merges it only with lines of its own reference.
        /// </summary>
        public bool OnlyRollupIfReferenceUsed { get; set; }

        /// <summary>
        /// The line of a mapping's basic item (the item may be missing: the line then has no account).
        /// </summary>
        public static JournalEntry Create(DateTime date, string reference, decimal amount, NominalLedgerItem item, string trackingOptionName)
        {
            return Create(date, reference, amount, item?.Mapping, item, trackingOptionName);
        }

        /// <summary>
        /// The line of a mapping's item, which may be a fallback item that is not in the mapping.
        /// </summary>
        public static JournalEntry Create(DateTime date, string reference, decimal amount, NominalLedgerMapping mapping, NominalLedgerItem item, string trackingOptionName)
        {
            var entry = new JournalEntry { Date = date, Reference = reference, Amount = amount, TrackingOptionName = trackingOptionName };
            if (item != null)
            {
                entry.Code = item.Code;
                entry.IsCredit = item.Type.IsCredit();
                entry.Description = mapping?.SubmissionMethod == NominalLedgerMappingSubmissionMethod.Api
                    ? mapping.GetNominalAccountName(item.ApiCode) ?? item.ApiDescription
                    : item.CsvDescription;
            }
            return entry;
        }

        public static JournalEntry Create(NominalLedgerCustomItem item)
        {
            return new JournalEntry
            {
                Date = item.Date.Value,
                Code = item.Code,
                Description = item.Description,
                Reference = item.Description ?? string.Empty,
                Amount = item.Amount,
                IsCredit = item.IsCredit,
                OnlyRollupIfReferenceUsed = true
            };
        }

        /// <summary>
        /// Takes the part another line (a variation of this one) carries off this line.
        /// </summary>
        public void Subtract(JournalEntry entry)
        {
            Amount -= entry.Amount;
        }
    }
}
