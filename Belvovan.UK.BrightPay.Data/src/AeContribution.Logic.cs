namespace Belvovan.UK.BrightPay.Data
{
    public partial class AeContribution
    {
        /// <summary>
        /// Deletes the contribution record; the payslips it covered are left without one.
        /// </summary>
        public void Delete(Entities context)
        {
            foreach (var payslip in System.Linq.Enumerable.ToList(Payslips))
            {
                payslip.AeContribution = null;
            }

            context.DeleteObject(this);
        }

        public Employee Employee => System.Linq.Enumerable.FirstOrDefault(Payslips)?.Employee;

        public void MarkSubmissionAsSent()
        {
            SubmissionStatus = AeSubmissionStatus.Sent;
            SubmissionDate = System.DateTime.Today;
            IsCisError = false;
        }

        public void UnmarkSubmissionAsSent()
        {
            SubmissionStatus = AeSubmissionStatus.NotSent;
            SubmissionDate = null;
        }
    }
}
