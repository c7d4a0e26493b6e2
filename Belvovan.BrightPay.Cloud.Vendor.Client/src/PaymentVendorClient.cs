/*
 * Client for the vendor service's payment endpoints: discovering vendor configurations,
 * authorising, looking up customers and their accounts, and submitting payments. Each call builds
 * a VendorServiceRequest from the base URL and, on the versioned routes, the configured VendorID,
 * serializes any body through JsonUtility and sends it through the inherited processRequestAsync.
 * Unlike the journal client, a null response or a status other than Accepted gives null rather
 * than an exception. The customer and account lookups throw only when the body itself reports
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;

namespace Belvovan.BrightPay.Cloud.Vendor.Client
{
    public class PaymentVendorClient : VendorServiceClient
    {
        /// <summary>
        /// The as cast yields null unless the base configuration is a
        /// PaymentVendorServiceConfiguration, and the versioned routes read VendorID from it.
        /// </summary>
        public PaymentVendorServiceConfiguration Config => _vendorConfig as PaymentVendorServiceConfiguration;

        public PaymentVendorClient(VendorServiceClientConfiguration clientConfig) : base(clientConfig)
        {
        }

        /// <summary>
        /// Retreives the vendor service definitions. 
        /// </summary>
        /// <remarks>
        /// This is retreived over and above the compatible vendor services supplied by BrightPay Cloud
        /// because a vendor can return service configurations for both payment and journal services.
        /// </remarks>
        public async Task<List<PaymentVendorServiceConfiguration>?> RetrieveVendorsAsync()
        {
            List<PaymentVendorServiceConfiguration>? output = null;

            // Unlike the other routes, this one has no version or vendor ID segment and is posted
            // with no body.
            var vendorsRequest = new VendorServiceRequest(this, $"{_clientConfig.BaseUrl}/api/paymentservice/vendors", HttpMethod.Post.Method, null);

            var vendorsResponse = await processRequestAsync(vendorsRequest, "Retrieving service information");

            if (vendorsResponse?.Status == VendorRequestStatus.Accepted)
            {
                var vendorListResponse = JsonUtility.Deserialize<PaymentVendorListResponse>(vendorsResponse.Content.ToString());

                output = vendorListResponse.Vendors;
            }

            return output;
        }

        public async Task<bool> AuthoriseAsync()
        {
            // A token is acquired only when not already authenticated, and the result is whatever
            // IsAuthenticated reports afterwards. An acquisition that leaves IsAuthenticated false
            // returns false.
            if (!IsAuthenticated)
            {
                await AcquireVendorServiceTokenAsync();

                if (!IsAuthenticated)
                    return false;    // 10Sep2020: Stop if failed to authenticate
                else
                    return true;
            }
            else
            {
                return true;
            }
        }

        public async Task<List<PaymentCustomerItem>?> GetCustomersAsync(string? filterCriteria = null)
        {
            List<PaymentCustomerItem>? output = null;

            // A null filter leaves SearchTerm null, which the shared options omit, so the posted
            // body is an empty object.
            var customersRequest = new PaymentCustomersRequest() { SearchTerm = filterCriteria };

            var vendorsRequest = new VendorServiceRequest(this, $"{_clientConfig.BaseUrl}/api/v1.0/payments/{Config.VendorID}/customers", HttpMethod.Post.Method, JsonUtility.Serialize(customersRequest));

            var vendorsResponse = await processRequestAsync(vendorsRequest, "Retrieving customers");

            if (vendorsResponse?.Status == VendorRequestStatus.Accepted)
            {
                var customersResponse = JsonUtility.Deserialize<PaymentCustomersResponse>(vendorsResponse.Content.ToString());

                // Transport acceptance is not enough: a body with Success false becomes an
                // InvalidOperationException carrying the vendor's ErrorMessage.
                if (!customersResponse.Success)
                    throw new InvalidOperationException(customersResponse.ErrorMessage);

                output = customersResponse.Customers;
            }

            return output;

        }
        
        public async Task<List<PaymentsAccountItem>?> GetAccountsAsync(string customerID)
        {
            List<PaymentsAccountItem>? output = null;

            var accountsRequest = new PaymentAccountsRequest() { CustomerID = customerID };

            var vendorsRequest = new VendorServiceRequest(this, $"{_clientConfig.BaseUrl}/api/v1.0/payments/{Config.VendorID}/accounts", HttpMethod.Post.Method, JsonUtility.Serialize(accountsRequest));

            var vendorsResponse = await processRequestAsync(vendorsRequest, "Retrieving accounts");

            if (vendorsResponse?.Status == VendorRequestStatus.Accepted)
            {
                var paymentAccountsResponse = JsonUtility.Deserialize<PaymentAccountsResponse>(vendorsResponse.Content.ToString());

                // This makes the same body-level check as the customer lookup, and a null Accounts
                // list returns null just as a rejected request does.
                if (!paymentAccountsResponse.Success)
                    throw new InvalidOperationException(paymentAccountsResponse.ErrorMessage);

                output = paymentAccountsResponse.Accounts;
            }

            return output;

        }

        public async Task<SubmitPaymentsResponse?> SubmitPaymentsAsync(SubmitPaymentsRequest submitPaymentsRequest)
        {
            SubmitPaymentsResponse? output = null;

            var paymentsRequest = new VendorServiceRequest(this, $"{_clientConfig.BaseUrl}/api/v1.0/payments/{Config.VendorID}/payments", HttpMethod.Post.Method, JsonUtility.Serialize(submitPaymentsRequest));

            var paymentsResponse = await processRequestAsync(paymentsRequest, "Sending payments");

            if (paymentsResponse?.Status == VendorRequestStatus.Accepted)
            {
                // The body is returned without checking Success, so the caller inspects Success
                // and ErrorMessage itself. Null means the request was not Accepted.
                var submitPaymentsResponse = JsonUtility.Deserialize<SubmitPaymentsResponse>(paymentsResponse.Content.ToString());

                output = submitPaymentsResponse;
            }

            return output;
        }


        /// <summary>
        /// Declared with new, so it hides the base method rather than overriding it, and only calls
        /// made through a PaymentVendorClient reference reach this version.
        /// </summary>
        public new async Task RevokeVendorServiceTokenAsync()
        {
            try
            {
                await base.RevokeVendorServiceTokenAsync();

                // Local state is reset only after the base revocation completes without throwing.
                Reset();
            }
            catch (Exception ex)
            {
                // Failures here are traced instead of rethrown.
                TraceException(ex, $"Error calling {nameof(RevokeVendorServiceTokenAsync)}", true);
            }
        }

    }
}
