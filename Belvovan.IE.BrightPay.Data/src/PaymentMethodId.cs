/*
 * Long id constants for payment methods: cash, cheque or credit transfer.
 */
namespace Belvovan.IE.BrightPay.Data
{
	public static class PaymentMethodId
	{
		public const long Cash = 1;
		public const long Cheque = 2;
		public const long CreditTransfer = 3;
	}
}
