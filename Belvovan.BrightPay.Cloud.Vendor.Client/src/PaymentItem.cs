namespace Belvovan.BrightPay.Cloud.Vendor.Client
{
	/// <summary>
	/// One payment to one payee, as submitted to a payment vendor.
	/// </summary>
	public class PaymentItem
	{
		public string? AccountNumber { get; set; }
		public string? SortCode { get; set; }
		public decimal Amount { get; set; }
		public string? Name { get; set; }
		public string? Reference { get; set; }
		public string? ApplicationReference { get; set; }
		public string? CountryCode { get; set; }
		public string? PaymentType { get; set; }
		public string? AddressLine1 { get; set; }
		public string? AddressLine2 { get; set; }
		public string? PostTown { get; set; }
		public string? PostCode { get; set; }
		public string? Bic { get; set; }
		public string? DateOfBirth { get; set; }
		public string? EmailAddress { get; set; }
		public string? Iban { get; set; }
		public string? PhoneNumber { get; set; }
	}
}
