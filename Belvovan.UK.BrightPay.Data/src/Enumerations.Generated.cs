/*
 * Declares the enum types used by the data layer: employer state aid sector, subcontractor list
 * filters, nominal ledger export targets, pay date offset rules, payment calculation and payment
 * methods, payment service providers and student loan plans. Every enum except SubcontractorFilter
 * gives each member a System.ComponentModel.Description label, which can be read by reflection and
 * is kept apart from the member name. The last six enums also carry EdmEnumType attributes that
 * bind them to same-named enum types in the entity model namespace named in the attribute. They
 * also carry DataContract and EnumMember attributes so data contract serialization accepts them.
 * Entity Framework stores these enums as their underlying integers, so the explicit numbers are
 * persisted data, not just labels.
 */
namespace Belvovan.UK.BrightPay.Data
{
   
    /// <summary>
    /// Carries only Description attributes and has no entity-model or data contract attributes,
    /// unlike the later enums. None is 0, which is also default(StateAidSector), so an unset field
    /// of this type reads as "state aid rules do not apply" rather than as an unnamed value.
    /// </summary>
    public enum StateAidSector
    {
        /// <summary>
        /// Description text and member name are separate: changing the text alters any label read
        /// from the attribute but keeps the numeric value and the name.
        /// </summary>
        [System.ComponentModel.Description("State aid rules do not apply to Employer")]
        None = 0,

        [System.ComponentModel.Description("Employer is in agriculture sector")]
        Agriculture = 1,

        [System.ComponentModel.Description("Employer is in fisheries and aquaculture sector")]
        FisheriesAndAquaculture = 2,

        [System.ComponentModel.Description("Employer is in road transport sector")]
        RoadTransport = 3,

        [System.ComponentModel.Description("Employer is in industrial/other sector")]
        Industrial = 4
    }

    /// <summary>
    /// Has no explicit values, so the members are numbered from 0 in declaration order: Department
    /// 0, IsPaid 1, PaymentMethod 2, TradingNameStartsWith 3. Inserting or reordering members
    /// renumbers every member after that point, which changes any value already held as an integer.
    /// </summary>
    public enum SubcontractorFilter
    {
        /// <summary>
        /// Being first, this member is 0 and therefore also default(SubcontractorFilter), so an
        /// uninitialised filter selects Department.
        /// </summary>
        Department,
        IsPaid,
        PaymentMethod,
        /// <summary>
        /// The member name suggests a text prefix to match against, but the enum value holds no
        /// text. Only the choice of filter is stored here.
        /// </summary>
        TradingNameStartsWith
    }


    /// <summary>
    /// Numbering starts at 1, so default(NominalLedgerMappingTarget), which is 0, matches no named
    /// member. Declaration order is not numeric order: 100 sits between 5 and 6, and 6 to 13 were
    /// listed after it. Enum.GetValues returns members sorted by value, not in this source order.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumTypeAttribute(NamespaceName = "BrightPayModel", Name = "NominalLedgerMappingTarget")]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum NominalLedgerMappingTarget
    {
        /// <summary>
        /// EnumMember has no Value set, so data contract serialization writes the member name, for
        /// example "Exact", while Entity Framework stores the integer 1. Renaming a member breaks
        /// serialized data, and renumbering it breaks stored rows.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Exact")]
        Exact = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Kashflow")]
        Kashflow = 2,

        /// <summary>
        /// The member name is spelled Quickbooks while its Description uses different
        /// capitalisation. Enum.Parse with the description text and ignoreCase false would
        /// therefore not find it.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("QuickBooks")]
        Quickbooks = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Sage")]
        Sage = 4,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Xero")]
        Xero = 5,

        /// <summary>
        /// Value 100 stands apart from the run 1 to 13. The Description reads "Generic" while the
        /// member is named Other, so the label and the serialized name differ.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Generic")]
        Other = 100,

        /// <summary>
        /// Values 6 to 13 continue the numbering after 5 even though they are declared after Other.
        /// Any new target needs an unused number; reusing 100 or any existing value would make two
        /// names share one stored integer.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("FreeAgent")]
        FreeAgent = 6,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("AccountsIQ")]
        AccountsIQ = 7,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Twinfield")]
        Twinfield = 8,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("FreshBooks")]
        FreshBooks = 9,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("QuickFile")]
        QuickFile = 10,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Zoho Books")]
        ZohoBooks = 11,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("ClearBooks")]
        ClearBooks = 12,

        /// <summary>
        /// The Description text here is unrelated to the member name. Labels read from the
        /// attribute show that text, while serialization writes the member name and storage keeps
        /// 13.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("BrightBooks")]
        SurfAccounts = 13,
    }

    /// <summary>
    /// Holds the ways a pay date can be derived from a period end date. Values are grouped by kind:
    /// 1 to 7 for generic offsets, blocks of ten (10s to 70s) for each named week day, 101 to 142
    /// for days of the same month, and 201 to 242 for days of the following month. Numbering starts
    /// at 1, so default(PayDateOffsetRule) is 0 and matches no member. The gaps between blocks are
    /// unused numbers.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumTypeAttribute(NamespaceName = "BrightPayModel", Name = "PayDateOffsetRule")]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum PayDateOffsetRule
    {
        /// <summary>
        /// Value 1 means the pay date equals the period end date with no shift. Unlike the offset
        /// members, it needs no count.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("The period end date")]
        NoOffset = 1,

        /// <summary>
        /// The enum value only fixes the direction. Per the description, the number of days is
        /// plural and is not part of the value itself.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Day(s) before the period end date")]
        DaysBefore = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Day(s) after the period end date")]
        DaysAfter = 3,

        /// <summary>
        /// Members 4 and 5 name "the week day" generically. The seven specific week days have their
        /// own blocks starting at 10.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("The week day on or before the period end date")]
        WeekDayOnOrBefore = 4,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("The week day on or after the period end date")]
        WeekDayOnOrAfter = 5,

        /// <summary>
        /// Members 6 and 7 count week days rather than calendar days, as their descriptions say,
        /// and mirror 2 and 3, which count calendar days.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Week day(s) before the period end date")]
        WeekDaysBefore = 6,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Week day(s) after the period end date")]
        WeekDaysAfter = 7,

        /// <summary>
        /// Each named week day has a block of ten with the same four slots: +0 on or before, +1 on
        /// or after, +2 before, +3 after. Monday uses 10 to 13, Tuesday 20 to 23, and so on up to
        /// Sunday at 70 to 73. For example, Wednesday on or after is 30 + 1 = 31.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("The Monday on or before the period end date")]
        MondayOnOrBefore = 10,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("The Monday on or after the period end date")]
        MondayOnOrAfter = 11,

        /// <summary>
        /// The "before" and "after" slots are plural in their descriptions, like 2 and 3. The enum
        /// value picks the day and direction, and any count is held outside the value.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Monday(s) before the period end date")]
        MondaysBefore = 12,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Monday(s) after the period end date")]
        MondaysAfter = 13,

        /// <summary>
        /// Tuesday's block follows the same slot order as Monday's: 20 on or before, 21 on or
        /// after, 22 before, 23 after.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("The Tuesday on or before the period end date")]
        TuesdayOnOrBefore = 20,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("The Tuesday on or after the period end date")]
        TuesdayOnOrAfter = 21,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Tuesday(s) before the period end date")]
        TuesdaysBefore = 22,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Tuesday(s) after the period end date")]
        TuesdaysAfter = 23,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("The Wednesday on or before the period end date")]
        WednesdayOnOrBefore = 30,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("The Wednesday on or after the period end date")]
        WednesdayOnOrAfter = 31,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Wednesday(s) before the period end date")]
        WednesdaysBefore = 32,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Wednesday(s) after the period end date")]
        WednesdaysAfter = 33,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("The Thursday on or before the period end date")]
        ThursdayOnOrBefore = 40,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("The Thursday on or after the period end date")]
        ThursdayOnOrAfter = 41,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Thursday(s) before the period end date")]
        ThursdaysBefore = 42,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Thursday(s) after the period end date")]
        ThursdaysAfter = 43,

        /// <summary>
        /// Friday's block is 50 to 53. For example, FridaysBefore is 50 + 2 = 52, the "before"
        /// slot.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("The Friday on or before the period end date")]
        FridayOnOrBefore = 50,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("The Friday on or after the period end date")]
        FridayOnOrAfter = 51,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Friday(s) before the period end date")]
        FridaysBefore = 52,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Friday(s) after the period end date")]
        FridaysAfter = 53,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("The Saturday on or before the period end date")]
        SaturdayOnOrBefore = 60,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("The Saturday on or after the period end date")]
        SaturdayOnOrAfter = 61,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Saturday(s) before the period end date")]
        SaturdaysBefore = 62,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Saturday(s) after the period end date")]
        SaturdaysAfter = 63,

        /// <summary>
        /// Sunday's block, 70 to 73, is the last week day block. Numbers 74 to 100 are unused
        /// before the month-day range begins.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("The Sunday on or before the period end date")]
        SundayOnOrBefore = 70,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("The Sunday on or after the period end date")]
        SundayOnOrAfter = 71,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Sunday(s) before the period end date")]
        SundaysBefore = 72,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Sunday(s) after the period end date")]
        SundaysAfter = 73,

        /// <summary>
        /// Same-month day members are 100 plus the day of the month, so MonthDay1 is 101 and
        /// MonthDay15 is 115.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("1st day of month")]
        MonthDay1 = 101,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("2nd day of month")]
        MonthDay2 = 102,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("3rd day of month")]
        MonthDay3 = 103,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("4th day of month")]
        MonthDay4 = 104,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("5th day of month")]
        MonthDay5 = 105,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("6th day of month")]
        MonthDay6 = 106,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("7th day of month")]
        MonthDay7 = 107,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("8th day of month")]
        MonthDay8 = 108,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("9th day of month")]
        MonthDay9 = 109,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("10th day of month")]
        MonthDay10 = 110,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("11th day of month")]
        MonthDay11 = 111,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("12th day of month")]
        MonthDay12 = 112,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("13th day of month")]
        MonthDay13 = 113,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("14th day of month")]
        MonthDay14 = 114,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("15th day of month")]
        MonthDay15 = 115,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("16th day of month")]
        MonthDay16 = 116,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("17th day of month")]
        MonthDay17 = 117,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("18th day of month")]
        MonthDay18 = 118,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("19th day of month")]
        MonthDay19 = 119,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("20th day of month")]
        MonthDay20 = 120,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("21st day of month")]
        MonthDay21 = 121,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("22nd day of month")]
        MonthDay22 = 122,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("23rd day of month")]
        MonthDay23 = 123,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("24th day of month")]
        MonthDay24 = 124,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("25th day of month")]
        MonthDay25 = 125,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("26th day of month")]
        MonthDay26 = 126,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("27th day of month")]
        MonthDay27 = 127,

        /// <summary>
        /// Fixed day numbers stop at 28, a day every month has, so each of 101 to 128 names a date
        /// that exists in every month. Later days are reached only through the last-day members
        /// below.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("28th day of month")]
        MonthDay28 = 128,

        /// <summary>
        /// The last-day members count back from the month end: the digit in the name is the number
        /// of days before the last day. So MonthLastDay0 is the last day, MonthLastDay1 the day
        /// before it and MonthLastDay2 two days before. The values run 140 to 142, with 142 minus
        /// the value equal to that digit. In a 30-day month they name the 28th, 29th and 30th.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Antepenultimate day of month")]
        MonthLastDay2 = 140,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Penultimate day of month")]
        MonthLastDay1 = 141,

        /// <summary>
        /// Value 142 always names the month's final day whatever the month length: the 31st, the
        /// 30th, or the 28th or 29th in February.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Last day of month")]
        MonthLastDay0 = 142,

        /// <summary>
        /// The following-month members repeat the same-month layout shifted by 100:
        /// FollowingMonthDay1 is 201, FollowingMonthDay15 is 215, and 240 to 242 count back from
        /// the following month's end.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("1st day of following month")]
        FollowingMonthDay1 = 201,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("2nd day of following month")]
        FollowingMonthDay2 = 202,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("3rd day of following month")]
        FollowingMonthDay3 = 203,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("4th day of following month")]
        FollowingMonthDay4 = 204,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("5th day of following month")]
        FollowingMonthDay5 = 205,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("6th day of following month")]
        FollowingMonthDay6 = 206,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("7th day of following month")]
        FollowingMonthDay7 = 207,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("8th day of following month")]
        FollowingMonthDay8 = 208,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("9th day of following month")]
        FollowingMonthDay9 = 209,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("10th day of following month")]
        FollowingMonthDay10 = 210,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("11th day of following month")]
        FollowingMonthDay11 = 211,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("12th day of following month")]
        FollowingMonthDay12 = 212,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("13th day of following month")]
        FollowingMonthDay13 = 213,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("14th day of following month")]
        FollowingMonthDay14 = 214,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("15th day of following month")]
        FollowingMonthDay15 = 215,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("16th day of following month")]
        FollowingMonthDay16 = 216,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("17th day of following month")]
        FollowingMonthDay17 = 217,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("18th day of following month")]
        FollowingMonthDay18 = 218,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("19th day of following month")]
        FollowingMonthDay19 = 219,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("20th day of following month")]
        FollowingMonthDay20 = 220,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("21st day of following month")]
        FollowingMonthDay21 = 221,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("22nd day of following month")]
        FollowingMonthDay22 = 222,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("23rd day of following month")]
        FollowingMonthDay23 = 223,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("24th day of following month")]
        FollowingMonthDay24 = 224,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("25th day of following month")]
        FollowingMonthDay25 = 225,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("26th day of following month")]
        FollowingMonthDay26 = 226,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("27th day of following month")]
        FollowingMonthDay27 = 227,

        /// <summary>
        /// As in the same-month range, fixed days end at 28 (228). Later days in the following
        /// month are reached only through 240 to 242.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("28th day of following month")]
        FollowingMonthDay28 = 228,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Antepenultimate day of following month")]
        FollowingMonthLastDay2 = 240,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Penultimate day of following month")]
        FollowingMonthLastDay1 = 241,

        /// <summary>
        /// 242 is the highest value in this enum and names the final day of the month after the
        /// period end.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Last day of following month")]
        FollowingMonthLastDay0 = 242,
    }

    /// <summary>
    /// Numbering starts at 1, so default(PaymentCalculationMethod) is 0 and matches no member. Like
    /// the other model enums, the integers are persisted and the names are serialized.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumTypeAttribute(NamespaceName = "BrightPayModel", Name = "PaymentCalculationMethod")]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum PaymentCalculationMethod
    {
        /// <summary>
        /// The description groups a per-period rate and an annual salary under this one value. The
        /// enum does not tell them apart.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Based on a periodly rate / annual salary")]
        Periodly = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Based on a daily rate")]
        Daily = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Based on an hourly rate")]
        Hourly = 3,
    }

    /// <summary>
    /// Unlike the neighbouring model enums, this one names 0 as Invalid. An unset PaymentMethod,
    /// whose default is 0, therefore reads as Invalid instead of an unnamed number. Being an
    /// EnumMember, Invalid can also be serialized.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumTypeAttribute(NamespaceName = "BrightPayModel", Name = "PaymentMethod")]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum PaymentMethod
    {
        /// <summary>
        /// Invalid is a real, serializable member, so code checking for a usable payment method has
        /// to compare against it explicitly; it does not appear as a missing value.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Invalid")]
        Invalid = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Cash")]
        Cash = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Cheque")]
        Cheque = 2,

        /// <summary>
        /// Values 1 to 3 are persisted as integers. A new method needs a fresh number so that
        /// existing rows keep their meaning.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Credit transfer")]
        CreditTransfer = 3,
    }

    /// <summary>
    /// Has a single member with value 1. default(PaymentServiceProvider), which is 0, is not a
    /// named member, so an unset field of this type holds an unnamed value.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumTypeAttribute(NamespaceName = "BrightPayModel", Name = "PaymentServiceProvider")]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum PaymentServiceProvider
    {
        /// <summary>
        /// EnumMember with no Value means the serialized form is the member name, while Entity
        /// Framework stores 1.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Modulr")]
        Modulr = 1,
    }

    /// <summary>
    /// Numeric values do not match plan numbers: NotApplicable is 1, Plan1 is 2, Plan2 is 3 and
    /// Plan4 is 4. Casting a plan number straight to this enum is therefore wrong for every plan
    /// except 4. For example, (StudentLoanPlan)2 is Plan1, not Plan2. There is no member for a plan
    /// 3, and 0 matches no member.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEnumTypeAttribute(NamespaceName = "BrightPayModel", Name = "StudentLoanPlan")]
    [System.Runtime.Serialization.DataContractAttribute()]
    public enum StudentLoanPlan
    {
        /// <summary>
        /// NotApplicable is 1, not 0. "No deduction" has to be stored explicitly and is not the
        /// default(StudentLoanPlan) value.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Not applicable (do not deduct Student Loan repayments)")]
        NotApplicable = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Deduct Plan 1 Student Loan repayments")]
        Plan1 = 2,

        /// <summary>
        /// Value 3 names Plan2. The integer is one more than the plan number here, as it is for
        /// Plan1.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Deduct Plan 2 Student Loan repayments")]
        Plan2 = 3,

        /// <summary>
        /// Value 4 equals its plan number only because there is no plan 3 member. The offset of one
        /// used by the earlier members does not continue here.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        [System.ComponentModel.Description("Deduct Plan 4 Student Loan repayments")]
        Plan4 = 4,
    }
}
