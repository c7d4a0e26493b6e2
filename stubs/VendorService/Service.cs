// Stands in for the vendor's service (018 VendorServiceClient, its journal client, which 028's
// JournalService uses, and its payment client, which 005's CreatePaymentsDialog uses) over HTTP on 127.0.0.1, answering JSON wrapped as {"Content": ...} or, for a
// refused request, {"Fault": {"Title", "Status"}}:
//   POST /api/v1.0/token/token                    an access token, when the Authorization header is the
//        lowercase hex HMAC-SHA256 of "Application,Version,Timestamp" (from the body) under the secret;
//   every other request needs "Authorization: Bearer" with such a token (401 otherwise);
//   GET  /api/v1.0/journals/{vendor}/token/new      a new vendor token (ClientValue);
//   GET  /api/v1.0/journals/{vendor}/auth/redirect  the sign-in at the accounting package, which this
//        stand-in grants at once: a 302 to the client's redirect URL with auth=true for a token it
//        issued (fault= and id= for one it did not); auth/revoke forgets the token;
//   with a signed-in VendorToken header:
//   GET  /api/v1.0/journals/{vendor}/companies           the companies [{StringValue, Title}];
//   GET  /api/v1.0/journals/{vendor}/accounts/{company}  the company's accounts [{Name, Id, NominalCode}];
//   POST /api/v1.0/journals/{vendor}/journalentries/{company}  keeps the journal {Header{Date,
//        CurrencyCode}, Content[lines]} when every line names an account of the company and the debits
//        equal the credits, and answers its number (201); 400 with the reason otherwise;
//   the same vendor token and sign-in under /api/v1.0/payments/{vendor}/, and with a signed-in VendorToken
//   and the bp-application-name and bp-employer-identifier headers:
//   POST /api/v1.0/payments/{vendor}/customers  the payers {Success, Customers [{ID, Name}]};
//   POST /api/v1.0/payments/{vendor}/accounts   the accounts of the CustomerID {Success, Accounts [{ID, Name}]};
//   POST /api/v1.0/payments/{vendor}/payments   keeps the batch when the payer and account are known, the
//        PaymentDate (yyyy-MM-dd) is not past, and each payment has a 6-digit sort code, an 8-digit account
//        number, a name, an amount above nothing and an ApplicationReference not sent before: {Success,
//        Reference}; otherwise {Success: false, ErrorMessage} with the first fault.
// It is also the identity provider the payment client signs in with (client credentials, any client):
//   GET /.well-known/openid-configuration (and its jwks), POST /connect/token  an access token for the above.
namespace VendorService
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public sealed class Service : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        private readonly HashSet<string> _accessTokens = new HashSet<string>();

        /// <summary>
        /// Vendor tokens issued, by token: the vendor and whether the user has signed in with it.
        /// </summary>
        private readonly Dictionary<string, Tuple<string, bool>> _vendorTokens = new Dictionary<string, Tuple<string, bool>>();

        public class Account
        {
            public string Id;
            public string NominalCode;
            public string Name;
        }

        public class Company
        {
            public string Id;
            public string Name;
            public List<Account> Accounts = new List<Account>();
        }

        public class Journal
        {
            public string Vendor;
            public string CompanyId;
            public DateTime Date;
            public string CurrencyCode;
            public List<JObject> Lines;
        }

        public string Secret { get; set; } = "secret";

        /// <summary>
        /// The client's redirect URL for a vendor ({0}), where a sign-in ends.
        /// </summary>
        public string ClientRedirectUrlFormat { get; set; } = "https://payroll.example/external-api-redirect/{0}";

        public class Customer
        {
            public string Id;
            public string Name;
            public Dictionary<string, string> Accounts = new Dictionary<string, string>();
        }

        public class PaymentBatch
        {
            public string Vendor;
            public string Reference;
            public JObject Request;
        }

        public List<Customer> Customers { get; } = new List<Customer>
        {
            new Customer { Id = "C-100", Name = "Example Trading Ltd", Accounts = { ["A-110"] = "Wages account" } }
        };

        /// <summary>
        /// The payment batches accepted, in order.
        /// </summary>
        public List<PaymentBatch> PaymentBatches { get; } = new List<PaymentBatch>();

        public List<Company> Companies { get; } = new List<Company>
        {
            new Company
            {
                Id = "c-1", Name = "Example Trading Ltd", Accounts =
                {
                    new Account { Id = "a-477", NominalCode = "477", Name = "Wages and salaries" },
                    new Account { Id = "a-478", NominalCode = "478", Name = "Employer's NI" },
                    new Account { Id = "a-814", NominalCode = "814", Name = "Wages payable" },
                    new Account { Id = "a-825", NominalCode = "825", Name = "PAYE and NI payable" }
                }
            }
        };

        /// <summary>
        /// The journals posted, in order.
        /// </summary>
        public List<Journal> Journals { get; } = new List<Journal>();

        public string BaseUrl { get; private set; }

        /// <summary>
        /// The identity provider's address (the "vendor_identity_provider" setting): a second port when
        /// one is given, else the base URL.
        /// </summary>
        public string IdentityProviderUrl { get; private set; }

        /// <summary>
        /// Listens on 127.0.0.1 at the given port, or at a free one when port is 0.
        /// </summary>
        public void Start(int port, int identityProviderPort = -1)
        {
            if (port == 0)
            {
                port = FreePort();
            }

            BaseUrl = "http://127.0.0.1:" + port;
            _listener.Prefixes.Add(BaseUrl + "/");
            IdentityProviderUrl = BaseUrl + "/";
            if (identityProviderPort >= 0)
            {
                IdentityProviderUrl = "http://127.0.0.1:" + (identityProviderPort == 0 ? FreePort() : identityProviderPort) + "/";
                _listener.Prefixes.Add(IdentityProviderUrl);
            }
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        private static int FreePort()
        {
            var tcpListener = new TcpListener(IPAddress.Loopback, 0);
            tcpListener.Start();
            int port = ((IPEndPoint)tcpListener.LocalEndpoint).Port;
            tcpListener.Stop();
            return port;
        }

        public void Stop()
        {
            if (_listener.IsListening)
            {
                _listener.Stop();
            }

            _listener.Close();
        }

        public void Dispose()
        {
            Stop();
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }

                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }

                lock (_accessTokens)
                {
                    Answer(context.Request, body, context.Response);
                }
            }
        }

        private void Answer(HttpListenerRequest request, string body, HttpListenerResponse response)
        {
            string path = request.Url.AbsolutePath;
            if (request.HttpMethod == "POST" && path == "/api/v1.0/token/token")
            {
                var tokenRequest = JsonConvert.DeserializeObject<JObject>(body, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
                string data = tokenRequest.Value<string>("Application") + "," + tokenRequest.Value<string>("Version") + "," + tokenRequest.Value<string>("Timestamp");
                string signature;
                using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(Secret)))
                {
                    signature = BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(data))).Replace("-", string.Empty).ToLowerInvariant();
                }
                if (request.Headers["Authorization"] != signature)
                {
                    Reply(response, 401, Fault("The request's signature is not valid.", 401));
                    return;
                }
                string accessToken = Guid.NewGuid().ToString("N");
                _accessTokens.Add(accessToken);
                Reply(response, 200, new JObject { ["AccessToken"] = accessToken, ["ExpiresIn"] = 3600 });
                return;
            }

            string authority = request.Url.GetLeftPart(UriPartial.Authority);
            if (path == "/.well-known/openid-configuration")
            {
                Reply(response, 200, new JObject { ["issuer"] = authority, ["token_endpoint"] = authority + "/connect/token", ["jwks_uri"] = authority + "/.well-known/openid-configuration/jwks" });
                return;
            }

            if (path == "/.well-known/openid-configuration/jwks")
            {
                Reply(response, 200, new JObject { ["keys"] = new JArray() });
                return;
            }

            if (request.HttpMethod == "POST" && path == "/connect/token")
            {
                if (!body.Split('&').Contains("grant_type=client_credentials"))
                {
                    Reply(response, 400, new JObject { ["error"] = "unsupported_grant_type" });
                    return;
                }
                string issuedToken = Guid.NewGuid().ToString("N");
                _accessTokens.Add(issuedToken);
                Reply(response, 200, new JObject { ["access_token"] = issuedToken, ["token_type"] = "Bearer", ["expires_in"] = 3600 });
                return;
            }

            string authorization = request.Headers["Authorization"] ?? string.Empty;
            if (!authorization.StartsWith("Bearer ") || !_accessTokens.Contains(authorization.Substring(7)))
            {
                Reply(response, 401, Fault("The access token is not valid.", 401));
                return;
            }

            Match match = Regex.Match(path, "^/api/v1.0/(?:journals|payments)/([^/]+)/(token/new|auth/redirect|auth/revoke|companies|accounts/([^/]+)|journalentries/([^/]+)|customers|accounts|payments)$");
            if (!match.Success)
            {
                Reply(response, 404, Fault("No such resource: " + path, 404));
                return;
            }

            string vendor = match.Groups[1].Value;
            string action = match.Groups[2].Value;
            string vendorToken = request.Headers["VendorToken"];
            Tuple<string, bool> issued = vendorToken != null && _vendorTokens.ContainsKey(vendorToken) && _vendorTokens[vendorToken].Item1 == vendor ? _vendorTokens[vendorToken] : null;
            if (action == "token/new")
            {
                string token = Guid.NewGuid().ToString("N");
                _vendorTokens[token] = Tuple.Create(vendor, false);
                Reply(response, 200, new JObject { ["Content"] = new JObject { ["ClientValue"] = token } });
                return;
            }

            if (action == "auth/redirect")
            {
                string redirect = string.Format(ClientRedirectUrlFormat, vendor);
                if (issued != null)
                {
                    _vendorTokens[vendorToken] = Tuple.Create(vendor, true);
                    redirect += "?auth=true";
                }
                else
                {
                    redirect += "?fault=" + Uri.EscapeDataString("The sign-in was not started by this client.") + "&id=" + Guid.NewGuid().ToString("N");
                }
                response.Redirect(redirect);
                response.StatusCode = 302;
                response.Close();
                return;
            }

            if (action == "auth/revoke")
            {
                if (vendorToken != null) _vendorTokens.Remove(vendorToken);
                Reply(response, 200, new JObject());
                return;
            }

            if (issued == null || !issued.Item2)
            {
                Reply(response, 401, Fault("Not signed in to " + vendor + ".", 401));
                return;
            }

            if (path.StartsWith("/api/v1.0/payments/"))
            {
                Reply(response, 200, new JObject { ["Content"] = Pay(vendor, action, request, JObject.Parse(body)) });
                return;
            }

            if (action == "companies")
            {
                Reply(response, 200, new JObject { ["Content"] = new JArray(Companies.Select(e => new JObject { ["StringValue"] = e.Id, ["Title"] = e.Name })) });
                return;
            }

            Company company = Companies.FirstOrDefault(e => e.Id == (match.Groups[3].Success ? match.Groups[3].Value : match.Groups[4].Value));
            if (company == null)
            {
                Reply(response, 404, Fault("No such company.", 404));
                return;
            }

            if (action.StartsWith("accounts/"))
            {
                Reply(response, 200, new JObject { ["Content"] = new JArray(company.Accounts.Select(e => new JObject { ["Name"] = e.Name, ["Id"] = e.Id, ["NominalCode"] = e.NominalCode })) });
                return;
            }

            var journalRequest = JObject.Parse(body);
            List<JObject> lines = journalRequest["Content"]?.Children<JObject>().ToList() ?? new List<JObject>();
            string unknown = lines.Select(e => e.Value<string>("AccountId")).FirstOrDefault(e => company.Accounts.All(a => a.Id != e));
            decimal debits = lines.Where(e => !e.Value<bool>("IsCredit")).Sum(e => e.Value<decimal>("Amount"));
            decimal credits = lines.Where(e => e.Value<bool>("IsCredit")).Sum(e => e.Value<decimal>("Amount"));
            string refusal = lines.Count == 0 ? "The journal has no lines."
                : lines.Any(e => e.Value<string>("AccountId") == null) || unknown != null ? "The journal names an account the company does not have: " + unknown
                : debits != credits ? string.Format(System.Globalization.CultureInfo.InvariantCulture, "The journal does not balance: debits {0:0.00}, credits {1:0.00}.", debits, credits)
                : null;
            if (refusal != null)
            {
                Reply(response, 400, Fault(refusal, 400));
                return;
            }

            Journals.Add(new Journal
            {
                Vendor = vendor,
                CompanyId = company.Id,
                Date = journalRequest["Header"].Value<DateTime>("Date"),
                CurrencyCode = journalRequest["Header"].Value<string>("CurrencyCode"),
                Lines = lines
            });
            Reply(response, 201, new JObject { ["Content"] = new JObject { ["Id"] = Journals.Count } });
        }

        /// <summary>
        /// The answer to a payment action: what the client reads, or Success false with the fault.
        /// </summary>
        private JObject Pay(string vendor, string action, HttpListenerRequest request, JObject content)
        {
            if (string.IsNullOrEmpty(request.Headers["bp-application-name"]) || string.IsNullOrEmpty(request.Headers["bp-employer-identifier"]))
            {
                return Refuse("The request does not name the application and the employer.");
            }

            if (action == "customers")
            {
                return new JObject { ["Success"] = true, ["Customers"] = new JArray(Customers.Select(e => new JObject { ["ID"] = e.Id, ["Name"] = e.Name })) };
            }

            Customer customer = Customers.FirstOrDefault(e => e.Id == content.Value<string>("CustomerID"));
            if (customer == null)
            {
                return Refuse("No such payer: " + content.Value<string>("CustomerID"));
            }

            if (action == "accounts")
            {
                return new JObject { ["Success"] = true, ["Accounts"] = new JArray(customer.Accounts.Select(e => new JObject { ["ID"] = e.Key, ["Name"] = e.Value })) };
            }

            List<JObject> payments = content["Payments"]?.Children<JObject>().ToList() ?? new List<JObject>();
            JObject fault = payments.FirstOrDefault(e => !Regex.IsMatch(e.Value<string>("SortCode") ?? string.Empty, "^[0-9]{6}$") || !Regex.IsMatch(e.Value<string>("AccountNumber") ?? string.Empty, "^[0-9]{8}$")
                || string.IsNullOrWhiteSpace(e.Value<string>("Name")) || e.Value<decimal>("Amount") <= 0m
                || PaymentBatches.Any(sentBatch => sentBatch.Request["Payments"].Any(sentPayment => sentPayment.Value<string>("ApplicationReference") == e.Value<string>("ApplicationReference"))));
            string refusal = !customer.Accounts.ContainsKey(content.Value<string>("AccountID") ?? string.Empty) ? "No such account of the payer: " + content.Value<string>("AccountID")
                : !DateTime.TryParseExact(content.Value<string>("PaymentDate"), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime paymentDate) || paymentDate < DateTime.UtcNow.Date ? "The payment date is not valid: " + content.Value<string>("PaymentDate")
                : payments.Count == 0 ? "The batch has no payments."
                : fault != null ? string.Format("The payment to {0} ({1}) is not valid or was sent before.", fault.Value<string>("Name"), fault.Value<string>("ApplicationReference"))
                : null;
            if (refusal != null)
            {
                return Refuse(refusal);
            }

            var batch = new PaymentBatch { Vendor = vendor, Reference = "PB-" + (PaymentBatches.Count + 1).ToString("D6"), Request = content };
            PaymentBatches.Add(batch);
            return new JObject { ["Success"] = true, ["Reference"] = batch.Reference };
        }

        private static JObject Refuse(string message)
        {
            return new JObject { ["Success"] = false, ["ErrorMessage"] = message };
        }

        private static JObject Fault(string title, int status)
        {
            return new JObject { ["Fault"] = new JObject { ["Title"] = title, ["Status"] = status } };
        }

        private static void Reply(HttpListenerResponse response, int status, JObject content)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(content.ToString());
            response.StatusCode = status;
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
