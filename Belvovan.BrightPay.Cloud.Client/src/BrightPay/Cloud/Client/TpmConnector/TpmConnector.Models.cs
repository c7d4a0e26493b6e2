/*
 * Pairs a customer ID with a name that ToString returns for display.
 */
namespace Belvovan.BrightPay.Cloud.Client.TpmConnector {
	public class SelectCustomerOption
	{
		public string CustomerID { get; set; }
		public string CustomerName { get; set; }

		public override string ToString() {
			return CustomerName;
		}
	}
}
