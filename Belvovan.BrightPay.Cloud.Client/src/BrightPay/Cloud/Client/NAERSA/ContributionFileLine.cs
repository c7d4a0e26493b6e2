/*
 * Defines the enumerations used for contribution data. Each carries a JsonStringEnumConverter, so
 * System.Text.Json writes and reads it as the label in its JsonStringEnumMemberName attribute
 * rather than as a number. Several labels differ from the member names by spaces or hyphens, so
 * the attribute text, not the C# name, is what appears in JSON and what incoming values must
 * match.
 */
using System.Text.Json.Serialization;

namespace Belvovan.BrightPay.Cloud.Client.NAERSA
{
    /// <summary>
    /// Serialised as labels such as "Opt Out" or "AEL Breach". Renaming a member leaves the JSON
    /// unchanged, while editing its attribute text changes the wire value.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum AepnChangeEvent
    {
        [JsonStringEnumMemberName("Auto Enrolment")]
        AutoEnrolment,

        [JsonStringEnumMemberName("Opt Out")]
        OptOut,

        [JsonStringEnumMemberName("Suspension")]
        Suspension,

        [JsonStringEnumMemberName("Enrolment")]
        Enrolment,

        [JsonStringEnumMemberName("AEL Breach")]
        AELBreach,

        [JsonStringEnumMemberName("Next Financial Year post AEL Breach")]
        NextFinancialYearPostAELBreach,
        
        [JsonStringEnumMemberName("Contribution Rate Change 1")]
        ContributionRateChange1,

        [JsonStringEnumMemberName("Contribution Rate Change 2")]
        ContributionRateChange2,

        [JsonStringEnumMemberName("Contribution Rate Change 3")]
        ContributionRateChange3,

        [JsonStringEnumMemberName("Left Employment Initiation")]
        LeftEmploymentInitiation
    }

    /// <summary>
    /// Here each label equals its member name, so the JSON output matches the converter's default
    /// naming.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum PayReason
    {
        [JsonStringEnumMemberName("INPA")]
        INPA,

        [JsonStringEnumMemberName("PAADJ")]
        PAADJ,

        [JsonStringEnumMemberName("ROEED")]
        ROEED
    }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum PayFrequency
    {
        [JsonStringEnumMemberName("Weekly")]
        Weekly,

        [JsonStringEnumMemberName("Fortnightly")]
        Fortnightly,

        [JsonStringEnumMemberName("Monthly")]
        Monthly,

        /// <summary>
        /// Written as "Four-Weekly" in JSON; the hyphenated and spaced labels that follow likewise
        /// differ from their member names.
        /// </summary>
        [JsonStringEnumMemberName("Four-Weekly")]
        FourWeekly,

        [JsonStringEnumMemberName("Twice-Monthly")]
        TwiceMonthly,

        [JsonStringEnumMemberName("Quarterly")]
        Quarterly,

        [JsonStringEnumMemberName("Bi-Annual")]
        BiAnnual,

        [JsonStringEnumMemberName("Week-based Monthly")]
        WeekBasedMonthly,

        [JsonStringEnumMemberName("Annual")]
        Annual,

        [JsonStringEnumMemberName("Other")]
        Other
    }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum EnrolmentStatus
    {
        [JsonStringEnumMemberName("Active")]
        Active,

        [JsonStringEnumMemberName("Opted Out")]
        OptedOut,

        [JsonStringEnumMemberName("Suspended")]
        Suspended,

        [JsonStringEnumMemberName("Left Employment - Extended")]
        LeftEmploymentExtended
    }
}
