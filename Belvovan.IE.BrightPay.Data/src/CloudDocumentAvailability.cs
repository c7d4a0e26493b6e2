/*
 * Timing options for when a cloud document becomes available. It is mapped as an EDM enum in
 * BrightPayModel for Entity Framework and serialized as a data contract.
 */
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.IE.BrightPay.Data
{
    [EdmEnumType(NamespaceName = "BrightPayModel", Name = "CloudDocumentAvailability")]
    [DataContract]
    public enum CloudDocumentAvailability
    {
        /// <summary>
        /// EnumMember includes each value in data contract serialization; each Description repeats
        /// the member name.
        /// </summary>
        [EnumMember]
        [Description("WhenReady")]
        WhenReady,

        [EnumMember]
        [Description("OnRelevantDate")]
        OnRelevantDate,

        [EnumMember]
        [Description("BeforeRelevantDate")]
        BeforeRelevantDate,

        [EnumMember]
        [Description("AfterRelevantDate")]
        AfterRelevantDate
    }
}
