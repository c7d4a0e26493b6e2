using System;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Payslip
    {
        // The auto enrolment dates of the payslip are those of the enrolment it was made under.

        public DateTime? AeEnrolmentDate => AeEnrolment?.EnrolmentDate;

        public DateTime? AeOptInDate => AeEnrolment?.OptInDate;

        public DateTime? AeJoinDate => AeEnrolment?.JoinDate;

        public DateTime? AeMembershipDate => AeEnrolment?.MembershipDate;

        public DateTime? AeOptOutDate => AeEnrolment?.OptOutDate;

        public string AeOptOutReference => AeEnrolment?.OptOutReference;

        public DateTime? AeCessationDate => AeEnrolment?.CessationDate;

        /// <summary>
        /// The earnings the worker is assessed on: the pensionable pay of the period.
        /// </summary>
        public decimal AeAssessableEarnings => EmployeePensionablePay;

        /// <summary>
        /// The status on the employee's previous payslip, if any.
        /// </summary>
        public AeStatus? AePreviousStatus => PreviousPayslip?.AeStatus;
    }
}
