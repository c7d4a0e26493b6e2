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
    }
}
