/*
 * Enum of four subcontractor kinds, mapped to the BrightPayModel entity model and data contracts,
 * each with Description display text.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;

namespace Belvovan.UK.BrightPay.Data
{
    [DataContract]
    [EdmEnumTypeAttribute(NamespaceName="BrightPayModel", Name="SubcontractorType")]
    public enum SubcontractorType
    {
        [EnumMember]
        [Description("Sole Trader")]
        SoleTrader = 1,
        [EnumMember]
        [Description("Company")]
        Company = 2,
        [EnumMember]
        [Description("Partnership")]
        Partnership = 3,
        [EnumMember]
        [Description("Trust")]
        Trust = 4
    }
}
