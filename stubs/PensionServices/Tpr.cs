// Stands in for the Pensions Regulator's staging date lookup by PAYE reference, which
// Belvovan.UK.BrightPay.Data.Tpr.StagingDateRequest reads: GET {office}/{reference} with the subscription key in the
// "Ocp-Apim-Subscription-Key" header. A registered reference gets 200 {"success":true,"stagingDate":"yyyy-MM-dd"}, an
// unknown one 404 {"success":false,"message":"PAYE not found"}, a wrong key 401.
namespace PensionServices
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using Newtonsoft.Json.Linq;

    public sealed class TprService
    {
        public string ApiKey { get; set; } = "YOUR_TPR_API_KEY";

        /// <summary>
        /// Staging dates by "office/reference".
        /// </summary>
        public Dictionary<string, DateTime> StagingDates { get; } = new Dictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);

        internal JObject Answer(HttpListenerRequest request, string payeReference, out int statusCode)
        {
            if (request.HttpMethod != "GET")
            {
                statusCode = 405;
                return new JObject { ["message"] = "Method not allowed" };
            }

            if (request.Headers["Ocp-Apim-Subscription-Key"] != ApiKey)
            {
                statusCode = 401;
                return new JObject { ["statusCode"] = 401, ["message"] = "Access denied due to invalid subscription key." };
            }

            string[] parts = payeReference.Split('/');
            if (parts.Length != 2 || !StagingDates.TryGetValue(Uri.UnescapeDataString(parts[0]) + "/" + Uri.UnescapeDataString(parts[1]), out DateTime stagingDate))
            {
                statusCode = 404;
                return new JObject { ["success"] = false, ["message"] = "PAYE not found" };
            }

            statusCode = 200;
            return new JObject { ["success"] = true, ["stagingDate"] = stagingDate.ToString("yyyy-MM-dd") };
        }
    }
}
