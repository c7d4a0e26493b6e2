/*
 * Holds the fixed figures for one payroll calendar year (period boundaries, PAYE, PRSI, USC, ASC,
 * benefit-in-kind, sick pay, leave, benefit weeks and scheme rates) plus a few date helpers built
 * on StartOfPayrollCalendar and StartOfFollowingPayrollCalendar. The period helpers measure from
 * StartOfPayrollCalendar, stepping in 7-day units for week-based periods and with AddMonths for
 * months, and treat the following calendar's start as an exclusive end. PRSI keeps two ordered
 * subclass lists, and each PRSI lookup first picks a list by comparing the pay date with a
 * switchover field. The figures sit in static fields set once by initialisers or by the Cwps
 * static constructor, and no code in this file changes them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.Utilities;

namespace Belvovan.IE.Workings
{
    public static class Constants
    {
        public static readonly DateTime StartOfPayrollCalendar = DateTimeUtilities.Utc(2026, 1, 1);
        public static readonly DateTime StartOfFollowingPayrollCalendar = DateTimeUtilities.Utc(2027, 1, 1);
        /// <summary>
        /// Whole days between the two bounds: 365 for these values, since the year is not a leap
        /// year. Static initialisers run in textual order, so the two fields above must stay
        /// declared before this one; read earlier, they would both hold the default DateTime, and
        /// the result would be 0.
        /// </summary>
        public static readonly int DaysInPayrollCalendar = StartOfFollowingPayrollCalendar.Subtract(StartOfPayrollCalendar).Days;

        /// <summary>
        /// These strings are not derived from the DateTime bounds, so moving to another year means
        /// changing them as well. NameOfPayrollCalendar appears in the out-of-range exception
        /// messages below.
        /// </summary>
        public const string NameOfPreviousPayrollCalendar = "2025";
        public const string NameOfPayrollCalendar = "2026";
        public const string NameOfFollowingPayrollCalendar = "2027";

        public const string CurrencySymbol = "€";
        public const string CurrencyHundredthSymbol = "c";

        /// <summary>
        /// Returns the 1-based week by walking 7-day week ends forward from the calendar start
        /// until one lies after the date. Example: a date 15 days after the start fails against the
        /// end at day 7 and at day 14, then passes against day 21, so it is week 3. The last day of
        /// a 365-day year sits at offset 364, equal to the end of week 52, so it falls in week 53.
        /// The range check keeps every accepted date before the end of week 53.
        /// </summary>
        public static int GetTaxWeekNumber(DateTime dateTime)
        {
            // The check is half-open, so midnight at the start of the following calendar is
            // already rejected and throws a plain Exception. DateTime comparison looks only at
            // ticks, so a Local or Unspecified value is compared as though it shared the UTC
            // bounds' clock.
            if (dateTime < StartOfPayrollCalendar || dateTime >= StartOfFollowingPayrollCalendar)
                throw new Exception(string.Format(
                    "{0} is not in {1} tax year.",
                    dateTime.ToString("yyyy-MM-dd"),
                    NameOfPayrollCalendar
                ));

            int number = 1; // week 1 always starts on 1st January
            // end is exclusive, so a time of day late on the seventh day still counts as week 1,
            // because it is earlier than end.
            DateTime end = StartOfPayrollCalendar.AddDays(7);

            do
            {
                if (dateTime < end)
                    return number;

                number++;
                end = end.AddDays(7);
            }
            while (number <= 53);

            return number;
        }

        /// <summary>
        /// Works like GetTaxWeekNumber but steps with AddMonths, so the periods vary in length.
        /// Example: a date 40 days after the start fails against the one-month end (31 days in) and
        /// passes against the two-month end (59 days in), giving month 2. The same half-open range
        /// check applies.
        /// </summary>
        public static int GetTaxMonthNumber(DateTime dateTime)
        {
            if (dateTime < StartOfPayrollCalendar || dateTime >= StartOfFollowingPayrollCalendar)
                throw new Exception(string.Format(
                    "{0} is not in {1} tax year.",
                    dateTime.ToString("yyyy-MM-dd"),
                    NameOfPayrollCalendar
                ));

            int number = 1; // 1st month always starts on 1st January
            // Each end is built from the previous end. Because the start is on the first of a
            // month, AddMonths(1) keeps every end on the first of the next month, with no day
            // clipping.
            DateTime end = StartOfPayrollCalendar.AddMonths(1);

            do
            {
                if (dateTime < end)
                    return number;

                number++;
                end = end.AddMonths(1);
            }
            while (number <= 12);

            return number;
        }

        /// <summary>
        /// Converts a 1-based period number to the first day of that period. Fortnight n starts at
        /// week 2n-1 and four-week n at week 4n-3. Week w then starts 7(w-1) days after the
        /// calendar start; for example, fortnight 3 becomes week 5, which starts 28 days in. Any
        /// other period type keeps its number and is treated as a week. The number is not
        /// range-checked, so zero or a large value gives a date outside the calendar.
        /// </summary>
        public static DateTime GetTaxPeriodStartDate(PeriodType periodType, int number)
        {
            // Month n starts n-1 months after the start, so month 1 is the start itself and month
            // 12 begins 11 months later.
            if (periodType == PeriodType.Month)
                return StartOfPayrollCalendar.AddMonths(number - 1);

            if (periodType == PeriodType.Fortnight)
                number = number * 2 - 1;
            else if (periodType == PeriodType.FourWeek)
                number = number * 4 - 3;

            return StartOfPayrollCalendar.AddDays(7 * (number - 1));
        }

        /// <summary>
        /// Returns the last day of a period, counting weeks as GetTaxPeriodStartDate does but
        /// ending 7w-1 days after the start. Example: four-week 13 becomes week 52 and ends 363
        /// days in. Week 53 would end 370 days in, past the calendar's last day at offset 364. The
        /// cap passed to DateTimeUtilities.Min is that last day, unless keepInTaxYear is false,
        /// when the cap is DateTime.MaxValue.
        /// </summary>
        public static DateTime GetTaxPeriodEndDate(PeriodType periodType, int number, bool keepInTaxYear = true)
        {
            DateTime end;

            if (periodType == PeriodType.Month)
            {
                // Month n ends the day before month n+1 begins. For example, month 1 ends 30 days
                // after the start, and month 12 ends on the calendar's last day.
                end = StartOfPayrollCalendar.AddMonths(number).AddDays(-1);
                var maxEnd = keepInTaxYear ? StartOfFollowingPayrollCalendar.AddDays(-1) : DateTime.MaxValue;
                return DateTimeUtilities.Min(end, maxEnd);
            }
            else if (periodType == PeriodType.Fortnight)
            {
                // Fortnight n ends with week 2n, and four-week n ends with week 4n. The shared
                // formula below then turns that week into a day offset.
                number *= 2;
            }
            else if (periodType == PeriodType.FourWeek)
            {
                number *= 4;
            }

            end = StartOfPayrollCalendar.AddDays(7 * number - 1);
            var max = keepInTaxYear ? StartOfFollowingPayrollCalendar.AddDays(-1) : DateTime.MaxValue;
            return DateTimeUtilities.Min(end, max);
        }

        /// <summary>
        /// Moves a date's month and day into the payroll calendar's year; the input's year is
        /// ignored. The leap day has no counterpart in a non-leap year, so it maps to the first day
        /// of March rather than asking DateTimeUtilities.Utc for a day that does not exist. With
        /// the current bounds the calendar is not a leap year, so that branch is live.
        /// </summary>
        public static DateTime GetDateInTaxYear(DateTime date)
        {
            if (date.Month == 2 && date.Day == 29)
                if (!DateTime.IsLeapYear(StartOfPayrollCalendar.Year))
                    return DateTimeUtilities.Utc(StartOfPayrollCalendar.Year, 3, 1);
            return DateTimeUtilities.Utc(StartOfPayrollCalendar.Year, date.Month, date.Day);
        }

        /// <summary>
        /// Steps forward one day at a time from the calendar start until it reaches a Friday. It
        /// takes at most six steps and returns the start itself when the start is a Friday. Cwps
        /// computes FirstPaymentDate with the same walk.
        /// </summary>
        public static DateTime GetFirstFridayInTaxYear()
        {
            DateTime firstPossibleDate = StartOfPayrollCalendar;
            while (firstPossibleDate.DayOfWeek != DayOfWeek.Friday)
                firstPossibleDate = firstPossibleDate.AddDays(1);

            return firstPossibleDate;
        }

        public static class Age
        {
            public const int TaxPayerAge = 16;
            public static readonly DateTime NewStatePensionRuleFromDateOfBirth = DateTimeUtilities.Utc(1958, 1, 1);
            public const int MinStatePensionAge = 66;
            public const int MaxStatePensionAge = 70;
        }

        public static class Paye
        {
            /// <summary>
            /// Rates are fractions, so 0.2M means 20% of whatever amount it is applied to.
            /// ExemptionMarginalRate holds the same value as MarginalRate but is a separate
            /// constant, so changing one does not change the other.
            /// </summary>
            public const decimal StandardRate = 0.2M;
            public const decimal MarginalRate = 0.4M;
            public const decimal ExemptionMarginalRate = 0.4M;

            public const decimal AnnualPayeCredit = 4000M;

            /// <summary>
            /// Of these cut-off points, only SingleAnnualPayeCutOffPoint feeds the emergency
            /// figures below.
            /// </summary>
            public const decimal SingleAnnualPayeCutOffPoint = 44000M;
            public const decimal SingleParentAnnualPayeCutOffPoint = 48000M;
            public const decimal MarriageOneIncomeAnnualPayeCutOffPoint = 53000M;
            public const decimal MarriageTwoIncomesAnnualPayeCutOffPoint = 88000M;

            /// <summary>
            /// Per-period emergency cut-off points, each built from SingleAnnualPayeCutOffPoint.
            /// Week-based periods use a 364-day year (52 weeks of 7 days) and divide before
            /// multiplying: 44000 / 364 × 7 = 846.1538…, which RoundUpPenny then rounds. Fortnight
            /// gives 1692.3076…, four-week gives 3384.6153…, and month gives 44000 / 12 =
            /// 3666.666….
            /// </summary>
            public static readonly Dictionary<PeriodType, decimal> EmergencyPayeCutOffPoint = new Dictionary<PeriodType, decimal>
            {
                [PeriodType.Week] = (SingleAnnualPayeCutOffPoint / 364 * 7).RoundUpPenny(),
                [PeriodType.Fortnight] = (SingleAnnualPayeCutOffPoint / 364 * 14).RoundUpPenny(),
                [PeriodType.FourWeek] = (SingleAnnualPayeCutOffPoint / 364 * 28).RoundUpPenny(),
                [PeriodType.Month] = (SingleAnnualPayeCutOffPoint / 12).RoundUpPenny()
            };

            /// <summary>
            /// The number of periods of each type that together span four weeks or one month: 4
            /// weeks, 2 fortnights, 1 four-week period, or 1 month. Its keys match
            /// EmergencyPayeCutOffPoint, so both can be indexed with the same PeriodType.
            /// </summary>
            public static readonly Dictionary<PeriodType, int> EmergencyPayeCutOffPointPeriodCount = new Dictionary<PeriodType, int>
            {
                [PeriodType.Week] = 4,
                [PeriodType.Fortnight] = 2,
                [PeriodType.FourWeek] = 1,
                [PeriodType.Month] = 1,
            };
        }

        /// <summary>
        /// In every subclass entry, the first Band is weekly and the second monthly, matching the
        /// Week/Month pairs in PrsiCreditBand. Most monthly figures are the weekly figure × 52 / 12
        /// rounded to whole euro: 352 → 1525.33 → 1525, 500 → 2166.67 → 2167, 38 → 164.67 → 165,
        /// and 1443 → 6253.
        /// </summary>
        public static class Prsi
        {
            /// <summary>
            /// Pay dates earlier than this value use SubclassesFrom1January2026. Pay dates at or
            /// after it use SubclassesFrom1October2026.
            /// </summary>
            private static readonly DateTime _1_Oct_2026 = DateTimeUtilities.Utc(2026, 10, 1);

            /// <summary>
            /// The same figures appear as literals in the split rate bands of the class B, C and D
            /// "1" entries in both lists, so a change here does not carry over to them.
            /// </summary>
            public const decimal ClassBWeeklyCutOffPoint = 1443M;
            public const decimal ClassBMonthlyCutOffPoint = 6253M;

            /// <summary>
            /// Order matters: GetPreviousSubclass works by list position, and within each class the
            /// entries run from the lowest band up. Within a class, neighbouring entries share
            /// their boundary figures; for class A these are weekly 38, 352, 424 and 552. The B, C
            /// and D "1" entries each hold two rates split at 1443 weekly and 6253 monthly. Every
            /// other entry holds a single rate over Band.All.
            /// </summary>
            private static readonly List<PrsiSubclass> SubclassesFrom1January2026 = new List<PrsiSubclass>
            {
                new PrsiSubclass(PrsiClass.A, "0", Band.ToEx(38M), Band.ToEx(165M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0.007M)
                })
                {
                    // Only this entry and the lowest class K entry set OverridingPrsiClass, and
                    // they name J and M, both of which have entries of their own in this list.
                    OverridingPrsiClass = PrsiClass.J
                },
                new PrsiSubclass(PrsiClass.A, "0", Band.FromTo(38M, 352M), Band.FromTo(165M, 1525M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0.09M)
                }),
                new PrsiSubclass(PrsiClass.A, "X", Band.FromExTo(352M, 424M), Band.FromExTo(1525M, 1837), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.042M, 0.09M)
                })
                {
                    // The weekly anomaly figure 366 lies inside this entry's 352–424 weekly band.
                    // See MakeAnomalyTest for how the other periods' limits are derived.
                    AnomalyTest = MakeAnomalyTest(366M, 1588M),
                    IsSkippedAsPrevious = true // required because of a special ordering that is done by payroll application
                },
                new PrsiSubclass(PrsiClass.A, "L", Band.FromExTo(424M, 552M), Band.FromExTo(1837, 2392), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.042M, 0.09M)
                }),
                new PrsiSubclass(PrsiClass.A, "1", Band.FromEx(552M), Band.FromEx(2392), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.042M, 0.1125M)
                }),
                new PrsiSubclass(PrsiClass.A_IsCommunityEmploymentParticipant, "8", Band.To(352M), Band.To(1525M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0.007M)
                }),
                new PrsiSubclass(PrsiClass.A_IsCommunityEmploymentParticipant, "9", Band.FromEx(352), Band.FromEx(1525), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.042M, 0.007M)
                })
                {
                    AnomalyTest = MakeAnomalyTest(366M, 1588M)
                },
                new PrsiSubclass(PrsiClass.E, "0", Band.To(352M), Band.To(1525M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0.0707M)
                }),
                new PrsiSubclass(PrsiClass.E, "1", Band.FromEx(352), Band.FromEx(1525), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.0353M, 0.0707M)
                })
                {
                    AnomalyTest = MakeAnomalyTest(366M, 1588M)
                },
                new PrsiSubclass(PrsiClass.J, "0",Band.To(500M), Band.To(2167M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0.007M)
                }),
                new PrsiSubclass(PrsiClass.J, "1", Band.FromEx(500M), Band.FromEx(2167M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0.007M)
                }),
                new PrsiSubclass(PrsiClass.K, "", Band.To(100M), Band.To(433M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0)
                })
                {
                    OverridingPrsiClass = PrsiClass.M
                },
                new PrsiSubclass(PrsiClass.K, "1", Band.FromEx(100M), Band.FromEx(433M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.042M, 0)
                })
                {
                    // The anomaly figures 104 / 451 sit just above K's 100 / 433 boundary, in the
                    // same way that 355 / 1538 sit just above 352 / 1525 for the B, C and D "X"
                    // entries.
                    AnomalyTest = MakeAnomalyTest(104M, 451M)
                },
                new PrsiSubclass(PrsiClass.M, "", Band.All, Band.All, new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0)
                }),
                new PrsiSubclass(PrsiClass.B, "0", Band.To(352M), Band.To(1525M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0.0221M)
                }),
                new PrsiSubclass(PrsiClass.B, "X", Band.FromExTo(352M, 500M), Band.FromExTo(1525M, 2167M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.011M, 0.0221M)
                })
                {
                    AnomalyTest = MakeAnomalyTest(355M, 1538M)
                },
                new PrsiSubclass(PrsiClass.B, "1", Band.FromEx(500M), Band.FromEx(2167M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.To(1443M), Band.To(6253M), 0.011M, 0.0221M),
                    new PrsiContributionRate(Band.FromEx(1443M), Band.FromEx(6253M), 0.042M, 0.0221M),
                }),
                new PrsiSubclass(PrsiClass.C, "0", Band.To(352M), Band.To(1525M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0.0205M)
                }),
                new PrsiSubclass(PrsiClass.C, "X", Band.FromExTo(352M, 500M), Band.FromExTo(1525M, 2167M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.011M, 0.0205M)
                })
                {
                    AnomalyTest = MakeAnomalyTest(355M, 1538M)
                },
                new PrsiSubclass(PrsiClass.C, "1", Band.FromEx(500M), Band.FromEx(2167M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.To(1443M), Band.To(6253M), 0.011M, 0.0205M),
                    new PrsiContributionRate(Band.FromEx(1443M), Band.FromEx(6253M), 0.042M, 0.0205M),
                }),
                new PrsiSubclass(PrsiClass.D, "0", Band.To(352M), Band.To(1525M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0.0255M)
                }),
                new PrsiSubclass(PrsiClass.D, "X", Band.FromExTo(352M, 500M), Band.FromExTo(1525M, 2167M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.011M, 0.0255M)
                })
                {
                    AnomalyTest = MakeAnomalyTest(355M, 1538M)
                },
                new PrsiSubclass(PrsiClass.D, "1", Band.FromEx(500M), Band.FromEx(2167M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.To(1443M), Band.To(6253M), 0.011M, 0.0255M),
                    new PrsiContributionRate(Band.FromEx(1443M), Band.FromEx(6253M), 0.042M, 0.0255M),
                }),
                new PrsiSubclass(PrsiClass.H, "0", Band.To(352M), Band.To(1525M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0.1055M)
                }),
                new PrsiSubclass(PrsiClass.H, "X", Band.FromExTo(352M, 424M), Band.FromExTo(1525M, 1837M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.041M, 0.1055M)
                })
                {
                    // The class H "X" entry pairs 366 with 1586, while the class A, community
                    // employment and E entries pair 366 with 1588.
                    AnomalyTest = MakeAnomalyTest(366M, 1586M)
                },
                new PrsiSubclass(PrsiClass.H, "1", Band.FromEx(424M), Band.FromEx(1837M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.041M, 0.1055M),
                }),
                new PrsiSubclass(PrsiClass.S, "0", Band.To(500M), Band.To(2167M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.042M, 0)
                }),
                new PrsiSubclass(PrsiClass.S, "1", Band.FromEx(500M), Band.FromEx(2167M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.042M, 0),
                })
            };

            /// <summary>
            /// Same entries as the first list for later pay dates: order, letters, bands, anomaly
            /// figures and flags all match. Every non-zero rate is 0.0015 higher (for example 0.09
            /// → 0.0915, 0.042 → 0.0435, 0.1125 → 0.114), and zero rates stay zero. A band change
            /// has to be made in both lists.
            /// </summary>
            private static readonly List<PrsiSubclass> SubclassesFrom1October2026 = new List<PrsiSubclass>
            {
                new PrsiSubclass(PrsiClass.A, "0", Band.ToEx(38M), Band.ToEx(165M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0.0085M)
                })
                {
                    OverridingPrsiClass = PrsiClass.J
                },
                new PrsiSubclass(PrsiClass.A, "0", Band.FromTo(38M, 352M), Band.FromTo(165M, 1525M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0.0915M)
                }),
                new PrsiSubclass(PrsiClass.A, "X", Band.FromExTo(352M, 424M), Band.FromExTo(1525M, 1837), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.0435M, 0.0915M)
                })
                {
                    AnomalyTest = MakeAnomalyTest(366M, 1588M),
                    IsSkippedAsPrevious = true // required because of a special ordering that is done by payroll application
                },
                new PrsiSubclass(PrsiClass.A, "L", Band.FromExTo(424M, 552M), Band.FromExTo(1837, 2392), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.0435M, 0.0915M)
                }),
                new PrsiSubclass(PrsiClass.A, "1", Band.FromEx(552M), Band.FromEx(2392), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.0435M, 0.114M)
                }),
                new PrsiSubclass(PrsiClass.A_IsCommunityEmploymentParticipant, "8", Band.To(352M), Band.To(1525M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0.0085M)
                }),
                new PrsiSubclass(PrsiClass.A_IsCommunityEmploymentParticipant, "9", Band.FromEx(352), Band.FromEx(1525), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.0435M, 0.0085M)
                })
                {
                    AnomalyTest = MakeAnomalyTest(366M, 1588M)
                },
                new PrsiSubclass(PrsiClass.E, "0", Band.To(352M), Band.To(1525M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0.0722M)
                }),
                new PrsiSubclass(PrsiClass.E, "1", Band.FromEx(352), Band.FromEx(1525), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.0368M, 0.0722M)
                })
                {
                    AnomalyTest = MakeAnomalyTest(366M, 1588M)
                },
                new PrsiSubclass(PrsiClass.J, "0",Band.To(500M), Band.To(2167M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0.0085M)
                }),
                new PrsiSubclass(PrsiClass.J, "1", Band.FromEx(500M), Band.FromEx(2167M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0.0085M)
                }),
                new PrsiSubclass(PrsiClass.K, "", Band.To(100M), Band.To(433M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0)
                })
                {
                    OverridingPrsiClass = PrsiClass.M
                },
                new PrsiSubclass(PrsiClass.K, "1", Band.FromEx(100M), Band.FromEx(433M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.0435M, 0)
                })
                {
                    AnomalyTest = MakeAnomalyTest(104M, 451M)
                },
                new PrsiSubclass(PrsiClass.M, "", Band.All, Band.All, new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0)
                }),
                new PrsiSubclass(PrsiClass.B, "0", Band.To(352M), Band.To(1525M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0.0236M)
                }),
                new PrsiSubclass(PrsiClass.B, "X", Band.FromExTo(352M, 500M), Band.FromExTo(1525M, 2167M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.0125M, 0.0236M)
                })
                {
                    AnomalyTest = MakeAnomalyTest(355M, 1538M)
                },
                new PrsiSubclass(PrsiClass.B, "1", Band.FromEx(500M), Band.FromEx(2167M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.To(1443M), Band.To(6253M), 0.0125M, 0.0236M),
                    new PrsiContributionRate(Band.FromEx(1443M), Band.FromEx(6253M), 0.0435M, 0.0236M),
                }),
                new PrsiSubclass(PrsiClass.C, "0", Band.To(352M), Band.To(1525M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0.022M)
                }),
                new PrsiSubclass(PrsiClass.C, "X", Band.FromExTo(352M, 500M), Band.FromExTo(1525M, 2167M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.0125M, 0.022M)
                })
                {
                    AnomalyTest = MakeAnomalyTest(355M, 1538M)
                },
                new PrsiSubclass(PrsiClass.C, "1", Band.FromEx(500M), Band.FromEx(2167M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.To(1443M), Band.To(6253M), 0.0125M, 0.022M),
                    new PrsiContributionRate(Band.FromEx(1443M), Band.FromEx(6253M), 0.0435M, 0.022M),
                }),
                new PrsiSubclass(PrsiClass.D, "0", Band.To(352M), Band.To(1525M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0.027M)
                }),
                new PrsiSubclass(PrsiClass.D, "X", Band.FromExTo(352M, 500M), Band.FromExTo(1525M, 2167M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.0125M, 0.027M)
                })
                {
                    AnomalyTest = MakeAnomalyTest(355M, 1538M)
                },
                new PrsiSubclass(PrsiClass.D, "1", Band.FromEx(500M), Band.FromEx(2167M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.To(1443M), Band.To(6253M), 0.0125M, 0.027M),
                    new PrsiContributionRate(Band.FromEx(1443M), Band.FromEx(6253M), 0.0435M, 0.027M),
                }),
                new PrsiSubclass(PrsiClass.H, "0", Band.To(352M), Band.To(1525M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0, 0.107M)
                }),
                new PrsiSubclass(PrsiClass.H, "X", Band.FromExTo(352M, 424M), Band.FromExTo(1525M, 1837M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.0425M, 0.107M)
                })
                {
                    AnomalyTest = MakeAnomalyTest(366M, 1586M)
                },
                new PrsiSubclass(PrsiClass.H, "1", Band.FromEx(424M), Band.FromEx(1837M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.0425M, 0.107M),
                }),
                new PrsiSubclass(PrsiClass.S, "0", Band.To(500M), Band.To(2167M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.0435M, 0)
                }),
                new PrsiSubclass(PrsiClass.S, "1", Band.FromEx(500M), Band.FromEx(2167M), new PrsiContributionRate[]
                {
                    new PrsiContributionRate(Band.All, Band.All, 0.0435M, 0),
                })
            };

            /// <summary>
            /// Weekly and monthly credit bands. The monthly width is the weekly width × 52 / 12:
            /// (424 − 352) × 52 / 12 = 312 = 1837 − 1525, and in the _E version 60 becomes 260. The
            /// general weekly band equals the class A "X" band.
            /// </summary>
            public static readonly Dictionary<PeriodTypeBasis, Band> PrsiCreditBand = new Dictionary<PeriodTypeBasis, Band>
            {
                [PeriodTypeBasis.Week] = Band.FromExTo(352M, 424M),
                [PeriodTypeBasis.Month] = Band.FromExTo(1525M, 1837M),
            };
            public static readonly Dictionary<PeriodTypeBasis, Band> PrsiCreditBand_E = new Dictionary<PeriodTypeBasis, Band>
            {
                [PeriodTypeBasis.Week] = Band.FromExTo(352M, 412M),
                [PeriodTypeBasis.Month] = Band.FromExTo(1525M, 1785M),
            };

            /// <summary>
            /// Each limit is one sixth of the matching band width: 72 / 6 = 12 and 312 / 6 = 52
            /// here, and 60 / 6 = 10 and 260 / 6 = 43.33 in PrsiCreditLimit_E. The indexer throws
            /// KeyNotFoundException for any key other than Week or Month.
            /// </summary>
            public static readonly Dictionary<PeriodTypeBasis, decimal> PrsiCreditLimit = new Dictionary<PeriodTypeBasis, decimal>
            {
                [PeriodTypeBasis.Week] = 12M,
                [PeriodTypeBasis.Month] = 52M,
            };
            public static readonly Dictionary<PeriodTypeBasis, decimal> PrsiCreditLimit_E = new Dictionary<PeriodTypeBasis, decimal>
            {
                [PeriodTypeBasis.Week] = 10M,
                [PeriodTypeBasis.Month] = 43.33M,
            };

            /// <summary>
            /// Chooses the list for payDate, then returns the first entry whose FullName equals
            /// fullName, or null when none does. The string comparison is ordinal and
            /// case-sensitive. If two entries share a FullName, the earlier one is returned.
            /// </summary>
            public static PrsiSubclass GetSubclass(string fullName, DateTime payDate)
            {
                if (payDate < _1_Oct_2026)
                    return SubclassesFrom1January2026.FirstOrDefault(e => e.FullName == fullName);

                return SubclassesFrom1October2026.FirstOrDefault(e => e.FullName == fullName);
            }
            /// <summary>
            /// Returns a lazy Where over the chosen static list, in list order, re-evaluated on
            /// every enumeration. A class with no entries yields an empty sequence rather than
            /// null.
            /// </summary>
            public static IEnumerable<PrsiSubclass> GetSubclasses(PrsiClass prsiClass, DateTime payDate)
            {
                if (payDate < _1_Oct_2026)
                    return SubclassesFrom1January2026.Where(e => e.PrsiClass == prsiClass);

                return SubclassesFrom1October2026.Where(e => e.PrsiClass == prsiClass);
            }

            /// <summary>
            /// Returns the entry just before prsiSubclass in the list chosen for payDate, recursing
            /// past entries marked IsSkippedAsPrevious. Example, first list: class A "L" is
            /// preceded by A "X", which is skipped, so the result is the A "0" entry for 38–352.
            /// Position decides, not class, so the result can belong to another class:
            /// A_IsCommunityEmploymentParticipant "8" gets A "1". The first entry gives null.
            /// </summary>
            public static PrsiSubclass GetPreviousSubclass(PrsiSubclass prsiSubclass, DateTime payDate)
            {
                List<PrsiSubclass> prsiSubclasses;
                if (payDate < _1_Oct_2026)
                    prsiSubclasses = SubclassesFrom1January2026;
                else
                    prsiSubclasses = SubclassesFrom1October2026;

                // IndexOf uses the type's Equals. The two lists hold separate objects, so payDate
                // must choose the same list the entry came from.
                int index = prsiSubclasses.IndexOf(prsiSubclass);
                // An index of zero yields null, which ends the recursion at the head of the list.
                // The first entry of each list is not marked as skipped.
                PrsiSubclass previousSubclass = index == 0 ? null : prsiSubclasses[index - 1];
                if (previousSubclass != null)
                {
                    if (previousSubclass.IsSkippedAsPrevious)
                        return GetPreviousSubclass(previousSubclass, payDate);
                }
                return previousSubclass;
            }

            /// <summary>
            /// Builds per-period limits from one weekly and one monthly figure. Fortnight and
            /// four-week limits are multiples of the weekly figure, so (366, 1588) gives 366, 732,
            /// 1464 and 1588. Each call returns a new dictionary, so no two entries share an
            /// instance.
            /// </summary>
            private static Dictionary<PeriodType, decimal> MakeAnomalyTest(decimal weeklyLimit, decimal monthlyLimit)
            {
                return new Dictionary<PeriodType, decimal>
                {
                    [PeriodType.Week] = weeklyLimit,
                    [PeriodType.Fortnight] = weeklyLimit * 2,
                    [PeriodType.FourWeek] = weeklyLimit * 4,
                    [PeriodType.Month] = monthlyLimit,
                };
            }
        }

        public static class Usc
        {
            public const decimal Rate1 = 0.005M;
            public const decimal Rate2 = 0.02M;
            public const decimal Rate3 = 0.03M;
            public const decimal MarginalRate = 0.08M;
            public const decimal EmergencyRate = 0.08M;

            /// <summary>
            /// The rate is scaled to a percentage and formatted with up to two decimals: 0.005 ×
            /// 100 = 0.500 shows as "0.5%", and 0.02 shows as "2%". ToString uses the current
            /// culture, so the decimal separator follows it.
            /// </summary>
            public static readonly string Rate1Name = (Rate1 * 100).ToString("#,0.##") + "%";
            public static readonly string Rate2Name = (Rate2 * 100).ToString("#,0.##") + "%";
            public static readonly string Rate3Name = (Rate3 * 100).ToString("#,0.##") + "%";
            public static readonly string MarginalRateName = (MarginalRate * 100).ToString("#,0.##") + "%";
            public static readonly string EmergencyRateName = (EmergencyRate * 100).ToString("#,0.##") + "%";

            public const decimal StandardAnnualCutOffPoint1 = 12012;
            public const decimal StandardAnnualCutOffPoint2 = 28700;
            public const decimal StandardAnnualCutOffPoint3 = 70044;
        }

        public static class Asc
        {
            /// <summary>
            /// Each ASC table is keyed by AscCalculationMethod. NotApplicable is zero throughout,
            /// and Rate1 is zero for every method. Indexing a table with a method it does not list
            /// throws KeyNotFoundException.
            /// </summary>
            public static readonly Dictionary<AscCalculationMethod, decimal> AnnualCutOffPoint1 = new Dictionary<AscCalculationMethod, decimal>
            {
                [AscCalculationMethod.NotApplicable] = 0,
                [AscCalculationMethod.Pre2013SatScheme] = 34500,
                [AscCalculationMethod.Pre2013FatScheme] = 28750,
                [AscCalculationMethod.SpsScheme] = 34500
            };

            public static readonly Dictionary<AscCalculationMethod, decimal> AnnualCutOffPoint2 = new Dictionary<AscCalculationMethod, decimal>
            {
                [AscCalculationMethod.NotApplicable] = 0,
                [AscCalculationMethod.Pre2013SatScheme] = 60000,
                [AscCalculationMethod.Pre2013FatScheme] = 60000,
                [AscCalculationMethod.SpsScheme] = 60000
            };

            public static readonly Dictionary<AscCalculationMethod, decimal> Rate1 = new Dictionary<AscCalculationMethod, decimal>
            {
                [AscCalculationMethod.NotApplicable] = 0,
                [AscCalculationMethod.Pre2013SatScheme] = 0,
                [AscCalculationMethod.Pre2013FatScheme] = 0,
                [AscCalculationMethod.SpsScheme] = 0
            };

            /// <summary>
            /// SpsScheme rates are a third of the others, rounded: 0.10 / 3 ≈ 0.0333 and 0.105 / 3
            /// = 0.035.
            /// </summary>
            public static readonly Dictionary<AscCalculationMethod, decimal> Rate2 = new Dictionary<AscCalculationMethod, decimal>
            {
                [AscCalculationMethod.NotApplicable] = 0,
                [AscCalculationMethod.Pre2013SatScheme] = 0.10M,
                [AscCalculationMethod.Pre2013FatScheme] = 0.10M,
                [AscCalculationMethod.SpsScheme] = 0.0333M
            };

            public static readonly Dictionary<AscCalculationMethod, decimal> MarginalRate = new Dictionary<AscCalculationMethod, decimal>
            {
                [AscCalculationMethod.NotApplicable] = 0,
                [AscCalculationMethod.Pre2013SatScheme] = 0.105M,
                [AscCalculationMethod.Pre2013FatScheme] = 0.105M,
                [AscCalculationMethod.SpsScheme] = 0.035M
            };
        }

        public static class StatutorySickPay
        {
            public const int MinimumEmploymentWeeks = 13;
            /// <summary>
            /// A fraction, so 0.7 × 150 = 105. MaxDailyPayment is a separate euro figure, and
            /// MaxNumberOfSspDays is declared decimal, unlike the int week count.
            /// </summary>
            public const decimal PercentageOfDailyPay = 0.7M;
            public const decimal MaxDailyPayment = 110;
            public const decimal MaxNumberOfSspDays = 5;
        }

        public static class Bik
        {
            /// <summary>
            /// The outer dictionary is keyed by Band, so finding the row for an amount means
            /// testing the keys rather than indexing with the amount, and Dictionary promises no
            /// enumeration order. In every row, categories A1 to D are the E rate × 0.4, 0.6, 0.7,
            /// 0.8 and 0.9 (for example 0.375 × 0.7 = 0.2625). E itself falls by 0.075 per row.
            /// </summary>
            public static readonly Dictionary<Band, Dictionary<VehicleCategory, decimal>> VehicleCashEquivalentRates = new Dictionary<Band, Dictionary<VehicleCategory, decimal>>
            {
                [Band.To(26000)] = new Dictionary<VehicleCategory, decimal>
                {
                    [VehicleCategory.A1] = 0.15M,
                    [VehicleCategory.A] = 0.225M,
                    [VehicleCategory.B] = 0.2625M,
                    [VehicleCategory.C] = 0.30M,
                    [VehicleCategory.D] = 0.3375M,
                    [VehicleCategory.E] = 0.375M
                },
                [Band.FromExTo(26000, 39000)] = new Dictionary<VehicleCategory, decimal>
                {
                    [VehicleCategory.A1] = 0.12M,
                    [VehicleCategory.A] = 0.18M,
                    [VehicleCategory.B] = 0.21M,
                    [VehicleCategory.C] = 0.24M,
                    [VehicleCategory.D] = 0.27M,
                    [VehicleCategory.E] = 0.30M
                },
                [Band.FromExTo(39000, 48000)] = new Dictionary<VehicleCategory, decimal>
                {
                    [VehicleCategory.A1] = 0.09M,
                    [VehicleCategory.A] = 0.135M,
                    [VehicleCategory.B] = 0.1575M,
                    [VehicleCategory.C] = 0.18M,
                    [VehicleCategory.D] = 0.2025M,
                    [VehicleCategory.E] = 0.225M
                },
                [Band.FromEx(48000)] = new Dictionary<VehicleCategory, decimal>
                {
                    [VehicleCategory.A1] = 0.06M,
                    [VehicleCategory.A] = 0.09M,
                    [VehicleCategory.B] = 0.105M,
                    [VehicleCategory.C] = 0.12M,
                    [VehicleCategory.D] = 0.135M,
                    [VehicleCategory.E] = 0.15M
                }
            };

            /// <summary>
            /// These rates are fractions. RemoteWorkingAllowanceDailyTaxFreeThreshold is a euro
            /// amount per day, so 5 days give 16.00.
            /// </summary>
            public const decimal AccommodationRate = 0.08M;

            public const decimal FixedAssetsRate = 0.05M;

            public const decimal VanRate = 0.08M;

            public const decimal LoanRate = 0.135M;

            public const decimal HomeRate = 0.04M;

            public const decimal RemoteWorkingAllowanceDailyTaxFreeThreshold = 3.20M;
        }

        /// <summary>
        /// A mutable holder for one rate set: six rates on the employer side and six on the
        /// employee side, paired by benefit name. The setters are public, so an instance held in
        /// Cwps.Rates can be changed by any caller.
        /// </summary>
        public class CwpsRates
        {
            public decimal PensionBenefitEmployerRate { get; set; }
            public decimal DeathInServiceBenefitEmployerRate { get; set; }
            public decimal SickPayBenefitEmployerRate { get; set; }
            public decimal WorkersHealthTrustEmployerRate { get; set; }
            public decimal EmployerBenevolentFundEmployerRate { get; set; }
            public decimal EmployeeBenevolentFundEmployerRate { get; set; }
            public decimal PensionBenefitEmployeeRate { get; set; }
            public decimal DeathInServiceBenefitEmployeeRate { get; set; }
            public decimal SickPayBenefitEmployeeRate { get; set; }
            public decimal WorkersHealthTrustEmployeeRate { get; set; }
            public decimal EmployerBenevolentFundEmployeeRate { get; set; }
            public decimal EmployeeBenevolentFundEmployeeRate { get; set; }
        }

        public static class Cwps
        {
            public static readonly DateTime FirstPaymentDate;

            public static readonly Dictionary<DateTime, CwpsRates> Rates;

            /// <summary>
            /// Reading StartOfPayrollCalendar here runs Constants' own initialisers first.
            /// FirstPaymentDate then uses the same Friday walk as GetFirstFridayInTaxYear.
            /// </summary>
            static Cwps()
            {
                FirstPaymentDate = StartOfPayrollCalendar;
                while (FirstPaymentDate.DayOfWeek != DayOfWeek.Friday)
                    FirstPaymentDate = FirstPaymentDate.AddDays(1);

                // The first key is DateTimeUtilities.UtcMinValue, so it sorts below any pay date.
                // Dictionary keeps no key order, so choosing a set for a date means comparing
                // keys. The later set differs only in the two pension benefit rates, 31.87 → 32.89
                // and 21.27 → 21.95.
                Rates = new Dictionary<DateTime, CwpsRates>
                {
                    [DateTimeUtilities.UtcMinValue] = new CwpsRates
                    {
                        PensionBenefitEmployerRate = 31.87M,
                        DeathInServiceBenefitEmployerRate = 1.17M,
                        SickPayBenefitEmployerRate = 2.37M,
                        WorkersHealthTrustEmployerRate = 0.00M,
                        EmployerBenevolentFundEmployerRate = 0.19M,
                        EmployeeBenevolentFundEmployerRate = 0.00M,
                        PensionBenefitEmployeeRate = 21.27M,
                        DeathInServiceBenefitEmployeeRate = 1.17M,
                        SickPayBenefitEmployeeRate = 0.63M,
                        WorkersHealthTrustEmployeeRate = 1.00M,
                        EmployerBenevolentFundEmployeeRate = 0.00M,
                        EmployeeBenevolentFundEmployeeRate = 0.50M
                    },
                    [DateTimeUtilities.Utc(2026, 8, 3)] = new CwpsRates
                    {
                        PensionBenefitEmployerRate = 32.89M,
                        DeathInServiceBenefitEmployerRate = 1.17M,
                        SickPayBenefitEmployerRate = 2.37M,
                        WorkersHealthTrustEmployerRate = 0.00M,
                        EmployerBenevolentFundEmployerRate = 0.19M,
                        EmployeeBenevolentFundEmployerRate = 0.00M,
                        PensionBenefitEmployeeRate = 21.95M,
                        DeathInServiceBenefitEmployeeRate = 1.17M,
                        SickPayBenefitEmployeeRate = 0.63M,
                        WorkersHealthTrustEmployeeRate = 1.00M,
                        EmployerBenevolentFundEmployeeRate = 0.00M,
                        EmployeeBenevolentFundEmployeeRate = 0.50M
                    }
                };
            }
        }

        public static class Neci
        {
            /// <summary>
            /// Rate is 0.062. EmployerRate and EmployeeRate are 37/62 and 25/62, which sum to 1, so
            /// applied to Rate they give 0.037 and 0.025.
            /// </summary>
            public const decimal Rate = 6.2M / 100;
            public const decimal EmployerRate = 0.5967741935483870967741935484M;
            public const decimal EmployeeRate = 0.4032258064516129032258064516M;

            /// <summary>
            /// The employer figures total 4.61 and the employee figures 4.11. Only the
            /// administration figure differs between the two sides.
            /// </summary>
            public const decimal LifeAssuranceEmployerRate = 1.64M;
            public const decimal ShortTermAccidentAndSickPayEmployerRate = 1.25M;
            public const decimal AdministrationEmployerRate = 1.72M;

            public const decimal LifeAssuranceEmployeeRate = 1.64M;
            public const decimal ShortTermAccidentAndSickPayEmployeeRate = 1.25M;
            public const decimal AdministrationEmployeeRate = 1.22M;
        }

        public static class AnnualLeave
        {
            public const decimal DefaultNumberOfDaysInYear = 20M;
            /// <summary>
            /// DefaultNumberOfDaysInYear / 12 = 1.6666…, rounded to four places. It is a literal,
            /// so it must be recomputed by hand if the yearly figure changes.
            /// </summary>
            public const decimal DefaultNumberOfDaysInMonth = 1.6667M;
            public const decimal DefaultNumberOfHoursInDay = 7.5M;
            public const decimal HoursRatio = 0.08M;
            public const decimal MonthlyEntitlementHours = 117M;
        }

        public static class AdoptionBenefit
        {
            /// <summary>
            /// NumberOfWeeksOfBenefit lies within MinNumberOfWeeks..MaxNumberOfWeeks: 24 within
            /// 1–40 here, 26 within 1–42 for maternity, and 2, equal to the maximum, for paternity.
            /// ParentsBenefit has no such figure.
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

        public static class ParentsBenefit
        {
            public const int MinNumberOfWeeks = 1;
            public const int MaxNumberOfWeeks = 9;
        }


        public static class PaternityBenefit
        {
            public const int MinNumberOfWeeks = 1;
            public const int MaxNumberOfWeeks = 2;
            public const int NumberOfWeeksOfBenefit = 2;
        }

        /// <summary>
        /// The Employment Wage Subsidy Scheme ran from 1 July 2020 and closed on 30 April 2022;
        /// payslips paid from 1 July to 31 August 2020 could be swept back into it from the
        /// temporary scheme.
        /// </summary>
        public static class EmploymentWageSubsidyScheme
        {
            /// <summary>
            /// StartDate and SweepbackStartDate hold the same value. All four dates fall before
            /// StartOfPayrollCalendar, so passing any of them to GetTaxWeekNumber or
            /// GetTaxMonthNumber throws.
            /// </summary>
            public static readonly DateTime StartDate = DateTimeUtilities.Utc(2020, 7, 1);
            public static readonly DateTime SupportedEndDate = DateTimeUtilities.Utc(2022, 4, 30);
            public static readonly DateTime SweepbackStartDate = DateTimeUtilities.Utc(2020, 7, 1);
            public static readonly DateTime SweepbackEndDate = DateTimeUtilities.Utc(2020, 8, 31);
        }
    }
}
