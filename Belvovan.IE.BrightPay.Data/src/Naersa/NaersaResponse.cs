using System.Collections.Generic;
using Newtonsoft.Json;

namespace Belvovan.IE.BrightPay.Data.Naersa
{
    /// <summary>
    /// A reply of the NAERSA payroll API: the request's identifying fields echoed back, the data
    /// and the errors, each error a code and a message.
    /// </summary>
    public class NaersaResponse
    {
        [JsonProperty("errors")]
        public List<Error> Errors { get; set; }

        public class Error
        {
            [JsonProperty("code")]
            public string Code { get; set; }

            [JsonProperty("message")]
            public string Message { get; set; }
        }
    }

    public class NaersaResponse<T> : NaersaResponse
    {
        [JsonProperty("data")]
        public T Data { get; set; }
    }
}
