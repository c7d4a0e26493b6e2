/*
 * Holds fixed numeric identifiers for lookup categories as long constants grouped in static
 * classes, plus one small enum for tax band kinds. Code can compare stored ids against these names
 * instead of bare numbers, so changing a value changes what every such comparison matches.
 */
namespace Belvovan.UK.BrightPay.Data
{
    #region Entity Classes
    #region Other Classes
    public static class AnnualLeaveEntitlementCalculationMethodId
    {
        public const long NumberOfAnnualLeaveDaysInYear = 1;
        public const long NumberOfWorkingDays = 2;
        public const long NumberOfHoursWorkedExcludingOvertime = 3;
        public const long NumberOfHoursWorkedIncludingOvertime = 4;
        public const long NumberOfHoursWorkedByHourExcludingOvertime = 5;
        public const long NumberOfHoursWorkedByHourIncludingOvertime = 6;
    }

    public static class ContributionTypeId
    {
        public const long Amount = 1;
        public const long Percentage = 2;
    }

    public static class HmrcPeriodTypeId
    {
        public const long Week = 1;
        public const long Month = 2;
        public const long Year = 3;
    }

    public static class HoursWorkedStatusId
    {
        public const long LessThan16Hours = 1;
        public const long Between16And30Hours = 2;
        public const long MoreThan30Hours = 3;
        public const long Other = 4;
    }

    public static class PeriodTypeBasisId
    {
        public const long Weekly = 1;
        public const long Monthly = 2;
        public const long Yearly = 3;
    }

    public static class RepetitionMethodId
    {
        public const long ThisPeriodOnly = 1;
        public const long RepeatUntilManuallyRemoved = 2;
        public const long RepeatUpToAndIncluding = 3;
    }

    public static class RtiSubmissionStatusId
    {
        /// <summary>
        /// The numbers are not in lifecycle order: Sending is 5 while AwaitingResponse is 2, so
        /// comparing statuses by numeric size does not follow the sending sequence.
        /// </summary>
        public const long Unsent = 1;
        public const long Sending = 5;
        public const long AwaitingResponse = 2;
        public const long Accepted = 3;
        public const long Rejected = 4;
    }

    public static class RtiSubmissionTypeId
    {
        public const long Eas = 1;
        public const long Fps = 2;
        public const long Eps = 3;
        public const long Nvr = 4;
        public const long Eyu = 5;
    }

    public static class SecondedStatusId
    {
        public const long NotSecondedToWorkInUk = 1;
        public const long InUk138DaysOrMore = 2;
        public const long InUkLessThan183Days = 3;
        public const long InOutUk = 4;
    }

    public static class StarterDeclarationId
    {
        /// <summary>
        /// Zero marks the not-applicable case here, unlike every other constant class in this file,
        /// whose ids start at 1.
        /// </summary>
        public const long NotApplicable = 0;
        public const long FirstJobInTaxYear = 1;
        public const long OnlyJob = 2;
        public const long AdditionalJob = 3;
    }

    public static class StatutoryPaymentMethodId
    {
        public const long UsePayWeeks = 1;
        public const long AlignPartWeeks = 2;
    }

    /// <summary>
    /// Unlike the classes above, this is an int-backed enum, so its members are typed values rather
    /// than plain long numbers; Standard is 0 and so is the default of an unset field.
    /// </summary>
    public enum TaxBandType : int
    {
        Standard = 0,
        ScottishVariableRate = 1,
    }
    #endregion Other Classes
    #endregion Entity Classes
}
