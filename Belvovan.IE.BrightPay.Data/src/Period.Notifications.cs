using System.Collections.Generic;
using System.Linq;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// The period's payslip counts by state and submission status, and its payroll notifications
    /// (RPNs and AEPNs): the updates they propose, those already applied, and the employees whose
    /// notification is ignored or who are excluded.
    /// </summary>
    public partial class Period
    {
        public string EndDateDMMMM => EndDate.ToString("d MMMM");

        public int NumberOfOpenPayslips => Payslips.Count(e => e.IsOpen);

        public int NumberOfClosedPayslips => Payslips.Count(e => !e.IsOpen);

        public int NumberOfPayslipsWithPsrNotSent => Payslips.Count(e => !e.IsOpen && e.PsrStatus == PsrStatus.NotSent);

        public int NumberOfPayslipsWithPsrRejected => Payslips.Count(e => !e.IsOpen && e.PsrStatus == PsrStatus.Rejected);

        public int NumberOfPayslipsWithPsrCorrectionNotSent => Payslips.Count(e => !e.IsOpen && e.PsrStatus == PsrStatus.CorrectionNotSent);

        /// <summary>
        /// AECS counts take only the payslips of enrolled employees, which alone go on a schedule.
        /// </summary>
        public int NumberOfPayslipsWithAecsNotSent => Payslips.Count(e => !e.IsOpen && e.AeEnrolmentStatus == AeEnrolmentStatus.Active && e.AecsStatus == AecsStatus.NotSent);

        public int NumberOfPayslipsWithAecsRejected => Payslips.Count(e => !e.IsOpen && e.AeEnrolmentStatus == AeEnrolmentStatus.Active && e.AecsStatus == AecsStatus.Rejected);

        public int NumberOfPayslipsWithAecsCorrectionNotSent => Payslips.Count(e => !e.IsOpen && e.AeEnrolmentStatus == AeEnrolmentStatus.Active && e.AecsStatus == AecsStatus.CorrectionNotSent);

        public IEnumerable<RpnActionPreview> GetRpnActionPreviews()
        {
            return Payslips.ToList().SelectMany(e => e.GetRpnActionPreviews()).ToList();
        }

        public IEnumerable<AepnUpdateFieldActionPreview> GetAepnActionPreviews()
        {
            return Payslips.ToList().SelectMany(e => e.GetAepnActionPreviews()).ToList();
        }

        /// <summary>
        /// The RPNs this period's payslips use that have had updates applied.
        /// </summary>
        public IEnumerable<Rpn> GetActionedRpns()
        {
            return Payslips.Select(e => e.GetRpn()).Where(e => e != null && e.Actions.Any()).Distinct().ToList();
        }

        public IEnumerable<Aepn> GetActionedAepns()
        {
            return Payslips.Select(e => e.GetAepn()).Where(e => e != null && e.Actions.Any()).Distinct().ToList();
        }

        public IEnumerable<Employee> GetEmployeesWithIgnoredRpns()
        {
            return Payslips.Where(e => e.RpnStatus == RpnStatus.Ignored).Select(e => e.Employee).ToList();
        }

        public IEnumerable<Employee> GetEmployeesWithIgnoredAepns()
        {
            return Payslips.Where(e => e.AepnStatus == AepnStatus.Ignored).Select(e => e.Employee).ToList();
        }

        public IEnumerable<Employee> GetEmployeesExcludedFromAepns()
        {
            return Payslips.Where(e => e.AepnStatus == AepnStatus.Excluded).Select(e => e.Employee).ToList();
        }
    }
}
