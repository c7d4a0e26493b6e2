using System.Collections.Generic;
using System.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// What a journal reads of an item: its account code for the mapping's submission method, and
    /// the key of the payslip item kind a variation applies to.
    /// </summary>
    public partial class NominalLedgerItem
    {
        /// <summary>
        /// The submission method of a fallback item, which is not added to a mapping.
        /// </summary>
        public NominalLedgerMappingSubmissionMethod? DetachedNominalLedgerMappingSubmissionMethod { get; set; }

        /// <summary>
        /// True for the item a journal makes for a department the payslip is shared with.
        /// </summary>
        public bool IsFallback { get; set; }

        public string Code => (Mapping?.SubmissionMethod ?? DetachedNominalLedgerMappingSubmissionMethod) == NominalLedgerMappingSubmissionMethod.Api ? ApiCode : CsvCode;

        /// <summary>
        /// "Kind:name" of the payslip items a gross wages variation takes, such as "HourlyRate:Overtime".
        /// </summary>
        public string GrossWagesItemKey => GetItemKey();

        public string OtherDeductionsItemKey => GetItemKey();

        public string TotalPensionItemKey => GetItemKey();

        public string EmployerPensionItemKey => GetItemKey();

        private string GetItemKey()
        {
            if (DailyRateName != null) return nameof(DailyRate) + ":" + DailyRateName;
            if (HourlyRateName != null) return nameof(HourlyRate) + ":" + HourlyRateName;
            if (PieceRateName != null) return nameof(PieceRate) + ":" + PieceRateName;
            if (StatutoryPayName != null) return "StatutoryPay:" + StatutoryPayName;
            if (AdditionName != null) return nameof(AdditionType) + ":" + AdditionName;
            if (DeductionName != null) return nameof(DeductionType) + ":" + DeductionName;
            if (PensionSchemeName != null) return nameof(PensionScheme) + ":" + PensionSchemeName;
            if (SavingsSchemeName != null) return (Type.IsCredit() ? "SavingsSchemeContribution:" : "SavingsSchemeWithdrawal:") + SavingsSchemeName;
            return null;
        }

        public static IEnumerable<AdditionType> GetApplicableAdditionTypes(Entities entities)
        {
            return entities.AdditionTypes.ToList().OrderBy(e => e.Name);
        }

        public static IEnumerable<DeductionType> GetApplicableDeductionTypes(Entities entities)
        {
            return entities.DeductionTypes.ToList().OrderBy(e => e.Name);
        }

        public static IEnumerable<HourlyRate> GetApplicableHourlyRates(Entities entities)
        {
            return entities.HourlyRates.Where(e => !e.EmployeeId.HasValue && !e.SubcontractorId.HasValue && e.IsAvailableToEmployees).ToList().OrderBy(e => e.Description);
        }

        public static IEnumerable<DailyRate> GetApplicableDailyRates(Entities entities)
        {
            return entities.DailyRates.Where(e => !e.EmployeeId.HasValue && !e.SubcontractorId.HasValue && e.IsAvailableToEmployees).ToList().OrderBy(e => e.Description);
        }
    }
}
