using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Stored and serialized by number, so existing values must not be renumbered. API states run 1
    /// to 6 and CSV states 7 to 10, with NotApplicable at 0. Unlike the enrolment status, this has
    /// an extra "modified" state for each route, so the two enums do not share numbers past
    /// ApiAllSent and must not be cast between each other.
    /// </summary>
    [EdmEnumType(NamespaceName="BrightPayModel", Name="AeContributionsSubmissionStatus")]
    [DataContract]
    public enum AeContributionsSubmissionStatus
    {
        /// <summary>
        /// There were no AE contributions due.
        /// </summary>
        [EnumMember]
        [Description("NotApplicable")]
        NotApplicable = 0,
        /// <summary>
        /// The AE contributions schedules have not yet been submitted via the API.
        /// </summary>
        [EnumMember]
        [Description("ApiNoneSent")]
        ApiNoneSent = 1,
        /// <summary>
        /// Some AE contributions schedules were successfully submitted via the API.
        /// </summary>
        [EnumMember]
        [Description("ApiSomeSent")]
        ApiSomeSent = 2,
        /// <summary>
        /// Some AE contributions schedules are currently being polled via the API.
        /// </summary>
        [EnumMember]
        [Description("ApiSomePolling")]
        ApiSomePolling = 3,
        /// <summary>
        /// Some AE contributions schedules were rejected when submitted via the API.
        /// </summary>
        [EnumMember]
        [Description("ApiSomeRejected")]
        ApiSomeRejected = 4,
        /// <summary>
        /// All AE contributions schedules were successfully submitted via the API.
        /// </summary>
        [EnumMember]
        [Description("ApiAllSent")]
        ApiAllSent = 5,
        /// <summary>
        /// Some AE contributions schedules were successfully submitted via the API, then subsequently modified.
        /// </summary>
        [EnumMember]
        [Description("ApiSomeModified")]
        ApiSomeModified= 6,
        /// <summary>
        /// The AE contributions schedules have not yet been submitted via CSV.
        /// </summary>
        [EnumMember]
        [Description("CsvNoneCreated")]
        CsvNoneCreated = 7,
        /// <summary>
        /// Some AE contributions schedules were successfully submitted via CSV.
        /// </summary>
        [EnumMember]
        [Description("CsvSomeCreated")]
        CsvSomeCreated = 8,
        /// <summary>
        /// All AE contributions schedules were successfully submitted via CSV.
        /// </summary>
        [EnumMember]
        [Description("CsvAllCreated")]
        CsvAllCreated = 9,
        /// <summary>
        /// Some AE contributions schedules were successfully submitted via CSV, then subsequently modified.
        /// </summary>
        [EnumMember]
        [Description("CsvSomeModified")]
        CsvSomeModified = 10,
    }
}
