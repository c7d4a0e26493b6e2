/*
 * Target type for deserializing an RPN lookup reply; RpnLookup reads its validation errors and RPN
 * results.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Belvovan.IE.BrightPay.Data.Ros
{
    public class RpnLookupResponse : IRosResponse
    {
        /// <summary>
        /// Nullable, unlike the create reply: a missing or null dateTimeEffective stays null, and
        /// only a real value is passed through DeconvertDateForEnvironment.
        /// </summary>
        private DateTime? _dateTimeEffective;

        [JsonProperty(PropertyName = "employerName")]
        [JsonConverter(typeof(JsonEmptyOrWhiteSpaceToNullStringConverter))]
        public string EmployerName { get; set; }

        [JsonProperty(PropertyName = "employerRegistrationNumber")]
        [JsonConverter(typeof(JsonEmptyOrWhiteSpaceToNullStringConverter))]
        public string EmployerRegistrationNumber { get; set; }

        [JsonProperty(PropertyName = "agentTain")]
        [JsonConverter(typeof(JsonEmptyOrWhiteSpaceToNullStringConverter))]
        public string AgentTain { get; set; }

        [JsonProperty(PropertyName = "taxYear")]
        public int TaxYear { get; set; }

        /// <summary>
        /// Mapped from totalRPNCount; like TaxYear, it stays 0 when the reply omits it.
        /// </summary>
        [JsonProperty(PropertyName = "totalRPNCount")]
        public int RpnCount { get; set; }

        [JsonProperty(PropertyName = "dateTimeEffective")]
        public DateTime? DateTimeEffective
        {
            get { return _dateTimeEffective; }
            set { _dateTimeEffective = value == null ? (DateTime?) null : RosSubmission.DeconvertDateForEnvironment(value.Value); }
        }

        [JsonProperty(PropertyName = "rpns")]
        public List<RpnResult> Rpns { get; set; }

        [JsonProperty(PropertyName = "noRPNs")]
        public List<EmployeeIdResult> NoRpns { get; set; }

        [JsonProperty(PropertyName = "validationErrors")]
        public List<RosError> ValidationErrors { get; set; }
    }
}
