/*
 * Wraps the generic web-service client, request and response in journal-specific types, each
 * hiding an untyped base member with a cast to its journal counterpart. A request is tied to its
 * client when constructed, and the client's nominal ledger mapping decides, during security setup,
 * whether certificate checks are relaxed for the test web service.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Belvovan.Utilities.WebServiceConsumer;
using System.Net;

namespace Belvovan.UK.BrightPay.Data
{
    public class JournalApiClient : ApiClient
    {
        /// <summary>
        /// Created on first read of Requests, so callers never see null.
        /// </summary>
        private List<JournalApiRequest> _requests;

        public NominalLedgerMapping Mapping { get; }
        protected JournalApiClient(NominalLedgerMapping mapping) 
        {
            Mapping = mapping;
        }
        public new List<JournalApiRequest> Requests => _requests ?? (_requests = new List<JournalApiRequest>());
    }

    public abstract class JournalApiRequest : ApiRequest
    {
        public new JournalApiResponse Response
        {
            // The as cast yields null when the stored response is not a JournalApiResponse.
            get => Response_ as JournalApiResponse;
            set => base.Response_ = value;
        }
        public new JournalApiClient Client => ApiClient as JournalApiClient;
        protected JournalApiRequest(JournalApiClient client) 
        {
            ApiClient = client;
            Description = "Sending...";
            ProcessingDescription = "Processing response...";
        }

        /// <summary>
        /// Defaults to TLS 1.2; base setup runs first, then the validation callback may be
        /// replaced.
        /// </summary>
        protected override void EstablishSecurity(SecurityProtocolType protocolType = SecurityProtocolType.Tls12)
        {
            base.EstablishSecurity(protocolType);
            if (Client.Mapping.UseTestWebServiceIfAvailable)
            {
                // Any certificate is accepted for this request's own web request only; every other request is checked as usual.
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback((sender, certificate, chain, errors) => { return errors == SslPolicyErrors.None || sender == WebRequest; });
            }
        }
    }

    public class JournalApiResponse : ApiResponse
    {
        public JournalApiResponse(ApiRequest request, HttpWebResponse webResponse) : base(request, webResponse)
        {
        }

        /// <summary>
        /// Null when the base request is not a JournalApiRequest.
        /// </summary>
        public new JournalApiRequest Request => Request_ as JournalApiRequest;
    }
}
