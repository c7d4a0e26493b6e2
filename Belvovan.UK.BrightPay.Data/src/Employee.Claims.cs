namespace Belvovan.UK.BrightPay.Data
{
    public partial class Employee
    {
        /// <summary>
        /// The employee's part of the CJRS claim being made, while the claim window is open.
        /// </summary>
        public CjrsEmployeeClaim CjrsEmployeeClaim { get; set; }
    }
}
