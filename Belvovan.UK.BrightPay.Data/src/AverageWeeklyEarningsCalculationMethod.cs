/*
 * Records how average weekly earnings are obtained: calculated automatically, computed from
 * manually entered payment history, or entered directly as an amount, with each Description
 * phrased as the user's choice.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    [EdmEnumType(NamespaceName="BrightPayModel", Name="AverageWeeklyEarningsCalculationMethod")]
    [DataContract]
    public enum AverageWeeklyEarningsCalculationMethod
    {
        /// <summary>
        /// No member has the value 0, so the enum's default value is not a named option.
        /// </summary>
        [EnumMember]
        [Description("I want BrightPay to calculate average weekly earnings")]
        Auto = 1,
        [EnumMember]
        [Description("I want to calculate average weekly earnings by entering payments history manually")]
        ManualByEarnings = 2,
        [EnumMember]
        [Description("I want to manually enter the average weekly earnings amount")]
        ManualByAmount = 3,
    }
}
