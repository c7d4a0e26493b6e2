using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
	/// <summary>
	/// The auto-enrolment status of a worker on a payslip.
	/// </summary>
	[DataContract, EdmEnumType(NamespaceName = "BrightPayModel", Name = "AeStatus")]
	public enum AeStatus
	{
		[EnumMember, Description("Unknown")]
		Unknown = 0,

		[EnumMember, Description("Before staging date")]
		BeforeStagingDate,

		[EnumMember, Description("Postponed")]
		Postponed,

		[EnumMember, Description("Must enrol")]
		MustEnrol,

		[EnumMember, Description("Must re-enrol")]
		MustReenrol,

		[EnumMember, Description("Enrolled")]
		Enrolled,

		[EnumMember, Description("Can opt in")]
		CanOptIn,

		[EnumMember, Description("Opted in")]
		OptedIn,

		[EnumMember, Description("Can join")]
		CanJoin,

		[EnumMember, Description("Joined")]
		Joined,

		[EnumMember, Description("Opted out")]
		OptedOut,

		[EnumMember, Description("Ceased")]
		Ceased,

		[EnumMember, Description("Under age")]
		UnderAge,

		[EnumMember, Description("Over age")]
		OverAge,

		[EnumMember, Description("Exempt")]
		Exempt,

		[EnumMember, Description("Not assessed")]
		Ignored
	}

	[DataContract, EdmEnumType(NamespaceName = "BrightPayModel", Name = "AnnualLeaveEntitlementCalculationMethod")]
	public enum AnnualLeaveEntitlementCalculationMethod
	{
		[EnumMember, Description("Number of annual leave days in year")]
		NumberOfAnnualLeaveDaysInYear = 0,

		[EnumMember, Description("Number of working days")]
		NumberOfWorkingDays,

		[EnumMember, Description("Number of hours worked, including overtime")]
		NumberOfHoursWorkedIncludingOvertime,

		[EnumMember, Description("Number of hours worked, excluding overtime")]
		NumberOfHoursWorkedExcludingOvertime,

		[EnumMember, Description("Number of hours worked by hour, including overtime")]
		NumberOfHoursWorkedByHourIncludingOvertime,

		[EnumMember, Description("Number of hours worked by hour, excluding overtime")]
		NumberOfHoursWorkedByHourExcludingOvertime
	}

	[DataContract, EdmEnumType(NamespaceName = "BrightPayModel", Name = "AdditionCalculationMethod")]
	public enum AdditionCalculationMethod
	{
		[EnumMember, Description("Basic amount")]
		BasicAmount = 0,

		[EnumMember, Description("Percentage of basic pay")]
		PercentageOfBasicPay,

		[EnumMember, Description("Percentage of gross pay")]
		PercentageOfGrossPay,

		[EnumMember, Description("Percentage of net pay")]
		PercentageOfNetPay,

		[EnumMember, Description("JSS top-up")]
		JssTopUp,

		[EnumMember, Description("Sporting testimonial payment")]
		SportingTestimonialPayment,

		[EnumMember, Description("Termination award")]
		TerminationAward
	}

	[DataContract, EdmEnumType(NamespaceName = "BrightPayModel", Name = "ContributionType")]
	public enum ContributionType
	{
		[EnumMember, Description("Amount")]
		Amount = 0,

		[EnumMember, Description("Percentage")]
		Percentage
	}

	[DataContract, EdmEnumType(NamespaceName = "BrightPayModel", Name = "AeContributionLevel")]
	public enum AeContributionLevel
	{
		[EnumMember, Description("Percentage (phased)")]
		PercentagePhased = 0,

		[EnumMember, Description("Fixed amount (custom)")]
		FixedAmountCustom
	}

	/// <summary>
	/// Where the employer stands on its auto-enrolment duties start date.
	/// </summary>
	[DataContract, EdmEnumType(NamespaceName = "BrightPayModel", Name = "AeDuty")]
	public enum AeDuty
	{
		[EnumMember, Description("Not set")]
		NotSet = 0,

		[EnumMember, Description("Set")]
		Set,

		[EnumMember, Description("Already set")]
		AlreadySet,

		[EnumMember, Description("Yes")]
		Yes,

		[EnumMember, Description("I am exempt")]
		IAmExempt,

		[EnumMember, Description("Statement not signed off")]
		StatementNotSignedOff,

		[EnumMember, Description("January 2018")]
		January2018,

		[EnumMember, Description("February 2018")]
		February2018
	}

	/// <summary>
	/// The end-of-year returns a submission holds.
	/// </summary>
	public enum EndOfYearSubmissionType
	{
		P35AndP14s,
		AmendedP35AndP14s,
		P35Only,
		AmendedP35Only,
		P14Only,
		AmendedP14Only
	}

	/// <summary>
	/// The National Insurance table letter as the data file stores it. Its members and values are
	/// those of the calculators' Belvovan.UK.Workings.NationalInsuranceTable; Convert and
	/// ConvertBack pass between the two.
	/// </summary>
	[DataContract, EdmEnumType(NamespaceName = "BrightPayModel", Name = "NationalInsuranceTable")]
	public enum NationalInsuranceTable
	{
		[EnumMember, Description("A")]
		A = 0,
		[EnumMember, Description("B")]
		B = 1,
		[EnumMember, Description("C")]
		C = 2,
		[EnumMember, Description("D")]
		D = 3,
		[EnumMember, Description("E")]
		E = 4,
		[EnumMember, Description("F")]
		F = 5,
		[EnumMember, Description("G")]
		G = 6,
		[EnumMember, Description("H")]
		H = 7,
		[EnumMember, Description("I")]
		I = 8,
		[EnumMember, Description("J")]
		J = 9,
		[EnumMember, Description("K")]
		K = 10,
		[EnumMember, Description("L")]
		L = 11,
		[EnumMember, Description("M")]
		M = 12,
		[EnumMember, Description("N")]
		N = 13,
		[EnumMember, Description("Q")]
		Q = 14,
		[EnumMember, Description("P")]
		P = 15,
		[EnumMember, Description("R")]
		R = 16,
		[EnumMember, Description("S")]
		S = 17,
		[EnumMember, Description("T")]
		T = 18,
		[EnumMember, Description("V")]
		V = 19,
		[EnumMember, Description("W")]
		W = 20,
		[EnumMember, Description("X")]
		X = 21,
		[EnumMember, Description("Y")]
		Y = 22,
		[EnumMember, Description("Z")]
		Z = 23,
	}

	/// <summary>
	/// The circumstance part of the National Insurance table choice, numbered as the calculators'
	/// Constants.Nic.DiscernNationalInsuranceTable reads it. Several members carry the names other
	/// screens give the same circumstance.
	/// </summary>
	[DataContract, EdmEnumType(NamespaceName = "BrightPayModel", Name = "NationalInsuranceCircumstance")]
	public enum NationalInsuranceCircumstance
	{
		[EnumMember, Description("None")]
		None = 1,
		[EnumMember, Description("None")]
		Normal = 1,
		[EnumMember, Description("Not liable")]
		NotLiable = 2,
		[EnumMember, Description("Another job with earnings at the upper earnings limit")]
		AnotherJobWithEarningsAtUel = 3,
		[EnumMember, Description("Apprentice under 25")]
		ApprenticeUnder25 = 4,
		[EnumMember, Description("Apprentice under 25")]
		UnderUelEarningsAndApprentice = 4,
		[EnumMember, Description("Reduced rate married woman or widow")]
		ReducedRateMarriedWomanOrWidow = 5,
		[EnumMember, Description("Reduced rate married woman or widow")]
		ReducedRateFemale = 5,
		[EnumMember, Description("Veteran")]
		Veteran = 6
	}

	/// <summary>
	/// The location part of the National Insurance table choice, numbered as the calculators'
	/// Constants.Nic.DiscernNationalInsuranceTable reads it.
	/// </summary>
	[DataContract, EdmEnumType(NamespaceName = "BrightPayModel", Name = "NationalInsuranceLocation")]
	public enum NationalInsuranceLocation
	{
		[EnumMember, Description("None")]
		None = 0,
		[EnumMember, Description("England, Wales or Northern Ireland")]
		EnglishOrWelsh = 1,
		[EnumMember, Description("Mariner")]
		EnglishOrWelshMariner = 2,
		[EnumMember, Description("Freeport")]
		EnglishOrWelshFreeportForTaxYear2022to2023 = 3,
		[EnumMember, Description("Investment zone")]
		EnglishInvestmentZone2022 = 4
	}

	public static class NationalInsuranceTableExtensions
	{
		public static Belvovan.UK.Workings.NationalInsuranceTable Convert(this NationalInsuranceTable table)
		{
			return (Belvovan.UK.Workings.NationalInsuranceTable)(int)table;
		}

		public static NationalInsuranceTable ConvertBack(this Belvovan.UK.Workings.NationalInsuranceTable table)
		{
			return (NationalInsuranceTable)(int)table;
		}
	}
}
