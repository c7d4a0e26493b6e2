// Stands in for Aviva's new members process, which Belvovan.UK.BrightPay.Data.Aviva.PostNewMembersRequest sends:
// POST newMembers with a GUID "CorrelationId" header and a JSON body {groupNumber, categories[{groupNumber,
// pensionPlans[{planholders{title?, forename, lastName, dateOfBirth, gender, nationalInsuranceNumber?,
// alternativeUniqueIdentifier, postalAddresses{addressLine1-4?, postcode}, annualSalary, employeeType, optInDate?,
// automaticEnrolmentDate?, retirementAge?}, dateJoinedScheme?, regularContributions[{contributor,
// annualSalaryPercentage, netAmount | grossAmount, contributionSubType?}]}]}]}. Every plan is checked; a body whose
// plans all pass is accepted (202 with the process id) and its members kept, one with any fault refused (400 with the
// faults).
namespace PensionServices
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Text.RegularExpressions;
    using Newtonsoft.Json.Linq;

    public sealed class AvivaService
    {
        /// <summary>
        /// The accepted members: "groupNumber/alternativeUniqueIdentifier".
        /// </summary>
        public List<string> Members { get; } = new List<string>();

        internal JObject Answer(HttpListenerRequest request, string body, out int statusCode)
        {
            var errors = new JArray();
            if (request.HttpMethod != "POST")
            {
                statusCode = 405;
                return new JObject { ["message"] = "Method not allowed" };
            }

            if (!Guid.TryParse(request.Headers["CorrelationId"], out _))
            {
                errors.Add("CorrelationId header missing or not a GUID");
            }

            JObject json = JObject.Parse(body);
            var members = new List<string>();
            if (string.IsNullOrEmpty((string)json["groupNumber"]))
            {
                errors.Add("groupNumber missing");
            }

            foreach (JObject category in json["categories"] as JArray ?? new JArray())
            {
                string group = (string)category["groupNumber"];
                foreach (JObject plan in category["pensionPlans"] as JArray ?? new JArray())
                {
                    var holder = plan["planholders"] as JObject ?? new JObject();
                    string id = (string)holder["alternativeUniqueIdentifier"];
                    string where = $"{group}/{id}: ";
                    foreach (string name in new[] { "forename", "lastName", "alternativeUniqueIdentifier" })
                    {
                        if (string.IsNullOrWhiteSpace((string)holder[name])) errors.Add(where + name + " missing");
                    }

                    if (!IsDate(holder["dateOfBirth"])) errors.Add(where + "dateOfBirth missing or not yyyy-MM-dd");
                    if (!new[] { "Male", "Female" }.Contains((string)holder["gender"])) errors.Add(where + "gender not Male or Female");
                    if (holder["nationalInsuranceNumber"] != null && !Regex.IsMatch((string)holder["nationalInsuranceNumber"], "^[A-CEGHJ-PR-TW-Z]{2}[0-9]{6}[A-D ]$")) errors.Add(where + "nationalInsuranceNumber not valid");
                    if (!new[] { "Eligible", "Non-eligible", "Entitled" }.Contains((string)holder["employeeType"])) errors.Add(where + "employeeType not valid");
                    if (string.IsNullOrWhiteSpace((string)holder["postalAddresses"]?["postcode"])) errors.Add(where + "postcode missing");
                    if (holder["annualSalary"]?.Type != JTokenType.Integer && holder["annualSalary"]?.Type != JTokenType.Float) errors.Add(where + "annualSalary missing");
                    foreach (string date in new[] { "optInDate", "automaticEnrolmentDate" })
                    {
                        if (holder[date] != null && !IsDate(holder[date])) errors.Add(where + date + " not yyyy-MM-dd");
                    }

                    foreach (JObject contribution in plan["regularContributions"] as JArray ?? new JArray())
                    {
                        string contributor = (string)contribution["contributor"];
                        string amount = contributor == "Employee" ? "netAmount" : contributor == "Employer" ? "grossAmount" : null;
                        if (amount == null || contribution[amount] == null || contribution["annualSalaryPercentage"] == null) errors.Add(where + "regular contribution not valid");
                    }

                    members.Add(group + "/" + id);
                }
            }

            if (!members.Any())
            {
                errors.Add("no pension plans");
            }

            if (errors.Any())
            {
                statusCode = 400;
                return new JObject { ["errors"] = errors };
            }

            lock (Members)
            {
                Members.AddRange(members);
            }

            statusCode = 202;
            return new JObject { ["processId"] = Guid.NewGuid().ToString("D") };
        }

        private static bool IsDate(JToken token)
        {
            return token?.Type == JTokenType.String && DateTime.TryParseExact((string)token, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out _);
        }
    }
}
