/*
 * Enum of payment schedule scopes mapped to the BrightPayModel entity model and data contracts;
 * each member carries display text through Description.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;

namespace Belvovan.UK.BrightPay.Data
{
    [DataContract]
    [EdmEnumTypeAttribute(NamespaceName="BrightPayModel", Name="SubcontractorPaymentScheduleType")]
    public enum SubcontractorPaymentScheduleType
    {
        [EnumMember]
        [Description("All tax periods")]
        AllTaxPeriods = 1,
        [EnumMember]
        [Description("Specified range of tax periods:")]
        RangeOfTaxPeriods = 2,
        [EnumMember]
        [Description("Specified irregular tax periods:")]
        IrregularTaxPeriods = 3
    }
}
