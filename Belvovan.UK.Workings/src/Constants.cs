using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Belvovan.Utilities;

namespace Belvovan.UK.Workings
{
    /// <summary>
    /// Holds the payroll figures of the 2025/26 tax year (6 April 2025 to 5 April 2026) and their
    /// helpers, as HMRC, the Scottish Government and The Pensions Regulator publish them. Every
    /// date helper is bounded by StartOfPayrollCalendar and StartOfFollowingPayrollCalendar.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// start of the previous payroll year (presumed UTC)
        /// </summary>
        public static readonly DateTime StartOfPreviousPayrollCalender = DateTimeUtilities.Utc(2024, 4, 6);
        /// <summary>
        /// start of the payroll year (presumed UTC)
        /// </summary>
        public static readonly DateTime StartOfPayrollCalendar = DateTimeUtilities.Utc(2025, 4, 6);
        /// <summary>
        /// start of the next payroll year (presumed UTC)
        /// </summary>
        public static readonly DateTime StartOfFollowingPayrollCalendar = DateTimeUtilities.Utc(2026, 4, 6);

        #region PeriodType

        /// <summary>
        /// groups each period type under the weekly or monthly basis
        /// </summary>
        internal static Dictionary<PeriodType, PeriodTypeBasis> PeriodTypeToBasisMap = new Dictionary<PeriodType, PeriodTypeBasis>
        {
            { PeriodType.Week, PeriodTypeBasis.Weekly },
            { PeriodType.Fortnight, PeriodTypeBasis.Weekly },
            { PeriodType.FourWeek, PeriodTypeBasis.Weekly },
            { PeriodType.Month, PeriodTypeBasis.Monthly },
            { PeriodType.Quarter, PeriodTypeBasis.Monthly },
            { PeriodType.TwelveMonth, PeriodTypeBasis.Monthly }
        };
        /// <summary>
        /// ratios of periods compared to corresponding bases in one year
        /// </summary>
        internal static Dictionary<PeriodTypeBasis, int> PeriodTypeBasisToNumberInYearMap = new Dictionary<PeriodTypeBasis, int>
        {
            { PeriodTypeBasis.Weekly, 52 },
            { PeriodTypeBasis.Monthly, 12 },
            { PeriodTypeBasis.Yearly, 1 }
        };
        /// <summary>
        /// period type to base type length map
        /// </summary>
        internal static Dictionary<PeriodType, int> PeriodTypeToBasisLengthMap = new Dictionary<PeriodType, int>
        {
            { PeriodType.Week, 1 },
            { PeriodType.Fortnight, 2 },
            { PeriodType.FourWeek, 4 },
            { PeriodType.Month, 1 },
            { PeriodType.Quarter, 3 },
            { PeriodType.TwelveMonth, 12 }
        };
        /// <summary>
        /// period ratios needed to calculate annual threshold values accurately from the documented rounded number of weeks/months in the year
        /// </summary>
        internal static Dictionary<PeriodType, decimal> PeriodTypeToCalculationRatio = new Dictionary<PeriodType, decimal>
        {
            { PeriodType.Week, 0.0192307692307692307692307692M },
            { PeriodType.Fortnight, 0.0384615384615384615384615385M },
            { PeriodType.FourWeek, 0.0769230769230769230769230769M },
            { PeriodType.Month, 0.0833333333333333333333333333M },
            { PeriodType.Quarter, 0.25M },
            { PeriodType.TwelveMonth, 1M }
        };
        /// <summary>
        /// converts a period amount to annual equivalent: fortnight gives 52/2 = 26, quarter 12/3 = 4
        /// </summary>
        public static decimal ConvertToAnnualAmount(decimal periodAmount, PeriodType periodType)
        {
            return (periodAmount * ((decimal)PeriodTypeBasisToNumberInYearMap[PeriodTypeToBasisMap[periodType]] / PeriodTypeToBasisLengthMap[periodType])).RoundToNearestPenny();
        }

        #endregion

        #region HMRC

        /// <summary>
        /// gets the HMRC start date of the supplied period number; weekly-based periods are first
        /// turned into the tax week they start on (fortnight 2 is week 3)
        /// </summary>
        public static DateTime GetRevenueStartDate(PeriodType periodType, int number)
        {
            if (Constants.PeriodTypeToBasisMap[periodType] == PeriodTypeBasis.Monthly)
            {
                return Constants.StartOfPayrollCalendar.AddMonths((number - 1) * Constants.PeriodTypeToBasisLengthMap[periodType]);
            }
            else
            {
                if (periodType == PeriodType.Fortnight)
                {
                    number = (number * 2) - 1;
                }
                else if (periodType == PeriodType.FourWeek)
                {
                    number = (number * 4) - 3;
                }
                return Constants.StartOfPayrollCalendar.AddDays(7 * (number - 1));
            }
        }

        /// <summary>
        /// gets the HMRC end date of the supplied period number, the day before the next period
        /// starts; with keepInTaxYear it is capped at 5 April 2026 (week 53 included)
        /// </summary>
        public static DateTime GetRevenueEndDate(PeriodType periodType, int number, bool keepInTaxYear = true)
        {
            if (Constants.PeriodTypeToBasisMap[periodType] == PeriodTypeBasis.Monthly)
            {
                var end = Constants.StartOfPayrollCalendar.AddMonths(number * Constants.PeriodTypeToBasisLengthMap[periodType]).AddDays(-1);
                return DateTimeUtilities.Min(end, keepInTaxYear ? Constants.StartOfFollowingPayrollCalendar.AddDays(-1) : DateTimeUtilities.UtcMaxValue);
            }
            else
            {
                if (periodType == PeriodType.Fortnight)
                {
                    number = number * 2;
                }
                else if (periodType == PeriodType.FourWeek)
                {
                    number = number * 4;
                }
                var end = Constants.StartOfPayrollCalendar.AddDays((7 * number) - 1);
                return DateTimeUtilities.Min(end, keepInTaxYear ? Constants.StartOfFollowingPayrollCalendar.AddDays(-1) : DateTimeUtilities.UtcMaxValue);
            }
        }

        #endregion

        /// <summary>
        /// tax related constants of the tax year
        /// </summary>
        public static class Tax
        {
            /// <summary>
            /// tax bands over taxable pay (pay less free pay), each upper limit the next band's
            /// lower limit and decimal.MaxValue the open top of the last band
            /// </summary>
            public static Dictionary<TaxBandType, TaxBand[]> Bands = new Dictionary<TaxBandType, TaxBand[]>
            {
                // England and Northern Ireland: basic 20% to 37,700, higher 40% to 125,140,
                // additional 45% above.
                {
                    TaxBandType.Standard, new TaxBand[]
                    {
                        new TaxBand { LowerLimit = 0, UpperLimit = 37700, Rate = 0.2M },
                        new TaxBand { LowerLimit = 37700, UpperLimit = 125140, Rate = 0.4M },
                        new TaxBand { LowerLimit = 125140, UpperLimit = decimal.MaxValue, Rate = 0.45M }
                    }
                },
                // Scotland: starter 19% to 2,827, basic 20% to 14,921, intermediate 21% to
                // 31,092, higher 42% to 62,430, advanced 45% to 125,140, top 48% above.
                {
                    TaxBandType.Scotland, new TaxBand[]
                    {
                        new TaxBand { LowerLimit = 0, UpperLimit = 2827, Rate = 0.19M },
                        new TaxBand { LowerLimit = 2827, UpperLimit = 14921, Rate = 0.2M },
                        new TaxBand { LowerLimit = 14921, UpperLimit = 31092, Rate = 0.21M },
                        new TaxBand { LowerLimit = 31092, UpperLimit = 62430, Rate = 0.42M },
                        new TaxBand { LowerLimit = 62430, UpperLimit = 125140, Rate = 0.45M },
                        new TaxBand { LowerLimit = 125140, UpperLimit = decimal.MaxValue, Rate = 0.48M }
                    }
                },
                // Wales: the Welsh rates (10p on each band) leave the same figures as England.
                {
                    TaxBandType.Cymru, new TaxBand[]
                    {
                        new TaxBand { LowerLimit = 0, UpperLimit = 37700, Rate = 0.2M },
                        new TaxBand { LowerLimit = 37700, UpperLimit = 125140, Rate = 0.4M },
                        new TaxBand { LowerLimit = 125140, UpperLimit = decimal.MaxValue, Rate = 0.45M }
                    }
                }
            };
            /// <summary>
            /// index of the 20% band in each Bands array: BR uses it, and Dn takes the band n+1
            /// above it (SD0 21%, SD1 42%, SD2 45%, SD3 48%; D0 40%, D1 45%)
            /// </summary>
            public static Dictionary<TaxBandType, int> BasicRateIndices = new Dictionary<TaxBandType, int>
            {
                { TaxBandType.Standard, 0 },
                { TaxBandType.Scotland, 1 },
                { TaxBandType.Cymru, 0 }
            };
            /// <summary>
            /// upgrades previous tax code to new legislation tax codes: the personal allowance
            /// stays at 12,570 for 2025/26, so every 2024/25 code carries forward unchanged
            /// </summary>
            public static string UpgradeTaxCode(string previousTaxCode)
            {
                return previousTaxCode;
            }
        }

        /// <summary>
        /// nic related constants of the tax year
        /// </summary>
        public static class Nic
        {
            /// <summary>
            /// NI number pattern
            /// </summary>
            public const string UkNinoPattern = @"([ACEHJLMOPRSWXY][A-CEGHJ-NPR-TW-Z]|B[A-CEHJ-NPR-TW-Z]|G[ACEGHJ-NPR-TW-Z]|[KT][A-CEGHJ-MPR-TW-Z]|N[A-CEGHJL-NPR-SW-Z]|Z[A-CEGHJ-NPR-TW-Y]) ?[0-9]{2} ?[0-9]{2} ?[0-9]{2} ?[A-D ]";
            /// <summary>
            /// a reduced-rate election needed a woman married by 5 April 1977, so at least 16 then
            /// </summary>
            public static readonly DateTime ReduceRateFemaleMaxDateOfBirth = DateTimeUtilities.Utc(1961, 4, 5);
            /// <summary>
            /// NI earnings limits and thresholds 2025/26 (weekly, monthly, yearly as published;
            /// fortnight and four weeks are multiples of the week, the quarter of the month)
            /// </summary>
            private static readonly Dictionary<NicEarningsLimit, Dictionary<PeriodType, decimal>> EarningsLimits = new Dictionary<NicEarningsLimit, Dictionary<PeriodType, decimal>>
            {
                { NicEarningsLimit.Unliable, GetLimits(0, 0, 0) },
                { NicEarningsLimit.LowerEarningsLimit, GetLimits(125, 542, 6500) },
                { NicEarningsLimit.PrimaryThreshold, GetLimits(242, 1048, 12570) },
                { NicEarningsLimit.UpperEarningsLimit, GetLimits(967, 4189, 50270) },
                { NicEarningsLimit.SecondaryThreshold, GetLimits(96, 417, 5000) },
                { NicEarningsLimit.UpperSecondaryThreshold, GetLimits(967, 4189, 50270) },
                { NicEarningsLimit.ApprenticeUpperSecondaryThreshold, GetLimits(967, 4189, 50270) },
                { NicEarningsLimit.FreeportUpperSecondaryThreshold, GetLimits(481, 2083, 25000) },
                { NicEarningsLimit.InvestmentZoneUpperSecondaryThreshold, GetLimits(481, 2083, 25000) },
                { NicEarningsLimit.VeteransUpperSecondaryThreshold, GetLimits(967, 4189, 50270) },
                { NicEarningsLimit.Marginal, Enum.GetValues(typeof(PeriodType)).Cast<PeriodType>().ToDictionary(e => e, e => decimal.MaxValue) }
            };
            /// <summary>
            /// NI employee rates 2025/26, each keyed by the limit that closes its band: nothing to
            /// the primary threshold, then 8% (B 1.85%, deferment 2%, state pension age 0%) to the
            /// upper earnings limit, then 2% (state pension age 0%); X pays nothing
            /// </summary>
            public static Dictionary<NicEarningsLimit, Dictionary<NationalInsuranceTable, decimal>> EmployeeRates = new Dictionary<NicEarningsLimit, Dictionary<NationalInsuranceTable, decimal>>
            {
                { NicEarningsLimit.LowerEarningsLimit, GetRates(e => 0M) },
                { NicEarningsLimit.PrimaryThreshold, GetRates(e => 0M) },
                { NicEarningsLimit.UpperEarningsLimit, GetRates(e => e == NationalInsuranceTable.X || e.IsStatePensionAge() ? 0M : e.IsMwrre() ? 0.0185M : e.IsDeferment() || e.IsDefermentUnder21() ? 0.02M : 0.08M) },
                { NicEarningsLimit.Marginal, GetRates(e => e == NationalInsuranceTable.X || e.IsStatePensionAge() ? 0M : 0.02M) }
            };
            /// <summary>
            /// NI employer rates 2025/26: nothing to the secondary threshold, then 15%, except 0%
            /// to the upper secondary threshold for under 21s, apprentices under 25, freeports,
            /// investment zones and veterans; X pays nothing
            /// </summary>
            public static Dictionary<NicEarningsLimit, Dictionary<NationalInsuranceTable, decimal>> EmployerRates = new Dictionary<NicEarningsLimit, Dictionary<NationalInsuranceTable, decimal>>
            {
                { NicEarningsLimit.SecondaryThreshold, GetRates(e => 0M) },
                { NicEarningsLimit.UpperSecondaryThreshold, GetRates(e => e == NationalInsuranceTable.X || IsEmployerRelieved(e) ? 0M : 0.15M) },
                { NicEarningsLimit.ApprenticeUpperSecondaryThreshold, GetRates(e => e == NationalInsuranceTable.X || IsEmployerRelieved(e) ? 0M : 0.15M) },
                { NicEarningsLimit.FreeportUpperSecondaryThreshold, GetRates(e => e == NationalInsuranceTable.X || IsEmployerRelieved(e) ? 0M : 0.15M) },
                { NicEarningsLimit.InvestmentZoneUpperSecondaryThreshold, GetRates(e => e == NationalInsuranceTable.X || IsEmployerRelieved(e) ? 0M : 0.15M) },
                { NicEarningsLimit.VeteransUpperSecondaryThreshold, GetRates(e => e == NationalInsuranceTable.X || IsEmployerRelieved(e) ? 0M : 0.15M) },
                { NicEarningsLimit.Marginal, GetRates(e => e == NationalInsuranceTable.X ? 0M : 0.15M) }
            };
            /// <summary>
            /// national insurance table priorities, relevant where pay to date sits under several
            /// tables: reduced rate first, then standard, state pension age, deferment, apprentice
            /// </summary>
            public static Dictionary<NationalInsuranceTable, int> TablePriority = GetRates(e => e == NationalInsuranceTable.X ? int.MaxValue : e.IsMwrre() ? 1 : e.IsStatePensionAge() ? 3 : e.IsDeferment() || e.IsDefermentUnder21() ? 4 : e.IsApprentice() ? 5 : 2);

            /// <summary>
            /// employee limits in ascending order: LEL, PT, UEL
            /// </summary>
            public static Dictionary<NicEarningsLimit, Dictionary<PeriodType, decimal>> GetEmployeeEarningsLimits()
            {
                return new[] { NicEarningsLimit.Unliable, NicEarningsLimit.LowerEarningsLimit, NicEarningsLimit.PrimaryThreshold, NicEarningsLimit.UpperEarningsLimit, NicEarningsLimit.Marginal }.ToDictionary(e => e, e => EarningsLimits[e]);
            }

            /// <summary>
            /// employer limits in ascending order: ST (below the LEL in 2025/26), then the upper
            /// secondary threshold that applies to the table
            /// </summary>
            public static Dictionary<NicEarningsLimit, Dictionary<PeriodType, decimal>> GetEmployerEarningsLimits(NationalInsuranceTable table)
            {
                var upperSecondaryThreshold = table.IsApprentice() ? NicEarningsLimit.ApprenticeUpperSecondaryThreshold
                    : table.IsFreeport() ? NicEarningsLimit.FreeportUpperSecondaryThreshold
                    : table.IsInvestmentZone() ? NicEarningsLimit.InvestmentZoneUpperSecondaryThreshold
                    : table.IsVeteran() ? NicEarningsLimit.VeteransUpperSecondaryThreshold
                    : NicEarningsLimit.UpperSecondaryThreshold;

                return new[] { NicEarningsLimit.Unliable, NicEarningsLimit.SecondaryThreshold, upperSecondaryThreshold, NicEarningsLimit.Marginal }.ToDictionary(e => e, e => EarningsLimits[e]);
            }

            /// <summary>
            /// returns the national insurance table for the supplied age/circumstance/location
            /// criteria; age as NationalInsuranceAge (1 21 to state pension age, 2 under 16, 3 state
            /// pension age, 4 16 to 20), circumstance 1 none, 2 not liable, 3 another job with
            /// earnings at the UEL, 4 apprentice under 25, 5 reduced rate married woman or widow,
            /// 6 veteran; location 0 none, 1 England/Wales/NI, 2 mariner, 3 freeport, 4 investment zone
            /// </summary>
            public static NationalInsuranceTable DiscernNationalInsuranceTable(int age, int circumstance, int location)
            {
                var isMariner = location == 2;
                var isFreeport = location == 3;
                var isInvestmentZone = location == 4;

                if (age == 2 || circumstance == 2) return NationalInsuranceTable.X;
                if (age == 3) return isMariner ? NationalInsuranceTable.W : isFreeport ? NationalInsuranceTable.S : isInvestmentZone ? NationalInsuranceTable.K : NationalInsuranceTable.C;
                if (circumstance == 6) return NationalInsuranceTable.V;
                if (circumstance == 5) return isMariner ? NationalInsuranceTable.T : isFreeport ? NationalInsuranceTable.I : isInvestmentZone ? NationalInsuranceTable.E : NationalInsuranceTable.B;
                if (circumstance == 4) return isMariner ? NationalInsuranceTable.G : NationalInsuranceTable.H;
                if (age == 4) return circumstance == 3 ? (isMariner ? NationalInsuranceTable.P : NationalInsuranceTable.Z) : (isMariner ? NationalInsuranceTable.Y : NationalInsuranceTable.M);
                if (circumstance == 3) return isMariner ? NationalInsuranceTable.Q : isFreeport ? NationalInsuranceTable.L : isInvestmentZone ? NationalInsuranceTable.D : NationalInsuranceTable.J;
                return isMariner ? NationalInsuranceTable.R : isFreeport ? NationalInsuranceTable.F : isInvestmentZone ? NationalInsuranceTable.N : NationalInsuranceTable.A;
            }

            /// <summary>
            /// formats the specified string into a valid NI number if possible, null if not satisfiable
            /// </summary>
            public static string FormatNino(string nino)
            {
                if (nino == null) return null;
                // For example, "ab 12-34-56 c" becomes "AB 12 34 56 C"; a missing suffix becomes a space.
                nino = Regex.Replace(nino.ToUpper(), "[^A-Z0-9]+", "");
                if (nino.Length == 8 || nino.Length == 9)
                {
                    nino = string.Format("{0} {1} {2} {3} {4}", nino.Substring(0, 2), nino.Substring(2, 2), nino.Substring(4, 2), nino.Substring(6, 2), nino.Length == 8 ? " " : nino.Substring(8));
                }
                if (!StringUtilities.IsMatch(nino, UkNinoPattern, true, RegexOptions.None)) return null;
                return nino;
            }

            /// <summary>
            /// tables whose employer pays nothing between the secondary threshold and their upper
            /// secondary threshold; mariner letters follow the letter they stand beside
            /// </summary>
            private static bool IsEmployerRelieved(NationalInsuranceTable table)
            {
                return table.IsStandardUnder21() || table.IsDefermentUnder21() || table.IsApprentice() || table.IsFreeport() || table.IsInvestmentZone() || table.IsVeteran();
            }

            private static Dictionary<PeriodType, decimal> GetLimits(decimal weekly, decimal monthly, decimal yearly)
            {
                return new Dictionary<PeriodType, decimal>
                {
                    { PeriodType.Week, weekly },
                    { PeriodType.Fortnight, weekly * 2 },
                    { PeriodType.FourWeek, weekly * 4 },
                    { PeriodType.Month, monthly },
                    { PeriodType.Quarter, monthly * 3 },
                    { PeriodType.TwelveMonth, yearly }
                };
            }

            private static Dictionary<NationalInsuranceTable, T> GetRates<T>(Func<NationalInsuranceTable, T> rate)
            {
                return Enum.GetValues(typeof(NationalInsuranceTable)).Cast<NationalInsuranceTable>().ToDictionary(e => e, rate);
            }
        }

        /// <summary>
        /// parental leave
        /// </summary>
        public static class ParentingLeave
        {
            /// <summary>
            /// statutory maternity, paternity, adoption, shared parental and parental bereavement
            /// pay weekly rate, from the first Sunday of April each year
            /// </summary>
            public static readonly Dictionary<DateTime, decimal> WeeklyRates = new Dictionary<DateTime, decimal>
            {
                { DateTimeUtilities.Utc(2025, 4, 6), 187.18M },
                { DateTimeUtilities.Utc(2024, 4, 7), 184.03M },
                { DateTimeUtilities.Utc(2023, 4, 2), 172.48M },
                { DateTimeUtilities.Utc(2022, 4, 3), 156.66M },
                { DateTimeUtilities.Utc(2021, 4, 4), 151.97M },
                { DateTimeUtilities.Utc(2020, 4, 5), 151.20M },
                { DateTimeUtilities.Utc(2019, 4, 7), 148.68M },
                { DateTimeUtilities.Utc(2018, 4, 1), 145.18M },
                { DateTimeUtilities.Utc(2017, 4, 2), 140.98M },
                { DateTimeUtilities.Utc(2016, 4, 3), 139.58M },
                { DateTimeUtilities.Utc(2015, 4, 5), 139.58M },
                { DateTimeUtilities.Utc(2014, 4, 6), 138.18M },
                { DateTimeUtilities.Utc(2013, 4, 7), 136.78M },
                { DateTimeUtilities.Utc(2012, 4, 1), 135.45M },
                { DateTimeUtilities.Utc(2011, 4, 3), 128.73M },
                { DateTimeUtilities.UtcMinValue, 124.88M }
            };
        }

        /// <summary>
        /// ordinary statutory paternity pay constants
        /// </summary>
        public static class Ospp
        {
            /// <summary>
            /// ospp weekly rates
            /// </summary>
            public static readonly Dictionary<DateTime, decimal> WeeklyRates = ParentingLeave.WeeklyRates;
            /// <summary>
            /// nic lower earnings limits by the last expected week of birth they apply to (the
            /// qualifying week, 15 weeks earlier, ends by 5 April), in ascending order
            /// </summary>
            public static readonly Dictionary<DateTime, decimal> ApplicableLowerEarningsLimits = new Dictionary<DateTime, decimal>
            {
                { DateTimeUtilities.Utc(2012, 7, 14), 102M },
                { DateTimeUtilities.Utc(2013, 7, 13), 107M },
                { DateTimeUtilities.Utc(2014, 7, 19), 109M },
                { DateTimeUtilities.Utc(2015, 7, 18), 111M },
                { DateTimeUtilities.Utc(2016, 7, 16), 112M },
                { DateTimeUtilities.Utc(2017, 7, 15), 112M },
                { DateTimeUtilities.Utc(2018, 7, 14), 113M },
                { DateTimeUtilities.Utc(2019, 7, 13), 116M },
                { DateTimeUtilities.Utc(2020, 7, 18), 118M },
                { DateTimeUtilities.Utc(2021, 7, 17), 120M },
                { DateTimeUtilities.Utc(2022, 7, 16), 120M },
                { DateTimeUtilities.Utc(2023, 7, 15), 123M },
                { DateTimeUtilities.Utc(2024, 7, 13), 123M },
                { DateTimeUtilities.Utc(2025, 7, 19), 123M },
                { DateTimeUtilities.Utc(2026, 7, 18), 125M }
            };
            /// <summary>
            /// nic lower earnings limits by the last matching week they apply to (ending by 5
            /// April), in ascending order
            /// </summary>
            public static readonly Dictionary<DateTime, decimal> ApplicableLowerEarningsLimitsForAdoption = new Dictionary<DateTime, decimal>
            {
                { DateTimeUtilities.Utc(2012, 3, 31), 102M },
                { DateTimeUtilities.Utc(2013, 4, 6), 107M },
                { DateTimeUtilities.Utc(2014, 4, 5), 109M },
                { DateTimeUtilities.Utc(2015, 4, 4), 111M },
                { DateTimeUtilities.Utc(2016, 4, 2), 112M },
                { DateTimeUtilities.Utc(2017, 4, 1), 112M },
                { DateTimeUtilities.Utc(2018, 3, 31), 113M },
                { DateTimeUtilities.Utc(2019, 3, 30), 116M },
                { DateTimeUtilities.Utc(2020, 4, 4), 118M },
                { DateTimeUtilities.Utc(2021, 4, 3), 120M },
                { DateTimeUtilities.Utc(2022, 4, 2), 120M },
                { DateTimeUtilities.Utc(2023, 4, 1), 123M },
                { DateTimeUtilities.Utc(2024, 3, 30), 123M },
                { DateTimeUtilities.Utc(2025, 4, 5), 123M },
                { DateTimeUtilities.Utc(2026, 4, 4), 125M }
            };
        }

        /// <summary>
        /// additional statutory paternity pay constants (same rates and limits as ospp)
        /// </summary>
        public static class Aspp
        {
            public static readonly Dictionary<DateTime, decimal> WeeklyRates = ParentingLeave.WeeklyRates;
            public static readonly Dictionary<DateTime, decimal> ApplicableLowerEarningsLimits = Ospp.ApplicableLowerEarningsLimits;
            public static readonly Dictionary<DateTime, decimal> ApplicableLowerEarningsLimitsForAdoption = Ospp.ApplicableLowerEarningsLimitsForAdoption;
        }

        /// <summary>
        /// annual leave constants: 5.6 weeks of five days is 28 days, and 5.6 weeks over the
        /// 46.4 weeks worked is 12.07% of hours worked
        /// </summary>
        public static class AnnualLeave
        {
            public static decimal ConvertWeeksAllowanceToDaysAllowance(decimal weeksAllowance)
            {
                return weeksAllowance * 5;
            }

            public static decimal ConvertDaysAllowanceToWeeksAllowance(decimal daysAllowance)
            {
                return daysAllowance / 5;
            }

            public static decimal ConvertWeeksAllowanceToHoursAllowance(decimal weeksAllowance)
            {
                return Math.Round(weeksAllowance / (52 - weeksAllowance), 4, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// auto enrolment constants of the tax year
        /// </summary>
        public static class AutoEnrolment
        {
            /// <summary>
            /// new employers have duties from their first day from 1 October 2017
            /// </summary>
            public static readonly DateTime NewbornAssessmentDate = DateTimeUtilities.Utc(2017, 10, 1);
            /// <summary>
            /// second phase of minimum contributions from 6th April 2018
            /// </summary>
            public static readonly DateTime Phase2StartDate = DateTimeUtilities.Utc(2018, 4, 6);
            /// <summary>
            /// third and final phase of minimum contributions from 6th April 2019
            /// </summary>
            public static readonly DateTime Phase3StartDate = DateTimeUtilities.Utc(2019, 4, 6);
            /// <summary>
            /// lower level of qualifying earnings 2025/26 (6,240 a year)
            /// </summary>
            public static Dictionary<PeriodType, decimal> QualifyingEarningsLowerLimit = new Dictionary<PeriodType, decimal>
            {
                { PeriodType.Week,          120M },
                { PeriodType.Fortnight,     240M },
                { PeriodType.FourWeek,      480M },
                { PeriodType.Month,         520M },
                { PeriodType.Quarter,      1560M },
                { PeriodType.TwelveMonth,  6240M }
            };
            /// <summary>
            /// earnings trigger for automatic enrolment 2025/26 (10,000 a year)
            /// </summary>
            public static Dictionary<PeriodType, decimal> QualifyingEarningsEligibleJobholderTrigger = new Dictionary<PeriodType, decimal>
            {
                { PeriodType.Week,          192M },
                { PeriodType.Fortnight,     384M },
                { PeriodType.FourWeek,      768M },
                { PeriodType.Month,         833M },
                { PeriodType.Quarter,      2499M },
                { PeriodType.TwelveMonth, 10000M }
            };
            /// <summary>
            /// upper level of qualifying earnings 2025/26 (50,270 a year)
            /// </summary>
            public static Dictionary<PeriodType, decimal> QualifyingEarningsUpperLimit = new Dictionary<PeriodType, decimal>
            {
                { PeriodType.Week,          967M },
                { PeriodType.Fortnight,    1934M },
                { PeriodType.FourWeek,     3867M },
                { PeriodType.Month,        4189M },
                { PeriodType.Quarter,     12568M },
                { PeriodType.TwelveMonth, 50270M }
            };

            /// <summary>
            /// the part of the pay between the lower and upper levels of qualifying earnings
            /// </summary>
            public static decimal ApplyQualifyingEarningsBand(decimal pay, PeriodType periodType)
            {
                return Math.Max(0, Math.Min(pay, QualifyingEarningsUpperLimit[periodType]) - QualifyingEarningsLowerLimit[periodType]);
            }
        }

        /// <summary>
        /// job support scheme constants (1 November 2020 to 30 April 2021)
        /// </summary>
        public static class Jss
        {
            public static readonly DateTime SchemeStartDate = DateTimeUtilities.Utc(2020, 11, 1);
            public static readonly DateTime SchemeEndDate = DateTimeUtilities.Utc(2021, 4, 30);
            /// <summary>
            /// reference wages cap of 3,125 a calendar month
            /// </summary>
            public static readonly decimal MonthlyCap = 3125M;

            /// <summary>
            /// the cap for the days from fromDate to toDate inclusive, each day a share of its
            /// month's cap
            /// </summary>
            public static decimal GetCap(DateTime fromDate, DateTime toDate)
            {
                var cap = 0M;
                for (var date = fromDate.Date; date <= toDate.Date; date = date.AddDays(1))
                {
                    cap += MonthlyCap / DateTime.DaysInMonth(date.Year, date.Month);
                }
                return cap.RoundToNearestPenny();
            }
        }

        /// <summary>
        /// minimum wage constants of the tax year
        /// </summary>
        public static class MinimumWage
        {
            /// <summary>
            /// the hourly rates from 1 April 2025 (the living wages as set in October 2024); no
            /// rate applies to a worker not entitled to one
            /// </summary>
            public static readonly Dictionary<MinimumWageCategory, decimal?> HourlyRates = new Dictionary<MinimumWageCategory, decimal?>
            {
                { MinimumWageCategory.NationalLivingWage, 12.21M },
                { MinimumWageCategory.NationalMinimumWage_21to22, 12.21M },
                { MinimumWageCategory.NationalMinimumWage_18to20, 10.00M },
                { MinimumWageCategory.NationalMinimumWage_Under18, 7.55M },
                { MinimumWageCategory.NationalMinimumWage_Apprentice, 7.55M },
                { MinimumWageCategory.UkLivingWage, 12.60M },
                { MinimumWageCategory.LondonLivingWage, 13.85M },
                { MinimumWageCategory.NotEntitled, null }
            };
        }

        /// <summary>
        /// benefits in kind
        /// </summary>
        public static class Benefits
        {
            /// <summary>
            /// the official rate of interest for beneficial loans and expensive accommodation
            /// </summary>
            public static readonly decimal OfficialRateOfInterest = 0.0375M;
            /// <summary>
            /// loans are not taxed while all of them together stay at or below this
            /// </summary>
            public static readonly decimal LoanExemptionThreshold = 10000M;
            /// <summary>
            /// accommodation costing more than this carries the additional charge on the excess
            /// </summary>
            public static readonly decimal AccommodationCostThreshold = 75000M;
        }

        /// <summary>
        /// coronavirus statutory sick pay rebate scheme constants
        /// </summary>
        public static class Cssprs
        {
            /// <summary>
            /// the periods (first and last day) whose coronavirus SSP can be claimed back
            /// </summary>
            public static readonly DateTime[][] SchemePeriods =
            {
                new[] { DateTimeUtilities.Utc(2020, 3, 13), DateTimeUtilities.Utc(2021, 9, 30) },
                new[] { DateTimeUtilities.Utc(2021, 12, 21), DateTimeUtilities.Utc(2022, 3, 17) }
            };
            /// <summary>
            /// the days of coronavirus sickness an employee's SSP can be claimed back for
            /// </summary>
            public static readonly int MaximumDays = 14;
        }

        /// <summary>
        /// coronavirus job retention scheme constants
        /// </summary>
        public static class Cjrs
        {
            /// <summary>
            /// flexible furlough from 1 July 2020
            /// </summary>
            public static readonly DateTime FlexiblePhaseStartDate = DateTimeUtilities.Utc(2020, 7, 1);
            /// <summary>
            /// employer NICs no longer claimable from 1 August 2020
            /// </summary>
            public static readonly DateTime NoNicPhaseStartDate = DateTimeUtilities.Utc(2020, 8, 1);
            /// <summary>
            /// the most that can be claimed for an employee's furlough pay in a month
            /// </summary>
            public static readonly decimal MonthlyCap = 2500M;

            /// <summary>
            /// the cap for the days from fromDate to toDate inclusive, each day a share of its
            /// month's cap
            /// </summary>
            public static decimal GetCap(DateTime fromDate, DateTime toDate)
            {
                var cap = 0M;
                for (var date = fromDate.Date; date <= toDate.Date; date = date.AddDays(1))
                {
                    cap += MonthlyCap / DateTime.DaysInMonth(date.Year, date.Month);
                }
                return cap.RoundToNearestPenny();
            }
        }
    }
}
