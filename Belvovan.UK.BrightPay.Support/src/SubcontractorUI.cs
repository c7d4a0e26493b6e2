/*
 * Validation checks on a Subcontractor that report a problem by returning true.
 */
using System.Linq;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.Support {
  public class SubcontractorUI {
    public static bool SubcontractorWorksNumberIsNotUnique(Subcontractor subcontractor) {
      if (!string.IsNullOrEmpty(subcontractor.WorksNumber)) {
        // Id 0 is compared against every subcontractor, while any other Id skips its own row.
        // Example: Id 5 with works number "W1" is flagged only if another record also has "W1". A
        // null or empty works number is never flagged.
        return subcontractor.Context.Subcontractors.Any(e => (subcontractor.Id == 0 || e.Id != subcontractor.Id) && e.WorksNumber == subcontractor.WorksNumber);
      }
      return false;
    }

    public static bool SubcontractorRangeOfTaxPeriodsIsInvalid(Subcontractor subcontractor) {
      // Only closed payslips count. The From..To range includes both ends, so a payslip at period
      // 3 with a range of 3 to 6 is valid.
      return (subcontractor.PaymentScheduleType == SubcontractorPaymentScheduleType.RangeOfTaxPeriods &&
              subcontractor.Payslips.Any(e => !e.IsOpen && (e.TaxPeriodNumber < subcontractor.FromTaxPeriodNumber || e.TaxPeriodNumber > subcontractor.ToTaxPeriodNumber)));
    }
  }
}
