/*
 * Wraps the vendor service's journal endpoints for listing companies, listing a company's nominal
 * accounts and posting journal lines. Each method builds a VendorServiceRequest whose URL joins
 * the client's base URL, the configured vendor ID and, for accounts and posting, a company ID. It
 * passes the request to the inherited processRequestAsync with a status message and deserializes
 * the content through JsonUtility only when the status is Accepted. Any other status throws
 * InvalidOperationException carrying the response's Error text.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Net.Http;
using System.Collections.Generic;
using System.Text.Json;

namespace Belvovan.BrightPay.Cloud.Vendor.Client
{
	public class JournalVendorClient : VendorServiceClient
	{
        /// <summary>
        /// The as cast yields null when the base vendor configuration is not a
        /// JournalVendorServiceConfiguration, and every request below reads VendorID from this
        /// property.
        /// </summary>
        public JournalVendorServiceConfiguration Config => this._vendorConfig as JournalVendorServiceConfiguration;

        public JournalVendorClient(VendorServiceClientConfiguration clientConfig)
            : base(clientConfig)
        {

        }

		public async Task<IEnumerable<JournalCompanyItem>> GetCompaniesAsync()
		{
			var vendorsRequest = new VendorServiceRequest(this, $"{_clientConfig.BaseUrl}/api/v1.0/journals/{Config.VendorID}/companies", HttpMethod.Get.Method, null);

			var vendorsResponse = await processRequestAsync(vendorsRequest, "Retrieving companies." );

			if (vendorsResponse.Status == VendorRequestStatus.Accepted)
			{
				var customersResponse = JsonUtility.Deserialize<DataItem[]>(vendorsResponse.Content.ToString());
				// The company list arrives as DataItem records and is projected lazily, so
				// StringValue becomes ID and Title becomes Name.
				return customersResponse.Select(e => new JournalCompanyItem { ID = e.StringValue, Name = e.Title });
			}
			else
				throw new InvalidOperationException(vendorsResponse.Error);
		}


		public async Task<IEnumerable<JournalNominalAccount>> GetAccountsAsync(string companyID)
		{
			var vendorsRequest = new VendorServiceRequest(this, $"{_clientConfig.BaseUrl}/api/v1.0/journals/{Config.VendorID}/accounts/{companyID}", HttpMethod.Get.Method, null);

			var vendorsResponse = await processRequestAsync(vendorsRequest, "Retrieving nominal accounts.");

			if (vendorsResponse.Status == VendorRequestStatus.Accepted)
			{
				return JsonUtility.Deserialize<JournalNominalAccount[]>(vendorsResponse.Content.ToString());
			}
			else
				throw new InvalidOperationException(vendorsResponse.Error);
		}

        public async Task<PostJournalsResponse> PostJournalsAsync(string companyID, IEnumerable<JournalLine> journalLines, DateTime date, CurrencyCode currencyCode)
		{
            var postJournalsRequest = new PostJournalsRequest() 
			{ 
				Header = new TransactionHeader { Date = date, CurrencyCode = currencyCode }, 
				Content = journalLines 
			};

            var vendorsRequest = new VendorServiceRequest(this, $"{_clientConfig.BaseUrl}/api/v1.0/journals/{Config.VendorID}/journalentries/{companyID}", HttpMethod.Post.Method, JsonUtility.Serialize(postJournalsRequest));

            var vendorsResponse = await processRequestAsync(vendorsRequest, "Posting journal entries.");

            if (vendorsResponse.Status == VendorRequestStatus.Accepted)
            {
                // Success is only ever set to true here, because a rejected post throws instead of
                // returning.
                return new PostJournalsResponse() { Success = true };
			}
			else
				throw new InvalidOperationException(vendorsResponse.Error);
		}

	}
}
