/*
 * Holds the fixed figures for one payroll year: its calendar bounds and names, currency symbols,
 * and grouped rate tables for income tax, PRSI, USC, PRD, benefits, benefit-in-kind, sectoral
 * pensions and leave. Four calendar methods convert between dates and period numbers. They measure
 * from StartOfPayrollCalendar in steps of 7 days or 1 calendar month, and reject or clamp anything
 * outside the year. The nested Prsi class builds its ordered subclass list once, in its static
 * constructor, and GetPreviousSubclass depends on that order. Every other member is a static
 * readonly field or constant, set once and only read afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belvovan.IE.Payroll._2014
{
    public static class Constants
    {
        public static readonly DateTime StartOfPayrollCalendar = new DateTime(2014, 1, 1);

        public static readonly DateTime StartOfFollowingPayrollCalendar = new DateTime(2015, 1, 1);

        /// <summary>
        /// Derived rather than typed in so it follows the two bounds; for these two dates the
        /// TimeSpan gives 365 days.
        /// </summary>
        public static readonly int DaysInPayrollCalendar = StartOfFollowingPayrollCalendar.Subtract(StartOfPayrollCalendar).Days;

        public const string NameOfPreviousPayrollCalendar = "2013";

        public const string NameOfPayrollCalendar = "2014";

        public const string NameOfFollowingPayrollCalendar = "2015";

        public const string CurrencySymbol = "€";

        public const string CurrencyHundredthSymbol = "c";


        /// <summary>
        /// Counts 7-day weeks from StartOfPayrollCalendar, so week 1 is days 0–6 of the year
        /// whatever weekday it starts on. Dates outside the year throw instead of returning a
        /// number.
        /// </summary>
        public static int GetRevenueWeekNumber(DateTime dateTime)
        {
            // The end bound is exclusive: StartOfFollowingPayrollCalendar itself belongs to the
            // next year and throws.
            if (dateTime < StartOfPayrollCalendar || dateTime >= StartOfFollowingPayrollCalendar)
            {
                throw new Exception(string.Format("{0} is not in {1} tax year.", dateTime.ToString("yyyy-MM-dd"), NameOfPayrollCalendar));
            }

            // The cursor holds the exclusive end of week `number`. It moves forward 7 days at a
            // time until the date falls before it. Example: a date 7 days after the start is not
            // before the first cursor, so the result is 2. The last day of the year is day 364 of
            // 365, and 364 < 7 × 53, so in-range dates return at most 53 from inside the loop.
            int number = 1;
            DateTime cursorEndDate = StartOfPayrollCalendar.AddDays(7);
            do
            {
                if (dateTime < cursorEndDate)
                {
                    return number;
                }
                number++;
                cursorEndDate = cursorEndDate.AddDays(7);
            } while (number <= 53);

            return number;
        }

        /// <summary>
        /// Same scan as GetRevenueWeekNumber, but stepping by calendar months, so the result is the
        /// month of the year counted from 1. Example: any day in the second calendar month returns
        /// 2, and the last day of the year returns 12.
        /// </summary>
        public static int GetRevenueMonthNumber(DateTime dateTime)
        {
            if (dateTime < StartOfPayrollCalendar || dateTime >= StartOfFollowingPayrollCalendar)
            {
                throw new Exception(string.Format("{0} is not in {1} tax year.", dateTime.ToString("yyyy-MM-dd"), NameOfPayrollCalendar));
            }

            int number = 1;
            // AddMonths keeps day 1 of each month, because the year starts on the 1st, so each
            // cursor is the first day of the next month.
            DateTime cursorEndDate = StartOfPayrollCalendar.AddMonths(1);
            do
            {
                if (dateTime < cursorEndDate)
                {
                    return number;
                }
                number++;
                cursorEndDate = cursorEndDate.AddMonths(1);
            } while (number <= 12);

            return number;
        }

        /// <summary>
        /// Returns the first day of period `number` (1-based). Months step by calendar month. Every
        /// other period type is turned into the number of its first week, then stepped by 7 days.
        /// Example: fortnight 3 becomes week 5, which starts 28 days after StartOfPayrollCalendar.
        /// </summary>
        public static DateTime GetRevenueStartDate(PeriodType periodType, int number)
        {
            if (periodType == PeriodType.Month)
            {                
                return StartOfPayrollCalendar.AddMonths(number - 1);
            }

            // Any PeriodType other than Month, Fortnight and FourWeek is treated as a week number
            // unchanged.
            if (periodType == PeriodType.Fortnight)
            {
                number = 2 * (number) - 1;
            }
            else if (periodType == PeriodType.FourWeek)
            {
                // Four-week period n starts at week 4n − 3, e.g. period 2 starts at week 5.
                number = 4 * (number) - 3;
            }

            return StartOfPayrollCalendar.AddDays(7 * (number - 1));
        }

        /// <summary>
        /// Returns the last day of period `number`, inclusive. With keepInTaxYear set, the result
        /// is held to the last day of the year, so a period running past the year's end is cut
        /// short there.
        /// </summary>
        public static DateTime GetRevenueEndDate(PeriodType periodType, int number, bool keepInTaxYear = true)
        {
            if (periodType == PeriodType.Month)
            {
                // The next month's first day minus one day gives the last day of month `number`,
                // whatever its length.
                DateTime startOfNextMonth = StartOfPayrollCalendar.AddMonths(number);

                // When keepInTaxYear is false, DateTime.MaxValue is passed in place of the year's
                // last day, so only the month end takes part in the comparison.
                return Belvovan.Utilities.DateTimeUtilities.Min(startOfNextMonth.AddDays(-1), keepInTaxYear ? StartOfFollowingPayrollCalendar.AddDays(-1) : DateTime.MaxValue);
            }

            // Periods are turned into the number of their last week: fortnight n ends at week 2n,
            // four-week period n at week 4n.
            if (periodType == PeriodType.Fortnight)
            {
                number = 2 * (number);
            }
            else if (periodType == PeriodType.FourWeek)
            {
                number = 4 * (number);
            }

            // Week n ends 7n − 1 days after the start. Week 53 ends 370 days after it, five days
            // into the following year; with keepInTaxYear that is cut back to the year's last day.
            DateTime end = StartOfPayrollCalendar.AddDays((7 * number) - 1);

            if (keepInTaxYear)
            {
                return Belvovan.Utilities.DateTimeUtilities.Min(end, StartOfFollowingPayrollCalendar.AddDays(-1));
            }

            return end;
        }


        public static class Paye
        {
            public static readonly decimal StandardRate = 20.0m / 100.0m;

            public static readonly decimal MarginalRate = 41.0m / 100.0m;

            public static readonly decimal ExemptionMarginalRate = 40.0m / 100.0m;

            /// <summary>
            /// Emergency tax credits per pay period. Only Week, Fortnight, FourWeek and Month have
            /// entries, so indexing with any other key throws KeyNotFoundException. The fortnightly
            /// figure is exactly twice the weekly one.
            /// </summary>
            public static readonly Dictionary<PeriodType, decimal> EmergencyPayeCredit = new Dictionary<PeriodType, decimal> 
                {
                    { PeriodType.Week, 32.0m },
                    { PeriodType.Fortnight, 64.0m },
                    { PeriodType.FourWeek, 127.0m },
                    { PeriodType.Month, 138.0m },
                };

            /// <summary>
            /// Keyed like EmergencyPayeCredit, with one count per period type.
            /// </summary>
            public static readonly Dictionary<PeriodType, Int32> EmergencyPayeCreditPeriodCount = new Dictionary<PeriodType, Int32> 
                {
                    { PeriodType.Week, 4 },
                    { PeriodType.Fortnight, 2 },
                    { PeriodType.FourWeek, 1 },
                    { PeriodType.Month, 1 },
                };

            /// <summary>
            /// Emergency cut-off points per period. The fortnight and four-week figures are exactly
            /// 2× and 4× the weekly 631.
            /// </summary>
            public static readonly Dictionary<PeriodType, decimal> EmergencyPayeCutOffPoint = new Dictionary<PeriodType, decimal> 
                {
                    { PeriodType.Week, 631.0m },
                    { PeriodType.Fortnight, 1262.0m },
                    { PeriodType.FourWeek, 2524.0m },
                    { PeriodType.Month, 2734.0m },
                };

            /// <summary>
            /// Counts matching EmergencyPayeCutOffPoint, keyed by the same four period types.
            /// </summary>
            public static readonly Dictionary<PeriodType, Int32> EmergencyPayeCutOffPointPeriodCount = new Dictionary<PeriodType, Int32> 
                {
                    { PeriodType.Week, 8 },
                    { PeriodType.Fortnight, 4 },
                    { PeriodType.FourWeek, 2 },
                    { PeriodType.Month, 2 },
                };
        }

        public static class Prsi
        {
            /// <summary>
            /// These two figures reappear as the band split in the B, C and D subclass "1" entries
            /// below: Band.To(1443) / Band.To(6253) against Band.FromEx(1443) / Band.FromEx(6253).
            /// </summary>
            public static readonly decimal ClassBWeeklyCutOffPoint = 1443.0m;

            public static readonly decimal ClassBMonthlyCutOffPoint = 6253.0m;

            /// <summary>
            /// Assigned once by the static constructor. List order matters, because
            /// GetPreviousSubclass walks it by index.
            /// </summary>
            public static readonly List<PrsiSubclass> Subclasses;

            /// <summary>
            /// Returns the entry just before prsiSubclass in Subclasses, skipping any marked
            /// IsSkippedAsPrevious, or null when it is first. Example: before class A "L" sits A
            /// "X", which is skipped, so the result is A "O" (the 38–352 entry). The walk ignores
            /// class boundaries: the entry before class K "" is J_FásAllowance "9".
            /// </summary>
            public static PrsiSubclass GetPreviousSubclass(PrsiSubclass prsiSubclass)
            {
                // IndexOf returns −1 for a subclass not in the list; the next line then reads
                // index −2, which throws ArgumentOutOfRangeException.
                int index = Subclasses.IndexOf(prsiSubclass);
                PrsiSubclass candidate = index == 0 ? null : Subclasses[index - 1];
                if (candidate != null && candidate.IsSkippedAsPrevious)
                {
                    // Recursing rather than stepping once lets a run of several skipped entries be
                    // passed over.
                    return GetPreviousSubclass(candidate);
                }

                return candidate;
            }

            /// <summary>
            /// Builds a per-period limit table from one weekly and one monthly figure. Fortnight
            /// and four-week limits are 2× and 4× the weekly one. Example: (356, 1543) gives Week
            /// 356, Fortnight 712, FourWeek 1424, Month 1543.
            /// </summary>
            private static Dictionary<PeriodType, decimal> MakeAnomalyTest(decimal weeklyLimit, decimal monthlyLimit)
            {
                return new Dictionary<PeriodType, decimal> 
                    { 
                        { PeriodType.Week, weeklyLimit }, 
                        { PeriodType.Fortnight, weeklyLimit * 2 }, 
                        { PeriodType.FourWeek, weeklyLimit * 4 },
                        { PeriodType.Month, monthlyLimit },
                    };
            }

            static Prsi()
            {
                // Entries are built into a local list and published to Subclasses only once
                // complete. Within each class they run from lowest to highest band, which
                // GetPreviousSubclass relies on.
                List<PrsiSubclass> subclasses = new List<PrsiSubclass>();

                // In each entry, the first band's bounds match the weekly figures and the second's
                // the monthly ones, as MakeAnomalyTest's arguments and the cut-off constants show.
                // Adjacent entries of a class share a boundary figure: one entry's bands end at it
                // and the next one's begin at it.
                subclasses.Add(new PrsiSubclass(PrsiClass.A, "O", Band.ToEx(38.0m), Band.ToEx(165.0m), new PrsiContributionRate(Band.All, Band.All, 0, 0.005m)) { OverridingPrsiClass = PrsiClass.J });
                subclasses.Add(new PrsiSubclass(PrsiClass.A, "O", Band.FromTo(38.0m, 352.0m), Band.FromTo(165.0m, 1525.0m), new PrsiContributionRate(Band.All, Band.All, 0, 0.085m)));
                // Marked IsSkippedAsPrevious, so GetPreviousSubclass from the "L" entry returns
                // "O" instead of this one.
                subclasses.Add(new PrsiSubclass(PrsiClass.A, "X", Band.FromExTo(352.0m, 356.0m), Band.FromExTo(1525.0m, 1543.0m), new PrsiContributionRate(Band.All, Band.All, 0.04m, 0.085m)) { AnomalyTest = MakeAnomalyTest(356.0m, 1543.0m), IsSkippedAsPrevious = true });
                subclasses.Add(new PrsiSubclass(PrsiClass.A, "L", Band.FromExTo(356.0m, 500.0m), Band.FromExTo(1543.0m, 2167.0m),  new PrsiContributionRate(Band.All, Band.All, 0.04m, 0.1075m)) { AnomalyTest = MakeAnomalyTest(380.0m, 1645.0m) });
                subclasses.Add(new PrsiSubclass(PrsiClass.A, "1", Band.FromEx(500.0m), Band.FromEx(2167.0m), new PrsiContributionRate(Band.All, Band.All, 0.04m, 0.1075m)));
                subclasses.Add(new PrsiSubclass(PrsiClass.A_IsEmployerPrsiScheme, "6", Band.To(352.0m), Band.To(1525.0m), new PrsiContributionRate(Band.All, Band.All, 0m, 0m)));
                subclasses.Add(new PrsiSubclass(PrsiClass.A_IsEmployerPrsiScheme, "7", Band.FromExTo(352.0m, 500.0m), Band.FromExTo(1525.0m, 2167.0m), new PrsiContributionRate(Band.All, Band.All, 0.04m, 0)) { AnomalyTest = MakeAnomalyTest(380.0m, 1645.0m) });
                subclasses.Add(new PrsiSubclass(PrsiClass.A_IsEmployerPrsiScheme, "4", Band.FromEx(500.0m), Band.FromEx(2167.0m), new PrsiContributionRate(Band.All, Band.All, 0.04m, 0)));
                subclasses.Add(new PrsiSubclass(PrsiClass.A_IsCommunityEmploymentParticipant, "8", Band.To(352.0m), Band.To(1525.0m), new PrsiContributionRate(Band.All, Band.All, 0m, 0.005m)));
                subclasses.Add(new PrsiSubclass(PrsiClass.A_IsCommunityEmploymentParticipant, "9", Band.FromEx(352.0m), Band.FromEx(1525.0m), new PrsiContributionRate(Band.All, Band.All, 0.04m, 0.005m)) { AnomalyTest = MakeAnomalyTest(380.0m, 1645.0m) });
                subclasses.Add(new PrsiSubclass(PrsiClass.J, "O", Band.To(500.0m), Band.To(2167.0m), new PrsiContributionRate(Band.All, Band.All, 0, 0.005m)));
                subclasses.Add(new PrsiSubclass(PrsiClass.J, "1", Band.FromEx(500.0m), Band.FromEx(2167.0m), new PrsiContributionRate(Band.All, Band.All, 0, 0.005m)));
                subclasses.Add(new PrsiSubclass(PrsiClass.J_FásAllowance, "9", Band.All, Band.All, new PrsiContributionRate(Band.All, Band.All, 0, 0.005m)));
                subclasses.Add(new PrsiSubclass(PrsiClass.K, string.Empty, Band.To(100.0m), Band.To(433.0m), new PrsiContributionRate(Band.All, Band.All, 0.0m, 0m)) { OverridingPrsiClass = PrsiClass.M });
                subclasses.Add(new PrsiSubclass(PrsiClass.K, "1", Band.FromEx(100.0m), Band.FromEx(433.0m), new PrsiContributionRate(Band.All, Band.All, 0.04m, 0)) { AnomalyTest = MakeAnomalyTest(108.0m, 468.0m) });
                subclasses.Add(new PrsiSubclass(PrsiClass.M, string.Empty, Band.All, Band.All, new PrsiContributionRate(Band.All, Band.All, 0.0m, 0.0m)));
                subclasses.Add(new PrsiSubclass(PrsiClass.B, "O", Band.To(352.0m), Band.To(1525.0m), new PrsiContributionRate(Band.All, Band.All, 0.0m, 0.0201m)));
                subclasses.Add(new PrsiSubclass(PrsiClass.B, "X", Band.FromExTo(352.0m, 500.0m), Band.FromExTo(1525.0m, 2167.0m), new PrsiContributionRate(Band.All, Band.All, (9.0m / 1000.0m), 0.0201m)) { AnomalyTest = MakeAnomalyTest(358.0m, 1551.0m) });
                // The only entries with two contribution rates: the pair splits at the
                // ClassBWeeklyCutOffPoint / ClassBMonthlyCutOffPoint figures.
                subclasses.Add(new PrsiSubclass(PrsiClass.B, "1", Band.FromEx(500.0m), Band.FromEx(2167.0m), new PrsiContributionRate(Band.To(1443), Band.To(6253), 0.009m, 0.0201m), new PrsiContributionRate(Band.FromEx(1443), Band.FromEx(6253), 0.04m, 0.0201m)));
                subclasses.Add(new PrsiSubclass(PrsiClass.C, "O", Band.To(352.0m), Band.To(1525.0m), new PrsiContributionRate(Band.All, Band.All, 0.0m, 0.0185m)));
                subclasses.Add(new PrsiSubclass(PrsiClass.C, "X", Band.FromExTo(352.0m, 500.0m), Band.FromExTo(1525.0m, 2167.0m), new PrsiContributionRate(Band.All, Band.All, (9.0m / 1000.0m), 0.0185m)) { AnomalyTest = MakeAnomalyTest(358.0m, 1551.0m) });
                subclasses.Add(new PrsiSubclass(PrsiClass.C, "1", Band.FromEx(500.0m), Band.FromEx(2167.0m), new PrsiContributionRate(Band.To(1443), Band.To(6253), 0.009m, 0.0185m), new PrsiContributionRate(Band.FromEx(1443), Band.FromEx(6253), 0.04m, 0.0185m)));
                subclasses.Add(new PrsiSubclass(PrsiClass.D, "O", Band.To(352.0m), Band.To(1525.0m), new PrsiContributionRate(Band.All, Band.All, 0.0m, 0.0235m)));
                subclasses.Add(new PrsiSubclass(PrsiClass.D, "X", Band.FromExTo(352.0m, 500.0m), Band.FromExTo(1525.0m, 2167.0m), new PrsiContributionRate(Band.All, Band.All, (9.0m / 1000.0m), 0.0235m)) { AnomalyTest = MakeAnomalyTest(358.0m, 1551.0m) });
                subclasses.Add(new PrsiSubclass(PrsiClass.D, "1", Band.FromEx(500.0m), Band.FromEx(2167.0m), new PrsiContributionRate(Band.To(1443), Band.To(6253), 0.009m, 0.0235m), new PrsiContributionRate(Band.FromEx(1443), Band.FromEx(6253), 0.04m, 0.0235m)));
                subclasses.Add(new PrsiSubclass(PrsiClass.H, "O", Band.To(352.0m), Band.To(1525.0m), new PrsiContributionRate(Band.All, Band.All, 0.0m, 0.1005m)));
                subclasses.Add(new PrsiSubclass(PrsiClass.H, "X", Band.FromExTo(352.0m, 500.0m), Band.FromExTo(1525.0m, 2167.0m), new PrsiContributionRate(Band.All, Band.All, (39.0m / 1000.0m), 0.1005m)) { AnomalyTest = MakeAnomalyTest(379.0m, 1642.0m) });
                subclasses.Add(new PrsiSubclass(PrsiClass.H, "1", Band.FromEx(500.0m), Band.FromEx(2167.0m), new PrsiContributionRate(Band.All, Band.All, (39.0m / 1000.0m), 0.1005m)));
                subclasses.Add(new PrsiSubclass(PrsiClass.S, "O", Band.To(500.0m), Band.To(2167.0m), new PrsiContributionRate(Band.All, Band.All, 0.04m, 0m)));
                subclasses.Add(new PrsiSubclass(PrsiClass.S, "1", Band.FromEx(500.0m), Band.FromEx(2167.0m), new PrsiContributionRate(Band.All, Band.All, 0.04m, 0m)));

                // Assigned last, so Subclasses is set only after the whole list has been built.
                Subclasses = subclasses;
            }
        }

        public static class Usc
        {
            public static readonly decimal Rate1 = 0.02m;

            public static readonly decimal Rate2 = 0.04m;

            public static readonly decimal MarginalRate = 7.0m / 100.0m;

            public static readonly decimal EmergencyRate = 7.0m / 100.0m;

            /// <summary>
            /// Annual cut-off points for Rate1 and Rate2, in ascending order; MarginalRate is the
            /// remaining rate.
            /// </summary>
            public static readonly decimal StandardAnnualCutOffPoint1 = 10036.0m;

            public static readonly decimal StandardAnnualCutOffPoint2 = 16016.0m;
        }

        public static class Prd
        {
            /// <summary>
            /// Three ascending annual cut-off points, read alongside Rate1–Rate3, with MarginalRate
            /// as the last rate.
            /// </summary>
            public static readonly decimal AnnualCutOffPoint1 = 15000.0m;

            public static readonly decimal AnnualCutOffPoint2 = 20000.0m;

            public static readonly decimal AnnualCutOffPoint3 = 60000.0m;

            public static readonly decimal Rate1 = 0m;

            public static readonly decimal Rate2 = 2.5m / 100m;

            public static readonly decimal Rate3 = 10.0m / 100m;

            public static readonly decimal MarginalRate = 10.5m / 100m;
        }

        public static class IllnessBenefit
        {
            /// <summary>
            /// Whole-day counts used by illness benefit handling, with WeeklyRate in euro per week.
            /// </summary>
            public const int WaitingDays = 6;

            public const int DividingDays = 3;

            public static readonly decimal WeeklyRate = 188.0m;
        }

        public static class Bik
        {
            public static readonly decimal AccommodationRate = 0.08m;

            public static readonly decimal FixedAssetsRate = 0.05m;

            public static readonly decimal VanRate = 0.05m;

            public static readonly decimal LoanRate = 0.135m;

            public static readonly decimal HomeRate = 0.04m;

            /// <summary>
            /// Keyed by Band value ranges that meet at 24000, 32000, 40000 and 48000. The rate
            /// falls by 0.06 for each higher range, from 0.3 down to 0.06.
            /// </summary>
            public static readonly Dictionary<Band, decimal> VehicleCashEquivalentRates = new Dictionary<Band, decimal> 
                { 
                    { Band.To(24000.0m), 0.3m }, 
                    { Band.FromExTo(24000.0m, 32000.0m), 0.24m }, 
                    { Band.FromExTo(32000.0m, 40000.0m), 0.18m }, 
                    { Band.FromExTo(40000.0m, 48000.0m), 0.12m}, 
                    { Band.FromEx(48000.0m), 0.06m },
                };

            /// <summary>
            /// Same shape as VehicleCashEquivalentRates, with shifted boundaries and no 0.3 tier.
            /// </summary>
            public static readonly Dictionary<Band, decimal> ReducedVehicleCashEquivalentRates = new Dictionary<Band, decimal> 
                { 
                    { Band.To(32180.0m), 0.24m }, 
                    { Band.FromExTo(32180.0m, 40225.0m), 0.18m }, 
                    { Band.FromExTo(40225.0m, 48270.0m), 0.12m}, 
                    { Band.FromEx(48270.0m), 0.06m },
                };
        }

        public static class Cwps
        {
            /// <summary>
            /// A fixed reference payment date, kept apart from the payroll calendar bounds above.
            /// </summary>
            public static readonly DateTime FirstPaymentDate = new DateTime(2013, 1, 4);

            public static class BuildingContribution
            {
                public static readonly decimal PensionBenefitEmployerRate = 26.63m;

                public static readonly decimal DeathInServiceBenefitEmployerRate = 1.11m;

                public static readonly decimal SickPayBenefitEmployerRate = 1.27m;

                public static readonly decimal WorkersHealthTrustEmployerRate = 0.00m;

                public static readonly decimal EmployerBenevolentFundEmployerRate = 0.19m;

                public static readonly decimal EmployeeBenevolentFundEmployerRate = 0.00m;

                public static readonly decimal PensionBenefitEmployeeRate = 17.76m;

                public static readonly decimal DeathInServiceBenefitEmployeeRate = 1.11m;

                public static readonly decimal SickPayBenefitEmployeeRate = 0.63m;

                public static readonly decimal WorkersHealthTrustEmployeeRate = 1.00m;

                public static readonly decimal EmployerBenevolentFundEmployeeRate = 0.00m;

                public static readonly decimal EmployeeBenevolentFundEmployeeRate = 0.50m;
            }

            /// <summary>
            /// Holds exactly the same figures as BuildingContribution, field for field.
            /// </summary>
            public static class ElectricalContribution
            {
                public static readonly decimal PensionBenefitEmployerRate = 26.63m;

                public static readonly decimal DeathInServiceBenefitEmployerRate = 1.11m;

                public static readonly decimal SickPayBenefitEmployerRate = 1.27m;

                public static readonly decimal WorkersHealthTrustEmployerRate = 0.00m;

                public static readonly decimal EmployerBenevolentFundEmployerRate = 0.19m;

                public static readonly decimal EmployeeBenevolentFundEmployerRate = 0.00m;

                public static readonly decimal PensionBenefitEmployeeRate = 17.76m;

                public static readonly decimal DeathInServiceBenefitEmployeeRate = 1.11m;

                public static readonly decimal SickPayBenefitEmployeeRate = 0.63m;

                public static readonly decimal WorkersHealthTrustEmployeeRate = 1.00m;

                public static readonly decimal EmployerBenevolentFundEmployeeRate = 0.00m;

                public static readonly decimal EmployeeBenevolentFundEmployeeRate = 0.50m;
            }
        }

        public static class Neci
        {
            public static readonly decimal Rate = 6.2m / 100.0m;

            /// <summary>
            /// EmployerRate and EmployeeRate are fractions of Rate that add up to 1: 6.2% ×
            /// EmployerRate = 3.7% and 6.2% × EmployeeRate = 2.5%.
            /// </summary>
            public static readonly decimal EmployerRate = 0.5967741935483870967741935484m;

            public static readonly decimal EmployeeRate = 0.4032258064516129032258064516m;

            public static readonly decimal LifeAssuranceEmployerRate = 1.64m;

            public static readonly decimal IncomeProtectionEmployerRate = 1.03m;

            public static readonly decimal ShortTermAccidentAndSickPayEmployerRate = 1.25m;

            public static readonly decimal AdministrationEmployerRate = 1.72m;

            public static readonly decimal LifeAssuranceEmployeeRate = 1.64m;

            public static readonly decimal IncomeProtectionEmployeeRate = 1.03m;

            public static readonly decimal ShortTermAccidentAndSickPayEmployeeRate = 1.25m;

            public static readonly decimal AdministrationEmployeeRate = 1.22m;
        }

        public static class AnnualLeave
        {
            public static readonly decimal DefaultNumberOfDaysInYear = 20m;

            /// <summary>
            /// Rounded 20 / 12, i.e. DefaultNumberOfDaysInYear spread over twelve months.
            /// </summary>
            public static readonly decimal DefaultNumberOfDaysInMonth = 1.6667m;

            public static readonly decimal DefaultNumberOfHoursInDay = 7.5m;

            /// <summary>
            /// 8 per cent, expressed as a fraction.
            /// </summary>
            public static readonly decimal HoursRatio = 8m / 100m;

            public static readonly decimal MonthlyEntitlementHours = 117.0m;
        }

        public static class AdoptionBenefit
        {
            /// <summary>
            /// Week limits and benefit length as whole-week counts; MaternityBenefit below uses the
            /// same three fields.
            /// </summary>
            public const int MinNumberOfWeeks = 1;

            public const int MaxNumberOfWeeks = 40;

            public const int NumberOfWeeksOfBenefit = 24;
        }

        public static class MaternityBenefit
        {
            public const int MinNumberOfWeeks = 1;

            public const int MaxNumberOfWeeks = 42;

            public const int NumberOfWeeksOfBenefit = 26;
        }
    }
}
