namespace Belvovan.UK.BrightPay.Data
{
    public partial class Employer
    {
        /// <summary>
        /// An employer brought forward from last year's file starts this year at its beginning.
        /// </summary>
        public void OnImportFromBrightPayPreviousYear()
        {
            Profile = EmployerProfile.Regular;
        }
    }
}
