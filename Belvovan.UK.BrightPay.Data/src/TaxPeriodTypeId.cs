/*
 * Period lengths Week, Month and Year, valued one to three, mapped to the BrightPayModel entity
 * model and data contracts with display descriptions.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;

namespace Belvovan.UK.BrightPay.Data
{
    [DataContract]
    [EdmEnumTypeAttribute(NamespaceName="BrightPayModel", Name="TaxPeriodTypeId")]
    public enum TaxPeriodTypeId
    {
        [EnumMember]
        [Description("Week")]
        Week = 1,
        [EnumMember]
        [Description("Month")]
        Month = 2,
        [EnumMember]
        [Description("Year")]
        Year = 3
    }
}
