/*
 * Payment status enum mapped to the BrightPayModel entity model and data contracts, with
 * Description text for display.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;

namespace Belvovan.UK.BrightPay.Data
{
    [DataContract]
    [EdmEnumTypeAttribute(NamespaceName="BrightPayModel", Name="SubcontractorTaxPaymentStatus")]
    public enum SubcontractorTaxPaymentStatus
    {
        [EnumMember]
        [Description("Unknown")]
        NotVerified = 0,
        [EnumMember]
        [Description("Gross (0%)")]
        Gross = 1,
        [EnumMember]
        [Description("Net (20%)")]
        Net = 2,
        [EnumMember]
        [Description("Unmatched (30%)")]
        Unmatched = 3
    }
}
