/*
 * Lets employee-control logic read the Employee and set period-type display text.
 */
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.Support {
  public interface IEmployeeControlUIState {
    string PeriodTypeDescription { get; set; }
    string CurrentPeriodTypeName { get; set; }
    Employee Employee { get; }
  }
}
