/*
 * Defines enumerations used by payroll entities, with a Description attribute giving display text
 * where one is set. Three of them are marked DataContract and EdmEnumType, which ties them to enum
 * types of the same name in the BrightPayModel entity model and lets them be serialized by member;
 * LeaveType has neither attribute. All values are set explicitly, so the stored number, not the
 * declaration order, identifies each member.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Windows;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    #region Enumeration representation of LateReportingReason
    [DataContract, EdmEnumType(NamespaceName = "BrightPayModel", Name = "LateReportingReason")]
    public enum LateReportingReason
    {
        [EnumMember]
        [Description("No reason provided")]
        NotApplicable = 1,

        [EnumMember]
        [Description("Notional payment: Payment to Expat by third party or overseas employer")]
        A = 2,

        [EnumMember]
        [Description("Notional payment: Employment related security")]
        B = 3,

        [EnumMember]
        [Description("Notional payment: Other.")]
        C = 4,

        [EnumMember]
        [Description("Payment subject to Class 1 NICs but P11D/P9D for tax")]
        D = 5,

        /// <summary>
        /// Values run by letter, but no E member exists, so F is 7 rather than 6, and G and H
        /// follow at 8 and 9.
        /// </summary>
        [EnumMember]
        [Description("No requirement to maintain a Deductions Working Sheet or Impractical to report work done on the day")]
        F = 7,

        [EnumMember]
        [Description("Reasonable excuse")]
        G = 8,

        [EnumMember]
        [Description("Correction to earlier submission")]
        H = 9
    }
    #endregion

    #region Enumeration representation of MinimumWageProfile
    [DataContract, EdmEnumType(NamespaceName = "BrightPayModel", Name = "MinimumWageProfile")]
    public enum MinimumWageProfile
    {
        [EnumMember]
        [Description("National Minimum/Living Wage")]
        NationalMinimumWage = 1,

        [EnumMember]
        [Description("National Minimum Wage (Apprentice)")]
        ApprenticeMinimumWage = 2,

        [EnumMember]
        [Description("UK Living Wage")]
        UkLivingWage = 3,

        [EnumMember]
        [Description("London Living Wage")]
        LondonLivingWage = 4,

        [EnumMember]
        [Description("Not entitled to a minimum wage")]
        NotEntitled = 9
    }
    #endregion

    #region Enumeration representation of NationalInsuranceAge
    [DataContract, EdmEnumType(NamespaceName = "BrightPayModel", Name = "NationalInsuranceAge")]
    public enum NationalInsuranceAge
    {
        [EnumMember]
        [Description("Under 16")]
        Under16 = 2,
        
        [EnumMember]
        [Description("16 or over, and under 21")]
        AtLeast16AndUnder21 = 4,
        
        /// <summary>
        /// Declaration order differs from value order: sorting by value gives 21-to-pension-age
        /// (1), under 16 (2), pension age (3), then 16-to-21 (4).
        /// </summary>
        [EnumMember]
        [Description("21 or over, and under State Pension age")]
        AtLeast21AndUnderStatePensionAge = 1,
        
        [EnumMember]
        [Description("State Pension age or over")]
        AtLeastStatePensionAge = 3
    }
    #endregion

    #region Enumeration representation of LeaveType
    public enum LeaveType
    {
        [Description("Annual Leave")]
        AnnualLeave = 0,
        
        [Description("Unpaid Leave")]
        UnpaidLeave = 1,
        
        [Description("Absence")]
        Absence = 2,
        
        [Description("On Strike")]
        OnStrike = 3,
        
        /// <summary>
        /// From Parenting onward no Description is set, so any display lookup that reads the
        /// attribute finds none for these ten members.
        /// </summary>
        Parenting = 4,
        UserDefinedLeave1 = 5,
        UserDefinedLeave2 = 6,
        UserDefinedLeave3 = 7,
        UserDefinedLeave4 = 8,
        UserDefinedLeave5 = 9,
        UserDefinedLeave6 = 10,
        UserDefinedLeave7 = 11,
        UserDefinedLeave8 = 12,
        UserDefinedLeave9 = 13
	}
	#endregion
}
