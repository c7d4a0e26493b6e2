namespace Belvovan.UK.BrightPay.Data
{
    public partial class AeEnrolment
    {
        /// <summary>
        /// Deletes the enrolment; the payslips made under it are left without one.
        /// </summary>
        public void Delete(Entities context)
        {
            foreach (var payslip in System.Linq.Enumerable.ToList(Payslips))
            {
                payslip.AeEnrolment = null;
            }

            context.DeleteObject(this);
        }

        /// <summary>
        /// The date the worker became a member of the scheme: enrolled, opted in or joined.
        /// </summary>
        public System.DateTime? MembershipDate => EnrolmentDate ?? OptInDate ?? JoinDate;

        /// <summary>
        /// The status the enrolment gave before any opt-out: Enrolled, OptedIn or Joined.
        /// </summary>
        public AeStatus? GetOriginalAeStatus()
        {
            return EnrolmentDate != null ? AeStatus.Enrolled : OptInDate != null ? AeStatus.OptedIn : JoinDate != null ? (AeStatus?)AeStatus.Joined : null;
        }

        /// <summary>
        /// The first closed payslip made under the enrolment that carries a contribution to its scheme.
        /// </summary>
        public Payslip GetFirstMembershipPayslip()
        {
            return System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OrderBy(Payslips, e => e.Period.EndDate), e => !e.IsOpen && System.Linq.Enumerable.Any(e.AeQualifyingSchemeDeductions, f => f.Scheme == Scheme));
        }

        // The contributions on the payslips made under the enrolment.

        public decimal EmployeeContributionAmount => System.Linq.Enumerable.Sum(Payslips, e => System.Linq.Enumerable.Sum(System.Linq.Enumerable.Where(e.AeQualifyingSchemeDeductions, f => f.Scheme == Scheme), f => f.TotalEmployeeContributionAmount));

        public decimal EmployerContributionAmount => System.Linq.Enumerable.Sum(Payslips, e => System.Linq.Enumerable.Sum(System.Linq.Enumerable.Where(e.AeQualifyingSchemeDeductions, f => f.Scheme == Scheme), f => f.TotalEmployerContributionAmount));

        public decimal TotalContributionAmount => EmployeeContributionAmount + EmployerContributionAmount;

        // An enrolment marked as sent is told apart from one still to be sent (pending), which the enrolments screen
        // offers to mark, and only one so marked can be unmarked.

        public void MarkSubmissionAsSent()
        {
            SubmissionStatus = AeSubmissionStatus.ManuallySent;
            SubmissionDate = System.DateTime.Today;
        }

        public void UnmarkSubmissionAsSent()
        {
            SubmissionStatus = AeSubmissionStatus.Pending;
            SubmissionDate = null;
        }
    }
}
