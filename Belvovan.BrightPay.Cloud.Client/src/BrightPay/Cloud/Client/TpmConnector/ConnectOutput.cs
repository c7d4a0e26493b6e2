/*
 * Describes the result of a connect attempt: connection, maintenance and offline flags, two-factor
 * details and a customer list. GetCustomerItem reads that list by position.
 */
namespace Belvovan.BrightPay.Cloud.Client.TpmConnector
{
    public class CloudCustomerItem
    {
        public string CustomerID { get; set; }
        public string CustomerName { get; set; }
    }

    public class ConnectOutput
    {
        public bool Connected { get; set; }
        public bool TwoFactorVerificationRequired { get; set; }
        public string TwoFactorState { get; set; }
        public bool TwoFactorViaSmsEnabled { get; set; }
        public string TwoFactorCompletedStamp { get; set; }
        public bool MultipleCustomers { get; set; }
        public bool Maintenance { get; set; }
        public string Message { get; set; }
        public bool Offline { get; set; }

        public CloudCustomerItem[] Customers { get; set; }
        /// <summary>
        /// This is set separately and is not computed from Customers.Length here, so whoever fills
        /// the output must keep the two in step.
        /// </summary>
        public int NumCustomers { get; set; }
        /// <summary>
        /// Indexes Customers directly, so it throws if the array is null or i falls outside 0 to
        /// Customers.Length-1.
        /// </summary>
        public CloudCustomerItem GetCustomerItem(int i)
        {
            return this.Customers[i];
        }
    }
}
