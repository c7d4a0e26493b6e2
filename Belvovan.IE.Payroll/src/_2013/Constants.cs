/*
 * Holds the fixed rates, thresholds and lookup tables for the 2013 payroll calendar. They are
 * grouped into nested static classes, one per deduction or benefit. Two helpers turn a date inside
 * that year into a week or month number. Almost every value is a static readonly field set when
 * the type loads, but the Prsi class builds its ordered Subclasses list in a static constructor,
 * and GetPreviousSubclass walks that list by position. GetRevenueWeekNumber and
 * GetRevenueMonthNumber use the same date-range check and count forward from 1 January in whole
 * weeks or calendar months.
 */
using System;
using System.Collections.Generic;

namespace Belvovan.IE.Payroll._2013
{
    public static class Constants
    {
        #region Common

        public static readonly DateTime StartOfPayrollCalendar = new DateTime(2013, 1, 1);
        public static readonly DateTime StartOfFollowingPayrollCalendar = new DateTime(2014, 1, 1);
        public static readonly int DaysInPayrollCalendar = StartOfFollowingPayrollCalendar.Subtract(StartOfPayrollCalendar).Days;
        public static readonly DateTime LptApplicableFromDate = new DateTime(2013, 7, 1);
        /// <summary>
        /// Interpolated into the exception message of both number helpers when a date falls outside
        /// the year.
        /// </summary>
        public const string NameOfPayrollCalendar = "2013";
        public const string NameOfFollowingPayrollCalendar = "2014";
        public const string CurrencySymbol = "€";
        public const string CurrencyHundredthSymbol = "c";

        #endregion

        #region Paye

        public static class Paye
        {
            public static readonly decimal StandardRate = 0.2M;
            public static readonly decimal MarginalRate = 0.41M;
            public static readonly decimal ExemptionMarginalRate = 0.4M;
            /// <summary>
            /// Keyed only by the four PeriodType values shown, so the indexer throws
            /// KeyNotFoundException for any other period type. The fortnight amount is exactly
            /// twice the weekly one (64 = 2 × 32), but the four-week amount is not four times it
            /// (127 versus 128).
            /// </summary>
            public static readonly Dictionary<PeriodType, decimal> EmergencyPayeCredit = new Dictionary<PeriodType, decimal>()
            {
                {PeriodType.Week, 32M},
                {PeriodType.Fortnight, 64M},
                {PeriodType.FourWeek, 127M},
                {PeriodType.Month, 138M},
            };
            /// <summary>
            /// Counts of pay periods paired with EmergencyPayeCredit. For weekly, fortnightly and
            /// four-weekly pay each count covers four weeks: 4 × 1, 2 × 2 and 1 × 4.
            /// </summary>
            public static readonly Dictionary<PeriodType, int> EmergencyPayeCreditPeriodCount = new Dictionary<PeriodType, int>()
            {
                {PeriodType.Week, 4},
                {PeriodType.Fortnight, 2},
                {PeriodType.FourWeek, 1},
                {PeriodType.Month, 1},
            };
            /// <summary>
            /// The fortnight and four-week values are exact multiples of the weekly one: 1262 = 2 ×
            /// 631 and 2524 = 4 × 631. The monthly value is set on its own.
            /// </summary>
            public static readonly Dictionary<PeriodType, decimal> EmergencyPayeCutOffPoint = new Dictionary<PeriodType, decimal>()
            {
                {PeriodType.Week, 631M},
                {PeriodType.Fortnight, 1262M},
                {PeriodType.FourWeek, 2524M},
                {PeriodType.Month, 2734M},
            };
            /// <summary>
            /// Each count is twice the matching EmergencyPayeCreditPeriodCount entry, so for the
            /// three week-based period types it covers eight weeks.
            /// </summary>
            public static readonly Dictionary<PeriodType, int> EmergencyPayeCutOffPointPeriodCount = new Dictionary<PeriodType, int>()
            {
                {PeriodType.Week, 8},
                {PeriodType.Fortnight, 4},
                {PeriodType.FourWeek, 2},
                {PeriodType.Month, 2},
            };
        }

        #endregion

        #region Prsi

        public static class Prsi
        {
            /// <summary>
            /// Weekly and monthly split points used by the two-rate "1" subclasses of classes B, C
            /// and D. Static field initializers run before the static constructor body, so these
            /// fields are already set when Subclasses is built.
            /// </summary>
            public static readonly decimal ClassBWeeklyCutOffPoint = 1443M;
            public static readonly decimal ClassBMonthlyCutOffPoint = 6253M;
            /// <summary>
            /// Filled by the static constructor. Its order is significant, because
            /// GetPreviousSubclass treats the entry just before a subclass in this list as its
            /// predecessor, regardless of PrsiClass.
            /// </summary>
            public static readonly List<PrsiSubclass> Subclasses;
            /// <summary>
            /// Finds the argument with IndexOf and steps back one position, recursing past any
            /// entry flagged IsSkippedAsPrevious. The first entry has no predecessor and gives
            /// null. For example, for class A "L" (index 3) the step back lands on A "X" (index 2),
            /// which is skipped, so the call recurses from index 2 and returns A "O" at index 1.
            /// The index falls on every call, so the recursion ends. An argument that is not in the
            /// list gets index -1 and the indexer is called with -2, which throws
            /// ArgumentOutOfRangeException.
            /// </summary>
            public static PrsiSubclass GetPreviousSubclass(PrsiSubclass prsiSubclass)
            {
                var index = Subclasses.IndexOf(prsiSubclass);
                PrsiSubclass previousSubclass = index == 0? null: Subclasses[index - 1];
                return previousSubclass != null && previousSubclass.IsSkippedAsPrevious
                    ? GetPreviousSubclass(previousSubclass)
                    : previousSubclass;
            }

            /// <summary>
            /// Builds a per-period limit table from a weekly and a monthly figure. The fortnight
            /// and four-week limits are derived as 2× and 4× the weekly limit, and the month limit
            /// is taken as given. For example, MakeAnomalyTest(356, 1543) gives Week 356, Fortnight
            /// 712, FourWeek 1424 and Month 1543.
            /// </summary>
            static Dictionary<PeriodType, decimal> MakeAnomalyTest(decimal weeklyLimit, decimal monthlyLimit)
            {
                return new Dictionary<PeriodType, decimal>() {
                    {PeriodType.Week, weeklyLimit},
                    {PeriodType.Fortnight, weeklyLimit * 2},
                    {PeriodType.FourWeek, weeklyLimit * 4},
                    {PeriodType.Month, monthlyLimit},
                };
            }

            /// <summary>
            /// Builds Subclasses here rather than in a field initializer so that it can call
            /// MakeAnomalyTest and read the cut-off fields declared above.
            /// </summary>
            static Prsi()
            {
                // Each entry lists a class, a code, a weekly band, a monthly band and contribution
                // rates. The pairing of ClassBWeeklyCutOffPoint with ClassBMonthlyCutOffPoint in
                // the rates shows which band holds weekly and which holds monthly amounts. Within
                // a class, consecutive entries share boundary values (38, 352, 356, 500 weekly).
                // The last B, C and D entries carry two rates that split at those cut-off points.
                // Reordering entries changes what GetPreviousSubclass returns.
                Subclasses = new List<PrsiSubclass>() {
                    new PrsiSubclass(PrsiClass.A, "O", Band.ToEx(38M), Band.ToEx(165M), new[] { new PrsiContributionRate(Band.All, Band.All, 0M, 0.005M) }) { OverridingPrsiClass = PrsiClass.J },
                    new PrsiSubclass(PrsiClass.A, "O", Band.FromTo(38M, 352M), Band.FromTo(165M, 1525M), new[] { new PrsiContributionRate(Band.All, Band.All, 0M, 0.0425M) }),
                    new PrsiSubclass(PrsiClass.A, "X", Band.FromExTo(352M, 356M), Band.FromExTo(1525M, 1543M), new[] { new PrsiContributionRate(Band.All, Band.All, 0.04M, 0.0425M) }) { AnomalyTest = MakeAnomalyTest(356M, 1543M), IsSkippedAsPrevious = true },
                    new PrsiSubclass(PrsiClass.A, "L", Band.FromExTo(356M, 500M), Band.FromExTo(1543M, 2167M), new[] { new PrsiContributionRate(Band.All, Band.All, 0.04M, 0.1075M) }) { AnomalyTest = MakeAnomalyTest(380M, 1645M) },
                    new PrsiSubclass(PrsiClass.A, "1", Band.FromEx(500M), Band.FromEx(2167M), new[] { new PrsiContributionRate(Band.All, Band.All, 0.04M, 0.1075M) }),
                    new PrsiSubclass(PrsiClass.A_IsEmployerPrsiScheme, "6", Band.To(352M), Band.To(1525M), new[] { new PrsiContributionRate(Band.All, Band.All, 0M, 0M) }),
                    new PrsiSubclass(PrsiClass.A_IsEmployerPrsiScheme, "7", Band.FromExTo(352M, 500M), Band.FromExTo(1525M, 2167M), new[] { new PrsiContributionRate(Band.All, Band.All, 0.04M, 0M) }) { AnomalyTest = MakeAnomalyTest(380M, 1645M) },
                    new PrsiSubclass(PrsiClass.A_IsEmployerPrsiScheme, "4", Band.FromEx(500M), Band.FromEx(2167M), new[] { new PrsiContributionRate(Band.All, Band.All, 0.04M, 0M) }),
                    new PrsiSubclass(PrsiClass.A_IsCommunityEmploymentParticipant, "8", Band.To(352M), Band.To(1525M), new[] { new PrsiContributionRate(Band.All, Band.All, 0M, 0.005M) }),
                    new PrsiSubclass(PrsiClass.A_IsCommunityEmploymentParticipant, "9", Band.FromEx(352M), Band.FromEx(1525M), new[] { new PrsiContributionRate(Band.All, Band.All, 0.04M, 0.005M) }) { AnomalyTest = MakeAnomalyTest(380M, 1645M) },
                    new PrsiSubclass(PrsiClass.J, "O", Band.To(500M), Band.To(2167M), new[] { new PrsiContributionRate(Band.All, Band.All, 0M, 0.005M) }),
                    new PrsiSubclass(PrsiClass.J, "1", Band.FromEx(500M), Band.FromEx(2167M), new[] { new PrsiContributionRate(Band.All, Band.All, 0M, 0.005M) }),
                    new PrsiSubclass(PrsiClass.J_FásAllowance, "9", Band.All, Band.All, new[] { new PrsiContributionRate(Band.All, Band.All, 0M, 0.005M) }),
                    new PrsiSubclass(PrsiClass.K, "", Band.To(100M), Band.To(433M), new[] { new PrsiContributionRate(Band.All, Band.All, 0M, 0M) }) { OverridingPrsiClass = PrsiClass.M },
                    new PrsiSubclass(PrsiClass.K, "1", Band.FromEx(100M), Band.FromEx(433M), new[] { new PrsiContributionRate(Band.All, Band.All, 0.04M, 0M) }) { AnomalyTest = MakeAnomalyTest(108M, 468M) },
                    new PrsiSubclass(PrsiClass.M, "", Band.All, Band.All, new[] { new PrsiContributionRate(Band.All, Band.All, 0M, 0M) }),
                    new PrsiSubclass(PrsiClass.B, "O", Band.To(352M), Band.To(1525M), new[] { new PrsiContributionRate(Band.All, Band.All, 0M, 0.0201M) }),
                    new PrsiSubclass(PrsiClass.B, "X", Band.FromExTo(352M, 500M), Band.FromExTo(1525M, 2167M), new[] { new PrsiContributionRate(Band.All, Band.All, 0.009M, 0.0201M) }) { AnomalyTest = MakeAnomalyTest(358M, 1551M) },
                    new PrsiSubclass(PrsiClass.B, "1", Band.FromEx(500M), Band.FromEx(2167M), new[] {
                        new PrsiContributionRate(Band.To(ClassBWeeklyCutOffPoint), Band.To(ClassBMonthlyCutOffPoint), 0.009M, 0.0201M),
                        new PrsiContributionRate(Band.FromEx(ClassBWeeklyCutOffPoint), Band.FromEx(ClassBMonthlyCutOffPoint), 0.04M, 0.0201M)
                        }),
                    new PrsiSubclass(PrsiClass.C, "O", Band.To(352M), Band.To(1525M), new[] { new PrsiContributionRate(Band.All, Band.All, 0M, 0.0185M) }),
                    new PrsiSubclass(PrsiClass.C, "X", Band.FromExTo(352M, 500M), Band.FromExTo(1525M, 2167M), new[] { new PrsiContributionRate(Band.All, Band.All, 0.009M, 0.0185M) }) { AnomalyTest = MakeAnomalyTest(358M, 1551M) },
                    new PrsiSubclass(PrsiClass.C, "1", Band.FromEx(500M), Band.FromEx(2167M), new[] {
                        new PrsiContributionRate(Band.To(ClassBWeeklyCutOffPoint), Band.To(ClassBMonthlyCutOffPoint), 0.009M, 0.0185M),
                        new PrsiContributionRate(Band.FromEx(ClassBWeeklyCutOffPoint), Band.FromEx(ClassBMonthlyCutOffPoint), 0.04M, 0.0185M)
                        }),
                    new PrsiSubclass(PrsiClass.D, "O", Band.To(352M), Band.To(1525M), new[] { new PrsiContributionRate(Band.All, Band.All, 0M, 0.0235M) }),
                    new PrsiSubclass(PrsiClass.D, "X", Band.FromExTo(352M, 500M), Band.FromExTo(1525M, 2167M), new[] { new PrsiContributionRate(Band.All, Band.All, 0.009M, 0.0235M) }) { AnomalyTest = MakeAnomalyTest(358M, 1551M) },
                    new PrsiSubclass(PrsiClass.D, "1", Band.FromEx(500M), Band.FromEx(2167M), new[] {
                        new PrsiContributionRate(Band.To(ClassBWeeklyCutOffPoint), Band.To(ClassBMonthlyCutOffPoint), 0.009M, 0.0235M),
                        new PrsiContributionRate(Band.FromEx(ClassBWeeklyCutOffPoint), Band.FromEx(ClassBMonthlyCutOffPoint), 0.04M, 0.0235M)
                        }),
                    new PrsiSubclass(PrsiClass.H, "O", Band.To(352M), Band.To(1525M), new[] { new PrsiContributionRate(Band.All, Band.All, 0M, 0.1005M) }),
                    new PrsiSubclass(PrsiClass.H, "X", Band.FromExTo(352M, 500M), Band.FromExTo(1525M, 2167M), new[] { new PrsiContributionRate(Band.All, Band.All, 0.039M, 0.1005M) }) { AnomalyTest = MakeAnomalyTest(379M, 1642M) },
                    new PrsiSubclass(PrsiClass.H, "1", Band.FromEx(500M), Band.FromEx(2167M), new[] { new PrsiContributionRate(Band.All, Band.All, 0.039M, 0.1005M) }),
                    new PrsiSubclass(PrsiClass.S, "O", Band.To(500M), Band.To(2167M), new[] { new PrsiContributionRate(Band.All, Band.All, 0.04M, 0M) }),
                    new PrsiSubclass(PrsiClass.S, "1", Band.FromEx(500M), Band.FromEx(2167M), new[] { new PrsiContributionRate(Band.All, Band.All, 0.04M, 0M) }),
                };
            }
        }

        #endregion

        #region Usc

        public static class Usc
        {
            public static readonly decimal Rate1 = 0.02M;
            public static readonly decimal Rate2 = 0.04M;
            /// <summary>
            /// The value equals EmergencyRate below. The two are separate fields, so changing one
            /// does not change the other.
            /// </summary>
            public static readonly decimal MarginalRate = 0.07M;
            public static readonly decimal EmergencyRate = 0.07M;
            /// <summary>
            /// Annual amounts, unlike the per-period figures in Paye and Prsi. Point 1 is below
            /// point 2, giving three bands for Rate1, Rate2 and MarginalRate.
            /// </summary>
            public static readonly decimal StandardAnnualCutOffPoint1 = 10036.00M;
            public static readonly decimal StandardAnnualCutOffPoint2 = 16016.00M;
        }

        #endregion

        #region Pension Related Deduction

        public static class Prd
        {
            /// <summary>
            /// The three cut-offs rise strictly (15000 &lt; 20000 &lt; 60000), giving four ranges
            /// that pair with Rate1, Rate2, Rate3 and MarginalRate in that order. Rate1 is zero.
            /// </summary>
            public static readonly decimal AnnualCutOffPoint1 = 15000M;
            public static readonly decimal AnnualCutOffPoint2 = 20000M;
            public static readonly decimal AnnualCutOffPoint3 = 60000M;
            public static readonly decimal Rate1 = 0M;
            public static readonly decimal Rate2 = 0.05M;
            public static readonly decimal Rate3 = 0.10M;
            public static readonly decimal MarginalRate = 0.105M;
        }

        #endregion

        #region Illness Benefit

        public static class IllnessBenefit
        {
            /// <summary>
            /// A weekly amount, while the two counts below are in days.
            /// </summary>
            public static readonly decimal WeeklyRate = 188M;
            public const int WaitingDays = 3;
            public const int DividingDays = 3;
        }

        #endregion

        #region Bik

        public static class Bik
        {
            public static readonly decimal AccommodationRate = 0.08M;
            public static readonly decimal FixedAssetsRate = 0.05M;
            public static readonly decimal VanRate = 0.05M;
            public static readonly decimal LoanRate = 0.135M;
            public static readonly decimal HomeRate = 0.04M;
            /// <summary>
            /// The bands run one into the next: each upper limit reappears as the exclusive lower
            /// limit of the following band. The rate falls by 0.06 from one band to the next, from
            /// 0.3 down to 0.06. Dictionary keys are Band objects, so finding the rate for an
            /// amount means searching the keys rather than indexing by the amount.
            /// </summary>
            public static readonly Dictionary<Band, decimal> VehicleCashEquivalentRates = new Dictionary<Band, decimal>()
            {
                { Band.To(24135M), 0.3M },
                { Band.FromExTo(24135M, 32180M), 0.24M },
                { Band.FromExTo(32180M, 40225M), 0.18M },
                { Band.FromExTo(40225M, 48270M), 0.12M },
                { Band.FromEx(48270M), 0.06M },
            };
            /// <summary>
            /// Same boundaries and rates as VehicleCashEquivalentRates from 32180 up. Everything up
            /// to 32180 falls into one band at 0.24, so the 0.3 band does not appear.
            /// </summary>
            public static readonly Dictionary<Band, decimal> ReducedVehicleCashEquivalentRates = new Dictionary<Band, decimal>()
            {
                { Band.To(32180M), 0.24M },
                { Band.FromExTo(32180M, 40225M), 0.18M },
                { Band.FromExTo(40225M, 48270M), 0.12M },
                { Band.FromEx(48270M), 0.06M },
            };
        }

        #endregion

        #region Cwps

        public static class Cwps
        {
            /// <summary>
            /// 4 January 2013, three days after StartOfPayrollCalendar.
            /// </summary>
            public static readonly DateTime FirstPaymentDate = new DateTime(2013, 1, 4);
            /// <summary>
            /// Holds the same figures as ElectricalContribution below, except that this class has
            /// MonitoringAgency fields (both 0) where that one has Epace fields (both 0.38).
            /// </summary>
            public static class BuildingContribution
            {
                public static readonly decimal PensionBenefitEmployerRate = 26.63M;
                public static readonly decimal DeathInServiceBenefitEmployerRate = 1.11M;
                public static readonly decimal SickPayBenefitEmployerRate = 1.27M;
                public static readonly decimal WorkersHealthTrustEmployerRate = 0.00M;
                public static readonly decimal EmployerBenevolentFundEmployerRate = 0.19M;
                public static readonly decimal EmployeeBenevolentFundEmployerRate = 0.00M;
                public static readonly decimal MonitoringAgencyEmployerRate = 0M;
                public static readonly decimal PensionBenefitEmployeeRate = 17.76M;
                public static readonly decimal DeathInServiceBenefitEmployeeRate = 1.11M;
                public static readonly decimal SickPayBenefitEmployeeRate = 0.63M;
                public static readonly decimal WorkersHealthTrustEmployeeRate = 1.00M;
                public static readonly decimal EmployerBenevolentFundEmployeeRate = 0.00M;
                public static readonly decimal EmployeeBenevolentFundEmployeeRate = 0.50M;
                public static readonly decimal MonitoringAgencyEmployeeRate = 0M;
            }
            /// <summary>
            /// Mirrors BuildingContribution field for field, with Epace in place of
            /// MonitoringAgency.
            /// </summary>
            public static class ElectricalContribution
            {
                public static readonly decimal PensionBenefitEmployerRate = 26.63M;
                public static readonly decimal DeathInServiceBenefitEmployerRate = 1.11M;
                public static readonly decimal SickPayBenefitEmployerRate = 1.27M;
                public static readonly decimal WorkersHealthTrustEmployerRate = 0.00M;
                public static readonly decimal EmployerBenevolentFundEmployerRate = 0.19M;
                public static readonly decimal EmployeeBenevolentFundEmployerRate = 0.00M;
                public static readonly decimal EpaceEmployerRate = 0.38M;
                public static readonly decimal PensionBenefitEmployeeRate = 17.76M;
                public static readonly decimal DeathInServiceBenefitEmployeeRate = 1.11M;
                public static readonly decimal SickPayBenefitEmployeeRate = 0.63M;
                public static readonly decimal WorkersHealthTrustEmployeeRate = 1.00M;
                public static readonly decimal EmployerBenevolentFundEmployeeRate = 0.00M;
                public static readonly decimal EmployeeBenevolentFundEmployeeRate = 0.50M;
                public static readonly decimal EpaceEmployeeRate = 0.38M;
            }
        }

        #endregion

        #region Neci

        public static class Neci
        {
            public static readonly decimal Rate = 0.062M;
            /// <summary>
            /// EmployerRate and EmployeeRate add up to exactly 1 at decimal precision. Multiplied
            /// by Rate (0.062) they give about 0.037 and 0.025 respectively.
            /// </summary>
            public static readonly decimal EmployerRate = 0.5967741935483870967741935484M;
            public static readonly decimal EmployeeRate = 0.4032258064516129032258064516M;
            public static readonly decimal LifeAssuranceEmployerRate = 1.64M;
            public static readonly decimal IncomeProtectionEmployerRate = 1.03M;
            public static readonly decimal ShortTermAccidentAndSickPayEmployerRate = 1.25M;
            public static readonly decimal AdministrationEmployerRate = 1.72M;
            public static readonly decimal LifeAssuranceEmployeeRate = 1.64M;
            public static readonly decimal IncomeProtectionEmployeeRate = 1.03M;
            public static readonly decimal ShortTermAccidentAndSickPayEmployeeRate = 1.25M;
            /// <summary>
            /// The only pair in this class whose employer and employee values differ: 1.72 versus
            /// 1.22.
            /// </summary>
            public static readonly decimal AdministrationEmployeeRate = 1.22M;
        }

        #endregion

        #region Annual Leave

        public static class AnnualLeave
        {
            public static readonly decimal DefaultNumberOfDaysInYear = 20M;
            /// <summary>
            /// Close to DefaultNumberOfDaysInYear divided by twelve (20 / 12 ≈ 1.6667), rounded to
            /// four places.
            /// </summary>
            public static readonly decimal DefaultNumberOfDaysInMonth = 1.6667M;
            public static readonly decimal DefaultNumberOfHoursInDay = 7.5M;
            public static readonly decimal HoursRatio = 0.08M;
            public static readonly decimal MonthlyEntitlementHours = 117M;
        }

        #endregion

        #region Adoption Benefit

        public static class AdoptionBenefit
        {
            public const int MinNumberOfWeeks = 1;
            /// <summary>
            /// The minimum and maximum bound a count of weeks. NumberOfWeeksOfBenefit (24) lies
            /// inside that range.
            /// </summary>
            public const int MaxNumberOfWeeks = 40;
            public const int NumberOfWeeksOfBenefit = 24;
        }

        #endregion

        #region Maternity Benefit

        public static class MaternityBenefit
        {
            public const int MinNumberOfWeeks = 1;
            /// <summary>
            /// As with AdoptionBenefit, NumberOfWeeksOfBenefit (26) lies between MinNumberOfWeeks
            /// and MaxNumberOfWeeks.
            /// </summary>
            public const int MaxNumberOfWeeks = 42;
            public const int NumberOfWeeksOfBenefit = 26;
        }

        #endregion

        /// <summary>
        /// Returns the 1-based week of the year, counting in seven-day blocks from 1 January
        /// whatever the weekday. For example, 15 March 2013 is 73 days in. Week 10 ends before 12
        /// March (start + 70 days) and week 11 before 19 March (start + 77 days), so the result is
        /// 11. 31 December is day 364 and falls in week 53.
        /// </summary>
        public static int GetRevenueWeekNumber(DateTime dateTime)
        {
            // The lower bound is inclusive and the upper bound exclusive, so any time on 31
            // December 2013 passes and any time on 1 January 2014 fails with a plain Exception.
            if (dateTime < StartOfPayrollCalendar || dateTime >= StartOfFollowingPayrollCalendar)
            {
                throw new Exception($"{dateTime.ToString("yyyy-MM-dd")} is not in {NameOfPayrollCalendar} tax year.");
            }
            else
            {
                var number = 1;
                // cursorEndDate is the exclusive end of week number, so each pass compares the
                // date against the first moment of the next week.
                var cursorEndDate = StartOfPayrollCalendar.AddDays(7);
                do
                {
                    if (dateTime < cursorEndDate)
                    {
                        return number;
                    }
                    else
                    {
                        number = number + 1;
                        cursorEndDate = cursorEndDate.AddDays(7);
                    }
                }
                while (number <= 53);
                return number;
            }
        }

        /// <summary>
        /// Returns the 1-based calendar month, found by stepping an exclusive end date forward one
        /// month at a time with AddMonths. For example, 15 March 2013 is not before 1 February or 1
        /// March but is before 1 April, so the result is 3.
        /// </summary>
        public static int GetRevenueMonthNumber(DateTime dateTime)
        {
            if (dateTime < StartOfPayrollCalendar || dateTime >= StartOfFollowingPayrollCalendar)
            {
                throw new Exception($"{dateTime.ToString("yyyy-MM-dd")} is not in {NameOfPayrollCalendar} tax year.");
            }
            else
            {
                var number = 1;
                // Adding one month to 1 January lands on the first of each month, so month
                // boundaries match the calendar and do not depend on month length.
                var cursorEndDate = StartOfPayrollCalendar.AddMonths(1);
                do
                {
                    if (dateTime < cursorEndDate)
                    {
                        return number;
                    }
                    else
                    {
                        number = number + 1;
                        cursorEndDate = cursorEndDate.AddMonths(1);
                    }
                }
                while (number <= 12);
                return number;
            }
        }

    }
}
