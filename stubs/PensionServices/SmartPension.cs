// Stands in for Smart Pension's company update, which Belvovan.UK.BrightPay.Data.SmartPension.UpdateCompanyOperation
// sends: PATCH companies/{id} with {"company":{"staging_on":"yyyy-MM-dd"}}. A registered company is updated (200 with
// the company), an unknown one gets 404, a body without a valid date 422.
namespace PensionServices
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Net;
    using Newtonsoft.Json.Linq;

    public sealed class SmartPensionService
    {
        public HashSet<string> CompanyIds { get; } = new HashSet<string>();

        /// <summary>
        /// The staging dates set, by company id.
        /// </summary>
        public Dictionary<string, DateTime> StagingDates { get; } = new Dictionary<string, DateTime>();

        internal JObject Answer(HttpListenerRequest request, string companyId, string body, out int statusCode)
        {
            if (request.HttpMethod != "PATCH")
            {
                statusCode = 405;
                return new JObject { ["message"] = "Method not allowed" };
            }

            if (!CompanyIds.Contains(companyId))
            {
                statusCode = 404;
                return new JObject { ["error"] = "Company not found" };
            }

            if (!DateTime.TryParseExact((string)JObject.Parse(body)["company"]?["staging_on"], "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime stagingDate))
            {
                statusCode = 422;
                return new JObject { ["errors"] = new JObject { ["staging_on"] = new JArray("is not a date") } };
            }

            lock (StagingDates)
            {
                StagingDates[companyId] = stagingDate;
            }

            statusCode = 200;
            return new JObject { ["company"] = new JObject { ["id"] = companyId, ["staging_on"] = stagingDate.ToString("yyyy-MM-dd") } };
        }
    }
}
