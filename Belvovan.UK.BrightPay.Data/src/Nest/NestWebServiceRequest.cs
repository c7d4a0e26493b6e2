using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data.Nest
{
    /// <summary>
    /// A request to NEST's web service (setting "Nest.Url"; the project holds no address for it), made with the
    /// account's NEST login. NEST may take time to answer: it then acknowledges the request with the time the answer
    /// is expected, and the request is sent again (polled) until the answer is there.
    /// </summary>
    public abstract class NestWebServiceRequest : AeWebServiceRequest
    {
        /// <summary>
        /// The characters NEST does not take in names and references.
        /// </summary>
        public const string NestInvalidCharacterPattern = @"[^A-Za-z0-9 '\-\.]";

        public static string BaseUrl { get; set; } = ConfigurationManager.AppSettings["Nest.Url"];

        protected NestWebServiceRequest(AeAccount account, AeWebServiceThreadType type, NestMessageType messageType)
            : base(account, type)
        {
            SetAttribute("Type", (int)messageType);
        }

        /// <summary>
        /// The latest request for the account's setup details, if one was made.
        /// </summary>
        public static GetCurrentSetupDetailsRequest GetCurrentSetupDetailsRequest(AeAccount account)
        {
            return account.WebServiceThreads.Where(e => e.Type == AeWebServiceThreadType.GetCurrentSetupDetails).Select(e => e.StartRequest).OfType<GetCurrentSetupDetailsRequest>().LastOrDefault();
        }

        /// <summary>
        /// The resource of the request under the employer's NEST reference.
        /// </summary>
        protected abstract string Path { get; }

        /// <summary>
        /// Reads the answer of a request that succeeded.
        /// </summary>
        protected abstract void ProcessResponse(Dictionary<string, object> response);

        public DateTime? GetExpectedCompletionTime()
        {
            return (DateTime?)GetAttribute("ExpectedCompletionTime");
        }

        public DateTime ResponseTime => (DateTime)GetAttribute("ResponseTime");

        /// <summary>
        /// Asks again for the answer of an acknowledged request.
        /// </summary>
        public override bool IsPollable => true;

        public override void Poll()
        {
            SendAsync();
        }

        public override void Send()
        {
            AeAccount account = Thread.Account;
            try
            {
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create($"{BaseUrl}/employers/{Uri.EscapeDataString(account.Reference ?? string.Empty)}/{Path}");
                webRequest.Accept = "application/json";
                webRequest.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes($"{account.ApiUserId}:{account.ApiPassword}"));
                HttpWebResponse webResponse;
                try
                {
                    webResponse = (HttpWebResponse)webRequest.GetResponse();
                }
                catch (WebException exception) when (exception.Response != null)
                {
                    webResponse = (HttpWebResponse)exception.Response;
                }

                using (webResponse)
                using (StreamReader reader = new StreamReader(webResponse.GetResponseStream()))
                {
                    string body = reader.ReadToEnd();
                    Dictionary<string, object> response = string.IsNullOrEmpty(body) ? new Dictionary<string, object>() : CollectionUtilities.Deserialise(body);
                    switch (webResponse.StatusCode)
                    {
                        case HttpStatusCode.OK:
                            ProcessResponse(response);
                            SetAttribute("ResponseTime", DateTime.UtcNow);
                            Status = AeWebServiceRequestStatus.Success;
                            break;
                        case HttpStatusCode.Accepted:
                            SetAttribute("ExpectedCompletionTime", response.ContainsKey("expectedCompletionTime") && response["expectedCompletionTime"].ToString().TryUtcParse(out DateTime time) ? (DateTime?)time : null);
                            Status = AeWebServiceRequestStatus.Acknowledged;
                            break;
                        case HttpStatusCode.Unauthorized:
                        case HttpStatusCode.Forbidden:
                            Status = AeWebServiceRequestStatus.Unauthorized;
                            break;
                        default:
                            Status = AeWebServiceRequestStatus.Failed;
                            break;
                    }
                }
            }
            catch (Exception exception) when (exception is WebException || exception is UriFormatException || exception is ArgumentNullException || exception is InvalidCastException)
            {
                Status = AeWebServiceRequestStatus.Exception;
            }

            OnResponseReceived();
        }
    }

    /// <summary>
    /// Asks NEST for the employer's groups and payment sources, and compares them with the account's schemes and
    /// payment sources.
    /// </summary>
    public class GetCurrentSetupDetailsRequest : NestWebServiceRequest
    {
        public GetCurrentSetupDetailsRequest(AeAccount account)
            : base(account, AeWebServiceThreadType.GetCurrentSetupDetails, NestMessageType.CurrentSetupDetails)
        {
            OnInitialised();
        }

        public override bool IsStartOfThreadRequest => true;

        public override string Description => "Current Setup Details Request";

        protected override string Path => "setupdetails";

        public List<GroupComparison> GroupComparisons { get; private set; }

        public List<PaymentSourceComparison> PaymentSourceComparisons { get; private set; }

        protected override void ProcessResponse(Dictionary<string, object> response)
        {
            AeAccount account = Thread.Account;
            List<string> groups = GetNames(response, "groups");
            GroupComparisons = groups.Select(e => new GroupComparison(e, account.Schemes.FirstOrDefault(f => f.Name == e)))
                .Concat(account.Schemes.Where(e => !groups.Contains(e.Name)).Select(e => new GroupComparison(null, e)))
                .Select((e, i) => { e.Order = i; return e; }).ToList();
            List<string> paymentSources = GetNames(response, "paymentSources");
            List<string> localPaymentSources = account.GetPaymentSources();
            PaymentSourceComparisons = paymentSources.Select(e => new PaymentSourceComparison(e, localPaymentSources.Contains(e) ? e : null))
                .Concat(localPaymentSources.Where(e => !paymentSources.Contains(e)).Select(e => new PaymentSourceComparison(null, e)))
                .Select((e, i) => { e.Order = i; return e; }).ToList();
        }

        private static List<string> GetNames(Dictionary<string, object> response, string key)
        {
            return response.TryGetValue(key, out object list) && list is List<object> items ? items.OfType<Dictionary<string, object>>().Select(e => e["name"].ToString()).ToList() : new List<string>();
        }
    }

    /// <summary>
    /// A NEST group beside the account's scheme of the same name: one missing on either side is to be made or deleted
    /// locally.
    /// </summary>
    public class GroupComparison
    {
        public GroupComparison(string remoteName, AeQualifyingScheme localGroup)
        {
            RemoteName = remoteName;
            LocalGroup = localGroup;
            Action = localGroup == null ? NestComparisonAction.CreateLocalFromRemote : remoteName == null ? NestComparisonAction.DeleteLocal : NestComparisonAction.None;
        }

        public int Order { get; set; }

        public string RemoteName { get; }

        public AeQualifyingScheme LocalGroup { get; private set; }

        public NestComparisonAction Action { get; }

        public bool IsActioned { get; private set; }

        public string Description => RemoteName ?? LocalGroup.Name;

        public string ActionDescription => Action == NestComparisonAction.CreateLocalFromRemote ? (IsActioned ? "Created" : "Create in BrightPay") : Action == NestComparisonAction.DeleteLocal ? (IsActioned ? "Deleted" : "Delete") : null;

        public void ProcessAction(AeAccount account)
        {
            if (IsActioned)
            {
                return;
            }

            if (Action == NestComparisonAction.CreateLocalFromRemote)
            {
                LocalGroup = new AeQualifyingScheme { Name = RemoteName };
                account.Schemes.Add(LocalGroup);
            }
            else if (Action == NestComparisonAction.DeleteLocal)
            {
                account.Schemes.Remove(LocalGroup);
                account.Context.DeleteObject(LocalGroup);
            }

            IsActioned = Action != NestComparisonAction.None;
        }
    }

    /// <summary>
    /// A NEST payment source beside the account's own list: one missing on either side is added or removed locally.
    /// </summary>
    public class PaymentSourceComparison
    {
        public PaymentSourceComparison(string remoteName, string localName)
        {
            RemoteName = remoteName;
            LocalName = localName;
            Action = localName == null ? NestComparisonAction.CreateLocalFromRemote : remoteName == null ? NestComparisonAction.DeleteLocal : NestComparisonAction.None;
        }

        public int Order { get; set; }

        public string RemoteName { get; }

        public string LocalName { get; }

        public NestComparisonAction Action { get; }

        public bool IsActioned { get; private set; }

        public string Description => RemoteName ?? LocalName;

        public string ActionDescription => Action == NestComparisonAction.CreateLocalFromRemote ? (IsActioned ? "Added" : "Add to BrightPay") : Action == NestComparisonAction.DeleteLocal ? (IsActioned ? "Removed" : "Remove") : null;

        public void ProcessAction(AeAccount account)
        {
            if (IsActioned)
            {
                return;
            }

            List<string> paymentSources = account.GetPaymentSources();
            if (Action == NestComparisonAction.CreateLocalFromRemote)
            {
                paymentSources.Add(RemoteName);
            }
            else
            {
                paymentSources.Remove(LocalName);
            }

            account.SetPaymentSources(paymentSources);
            IsActioned = Action != NestComparisonAction.None;
        }
    }
}
