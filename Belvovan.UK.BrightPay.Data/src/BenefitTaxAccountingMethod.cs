/*
 * Lists the ways benefit tax can be accounted for: payrolling through PAYE, P11D after year end,
 * accumulated daily, cash basis, and excluding benefits transferred, each with a readable
 * Description.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    [EdmEnumType(NamespaceName="BrightPayModel", Name="BenefitTaxAccountingMethod")]
    [DataContract]
    public enum BenefitTaxAccountingMethod
    {
        /// <summary>
        /// Values start at 1, so a zero value stands for no method chosen.
        /// </summary>
        [EnumMember]
        [Description("PAYE (payrolling of benefits)")]
        Paye = 1, // Payrolling methodType
        [EnumMember]
        [Description("P11D (after year end)")]
        P11d = 2, // P11D methodType
        [EnumMember]
        [Description("Accumulated daily")]
        AccumulatedDaily = 3,
        [EnumMember]
        [Description("Cash basis")]
        CashBasis = 4,
        [EnumMember]
        [Description("Excluding benefits transferred")]
        ExcludingBenefitsTransferred = 5
    }
}
