/*
 * Data shapes exchanged with the journal endpoints of the vendor service: companies and nominal
 * accounts read back, and a header plus lines posted as journal entries.
 */
using System;
using System.Collections.Generic;

namespace Belvovan.BrightPay.Cloud.Vendor.Client
{
	/// <summary>
	/// Generic value record returned for companies; the journal client reads only StringValue as
	/// the company ID and Title as its name.
	/// </summary>
	public class DataItem
	{
		public long? IntValue { get; set; }
		public string? StringValue { get; set; }
		public string? Title { get; set; }
        public string? Description { get; set; }
        public decimal? DecimalValue { get; set; }
    }

    public class JournalCompanyItem
	{
		public string? ID { get; set; }
		public string? Name { get; set; }
	}

	public class JournalNominalAccount
	{
		public string? Name { get; set; }
		public string? Id { get; set; }
		public string? NominalCode { get; set; }
	}

	public class TransactionHeader
	{
		public DateTime Date { get; set; }

		public CurrencyCode CurrencyCode { get; set; }
	}

	public class PostJournalsRequest
	{
		public TransactionHeader? Header { get; set; }
		public IEnumerable<JournalLine> Content { get; set; }
	}

	public class PostJournalsResponse
	{
		public bool Success { get; set; }
    }

	public class PostJournalsOutput
	{
	}

}
