/*
 * Target type for deserializing the reply to an RPN create request; RpnCreate reads its validation
 * errors, RPN results and no-RPN employee ids.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Belvovan.IE.BrightPay.Data.Ros
{
    public class RpnCreateResponse : IRosResponse
    {
        private DateTime _dateTimeEffective;

        [JsonProperty(PropertyName = "employerName")]
        [JsonConverter(typeof(JsonEmptyOrWhiteSpaceToNullStringConverter))]
        public string EmployerName { get; set; }

        [JsonProperty(PropertyName = "employerRegistrationNumber")]
        [JsonConverter(typeof(JsonEmptyOrWhiteSpaceToNullStringConverter))]
        public string EmployerRegistrationNumber { get; set; }

        [JsonProperty(PropertyName = "agentTain")]
        [JsonConverter(typeof(JsonEmptyOrWhiteSpaceToNullStringConverter))]
        public string AgentTain { get; set; }

        /// <summary>
        /// The setter runs during deserialization, so the stored value has already been passed
        /// through RosSubmission.DeconvertDateForEnvironment. If the reply omits the property, the
        /// setter never runs and the field stays default(DateTime).
        /// </summary>
        [JsonProperty(PropertyName = "dateTimeEffective")]
        public DateTime DateTimeEffective
        {
            get { return _dateTimeEffective; }
            set { _dateTimeEffective = RosSubmission.DeconvertDateForEnvironment(value); }
        }

        [JsonProperty(PropertyName = "rpns")]
        public List<RpnResult> Rpns { get; set; }

        [JsonProperty(PropertyName = "noRPNs")]
        public List<EmployeeIdResult> NoRpns { get; set; }

        /// <summary>
        /// RpnCreate treats any non-empty list as failure.
        /// </summary>
        [JsonProperty(PropertyName = "validationErrors")]
        public List<RosError> ValidationErrors { get; set; }
    }
}
