/*
 * Declares the integer-backed enumerations the data layer uses for pay-date offsets, monthly
 * period-end rules, nominal ledger mappings, one-off benefit kinds, parenting leave, and Naersa
 * environments and submission state. The first seven carry EdmEnumType, which puts them in the
 * Entity Framework conceptual model under the model namespace named in each attribute. They also
 * carry DataContract with EnumMember on every member, so the DataContractSerializer writes them by
 * member name. Their Description attributes give display text that can differ from that name. The
 * three enums after the "enums" comment carry neither model nor contract attributes. Nothing here
 * runs: the numbers and names themselves are the contract that stored rows and serialized data
 * depend on.
 */
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
namespace Belvovan.IE.BrightPay.Data
{
/// <summary>
/// Values fall into bands. 1 to 7 are offsets that name no particular day. 10 to 73 are blocks that
/// each name one day by the tens digit. 101 to 142 pick a day of the period's own month, and 201 to
/// 242 do the same for the following month. Entity Framework stores the integer, so changing a
/// value changes the meaning of rows already saved. Renaming a member changes what the serializer
/// writes.
/// </summary>
[System.Data.Entity.Core.Objects.DataClasses.EdmEnumTypeAttribute(NamespaceName="BrightPayModel", Name="PayDateOffsetRule")][System.Runtime.Serialization.DataContractAttribute()]
    public enum PayDateOffsetRule
    {
        /// <summary>
        /// No member has value 0, so default(PayDateOffsetRule) is not a named rule. A field that
        /// was never assigned matches no case in a switch over these members, and Enum.IsDefined
        /// returns false for it.
        /// </summary>
        [System.ComponentModel.Description("The period end date")]
        [System.Runtime.Serialization.EnumMember()]
        NoOffset = 1,
        /// <summary>
        /// The member fixes only the direction, 2 for before and 3 for after. It holds no count of
        /// days, so any count has to be kept alongside the rule.
        /// </summary>
        [System.ComponentModel.Description("Day(s) before the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        DaysBefore = 2,
        [System.ComponentModel.Description("Day(s) after the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        DaysAfter = 3,
        /// <summary>
        /// Values 4 and 5 pick the nearest weekday on one side of the end date, while 6 and 7 move
        /// by a number of weekdays. Subtracting 4 from these lines them up with the units digits 0
        /// to 3 used in each named-day block below, where 0 is on or before, 1 on or after, 2
        /// before and 3 after.
        /// </summary>
        [System.ComponentModel.Description("The week day on or before the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        WeekDayOnOrBefore = 4,
        [System.ComponentModel.Description("The week day on or after the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        WeekDayOnOrAfter = 5,
        [System.ComponentModel.Description("Week day(s) before the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        WeekDaysBefore = 6,
        [System.ComponentModel.Description("Week day(s) after the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        WeekDaysAfter = 7,
        /// <summary>
        /// In each named-day block, value / 10 gives the day and value % 10 the mode. Example:
        /// FridaysAfter = 53 gives 5, Friday, and 3, after by count. The tens digit runs from 1 for
        /// Monday to 7 for Sunday, unlike System.DayOfWeek, where Sunday is 0 and Monday 1. Casting
        /// 7 to DayOfWeek therefore gives no named day.
        /// </summary>
        [System.ComponentModel.Description("The Monday on or before the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        MondayOnOrBefore = 10,
        [System.ComponentModel.Description("The Monday on or after the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        MondayOnOrAfter = 11,
        [System.ComponentModel.Description("Monday(s) before the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        MondaysBefore = 12,
        [System.ComponentModel.Description("Monday(s) after the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        MondaysAfter = 13,
        [System.ComponentModel.Description("The Tuesday on or before the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        TuesdayOnOrBefore = 20,
        [System.ComponentModel.Description("The Tuesday on or after the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        TuesdayOnOrAfter = 21,
        [System.ComponentModel.Description("Tuesday(s) before the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        TuesdaysBefore = 22,
        [System.ComponentModel.Description("Tuesday(s) after the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        TuesdaysAfter = 23,
        [System.ComponentModel.Description("The Wednesday on or before the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        WednesdayOnOrBefore = 30,
        [System.ComponentModel.Description("The Wednesday on or after the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        WednesdayOnOrAfter = 31,
        [System.ComponentModel.Description("Wednesday(s) before the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        WednesdaysBefore = 32,
        [System.ComponentModel.Description("Wednesday(s) after the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        WednesdaysAfter = 33,
        [System.ComponentModel.Description("The Thursday on or before the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        ThursdayOnOrBefore = 40,
        [System.ComponentModel.Description("The Thursday on or after the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        ThursdayOnOrAfter = 41,
        [System.ComponentModel.Description("Thursday(s) before the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        ThursdaysBefore = 42,
        [System.ComponentModel.Description("Thursday(s) after the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        ThursdaysAfter = 43,
        [System.ComponentModel.Description("The Friday on or before the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        FridayOnOrBefore = 50,
        [System.ComponentModel.Description("The Friday on or after the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        FridayOnOrAfter = 51,
        [System.ComponentModel.Description("Friday(s) before the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        FridaysBefore = 52,
        [System.ComponentModel.Description("Friday(s) after the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        FridaysAfter = 53,
        [System.ComponentModel.Description("The Saturday on or before the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        SaturdayOnOrBefore = 60,
        [System.ComponentModel.Description("The Saturday on or after the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        SaturdayOnOrAfter = 61,
        [System.ComponentModel.Description("Saturday(s) before the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        SaturdaysBefore = 62,
        [System.ComponentModel.Description("Saturday(s) after the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        SaturdaysAfter = 63,
        /// <summary>
        /// Sunday closes the named-day range at 73, and 74 to 100 are unassigned. Inside the range,
        /// units 4 to 9 are unassigned in every block, so a test of 10 &lt;= value &lt;= 73 also
        /// accepts numbers such as 14 or 38 that name no member. Enum.IsDefined matches only
        /// declared values.
        /// </summary>
        [System.ComponentModel.Description("The Sunday on or before the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        SundayOnOrBefore = 70,
        [System.ComponentModel.Description("The Sunday on or after the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        SundayOnOrAfter = 71,
        [System.ComponentModel.Description("Sunday(s) before the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        SundaysBefore = 72,
        [System.ComponentModel.Description("Sunday(s) after the period end date")]
        [System.Runtime.Serialization.EnumMember()]
        SundaysAfter = 73,
        /// <summary>
        /// Here value - 100 is the day of the month, so MonthDay15 = 115 is the 15th. Fixed days
        /// stop at 28, a day every month has. The members at 140 to 142 count back from the month's
        /// end instead.
        /// </summary>
        [System.ComponentModel.Description("1st day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay1 = 101,
        [System.ComponentModel.Description("2nd day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay2 = 102,
        [System.ComponentModel.Description("3rd day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay3 = 103,
        [System.ComponentModel.Description("4th day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay4 = 104,
        [System.ComponentModel.Description("5th day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay5 = 105,
        [System.ComponentModel.Description("6th day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay6 = 106,
        [System.ComponentModel.Description("7th day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay7 = 107,
        [System.ComponentModel.Description("8th day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay8 = 108,
        [System.ComponentModel.Description("9th day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay9 = 109,
        [System.ComponentModel.Description("10th day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay10 = 110,
        [System.ComponentModel.Description("11th day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay11 = 111,
        [System.ComponentModel.Description("12th day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay12 = 112,
        [System.ComponentModel.Description("13th day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay13 = 113,
        [System.ComponentModel.Description("14th day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay14 = 114,
        [System.ComponentModel.Description("15th day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay15 = 115,
        [System.ComponentModel.Description("16th day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay16 = 116,
        [System.ComponentModel.Description("17th day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay17 = 117,
        [System.ComponentModel.Description("18th day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay18 = 118,
        [System.ComponentModel.Description("19th day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay19 = 119,
        [System.ComponentModel.Description("20th day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay20 = 120,
        [System.ComponentModel.Description("21st day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay21 = 121,
        [System.ComponentModel.Description("22nd day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay22 = 122,
        [System.ComponentModel.Description("23rd day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay23 = 123,
        [System.ComponentModel.Description("24th day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay24 = 124,
        [System.ComponentModel.Description("25th day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay25 = 125,
        [System.ComponentModel.Description("26th day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay26 = 126,
        [System.ComponentModel.Description("27th day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay27 = 127,
        [System.ComponentModel.Description("28th day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthDay28 = 128,
        /// <summary>
        /// The digit after LastDay is the number of days back from the last day and equals 142
        /// minus the value. Worked example for 140: in a 31-day month it is the 29th, in a 30-day
        /// month the 28th (the same day MonthDay28 gives), and in a 28-day February the 26th.
        /// </summary>
        [System.ComponentModel.Description("Antepenultimate day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthLastDay2 = 140,
        [System.ComponentModel.Description("Penultimate day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthLastDay1 = 141,
        [System.ComponentModel.Description("Last day of month")]
        [System.Runtime.Serialization.EnumMember()]
        MonthLastDay0 = 142,
        /// <summary>
        /// The 200 band mirrors the 100 band for the next calendar month, with value - 200 as the
        /// day. Subtracting 100 from any 200-band value gives the matching same-month member, so
        /// 215 and 115 are both the 15th, one in each month.
        /// </summary>
        [System.ComponentModel.Description("1st day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay1 = 201,
        [System.ComponentModel.Description("2nd day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay2 = 202,
        [System.ComponentModel.Description("3rd day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay3 = 203,
        [System.ComponentModel.Description("4th day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay4 = 204,
        [System.ComponentModel.Description("5th day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay5 = 205,
        [System.ComponentModel.Description("6th day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay6 = 206,
        [System.ComponentModel.Description("7th day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay7 = 207,
        [System.ComponentModel.Description("8th day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay8 = 208,
        [System.ComponentModel.Description("9th day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay9 = 209,
        [System.ComponentModel.Description("10th day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay10 = 210,
        [System.ComponentModel.Description("11th day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay11 = 211,
        [System.ComponentModel.Description("12th day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay12 = 212,
        [System.ComponentModel.Description("13th day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay13 = 213,
        [System.ComponentModel.Description("14th day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay14 = 214,
        [System.ComponentModel.Description("15th day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay15 = 215,
        [System.ComponentModel.Description("16th day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay16 = 216,
        [System.ComponentModel.Description("17th day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay17 = 217,
        [System.ComponentModel.Description("18th day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay18 = 218,
        [System.ComponentModel.Description("19th day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay19 = 219,
        [System.ComponentModel.Description("20th day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay20 = 220,
        [System.ComponentModel.Description("21st day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay21 = 221,
        [System.ComponentModel.Description("22nd day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay22 = 222,
        [System.ComponentModel.Description("23rd day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay23 = 223,
        [System.ComponentModel.Description("24th day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay24 = 224,
        [System.ComponentModel.Description("25th day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay25 = 225,
        [System.ComponentModel.Description("26th day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay26 = 226,
        [System.ComponentModel.Description("27th day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay27 = 227,
        [System.ComponentModel.Description("28th day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthDay28 = 228,
        /// <summary>
        /// The count-back rule is the same as at 140 to 142, applied to the following month.
        /// Example: for a period ending in January, 240 is the antepenultimate day of February, the
        /// 26th in a 28-day February and the 27th in a leap year.
        /// </summary>
        [System.ComponentModel.Description("Antepenultimate day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthLastDay2 = 240,
        [System.ComponentModel.Description("Penultimate day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthLastDay1 = 241,
        /// <summary>
        /// 242 is the highest value. Nothing is declared from 129 to 139 or from 229 to 239, so
        /// those numbers are not valid rules.
        /// </summary>
        [System.ComponentModel.Description("Last day of following month")]
        [System.Runtime.Serialization.EnumMember()]
        FollowingMonthLastDay0 = 242
    }

/// <summary>
/// Each member picks one day within a calendar month. The bands are: 10 for the first day, 20 to 26
/// counting back from the last day, 30 for the first weekday, 40 to 46 counting back over weekdays,
/// 50 to 77 for fixed days, and from 80 one block of twenty per named day. Values are stored and
/// names serialized as with PayDateOffsetRule, so both stay fixed once data exists.
/// </summary>
[System.Data.Entity.Core.Objects.DataClasses.EdmEnumTypeAttribute(NamespaceName="BrightPayModel", Name="MonthlyPeriodEndDateRule")][System.Runtime.Serialization.DataContractAttribute()]
    public enum MonthlyPeriodEndDateRule
    {
        /// <summary>
        /// The digit after Start or End is zero-based: Start_0 is the first, End_0 the last and
        /// End_1 the penultimate. From the start only the first day is offered, while counting from
        /// the end reaches six days back.
        /// </summary>
        [System.ComponentModel.Description("First day")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Day_Start_0 = 10,
        [System.ComponentModel.Description("Last day")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Day_End_0 = 20,
        [System.ComponentModel.Description("Penultimate day")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Day_End_1 = 21,
        [System.ComponentModel.Description("Antepenultimate day")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Day_End_2 = 22,
        /// <summary>
        /// Here value - 20 is the number of days before the last day. Example: Relative_Day_End_3 =
        /// 23 is three days before the last, so in a 30-day month it is the 27th and in a 28-day
        /// February the 25th.
        /// </summary>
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
        /// <summary>
        /// The weekday members repeat the plain-day pattern shifted by 20. 30 mirrors 10, and 40 to
        /// 46 mirror 20 to 26, with value - 40 weekdays counted back from the last weekday. So
        /// Relative_Weekday_End_1 = 41 is the weekday just before the last weekday.
        /// </summary>
        [System.ComponentModel.Description("First weekday")]
        [System.Runtime.Serialization.EnumMember()]
        Relative_Weekday_Start_0 = 30,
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
        /// The suffix is zero-based but the description is one-based: Absolute_Day_N is the
        /// (N+1)th, and value - 49 gives the day. Example: Absolute_Day_14 = 64 is the 15th. In
        /// PayDateOffsetRule, MonthDay15 is the 15th, so mapping between the two enums by suffix
        /// alone is off by one.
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
        /// <summary>
        /// Fixed days end at the 28th, the same limit PayDateOffsetRule uses. Values 78 and 79 are
        /// unassigned before the named-day blocks start.
        /// </summary>
        [System.ComponentModel.Description("28th")]
        [System.Runtime.Serialization.EnumMember()]
        Absolute_Day_27 = 77,
        /// <summary>
        /// Named-day blocks start at 80 and are twenty apart. (value - 80) / 20 gives 0 for Monday
        /// up to 6 for Sunday, and (value - 80) % 20 gives 0 to 3 for the first to fourth
        /// occurrence and 10 for the last. Example: Relative_Thursday_Start_2 = 142 gives 62 / 20 =
        /// 3, Thursday, and 62 % 20 = 2, the third Thursday.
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
        /// <summary>
        /// The last occurrence sits at offset 10 inside each block, and offsets 4 to 9 and 11 to 19
        /// are unassigned. In a month that has five Mondays, the fifth one is the day this member
        /// names.
        /// </summary>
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
        /// <summary>
        /// Sunday has index 6 here, from (200 - 80) / 20. PayDateOffsetRule gives it 7 and
        /// System.DayOfWeek gives it 0, so the three day numberings do not convert into one another
        /// by a plain cast.
        /// </summary>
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

/// <summary>
/// Zero is None, so a new or unassigned rollup field reads as None. The descriptions repeat the
/// member names, so display text and serialized name agree for this enum.
/// </summary>
[System.Data.Entity.Core.Objects.DataClasses.EdmEnumTypeAttribute(NamespaceName="BrightPayModel", Name="NominalLedgerMappingRollup")][System.Runtime.Serialization.DataContractAttribute()]
    public enum NominalLedgerMappingRollup
    {
        [System.ComponentModel.Description("None")]
        [System.Runtime.Serialization.EnumMember()]
        None = 0,
        [System.ComponentModel.Description("EmployeeLevel")]
        [System.Runtime.Serialization.EnumMember()]
        EmployeeLevel = 1,
        [System.ComponentModel.Description("DateLevel")]
        [System.Runtime.Serialization.EnumMember()]
        DateLevel = 2
    }

/// <summary>
/// File is 0, so default(NominalLedgerMappingSubmissionMethod) is File. A mapping never set to Api
/// reads as File, and each description matches its member name.
/// </summary>
[System.Data.Entity.Core.Objects.DataClasses.EdmEnumTypeAttribute(NamespaceName="BrightPayModel", Name="NominalLedgerMappingSubmissionMethod")][System.Runtime.Serialization.DataContractAttribute()]
    public enum NominalLedgerMappingSubmissionMethod
    {
        [System.ComponentModel.Description("File")]
        [System.Runtime.Serialization.EnumMember()]
        File = 0,
        [System.ComponentModel.Description("Api")]
        [System.Runtime.Serialization.EnumMember()]
        Api = 1
    }

/// <summary>
/// No member has value 0, so default(NominalLedgerMappingTarget) names no target, and 1, 2 and 6
/// are also unassigned. For values 8 and 100 the description text differs from the member name. A
/// list built from Description shows the described text, while ToString and the serializer use the
/// member name.
/// </summary>
[System.Data.Entity.Core.Objects.DataClasses.EdmEnumTypeAttribute(NamespaceName="BrightPayModel", Name="NominalLedgerMappingTarget")][System.Runtime.Serialization.DataContractAttribute()]
    public enum NominalLedgerMappingTarget
    {
        [System.ComponentModel.Description("Quickbooks")]
        [System.Runtime.Serialization.EnumMember()]
        Quickbooks = 3,
        [System.ComponentModel.Description("Sage")]
        [System.Runtime.Serialization.EnumMember()]
        Sage = 4,
        [System.ComponentModel.Description("Xero")]
        [System.Runtime.Serialization.EnumMember()]
        Xero = 5,
        [System.ComponentModel.Description("AccountsIQ")]
        [System.Runtime.Serialization.EnumMember()]
        AccountsIQ = 7,
        [System.ComponentModel.Description("BrightBooks")]
        [System.Runtime.Serialization.EnumMember()]
        SurfAccounts = 8,
        [System.ComponentModel.Description("Generic")]
        [System.Runtime.Serialization.EnumMember()]
        Other = 100
    }

/// <summary>
/// Values split into a 1000 band, 1001 to 1008, and a 2000 band, 2001 to 2003, so value / 1000
/// tells which band a member is in. There is no member with value 1004. Paye's description is
/// "Tax", so the text shown differs from the name written by the serializer.
/// </summary>
[System.Data.Entity.Core.Objects.DataClasses.EdmEnumTypeAttribute(NamespaceName="BrightPayModel", Name="NominalLedgerItemType")][System.Runtime.Serialization.DataContractAttribute()]
    public enum NominalLedgerItemType
    {
        [System.ComponentModel.Description("Tax")]
        [System.Runtime.Serialization.EnumMember()]
        Paye = 1001,
        [System.ComponentModel.Description("Total PRSI")]
        [System.Runtime.Serialization.EnumMember()]
        TotalPrsi = 1002,
        [System.ComponentModel.Description("USC")]
        [System.Runtime.Serialization.EnumMember()]
        Usc = 1003,
        [System.ComponentModel.Description("LPT")]
        [System.Runtime.Serialization.EnumMember()]
        Lpt = 1005,
        [System.ComponentModel.Description("Other deductions")]
        [System.Runtime.Serialization.EnumMember()]
        OtherDeductions = 1006,
        [System.ComponentModel.Description("Net wages")]
        [System.Runtime.Serialization.EnumMember()]
        NetWages = 1007,
        /// <summary>
        /// TotalPension (1008) and EmployerPension (2003) fall in different bands, so a band test
        /// on value / 1000 separates them, as it does TotalPrsi (1002) and EmployerPrsi (2002).
        /// </summary>
        [System.ComponentModel.Description("Total pension contributions")]
        [System.Runtime.Serialization.EnumMember()]
        TotalPension = 1008,
        [System.ComponentModel.Description("Gross wages")]
        [System.Runtime.Serialization.EnumMember()]
        GrossWages = 2001,
        [System.ComponentModel.Description("Employer PRSI")]
        [System.Runtime.Serialization.EnumMember()]
        EmployerPrsi = 2002,
        [System.ComponentModel.Description("Employer pension contributions")]
        [System.Runtime.Serialization.EnumMember()]
        EmployerPension = 2003
    }

/// <summary>
/// Numbering starts at 1 with Other, so 0 is not a member and a default-initialised value fails
/// Enum.IsDefined.
/// </summary>
[System.Data.Entity.Core.Objects.DataClasses.EdmEnumTypeAttribute(NamespaceName="BrightPayModel", Name="OneOffBenefitableItemType")][System.Runtime.Serialization.DataContractAttribute()]
    public enum OneOffBenefitableItemType
    {
        [System.ComponentModel.Description("Other")]
        [System.Runtime.Serialization.EnumMember()]
        Other = 1,
        [System.ComponentModel.Description("Medical insurance")]
        [System.Runtime.Serialization.EnumMember()]
        MedicalInsurance = 2,
        [System.ComponentModel.Description("Share based remuneration")]
        [System.Runtime.Serialization.EnumMember()]
        ShareBasedRemuneration = 3
    }

    // enums
    public enum ParentingLeaveType
    {
        /// <summary>
        /// Values are not in declaration order: Adoption is 2 and Paternity is 3. Enum.GetValues
        /// sorts by value, so it yields Maternity, Adoption, Paternity, Parents rather than the
        /// order written here. No member has value 0.
        /// </summary>
        Maternity = 1,
        Paternity = 3,
        Adoption = 2,
        Parents = 4
    }

    /// <summary>
    /// Live is 0, so default(NaersaEnvironment) selects Live, and any other environment has to be
    /// set explicitly. These Description attributes use the short name from the
    /// System.ComponentModel import and give each environment its display text.
    /// </summary>
    public enum NaersaEnvironment
    {
        [Description("NAERSA Live environment")]
        Live = 0,
        [Description("NAERSA External Test Facility 1")]
        Ext01 = 1,
        [Description("NAERSA External Test Facility 2")]
        Ext02 = 2,
        [Description("NAERSA Simulator")]
        Simulator = 3
    }

    /// <summary>
    /// Declares fourteen names over eight distinct values, 0 to 7. Six of those values also have a
    /// second name below, and Populating (1) and ResponseReady (4) are the only values with just
    /// one name.
    /// </summary>
    public enum NaersaSubmissionStatus
    {
        /// <summary>
        /// Idle and None share 0, which is also the enum default, so a newly created status reads
        /// as both.
        /// </summary>
        Idle = 0,
        /// <summary>
        /// Populating and ResponseReady have no alias, so code that works only with the second set
        /// of names has no name for values 1 and 4 and has to use these.
        /// </summary>
        Populating = 1,
        Sending = 2,
        Polling = 3,
        ResponseReady = 4,
        Complete = 5,
        Rejected = 6,
        CommunicationError = 7,

        // The names the auto-enrolment dialogs read the same states by.
        None = Idle,
        /// <summary>
        /// An alias is the same value, not a separate state. A switch cannot list both Sending and
        /// Submitted as cases, because the compiler rejects duplicate case labels. Enum.ToString on
        /// 2 may return either name, so compare values rather than strings.
        /// </summary>
        Submitted = Sending,
        CheckingForResponse = Polling,
        /// <summary>
        /// Enum.GetValues returns one entry per member, so here it yields 5 twice, once for
        /// Complete and once for ResponseValid. The same holds for each aliased value, so remove
        /// duplicates before filling a selection list from it.
        /// </summary>
        ResponseValid = Complete,
        ResponseInvalid = Rejected,
        /// <summary>
        /// Error equals CommunicationError, 7, the highest value. The aliases add no new numbers,
        /// so any range or ordering test on this enum still sees only 0 to 7, in the order Idle
        /// through CommunicationError.
        /// </summary>
        Error = CommunicationError
    }
}
