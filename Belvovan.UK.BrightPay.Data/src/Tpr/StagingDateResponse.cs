using System;

namespace Belvovan.UK.BrightPay.Data.Tpr
{
    /// <summary>
    ///   Defines the response from a TPR duties start date request.
    /// </summary>
    public class StagingDateResponse
    {
        /// <summary>
        ///   Indicates whether the request was successful.
        /// </summary>
        public bool IsSuccess { get; internal set; }

        /// <summary>
        ///   The duties start (staging) date for the specified PAYE district + reference combination.
        /// </summary>
        public DateTime? StagingDate { get; internal set; }

        /// <summary>
        ///   A message from the response.
        /// </summary>
        public string Message { get; internal set; }
    }
}
