using System.Collections.Generic;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// What the screens show at the moment Entities.AutoDetach runs: these objects (and what
    /// hangs under them) stay attached; with IsReportsInUse nothing is detached.
    /// </summary>
    public class AutoDetachConstraint
    {
        public List<Employee> EmployeesInUse { get; set; }

        public List<Period> PeriodsInUse { get; set; }

        public List<Payslip> PayslipsInUse { get; set; }

        public List<GatewaySubmission> GatewaySubmissionsInUse { get; set; }

        public bool IsReportsInUse { get; set; }
    }
}
