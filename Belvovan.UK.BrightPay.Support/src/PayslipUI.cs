using System.Collections.Generic;
using System.Linq;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.Support
{
    public class PayslipUI
    {
        /// <summary>
        /// The automatic enrolment duties outstanding on payslips about to be finalised: how many
        /// employees must be enrolled and re-enrolled ("mustEnrol", "mustReenrol") and the
        /// "warning" to show; null when none is flagged.
        /// </summary>
        public static Dictionary<string, string> AeFlaggedPayslipsWarning(IEnumerable<Payslip> payslips)
        {
            List<Payslip> flagged = payslips.Where(e => e.Period.IsAeFlagged(e)).ToList();
            if (flagged.Count == 0)
            {
                return null;
            }

            int mustEnrol = flagged.Count(e => e.AeStatus == AeStatus.MustEnrol);
            int mustReenrol = flagged.Count(e => e.AeStatus == AeStatus.MustReenrol);
            string names = string.Join(", ", flagged.Select(e => e.Employee.FullName));
            return new Dictionary<string, string>
            {
                { "mustEnrol", mustEnrol.ToString() },
                { "mustReenrol", mustReenrol.ToString() },
                { "warning", string.Format("{0} employee(s) must be enrolled and {1} re-enrolled into a qualifying pension scheme before these payslips are finalised: {2}.", mustEnrol, mustReenrol, names) }
            };
        }
    }
}
