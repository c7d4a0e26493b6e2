namespace Belvovan.BrightPay.Cloud.Client.Async
{
    /// <summary>
    /// An employer (payroll) held in the signed in BrightPay Connect account
    /// </summary>
    public class CloudEmployer
    {
        public string CloudId { get; set; }

        public string Name { get; set; }

        public CloudEmployerState State { get; set; }
    }
}
