using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Stored and serialized by number. This has no "modified" states, so CsvNoneCreated is 6 here
    /// but 7 in the contribution status. Convert between the two by name or meaning, not by value.
    /// </summary>
    [EdmEnumType(NamespaceName="BrightPayModel", Name="AeEnrolmentSubmissionStatus")]
    [DataContract]
    public enum AeEnrolmentSubmissionStatus
    {
        /// <summary>
        /// There were no AE enrolments to submit.
        /// </summary>
        [EnumMember]
        [Description("NotApplicable")]
        NotApplicable = 0,
        /// <summary>
        /// The AE enrolments have not yet been submitted via the API.
        /// </summary>
        [EnumMember]        
        [Description("ApiNoneSent")]
        ApiNoneSent = 1,
        /// <summary>
        /// Some AE enrolments were successfully submitted via the API.
        /// </summary>
        [EnumMember]
        [Description("ApiSomeSent")]
        ApiSomeSent = 2,
        /// <summary>
        /// Some AE enrolments are currently being polled via the API.
        /// </summary>
        [EnumMember]
        [Description("ApiSomePolling")]
        ApiSomePolling = 3,
        /// <summary>
        /// Some AE enrolments were rejected when submitted via the API.
        /// </summary>
        [EnumMember]
        [Description("ApiSomeRejected")]
        ApiSomeRejected = 4,
        /// <summary>
        /// All AE enrolments were successfully submitted via the API.
        /// </summary>
        [EnumMember]
        [Description("ApiAllSent")]
        ApiAllSent = 5,
        /// <summary>
        /// The AE enrolments have not yet been submitted via CSV.
        /// </summary>
        [EnumMember]
        [Description("CsvNoneCreated")]
        CsvNoneCreated = 6,
        /// <summary>
        /// Some AE enrolments were successfully submitted via CSV.
        /// </summary>
        [EnumMember]
        [Description("CsvSomeCreated")]
        CsvSomeCreated = 7,
        /// <summary>
        /// All AE enrolments were successfully submitted via CSV.
        /// </summary>
        [EnumMember]
        [Description("CsvAllCreated")]
        CsvAllCreated = 8,
    }
}
