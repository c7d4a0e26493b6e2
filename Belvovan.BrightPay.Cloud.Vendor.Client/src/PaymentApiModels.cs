/*
 * Request and response bodies for the payment endpoints, plus the payment vendor configuration.
 * Requests are serialized with JsonUtility's shared options. Every response type except the vendor
 * list derives from BasePaymentResponse, and the client checks its Success flag before using
 * customers or accounts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Belvovan.BrightPay.Cloud.Vendor.Client
{
	public class PaymentCustomersRequest
	{
		public string? SearchTerm { get; set; }
    }

	public class PaymentCustomersResponse : BasePaymentResponse
	{
		public List<PaymentCustomerItem>? Customers { get; set; }
	}

	public class PaymentCustomerItem
	{
		public string? ID { get; set; }
		public string? Name { get; set; }
	}

	public class PaymentAccountsRequest
	{
		public string? CustomerID { get; set; }
	}

	public class PaymentAccountsResponse : BasePaymentResponse
	{
		public List<PaymentsAccountItem>? Accounts { get; set; }
	}

	public class PaymentsAccountItem
	{
		public string? ID { get; set; }
		public string? Name { get; set; }
	}

	public class SubmitPaymentsRequest
	{
		public string? CustomerID { get; set; }
		public string? AccountID { get; set; }
		public string? ApplicationReference { get; set; }
		public int AttemptNumber { get; set; }
		public string? PaymentDate { get; set; }
		public string? PaymentType { get; set; }
		public List<PaymentItem>? Payments { get; set; }
		public bool EnableBatchApproval { get; set; }
	}

	public class SubmitPaymentsResponse : BasePaymentResponse
	{
		public string? Reference { get; set; }
	}

	/// <summary>
	/// This is the body-level outcome: a request can be Accepted at transport level and still
	/// report Success false with an ErrorMessage.
	/// </summary>
	public class BasePaymentResponse
	{
		public bool Success { get; set; }
		public string? ErrorMessage { get; set; }
	}

	public class PaymentVendorListResponse
	{
        public List<PaymentVendorServiceConfiguration>? Vendors { get; set; }
    }

	/// <summary>
	/// Extends the shared vendor settings with a payment date window and a payment count limit, as
	/// returned by the vendor list call.
	/// </summary>
	public class PaymentVendorServiceConfiguration : VendorServiceConfiguration
	{
		public DateTime MinPayDate { get; set; }
		public DateTime MaxPayDate { get; set; }
		public int MaxPayments { get; set; }
	}
}
