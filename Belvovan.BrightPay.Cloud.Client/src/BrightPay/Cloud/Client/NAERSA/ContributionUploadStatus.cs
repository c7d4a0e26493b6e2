/*
 * Lists the states a contribution upload can report, read and written in JSON through
 * JsonStringEnumConverter as the attribute labels.
 */
using System;
using System.Text.Json.Serialization;

namespace Belvovan.BrightPay.Cloud.Client.NAERSA
{
    /// <summary>
    /// The default value is NoDataFound, the first member, so an unset field reads as that state.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum ContributionUploadStatus
    {
        [JsonStringEnumMemberName("No Data Found")]
        NoDataFound,

        [JsonStringEnumMemberName("Success")]
        Success,

        [JsonStringEnumMemberName("In-Progress")]
        InProgress,

        [JsonStringEnumMemberName("Error")]
        Error,

        [JsonStringEnumMemberName("Success with warnings")]
        SuccessWithWarnings,

        [JsonStringEnumMemberName("Partial success with errors")]
        PartialSuccessWithErrors,

        [JsonStringEnumMemberName("Partial success with errors and warnings")]
        PartialSuccessWithErrorsAndWarnings
    }

}
