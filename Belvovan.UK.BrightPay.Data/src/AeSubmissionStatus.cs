using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Where an enrolment or contribution stands in its submission to the pension provider (the members callers name).
    /// </summary>
    [EdmEnumType(NamespaceName = "BrightPayModel", Name = "AeSubmissionStatus")]
    [DataContract]
    public enum AeSubmissionStatus
    {
        [EnumMember] NotSent = 0,
        [EnumMember] Unsent = 1,
        [EnumMember] Pending = 2,
        [EnumMember] Submitted = 3,
        [EnumMember] Polling = 4,
        [EnumMember] Sent = 5,
        [EnumMember] Failed = 6,
        [EnumMember] Rejected = 7,
        [EnumMember] ManuallySent = 8,
    }
}
