/*
 * Relief method enum mapped to the BrightPayModel entity model and data contracts, with display
 * descriptions; None is 1, not 0, so zero matches no member.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;

namespace Belvovan.UK.BrightPay.Data
{
    [DataContract]
    [EdmEnumTypeAttribute(NamespaceName="BrightPayModel", Name="TaxReliefMethod")]
    public enum TaxReliefMethod
    {
        [EnumMember]
        [Description("None")]
        None = 1,
        [EnumMember]
        [Description("Relief at source")]
        ReliefAtSource = 2,
        [EnumMember]
        [Description("Net pay arrangement")]
        NetPayArrangement = 3
    }
}
