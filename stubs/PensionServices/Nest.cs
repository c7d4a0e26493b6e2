// Stands in for NEST's setup details as Belvovan.UK.BrightPay.Data.Nest.GetCurrentSetupDetailsRequest asks for them:
// GET employers/{reference}/setupdetails with the employer's login as HTTP Basic authorization. The first request of
// an employer is acknowledged (202 with the "expectedCompletionTime"), the next answered (200 with "groups" and
// "paymentSources", each [{"name"}]); a wrong login gets 401, an unknown employer 404.
namespace PensionServices
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Text;
    using Newtonsoft.Json.Linq;

    public sealed class NestService
    {
        public sealed class Employer
        {
            public string UserId;
            public string Password;
            public List<string> Groups = new List<string>();
            public List<string> PaymentSources = new List<string>();
            internal bool IsAcknowledged;
        }

        /// <summary>
        /// The employers by NEST reference.
        /// </summary>
        public Dictionary<string, Employer> Employers { get; } = new Dictionary<string, Employer>();

        internal JObject Answer(HttpListenerRequest request, string reference, out int statusCode)
        {
            if (request.HttpMethod != "GET")
            {
                statusCode = 405;
                return new JObject { ["message"] = "Method not allowed" };
            }

            if (!Employers.TryGetValue(reference, out Employer employer))
            {
                statusCode = 404;
                return new JObject { ["message"] = "Employer not found" };
            }

            string authorization = request.Headers["Authorization"] ?? string.Empty;
            string login = authorization.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6))) : null;
            if (login != employer.UserId + ":" + employer.Password)
            {
                statusCode = 401;
                return new JObject { ["message"] = "Login details not recognised" };
            }

            lock (employer)
            {
                if (!employer.IsAcknowledged)
                {
                    employer.IsAcknowledged = true;
                    statusCode = 202;
                    return new JObject { ["expectedCompletionTime"] = DateTime.UtcNow.AddMinutes(5).ToString("yyyy-MM-ddTHH:mm:ss") };
                }
            }

            statusCode = 200;
            return new JObject
            {
                ["groups"] = new JArray(employer.Groups.Select(e => new JObject { ["name"] = e })),
                ["paymentSources"] = new JArray(employer.PaymentSources.Select(e => new JObject { ["name"] = e })),
            };
        }
    }
}
