namespace Belvovan.UK.BrightPay.Data
{
    public partial class Employer
    {
        /// <summary>
        /// The subject and message of the P60 e-mails before the user writes their own, in smart
        /// text filled for each employee.
        /// </summary>
        public void UseDefaultP60EmailSettings()
        {
            P60EmailSubject = "Your P60 for [tax-year-name]";
            P60EmailBody = "Dear [first-name],\r\n\r\nPlease find attached your P60 for the tax year ending [tax-year-end-date].\r\n\r\nRegards,\r\n[trading-name]";
        }
    }
}
