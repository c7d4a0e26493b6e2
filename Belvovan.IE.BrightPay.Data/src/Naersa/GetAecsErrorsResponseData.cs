using System.Collections.Generic;
using Newtonsoft.Json;

namespace Belvovan.IE.BrightPay.Data.Naersa
{
    /// <summary>
    /// The error details of an uploaded contribution file: errors and warnings of the whole file,
    /// and errors and warnings of single line items.
    /// </summary>
    public class GetAecsErrorsResponseData
    {
        [JsonProperty("contributionErrors")]
        public List<ContributionError> ContributionErrors { get; set; }

        [JsonProperty("contributionWarnings")]
        public List<ContributionError> ContributionWarnings { get; set; }

        [JsonProperty("recordErrors")]
        public List<RecordError> RecordErrors { get; set; }

        [JsonProperty("recordWarnings")]
        public List<RecordError> RecordWarnings { get; set; }

        public class ContributionError
        {
            [JsonProperty("code")]
            public string Code { get; set; }

            [JsonProperty("message")]
            public string Message { get; set; }
        }

        public class RecordError : ContributionError
        {
            [JsonProperty("lineItemID")]
            public string LineItemId { get; set; }
        }
    }
}
