namespace Belvovan.BrightPay.Cloud.Vendor.Client.Payments
{
	/// <summary>
	/// A payment in a batch sent through the payment service: the same payee payment as PaymentItem.
	/// </summary>
	public class PaymentServicePaymentItem : PaymentItem
	{
	}
}
