using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The part of the United Kingdom an employee lives in, or outside it.
    /// </summary>
    [EdmEnumType(NamespaceName = "BrightPayModel", Name = "Country")]
    [DataContract]
    public enum Country
    {
        [EnumMember, Description("England")]
        England = 1,

        [EnumMember, Description("Wales")]
        Wales = 2,

        [EnumMember, Description("Scotland")]
        Scotland = 3,

        [EnumMember, Description("Northern Ireland")]
        NorthernIreland = 4,

        [EnumMember, Description("Outside of the UK")]
        OutsideOfUk = 5
    }

    [EdmEnumType(NamespaceName = "BrightPayModel", Name = "MaritalStatus")]
    [DataContract]
    public enum MaritalStatus
    {
        [EnumMember, Description("Not specified")]
        None = 0,

        [EnumMember, Description("Single")]
        Single = 1,

        [EnumMember, Description("Married")]
        Married = 2,

        [EnumMember, Description("Civil partnership")]
        DomesticPartnership = 3,

        [EnumMember, Description("Divorced")]
        Divorced = 4,

        [EnumMember, Description("Widowed")]
        Widowed = 5
    }

    /// <summary>
    /// Who sends a submission to HMRC (the Sender of its IRheader).
    /// </summary>
    [EdmEnumType(NamespaceName = "BrightPayModel", Name = "HmrcSenderType")]
    [DataContract]
    public enum HmrcSenderType
    {
        [EnumMember, Description("Individual")]
        Individual = 1,

        [EnumMember, Description("Company")]
        Company = 2,

        [EnumMember, Description("Agent")]
        Agent = 3,

        [EnumMember, Description("Bureau")]
        Bureau = 4,

        [EnumMember, Description("Partnership")]
        Partnership = 5,

        [EnumMember, Description("Trust")]
        Trust = 6,

        [EnumMember, Description("Employer")]
        Employer = 7,

        [EnumMember, Description("Government")]
        Government = 8,

        [EnumMember, Description("Acting in Capacity")]
        ActingInCapacity = 9,

        [EnumMember, Description("Other")]
        Other = 10
    }

    /// <summary>
    /// The kinds of order a court or agency makes for deductions from an employee's earnings.
    /// </summary>
    [EdmEnumType(NamespaceName = "BrightPayModel", Name = "AttachmentOrderType")]
    [DataContract]
    public enum AttachmentOrderType
    {
        [EnumMember, Description("Attachment of Earnings Order (AEO)")]
        AttachmentOfEarningsOrder = 1,

        [EnumMember, Description("Priority Attachment of Earnings Order (PAEO)")]
        PriorityAttachmentOfEarningsOrder = 2,

        [EnumMember, Description("Council Tax Attachment of Earnings Order (CTAEO)")]
        CouncilTaxAttachmentOfEarningsOrder = 3,

        [EnumMember, Description("Deduction from Earnings Order (DEO)")]
        DeductionFromEarningsOrder = 4,

        [EnumMember, Description("Direct Earnings Attachment (DEA)")]
        DirectEarningsAttachment = 5,

        [EnumMember, Description("Earnings Arrestment (EA)")]
        EarningsArrestment = 6,

        [EnumMember, Description("Current Maintenance Arrestment (CMA)")]
        CurrentMaintenanceArrestment = 7,

        [EnumMember, Description("Conjoined Arrestment Order (CAO)")]
        ConjoinedArrestmentOrder = 8
    }

    /// <summary>
    /// The notices HMRC sends an employer about an employee's tax code or loans.
    /// </summary>
    [EdmEnumType(NamespaceName = "BrightPayModel", Name = "EmployeeCodingNoticeType")]
    [DataContract]
    public enum EmployeeCodingNoticeType
    {
        [EnumMember, Description("P6 - Tax code notice")]
        P6 = 1,

        [EnumMember, Description("P6B - Tax code notice (budget)")]
        P6B = 2,

        [EnumMember, Description("P9 - Tax code notice (new tax year)")]
        P9 = 3,

        [EnumMember, Description("SL1 - Student loan start notice")]
        SL1 = 4,

        [EnumMember, Description("SL2 - Student loan stop notice")]
        SL2 = 5,

        [EnumMember, Description("PGL1 - Postgraduate loan start notice")]
        PGL1 = 6,

        [EnumMember, Description("PGL2 - Postgraduate loan stop notice")]
        PGL2 = 7,

        [EnumMember, Description("AR - Annual reminder")]
        AR = 8,

        [EnumMember, Description("NOT - Generic notification")]
        NOT = 9
    }

    /// <summary>
    /// The day of the month a monthly pay period ends on (as in the IE data layer).
    /// These values are stored through Entity Framework by number and serialized by name, so both must
    /// stay stable. The blocks are: 10 for the first day, 20 plus n for the nth day back from the last,
    /// 30 and 40 plus n for weekdays, 50 plus n for fixed days, and from 80 one block of twenty per
    /// weekday.
    /// </summary>
    [EdmEnumType(NamespaceName = "BrightPayModel", Name = "MonthlyPeriodEndDateRule")]
    [DataContract]
    public enum MonthlyPeriodEndDateRule
    {
        [System.ComponentModel.Description("First day")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Day_Start_0 = 10,
        /// <summary>
        /// The End suffix counts back from the last day: 0 is the last day, so Relative_Day_End_6
        /// (26) is the seventh from last.
        /// </summary>
        [System.ComponentModel.Description("Last day")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Day_End_0 = 20,
        [System.ComponentModel.Description("Penultimate day")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Day_End_1 = 21,
        [System.ComponentModel.Description("Antepenultimate day")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Day_End_2 = 22,
        [System.ComponentModel.Description("Fourth from last day")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Day_End_3 = 23,
        [System.ComponentModel.Description("Fifth from last day")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Day_End_4 = 24,
        [System.ComponentModel.Description("Sixth from last day")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Day_End_5 = 25,
        [System.ComponentModel.Description("Seventh from last day")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Day_End_6 = 26,
        [System.ComponentModel.Description("First weekday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Weekday_Start_0 = 30,
        /// <summary>
        /// This mirrors the 20-block but counts weekdays, so Relative_Weekday_End_1 (41) is the
        /// penultimate weekday.
        /// </summary>
        [System.ComponentModel.Description("Last weekday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Weekday_End_0 = 40,
        [System.ComponentModel.Description("Penultimate weekday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Weekday_End_1 = 41,
        [System.ComponentModel.Description("Antepenultimate weekday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Weekday_End_2 = 42,
        [System.ComponentModel.Description("Fourth from last weekday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Weekday_End_3 = 43,
        [System.ComponentModel.Description("Fifth from last weekday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Weekday_End_4 = 44,
        [System.ComponentModel.Description("Sixth from last weekday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Weekday_End_5 = 45,
        [System.ComponentModel.Description("Seventh from last weekday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Weekday_End_6 = 46,
        /// <summary>
        /// The suffix is zero-based while the label is one-based: Absolute_Day_N equals 50 plus N
        /// and means day N+1, so Absolute_Day_14 is 64 and means the 15th. Only days up to the 28th
        /// are listed because every month has them.
        /// </summary>
        [System.ComponentModel.Description("1st")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_0 = 50,
        [System.ComponentModel.Description("2nd")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_1 = 51,
        [System.ComponentModel.Description("3rd")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_2 = 52,
        [System.ComponentModel.Description("4th")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_3 = 53,
        [System.ComponentModel.Description("5th")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_4 = 54,
        [System.ComponentModel.Description("6th")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_5 = 55,
        [System.ComponentModel.Description("7th")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_6 = 56,
        [System.ComponentModel.Description("8th")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_7 = 57,
        [System.ComponentModel.Description("9th")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_8 = 58,
        [System.ComponentModel.Description("10th")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_9 = 59,
        [System.ComponentModel.Description("11th")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_10 = 60,
        [System.ComponentModel.Description("12th")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_11 = 61,
        [System.ComponentModel.Description("13th")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_12 = 62,
        [System.ComponentModel.Description("14th")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_13 = 63,
        [System.ComponentModel.Description("15th")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_14 = 64,
        [System.ComponentModel.Description("16th")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_15 = 65,
        [System.ComponentModel.Description("17th")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_16 = 66,
        [System.ComponentModel.Description("18th")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_17 = 67,
        [System.ComponentModel.Description("19th")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_18 = 68,
        [System.ComponentModel.Description("20th")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_19 = 69,
        [System.ComponentModel.Description("21st")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_20 = 70,
        [System.ComponentModel.Description("22nd")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_21 = 71,
        [System.ComponentModel.Description("23rd")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_22 = 72,
        [System.ComponentModel.Description("24th")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_23 = 73,
        [System.ComponentModel.Description("25th")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_24 = 74,
        [System.ComponentModel.Description("26th")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_25 = 75,
        [System.ComponentModel.Description("27th")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_26 = 76,
        [System.ComponentModel.Description("28th")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_27 = 77,
        /// <summary>
        /// Each weekday has a twenty-wide block starting at 80: Start_0 to Start_3 sit at +0 to +3
        /// for the first to fourth occurrence, and End_0 sits at +10 for the last occurrence. For
        /// example, Friday starts at 160, so the third Friday is 162 and the last Friday is 170. No
        /// fifth occurrence is listed because not every month has one.
        /// </summary>
        [System.ComponentModel.Description("First Monday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Monday_Start_0 = 80,
        [System.ComponentModel.Description("Second Monday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Monday_Start_1 = 81,
        [System.ComponentModel.Description("Third Monday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Monday_Start_2 = 82,
        [System.ComponentModel.Description("Fourth Monday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Monday_Start_3 = 83,
        [System.ComponentModel.Description("Last Monday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Monday_End_0 = 90,
        [System.ComponentModel.Description("First Tuesday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Tuesday_Start_0 = 100,
        [System.ComponentModel.Description("Second Tuesday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Tuesday_Start_1 = 101,
        [System.ComponentModel.Description("Third Tuesday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Tuesday_Start_2 = 102,
        [System.ComponentModel.Description("Fourth Tuesday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Tuesday_Start_3 = 103,
        [System.ComponentModel.Description("Last Tuesday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Tuesday_End_0 = 110,
        [System.ComponentModel.Description("First Wednesday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Wednesday_Start_0 = 120,
        [System.ComponentModel.Description("Second Wednesday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Wednesday_Start_1 = 121,
        [System.ComponentModel.Description("Third Wednesday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Wednesday_Start_2 = 122,
        [System.ComponentModel.Description("Fourth Wednesday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Wednesday_Start_3 = 123,
        [System.ComponentModel.Description("Last Wednesday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Wednesday_End_0 = 130,
        [System.ComponentModel.Description("First Thursday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Thursday_Start_0 = 140,
        [System.ComponentModel.Description("Second Thursday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Thursday_Start_1 = 141,
        [System.ComponentModel.Description("Third Thursday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Thursday_Start_2 = 142,
        [System.ComponentModel.Description("Fourth Thursday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Thursday_Start_3 = 143,
        [System.ComponentModel.Description("Last Thursday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Thursday_End_0 = 150,
        [System.ComponentModel.Description("First Friday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Friday_Start_0 = 160,
        [System.ComponentModel.Description("Second Friday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Friday_Start_1 = 161,
        [System.ComponentModel.Description("Third Friday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Friday_Start_2 = 162,
        [System.ComponentModel.Description("Fourth Friday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Friday_Start_3 = 163,
        [System.ComponentModel.Description("Last Friday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Friday_End_0 = 170,
        [System.ComponentModel.Description("First Saturday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Saturday_Start_0 = 180,
        [System.ComponentModel.Description("Second Saturday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Saturday_Start_1 = 181,
        [System.ComponentModel.Description("Third Saturday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Saturday_Start_2 = 182,
        [System.ComponentModel.Description("Fourth Saturday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Saturday_Start_3 = 183,
        [System.ComponentModel.Description("Last Saturday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Saturday_End_0 = 190,
        [System.ComponentModel.Description("First Sunday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Sunday_Start_0 = 200,
        [System.ComponentModel.Description("Second Sunday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Sunday_Start_1 = 201,
        [System.ComponentModel.Description("Third Sunday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Sunday_Start_2 = 202,
        [System.ComponentModel.Description("Fourth Sunday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Sunday_Start_3 = 203,
        [System.ComponentModel.Description("Last Sunday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Sunday_End_0 = 210
    }
}
