using System.Collections.Generic;
using System.Linq;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Support {
  public class EmployeeUI {
    /// <summary>
    /// Which choices of the National Insurance table dialog apply to the age band: none under 16
    /// (table X), the location only from State Pension age, and for under 21 all but the reduced
    /// rate (only women born before 1961 can hold it).
    /// </summary>
    public static Dictionary<string, bool> NationalInsuranceOptionsEnabled(IPayslipOrEmployee payslipOrEmployee) {
      NationalInsuranceAge age = payslipOrEmployee.NationalInsuranceAge;
      bool isWorkingAge = age == NationalInsuranceAge.AtLeast16AndUnder21 || age == NationalInsuranceAge.AtLeast21AndUnderStatePensionAge;
      return new Dictionary<string, bool> {
        { "IsNotLiableOptionEnabled", isWorkingAge },
        { "IsAnotherJobWithEarningsAtUelOptionEnabled", isWorkingAge },
        { "IsApprenticeUnder25OptionEnabled", isWorkingAge },
        { "IsVeteranOptionEnabled", isWorkingAge },
        { "IsReducedRateFemaleOptionEnabled", age == NationalInsuranceAge.AtLeast21AndUnderStatePensionAge },
        { "IsLocationOptionEnabled", age != NationalInsuranceAge.Under16 }
      };
    }

    /// <summary>
    /// A starter of this tax year not yet paid whose start date is before the period of the
    /// employee's first payslip: the pay owed since the start may need adding.
    /// </summary>
    public static bool IsPotentialStarterInArrears(Employee employee) {
      Payslip first = employee.Payslips.OrderBy(e => e.Period.StartDate).FirstOrDefault();
      return employee.StartDate >= Constants.StartOfPayrollCalendar && first != null && first.IsOpen && employee.StartDate < first.Period.StartDate;
    }

    /// <summary>
    /// A starter of the previous tax year not yet paid and with no pay to date brought in: the
    /// pay owed since the start may need adding.
    /// </summary>
    public static bool IsPotentialMidYearStarterInArrears(Employee employee) {
      return employee.StartDate < Constants.StartOfPayrollCalendar && employee.StartingCumulativeTaxablePay == 0m && employee.Payslips.Any() && employee.Payslips.All(e => e.IsOpen);
    }
  }
}
