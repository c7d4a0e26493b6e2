using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;

using Belvovan.Utilities;
using Belvovan.UK.Workings;

namespace Belvovan.UK.Payroll._2016
{
    /// <summary>
    /// Holds the per-tax-year payroll figures and helpers. Every date helper here is bounded by
    /// StartOfPayrollCalendar and StartOfFollowingPayrollCalendar, so the whole year rolls over by
    /// changing those two values.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// start of the previous payroll calendar
        /// </summary>
        public const string NameOfPreviousPayrollCalendar = "2015/16";
        /// <summary>
        /// start of the payroll calendar
        /// </summary>
        public const string NameOfPayrollCalendar = "2016/17";
        /// <summary>
        /// start of the following payroll calendar
        /// </summary>
        public const string NameOfFollowingPayrollCalendar = "2017/18";
        /// <summary>
        /// start of the payroll year (presumed UTC)
        /// </summary>
        public static readonly DateTime StartOfPayrollCalendar = DateTimeUtilities.Utc(2016, 4, 6);
        /// <summary>
        /// start of the next payroll year (presumed UTC)
        /// </summary>
        public static readonly DateTime StartOfFollowingPayrollCalendar = DateTimeUtilities.Utc(2017, 4, 6);
        /// <summary>
        /// sterling currency symbol
        /// </summary>
        public const string CurrencySymbol = "£";
        /// <summary>
        /// sterling currency hundredth symbol
        /// </summary>
        public const string CurrencyHundredthSymbol = "p";

        #region PeriodType

        /// <summary>
        /// Groups each period type under the weekly or monthly basis. Both the annual conversion
        /// and the revenue dates branch on this basis, so a new PeriodType needs an entry here and
        /// in the length map.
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
        /// converts a period amount to annual equivalent
        /// </summary>
        /// <param name="periodAmount"></param>
        /// <param name="periodType"></param>
        /// <returns></returns>
        public static decimal ConvertToAnnualAmount(decimal periodAmount, PeriodType periodType)
        {
            // The annual factor is periods-per-year of the basis divided by the period length.
            // Fortnight gives 52/2 = 26, so £100 becomes £2,600. Quarter gives 12/3 = 4. The
            // result is rounded to the nearest penny. An unmapped period type throws
            // KeyNotFoundException.
            return (periodAmount * ((decimal)PeriodTypeBasisToNumberInYearMap[PeriodTypeToBasisMap[periodType]] / PeriodTypeToBasisLengthMap[periodType])).RoundToNearestPenny();
        }

        #endregion

        #region HMRC

        /// <summary>
        /// gets the HMRC week number in the payroll calendar for the supplied date
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static int GetHmrcWeekNumber(DateTime dateTime)
        {
            // The range guard keeps the loop from running past week 53. Any date inside the year
            // is found before the boundary moves beyond the following year's start.
            if (dateTime < StartOfPayrollCalendar || dateTime >= Constants.StartOfFollowingPayrollCalendar)
            {
                throw new Exception(string.Format("{0} is not in {1} yax year.", dateTime.ToString("yyyy-MM-dd"), NameOfPayrollCalendar));
            }
            // Week 1 covers the first seven days from the start date. Each loop pass moves the
            // boundary on seven days until the date falls before it. For example, 6 Apr 2016 gives
            // week 1, 13 Apr gives week 2, and 5 Apr 2017 (day 365) gives week 53.
            var hmrcWeekNumber = 1;
            var hmrcWeekStartDate = StartOfPayrollCalendar.AddDays(7);
            do
            {
                if (dateTime < hmrcWeekStartDate) return hmrcWeekNumber;
                hmrcWeekNumber++;
                hmrcWeekStartDate = hmrcWeekStartDate.AddDays(7);
            }
            while (hmrcWeekNumber <= 53);
            // Only reached if the loop exits without returning. That cannot happen for a date that
            // passed the range guard.
            return hmrcWeekNumber;
        }

        /// <summary>
        /// gets the HMRC month number in the payroll calendar for the supplied date
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static int GetHmrcMonthNumber(DateTime dateTime)
        {
            // Dates outside 6 Apr 2016 to 5 Apr 2017 throw, so the loop always finds a month from
            // 1 to 12.
            if (dateTime < StartOfPayrollCalendar || dateTime >= Constants.StartOfFollowingPayrollCalendar)
            {
                throw new Exception(string.Format("{0} is not in {1} yax year.", dateTime.ToString("yyyy-MM-dd"), NameOfPayrollCalendar));
            }
            // Months run from the 6th to the 5th. For example, 6 May 2016 starts month 2, and 6
            // Mar 2017 to 5 Apr 2017 is month 12.
            var hmrcMonthNumber = 1;
            var hmrcMonthStartDate = StartOfPayrollCalendar.AddMonths(1);
            do
            {
                if (dateTime < hmrcMonthStartDate) return hmrcMonthNumber;
                hmrcMonthNumber++;
                hmrcMonthStartDate = hmrcMonthStartDate.AddMonths(1);
            }
            while (hmrcMonthNumber <= 12);
            // Only reached if the loop exits without returning. The range guard prevents that.
            return hmrcMonthNumber;
        }

        /// <summary>
        /// gets the HMRC start date of the supplied period number
        /// </summary>
        /// <param name="periodType"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        public static DateTime GetRevenueStartDate(PeriodType periodType, int number)
        {
            // Monthly-based periods step whole months from 6 April, scaled by the period length.
            // For example, Quarter 2 starts 3 months in, on 6 Jul 2016.
            if (Constants.PeriodTypeToBasisMap[periodType] == PeriodTypeBasis.Monthly)
            {
                return Constants.StartOfPayrollCalendar.AddMonths((number - 1) * Constants.PeriodTypeToBasisLengthMap[periodType]);
            }
            else
            {
                // Weekly-based periods are first turned into the tax week they start on. For
                // example, Fortnight 2 becomes week 3 (starting 20 Apr), and FourWeek 2 becomes
                // week 5 (starting 4 May).
                if (periodType == PeriodType.Fortnight)
                {
                    number = (number * 2) - 1;
                }
                else if (periodType == PeriodType.FourWeek)
                {
                    number = (number * 4) - 3;
                }
                // Week 1 starts on the calendar start itself, hence number - 1. No range check is
                // made, so numbers of zero or below give dates before 6 April.
                return Constants.StartOfPayrollCalendar.AddDays(7 * (number - 1));
            }
        }

        /// <summary>
        /// gets the HMRC end date of the supplied period number
        /// </summary>
        /// <param name="periodType"></param>
        /// <param name="number"></param>
        /// <param name="keepInTaxYear"></param>
        /// <returns></returns>
        public static DateTime GetRevenueEndDate(PeriodType periodType, int number, bool keepInTaxYear = true)
        {
            // The end is the day before the next period starts. For example, Month 12 ends 6 Apr
            // 2017 minus one day, which is 5 Apr 2017.
            if (Constants.PeriodTypeToBasisMap[periodType] == PeriodTypeBasis.Monthly)
            {
                var end = Constants.StartOfPayrollCalendar.AddMonths(number * Constants.PeriodTypeToBasisLengthMap[periodType]).AddDays(-1);
                // With keepInTaxYear, the end is capped at 5 Apr 2017. Otherwise the maximum UTC
                // value leaves the computed end unchanged.
                return DateTimeUtilities.Min(end, keepInTaxYear ? Constants.StartOfFollowingPayrollCalendar.AddDays(-1) : DateTimeUtilities.UtcMaxValue);
            }
            else
            {
                // Converts to the last tax week the period covers. For example, Fortnight 2
                // becomes week 4, which ends 6 Apr + 27 days = 3 May 2016.
                if (periodType == PeriodType.Fortnight)
                {
                    number = number * 2;
                }
                else if (periodType == PeriodType.FourWeek)
                {
                    number = number * 4;
                }
                // Week 53 computes 6 Apr 2016 + 370 days. That falls past the year end, so the cap
                // below brings it back to 5 Apr 2017 when keepInTaxYear is true.
                var end = Constants.StartOfPayrollCalendar.AddDays((7 * number) - 1);
                return DateTimeUtilities.Min(end, keepInTaxYear ? Constants.StartOfFollowingPayrollCalendar.AddDays(-1) : DateTimeUtilities.UtcMaxValue);
            }
        }
        #endregion
        /// <summary>
        /// tax related contstants of the tax year
        /// </summary>
        public static class Tax
        {
            public const string UniqueTaxReferencePattern = @"[0-9]{10}";
            public const string TaxCodePattern = @"(S?[1-9][0-9]{0,5}[LMNPTY])|(S?BR)|(S?0T)|(NT)|(S?D[01])|(S?[K][1-9][0-9]{0,5})";
            /// <summary>
            /// tax bands
            /// </summary>
            public static Dictionary<TaxBandType, TaxBand[]> Bands;
            /// <summary>
            /// tax band basic rate indices
            /// </summary>
            public static Dictionary<TaxBandType, int> BasicRateIndices;
            /// <summary>
            /// overriding regulatory limit expressed as a fraction of the relevant pay
            /// </summary>
            public static readonly decimal OverridingRegulatoryLimit = 0.5M;
            /// <summary>
            /// previous emergency tax code
            /// </summary>
            public const string PreviousEmergencyTaxCode = "1060L";
            /// <summary>
            /// emergency tax code
            /// </summary>
            public const string EmergencyTaxCode = "1100L";
            /// <summary>
            /// Builds the bands once, on first use of Tax. Each band array is ordered by ascending
            /// limits, with decimal.MaxValue as the open top of the last band.
            /// </summary>
            static Tax()
            {
                Bands = new Dictionary<TaxBandType, TaxBand[]>();
                // Each band's upper limit equals the next band's lower limit, so the bands leave
                // no gap and do not overlap.
                Bands[TaxBandType.Standard] = new TaxBand[]
                {
                    new TaxBand { LowerLimit = 0, UpperLimit = 32000, Rate = 0.2M },
                    new TaxBand { LowerLimit = 32000, UpperLimit = 150000, Rate = 0.4M },
                    new TaxBand { LowerLimit = 150000, UpperLimit = decimal.MaxValue, Rate = 0.45M }
                };
                // This table holds the same figures as the standard bands but stays a separate
                // array, so it can change without affecting the standard table.
                Bands[TaxBandType.ScottishVariableRate] = new TaxBand[]
                {
                    new TaxBand { LowerLimit = 0, UpperLimit = 32000, Rate = 0.2M },
                    new TaxBand { LowerLimit = 32000, UpperLimit = 150000, Rate = 0.4M },
                    new TaxBand { LowerLimit = 150000, UpperLimit = decimal.MaxValue, Rate = 0.45M }
                };
                // Each index points into the matching Bands array. Index 0 is the 20% band for
                // both types.
                BasicRateIndices = new Dictionary<TaxBandType, int>()
                {
                    { TaxBandType.Standard, 0 },
                    { TaxBandType.ScottishVariableRate, 0 }
                };
            }
            /// <summary>
            /// upgrades previous tax code to new legislation tax codes
            /// </summary>
            /// <param name="previousTaxCode"></param>
            /// <returns></returns>
            public static string UpgradeTaxCode(string previousTaxCode)
            {
                // Only plain numeric L, M and N codes are raised. Prefixed codes such as S or K,
                // and all other suffixes, come back unchanged. For example, 1060L becomes 1100L,
                // matching the two emergency codes above.
                if (Regex.IsMatch(previousTaxCode, "^[1-9][0-9]{0,5}L$"))
                {
                    // The numeric part is parsed, increased and written back with its original
                    // suffix letter. Up to six digits always fits in an int, so the parse cannot
                    // overflow.
                    return (int.Parse(previousTaxCode.Substring(0, previousTaxCode.Length - 1)) + 40).ToString() + previousTaxCode[previousTaxCode.Length - 1];
                }
                else if (Regex.IsMatch(previousTaxCode, "^[1-9][0-9]{0,5}M$"))
                {
                    // M codes rise by 44. For example, 1166M becomes 1210M.
                    return (int.Parse(previousTaxCode.Substring(0, previousTaxCode.Length - 1)) + 44).ToString() + previousTaxCode[previousTaxCode.Length - 1];
                }
                else if (Regex.IsMatch(previousTaxCode, "^[1-9][0-9]{0,5}N$"))
                {
                    // N codes rise by 36. For example, 954N becomes 990N.
                    return (int.Parse(previousTaxCode.Substring(0, previousTaxCode.Length - 1)) + 36).ToString() + previousTaxCode[previousTaxCode.Length - 1];
                }
                else return previousTaxCode;
            }
            /// <summary>
            /// checks x of the supplied x/y 10-digit utr for a valid modulo 11 checksum
            /// </summary>
            /// <param name="value"></param>
            /// <returns></returns>
            public static bool IsValidUniqueTaxReference(string value)
            {
                // Null or empty returns false rather than throwing, so callers can pass optional
                // fields straight in.
                if (string.IsNullOrEmpty(value)) return false;
                // The pattern is anchored here because the constant itself is unanchored. Without
                // the anchors, an eleven-digit string or one with surrounding text would pass
                // through to the digit parsing.
                if (!Regex.IsMatch(value, "^" + UniqueTaxReferencePattern + "$")) return false;
                // Only the nine digits after the first feed the checksum. The pattern check above
                // guarantees exactly ten digits, so every character parses and there are nine
                // entries for the nine weights.
                var integers = value.Substring(1).ToCharArray().Select(e => int.Parse(e.ToString())).ToArray();
                // Weights 6,7,8,9,10,5,4,3,2 apply to the nine digits after the first. For
                // "1234567890" the products are 12+21+32+45+60+35+32+27+0 = 264, and 264 mod 11 =
                // 0.
                var sumOfProducts = new int[] { 6, 7, 8, 9, 10, 5, 4, 3, 2 }.Select((x, y) => integers[y] * x).Sum();
                // Truncated division plus the subtraction below gives the non-negative remainder
                // of a non-negative sum, the same as sumOfProducts % 11.
                var divisionResult = (int)Math.Truncate(Convert.ToDecimal(sumOfProducts) / Convert.ToDecimal(11));
                var moduloResult = sumOfProducts - (divisionResult * 11);
                // The remainder indexes the eleven-entry table, and the first digit must equal
                // that entry. In the example, index 0 gives 2, so a leading 1 fails. The remainder
                // is always in 0..10, so the index stays in range.
                return int.Parse(value.Substring(0, 1)) == new int[] { 2, 1, 9, 8, 7, 6, 5, 4, 3, 2, 1 }[moduloResult];
            }
        }

        /// <summary>
        /// nic related contstants of the tax year
        /// </summary>
        public static class Nic
        {
            /// <summary>
            /// NI number pattern
            /// </summary>
            public const string UkNinoPattern = @"([ACEHJLMOPRSWXY][A-CEGHJ-NPR-TW-Z]|B[A-CEHJ-NPR-TW-Z]|G[ACEGHJ-NPR-TW-Z]|[KT][A-CEGHJ-MPR-TW-Z]|N[A-CEGHJL-NPR-SW-Z]|Z[A-CEGHJ-NPR-TW-Y]) ?[0-9]{2} ?[0-9]{2} ?[0-9]{2} ?[A-D ]";
            /// <summary>
            /// minimum age for prima facie an employee to liable to NI
            /// </summary>
            public const int MinimumAge = 16;
            /// <summary>
            /// maximum age for prima facie an employee to liable to NI
            /// </summary>
            public const int MaximumAge = 65;
            /// <summary>
            /// class 1 a expresssed as a decimal from 0-1 rounded to the nearest second decimal place
            /// </summary>
            public static readonly decimal Class1ARate = 138 / 1000M;
            /// <summary>
            /// NI earnings limits 2016/17
            /// </summary>
            public static Dictionary<NationalInsuranceEarningsLimitType, Dictionary<PeriodTypeBasis, decimal>> EarningsLimits;
            /// <summary>
            /// NI employee rates 2016/17
            /// </summary>
            public static Dictionary<NationalInsuranceEarningsLimitType, Dictionary<NationalInsuranceTable, decimal>> EmployeeRates;
            /// <summary>
            /// NI employer rates 2016/17
            /// </summary>
            public static Dictionary<NationalInsuranceEarningsLimitType, Dictionary<NationalInsuranceTable, decimal>> EmployerRates;
            /// <summary>
            /// national insurance table priorities - relevant where there are mulitiple valid tables for any one person, which is expected for an apprentice in particular
            /// </summary>
            public static Dictionary<NationalInsuranceTable, int> TablePriority;
            /// <summary>
            /// employment allowance usage limit
            /// </summary>
            public static readonly decimal EmploymentAllowanceLimit = 3000;
            /// <summary>
            /// All rate dictionaries are keyed by the same earnings limit types and hold every
            /// table letter. Lookups for any listed table and limit type therefore never miss.
            /// </summary>
            static Nic()
            {
                EarningsLimits = new Dictionary<NationalInsuranceEarningsLimitType, Dictionary<PeriodTypeBasis, decimal>>();
                // The zero limit and the decimal.MaxValue limit at the other end act as bounds
                // around the real thresholds.
                EarningsLimits[NationalInsuranceEarningsLimitType.Unliable] = new Dictionary<PeriodTypeBasis, decimal>() 
                { 
                    { PeriodTypeBasis.Weekly, 0M }, 
                    { PeriodTypeBasis.Monthly, 0M },
                    { PeriodTypeBasis.Yearly, 0M } 
                };
                // The weekly, monthly and yearly figures are separate values, not derived from one
                // another. For example, 112 × 52 = 5,824 matches the yearly figure, but the
                // monthly 486 is its own figure.
                EarningsLimits[NationalInsuranceEarningsLimitType.LowerEarningsLimit] = new Dictionary<PeriodTypeBasis, decimal>() 
                { 
                    { PeriodTypeBasis.Weekly, 112M }, 
                    { PeriodTypeBasis.Monthly, 486M },
                    { PeriodTypeBasis.Yearly, 5824M } 
                };
                EarningsLimits[NationalInsuranceEarningsLimitType.PrimaryThreshold] = new Dictionary<PeriodTypeBasis, decimal>() 
                { 
                    { PeriodTypeBasis.Weekly, 155M }, 
                    { PeriodTypeBasis.Monthly, 672M },
                    { PeriodTypeBasis.Yearly, 8060M } 
                };
                EarningsLimits[NationalInsuranceEarningsLimitType.SecondaryThreshold] = new Dictionary<PeriodTypeBasis, decimal>() 
                { 
                    { PeriodTypeBasis.Weekly, 156M }, 
                    { PeriodTypeBasis.Monthly, 676M },
                    { PeriodTypeBasis.Yearly, 8112M } 
                };
                EarningsLimits[NationalInsuranceEarningsLimitType.UpperEarningsLimit] = new Dictionary<PeriodTypeBasis, decimal>() 
                { 
                    { PeriodTypeBasis.Weekly, 827M }, 
                    { PeriodTypeBasis.Monthly, 3583M },
                    { PeriodTypeBasis.Yearly, 43000M } 
                };
                // decimal.MaxValue marks the band with no ceiling.
                EarningsLimits[NationalInsuranceEarningsLimitType.AboveUpperEarningsLimit] = new Dictionary<PeriodTypeBasis, decimal>() 
                { 
                    { PeriodTypeBasis.Weekly, decimal.MaxValue }, 
                    { PeriodTypeBasis.Monthly, decimal.MaxValue },
                    { PeriodTypeBasis.Yearly, decimal.MaxValue } 
                };
                EmployeeRates = new Dictionary<NationalInsuranceEarningsLimitType, Dictionary<NationalInsuranceTable, decimal>>();
                EmployeeRates[NationalInsuranceEarningsLimitType.Unliable] = new Dictionary<NationalInsuranceTable, decimal>() 
                { 
                    { NationalInsuranceTable.A, 0M },
                    { NationalInsuranceTable.B, 0M },
                    { NationalInsuranceTable.C, 0M },
                    { NationalInsuranceTable.H, 0M },
                    { NationalInsuranceTable.J, 0M },
                    { NationalInsuranceTable.M, 0M },
                    { NationalInsuranceTable.X, 0M },
                    { NationalInsuranceTable.Z, 0M }
                };
                EmployeeRates[NationalInsuranceEarningsLimitType.LowerEarningsLimit] = new Dictionary<NationalInsuranceTable, decimal>() 
                { 
                    { NationalInsuranceTable.A, 0M },
                    { NationalInsuranceTable.B, 0M },
                    { NationalInsuranceTable.C, 0M },
                    { NationalInsuranceTable.H, 0M },
                    { NationalInsuranceTable.J, 0M },
                    { NationalInsuranceTable.M, 0M },
                    { NationalInsuranceTable.X, 0M },
                    { NationalInsuranceTable.Z, 0M }
                };
                EmployeeRates[NationalInsuranceEarningsLimitType.PrimaryThreshold] = new Dictionary<NationalInsuranceTable, decimal>() 
                { 
                    { NationalInsuranceTable.A, 0M },
                    { NationalInsuranceTable.B, 0M },
                    { NationalInsuranceTable.C, 0M },
                    { NationalInsuranceTable.H, 0M },
                    { NationalInsuranceTable.J, 0M },
                    { NationalInsuranceTable.M, 0M },
                    { NationalInsuranceTable.X, 0M },
                    { NationalInsuranceTable.Z, 0M }
                };
                // Employee rates keyed at the secondary threshold and at the upper earnings limit
                // hold the main rate (12% on table A). Above the upper limit the rate falls to 2%.
                EmployeeRates[NationalInsuranceEarningsLimitType.SecondaryThreshold] = new Dictionary<NationalInsuranceTable, decimal>() 
                { 
                    { NationalInsuranceTable.A, 0.12M },
                    { NationalInsuranceTable.B, 0.0585M },
                    { NationalInsuranceTable.C, 0M },
                    { NationalInsuranceTable.H, 0.12M },
                    { NationalInsuranceTable.J, 0.02M },
                    { NationalInsuranceTable.M, 0.12M },
                    { NationalInsuranceTable.X, 0M },
                    { NationalInsuranceTable.Z, 0.02M }
                };
                EmployeeRates[NationalInsuranceEarningsLimitType.UpperEarningsLimit] = new Dictionary<NationalInsuranceTable, decimal>() 
                { 
                    { NationalInsuranceTable.A, 0.12M },
                    { NationalInsuranceTable.B, 0.0585M },
                    { NationalInsuranceTable.C, 0M },
                    { NationalInsuranceTable.H, 0.12M },
                    { NationalInsuranceTable.J, 0.02M },
                    { NationalInsuranceTable.M, 0.12M },
                    { NationalInsuranceTable.X, 0M },
                    { NationalInsuranceTable.Z, 0.02M }
                };
                EmployeeRates[NationalInsuranceEarningsLimitType.AboveUpperEarningsLimit] = new Dictionary<NationalInsuranceTable, decimal>() 
                { 
                    { NationalInsuranceTable.A, 0.02M },
                    { NationalInsuranceTable.B, 0.02M },
                    { NationalInsuranceTable.C, 0M },
                    { NationalInsuranceTable.H, 0.02M },
                    { NationalInsuranceTable.J, 0.02M },
                    { NationalInsuranceTable.M, 0.02M },
                    { NationalInsuranceTable.X, 0M },
                    { NationalInsuranceTable.Z, 0.02M }
                };
                EmployerRates = new Dictionary<NationalInsuranceEarningsLimitType, Dictionary<NationalInsuranceTable, decimal>>();
                EmployerRates[NationalInsuranceEarningsLimitType.Unliable] = new Dictionary<NationalInsuranceTable, decimal>() 
                { 
                    { NationalInsuranceTable.A, 0M },
                    { NationalInsuranceTable.B, 0M },
                    { NationalInsuranceTable.C, 0M },
                    { NationalInsuranceTable.H, 0M },
                    { NationalInsuranceTable.J, 0M },
                    { NationalInsuranceTable.M, 0M },
                    { NationalInsuranceTable.X, 0M },
                    { NationalInsuranceTable.Z, 0M }
                };
                EmployerRates[NationalInsuranceEarningsLimitType.LowerEarningsLimit] = new Dictionary<NationalInsuranceTable, decimal>() 
                { 
                    { NationalInsuranceTable.A, 0M },
                    { NationalInsuranceTable.B, 0M },
                    { NationalInsuranceTable.C, 0M },
                    { NationalInsuranceTable.H, 0M },
                    { NationalInsuranceTable.J, 0M },
                    { NationalInsuranceTable.M, 0M },
                    { NationalInsuranceTable.X, 0M },
                    { NationalInsuranceTable.Z, 0M }
                };
                EmployerRates[NationalInsuranceEarningsLimitType.PrimaryThreshold] = new Dictionary<NationalInsuranceTable, decimal>() 
                { 
                    { NationalInsuranceTable.A, 0M },
                    { NationalInsuranceTable.B, 0M },
                    { NationalInsuranceTable.C, 0M },
                    { NationalInsuranceTable.H, 0M },
                    { NationalInsuranceTable.J, 0M },
                    { NationalInsuranceTable.M, 0M },
                    { NationalInsuranceTable.X, 0M },
                    { NationalInsuranceTable.Z, 0M }
                };
                EmployerRates[NationalInsuranceEarningsLimitType.SecondaryThreshold] = new Dictionary<NationalInsuranceTable, decimal>() 
                { 
                    { NationalInsuranceTable.A, 0M },
                    { NationalInsuranceTable.B, 0M },
                    { NationalInsuranceTable.C, 0M },
                    { NationalInsuranceTable.H, 0M },
                    { NationalInsuranceTable.J, 0M },
                    { NationalInsuranceTable.M, 0M },
                    { NationalInsuranceTable.X, 0M },
                    { NationalInsuranceTable.Z, 0M }
                };
                // Employer tables H, M and Z hold 0 at the upper earnings limit but 0.138 above
                // it. Table X is 0 throughout.
                EmployerRates[NationalInsuranceEarningsLimitType.UpperEarningsLimit] = new Dictionary<NationalInsuranceTable, decimal>() 
                { 
                    { NationalInsuranceTable.A, 0.138M },
                    { NationalInsuranceTable.B, 0.138M },
                    { NationalInsuranceTable.C, 0.138M },
                    { NationalInsuranceTable.H, 0M },
                    { NationalInsuranceTable.J, 0.138M },
                    { NationalInsuranceTable.M, 0M },
                    { NationalInsuranceTable.X, 0M },
                    { NationalInsuranceTable.Z, 0M }
                };
                EmployerRates[NationalInsuranceEarningsLimitType.AboveUpperEarningsLimit] = new Dictionary<NationalInsuranceTable, decimal>() 
                { 
                    { NationalInsuranceTable.A, 0.138M },
                    { NationalInsuranceTable.B, 0.138M },
                    { NationalInsuranceTable.C, 0.138M },
                    { NationalInsuranceTable.H, 0.138M },
                    { NationalInsuranceTable.J, 0.138M },
                    { NationalInsuranceTable.M, 0.138M },
                    { NationalInsuranceTable.X, 0M },
                    { NationalInsuranceTable.Z, 0.138M }
                };
                // Used to choose between several valid tables for one person. X carries
                // int.MaxValue so that it sits at the extreme of the ordering.
                TablePriority = new Dictionary<NationalInsuranceTable, int>()
                { 
                    { NationalInsuranceTable.A, 2 },
                    { NationalInsuranceTable.B, 1 },
                    { NationalInsuranceTable.C, 3 },
                    { NationalInsuranceTable.H, 5 },
                    { NationalInsuranceTable.J, 4 },
                    { NationalInsuranceTable.M, 2 },
                    { NationalInsuranceTable.X, int.MaxValue },
                    { NationalInsuranceTable.Z, 4 }
                };
            }
            /// <summary>
            /// returns the national insurance table for the supplied age/circumstance criteria
            /// </summary>
            /// <param name="age"></param>
            /// <param name="circumstance"></param>
            /// <returns></returns>
            public static NationalInsuranceTable DiscernNationalInsuranceTable(int age, int circumstance)
            {
                // Order matters here. X wins over every other rule, and the age 3 check comes
                // before any circumstance test, so C ignores circumstance.
                if (age == 2 || circumstance == 2) return NationalInsuranceTable.X;
                if (age == 3) return NationalInsuranceTable.C;
                // Age 4 has its own mapping. Circumstance 3 gives Z here, not J, and anything
                // unmatched falls to M instead of A.
                if (age == 4)
                {
                    if (circumstance == 3) return NationalInsuranceTable.Z;
                    if (circumstance == 4) return NationalInsuranceTable.H;
                    if (circumstance == 5) return NationalInsuranceTable.B;
                    return NationalInsuranceTable.M;
                }
                // For any other age, circumstances 3, 4 and 5 map to J, H and B. Every remaining
                // case defaults to A.
                if (circumstance == 3) return NationalInsuranceTable.J;
                if (circumstance == 4) return NationalInsuranceTable.H;
                if (circumstance == 5) return NationalInsuranceTable.B;
                return NationalInsuranceTable.A;
            }
            /// <summary>
            /// formats the specified string into a valid NI number if possible, null if not satisfiable
            /// </summary>
            /// <param name="nino"></param>
            /// <returns></returns>
            public static string FormatNino(string nino)
            {
                // Null input returns null rather than throwing.
                if (nino == null) return null;
                // Uppercases the input and strips everything except letters and digits. For
                // example, "ab 12-34-56 c" becomes "AB123456C".
                nino = Regex.Replace(nino.ToUpper(), "[^A-Z0-9]+", "");
                // Eight characters means no suffix letter. A space stands in for the suffix, which
                // the pattern's [A-D ] accepts.
                if (nino.Length == 8 || nino.Length == 9)
                {
                    // For example, "AB123456C" becomes "AB 12 34 56 C".
                    nino = string.Format("{0} {1} {2} {3} {4}", nino.Substring(0, 2), nino.Substring(2, 2), nino.Substring(4, 2), nino.Substring(6, 2), nino.Length == 8 ? " " : nino.Substring(8));
                }
                // Returns null when the result fails the pattern, including input of any other
                // length, which skips the regrouping above.
                if (!StringUtilities.IsMatch(nino, UkNinoPattern, true, RegexOptions.None)) return null;
                return nino;
            }

        }

        /// <summary>
        /// student loan repayment plan contstants
        /// </summary>
        public static class StudentLoan
        {
            /// <summary>
            /// student loan plan 1
            /// </summary>
            public static readonly decimal Plan1AnnualTheshold = 17495;
            /// <summary>
            /// student loan plan 2
            /// </summary>
            public static readonly decimal Plan2AnnualTheshold = 21000;
            /// <summary>
            /// student loan repayment percentage rate
            /// </summary>
            public static readonly decimal Rate = 0.09M;
        }

        /// <summary>
        /// parental leave
        /// </summary>
        public static class ParentingLeave
        {
            /// <summary>
            /// number of weeks before the expected week of confinement or first day of placement at which average weekly earnings is calculated
            /// </summary>
            public const int AweWeeks = 8;
            /// <summary>
            /// 90% of average weekly earnings
            /// </summary>
            public static readonly decimal AweBasedRatePercentage = 0.9M;
            /// <summary>
            /// 92% of the lesser of the fixed nominal rate, or 90% of average weekly earnings
            /// </summary>
            public static readonly decimal StandardRecoveryRate = 0.92M;
            /// <summary>
            /// nic compensation rate
            /// </summary>
            public static readonly decimal NicCompensationRate = 0.03M;
            /// <summary>
            /// shpp fixed rates
            /// </summary>
            public static readonly Dictionary<DateTime, decimal> WeeklyRates = new Dictionary<DateTime, decimal>
            {
                { DateTimeUtilities.Utc(2016, 4, 3), 139.58M },
                { DateTimeUtilities.Utc(2015, 4,  5), 139.58M },
                { DateTimeUtilities.Utc(2014, 4,  6), 138.18M },
                { DateTimeUtilities.Utc(2013, 4,  7), 136.78M },
                { DateTimeUtilities.Utc(2012, 4,  1), 135.45M },
                { DateTimeUtilities.UtcMinValue,      124.88M }
            };
            /// <summary>
            /// nic earnings limits for (shpp) applicable date ranges
            /// </summary>
            public static readonly Dictionary<DateTime, decimal> ApplicableLowerEarningsLimits = new Dictionary<DateTime, decimal>
            {
                { DateTimeUtilities.Utc(2012, 7, 14), 102M },
                { DateTimeUtilities.Utc(2013, 7, 13), 107M },
                { DateTimeUtilities.Utc(2014, 7, 19), 109M },
                { DateTimeUtilities.Utc(2015, 7, 18), 111M },
                { DateTimeUtilities.Utc(2016, 7, 16), 112M },
                { DateTimeUtilities.Utc(2017, 7, 15), 112M }
            };
            /// <summary>
            /// nic earnings limits for (shpp) applicable date ranges for adoption
            /// </summary>
            public static readonly Dictionary<DateTime, decimal> ApplicableLowerEarningsLimitsForAdoption = new Dictionary<DateTime, decimal>
            {
                { DateTimeUtilities.Utc(2012, 3, 31), 102M },
                { DateTimeUtilities.Utc(2013, 4,  6), 107M },
                { DateTimeUtilities.Utc(2014, 4,  5), 109M },
                { DateTimeUtilities.Utc(2015, 4,  4), 111M },
                { DateTimeUtilities.Utc(2016, 4,  2), 112M },
                { DateTimeUtilities.Utc(2017, 4,  1), 112M }
            };
            /// <summary>
            /// determines whether average weekly earnings qualifies this shpp calculation, based on applicable lower earnings limits (nic module) for the (supplied expected week of confinement or date of placement) date
            /// </summary>
            /// <param name="averageWeeklyEarnings"></param>
            /// <param name="birthDate"></param>
            /// <returns></returns>
            public static bool IsQualifyingAverageWeeklyEarnings(decimal averageWeeklyEarnings, DateTime birthDate)
            {
                // Returns on the first entry, in enumeration order, whose date is on or after
                // birthDate, comparing the earnings with that entry's limit. A date after every
                // key returns false.
                foreach (var pair in ApplicableLowerEarningsLimits)
                {
                    if (birthDate <= pair.Key) return averageWeeklyEarnings >= pair.Value;
                }
                return false;
            }
            /// <summary>
            /// determines whether average weekly earnings qualifies this shpp calculation, based on applicable lower earnings limits (nic module) for the (supplied matching) date
            /// </summary>
            /// <param name="averageWeeklyEarnings"></param>
            /// <param name="matchingDate"></param>
            /// <returns></returns>
            public static bool IsQualifyingAverageWeeklyEarningsForAdoption(decimal averageWeeklyEarnings, DateTime matchingDate)
            {
                // Same rule as above, applied to the adoption matching date against the adoption
                // limits.
                foreach (var pair in ApplicableLowerEarningsLimitsForAdoption)
                {
                    if (matchingDate <= pair.Key) return averageWeeklyEarnings >= pair.Value;
                }
                return false;
            }
        }

        /// <summary>
        /// shared parental pay constants of the tax year
        /// </summary>
        public static class Shpp
        {
            /// <summary>
            /// shared parental pay minimum entitlement weeks
            /// </summary>
            public const int MinimumWeeks = 1;
            /// <summary>
            /// shared parental pay maximum entitlement weeks
            /// </summary>
            public const int MaximumWeeks = 52;
            /// <summary>
            /// allotment of shpp is allowed to be split into chunks with up to this many days without shpp as maternity leave
            /// </summary>
            public const int AllowableSplitDays = 20;
            /// <summary>
            /// returns the shpp statutory pay weeks
            /// </summary>
            /// <param name="curtailmentDate"></param>
            /// <param name="dateOfDeath"></param>
            /// <returns></returns>
            public static int GetMaximumStatutoryPayWeeks(DateTime curtailmentDate, DateTime? dateOfDeath)
            {
                // Comparing a nullable with a DateTime is false when dateOfDeath is null. A
                // missing death date, or one after the curtailment date, gives 37.
                if (dateOfDeath != null && dateOfDeath <= curtailmentDate) return 39;
                return 37;
            }
        }

        /// <summary>
        /// statutory sick pay constants of the tax year
        /// </summary>
        public static class Ssp
        {
            /// <summary>
            /// waiting days
            /// </summary>
            public const int WaitingDays = 3;
            /// <summary>
            /// minimum period of incapacity to work
            /// </summary>
            public const int PeriodOfIncapacityToWorkMinimumDays = 4;
            /// <summary>
            /// number of days an IncapacityOfWorkLink can cover
            /// </summary>
            public const int MaximumLinkDays = 56;
            /// <summary>
            /// number of years an IncapacityOfWorkLink can cover
            /// </summary>
            public const int MaximumLinkYears = 3;
            /// <summary>
            /// the maximum number of weeks that statutory sick pay can be paid
            /// </summary>
            public static readonly decimal MaximumPayableWeeks = 28;
            /// <summary>
            /// the duration of the earnings period to be used during the calculation of the sspw
            /// </summary>
            public const int AverageWeeklyEarningsWeeks = 8;
            /// <summary>
            /// sspw fixed rates
            /// </summary>
            public static readonly Dictionary<DateTime, decimal> WeeklyRates = new Dictionary<DateTime, decimal>
            {
                { DateTimeUtilities.Utc(2016, 4, 6), 88.45M },
                { DateTimeUtilities.Utc(2015, 4, 6), 88.45M },
                { DateTimeUtilities.Utc(2014, 4, 6), 87.55M },
                { DateTimeUtilities.Utc(2013, 4, 6), 86.70M },
                { DateTimeUtilities.Utc(2012, 4, 6), 85.85M },
                { DateTimeUtilities.Utc(2011, 4, 6), 81.60M },
                { DateTimeUtilities.Utc(2010, 4, 6), 79.15M }
            };
        }

        /// <summary>
        /// attachment order constants of the tax year
        /// </summary>
        public static class AttachmentOrders
        {
            /// <summary>
            /// the charge made for administering deductions from earnings in respect of the order
            /// </summary>
            public static readonly decimal AdministrationCharge = 1.0M;
            /// <summary>
            /// The amount of a person’s earnings on which an attachment of earnings order must not be made in Scotland on him/her is: 13.64% of Standard Net Earnings (the Protected Earnings Rate).
            /// </summary>
            public static readonly decimal ScottishCmaProtectedEarningsRate = 13.64M;
            /// <summary>
            /// The amount of a person’s earnings on which an attachment of earnings order must not be made for Child Maintenance
            /// </summary>
            public static readonly decimal DeaProtectedEarningsRate = 0.6M;
        }

        /// <summary>
        /// annual leave constants of the tax year
        /// </summary>
        public static class AnnualLeave
        {
            /// <summary>
            /// the number of statutory annual leave days applicable to a typcial year
            /// </summary>
            public const int DefaultNumberOfAnnualLeaveDaysInYear = 28;
            /// <summary>
            /// statutory holiday weeks allowance per year
            /// </summary>
            public static readonly decimal HolidayWeeksAllowance = 5.6M;
            /// <summary>
            /// statutory holiday hours accrued per hour worked
            /// </summary>
            public static readonly decimal HolidayHoursAllowance = 0.1207M;
            /// <summary>
            /// use this constant to set daily allowances to ensure that the full (entire) allowance can be spread evenly over the thetypical working days of the week when fewer than seven working days are typically worked, ie... this is seven-and-a-half hours
            /// </summary>
            public static readonly decimal DefaultNumberOfHoursInDay = 7.5M;
        }

        /// <summary>
        /// rti submissions constants of the tax year
        /// </summary>
        public static class Rti
        {
            /// <summary>
            /// the minimum number of employees necessary for an employer to instruct employee level reporting in FPS data
            /// </summary>
            public const int NumberOfEmployeesInNvr = 100;
            /// <summary>
            /// the minimum number of subcontractors necessary for a contractor to instruct individual level reporting in CIS data
            /// </summary>
            public const int NumberOfSubcontractorsInCisReq = 100;
            /// <summary>
            /// the latest date on which HMRC will acknowledge a Full Payment Submission (FPS)
            /// </summary>
            public static readonly DateTime LatestFpsDate = DateTimeUtilities.Utc(Constants.StartOfFollowingPayrollCalendar.Year, 4, 19);
            /// <summary>
            /// the earliest date on which HMRC will acknowledge an End of Year Update (FPS)
            /// </summary>
            public static readonly DateTime EarliestEyuDate = DateTimeUtilities.Utc(Constants.StartOfFollowingPayrollCalendar.Year, 4, 20);
        }

        /// <summary>
        /// auto enrolment constants of the tax year
        /// </summary>
        public static class AutoEnrolment
        {
            /// <summary>
            /// minimum worker age
            /// </summary>
            public const int AgeLowerLimit = 16;
            /// <summary>
            /// start age for employer duties
            /// </summary>
            public const int AgeEligibleJobholderTrigger = 22;
            /// <summary>
            /// maximum worker age
            /// </summary>
            public const int AgeUpperLimit = 74;
            /// <summary>
            /// the maximum weeks that an eligible jobholder has to opt out
            /// </summary>
            public const int MaxWeeksToOptOut = 16;
            /// <summary>
            /// minimum qualifying earnings for pay period  types by payroll calendar 2016
            /// </summary>
            public static Dictionary<PeriodType, decimal> QualifyingEarningsLowerLimit;
            /// <summary>
            /// qualifying earnings threshold above which earnings must fall for automatic enrolment staging duties for pay period  types by payroll calendar 2016
            /// </summary>
            public static Dictionary<PeriodType, decimal> QualifyingEarningsEligibleJobholderTrigger;
            /// <summary>
            /// upper limit of auto enrolable earnings for pay period  types by payroll calendar 2016
            /// </summary>
            public static Dictionary<PeriodType, decimal> QualifyingEarningsUpperLimit;
            /// <summary>
            /// first phase of staging occurs from 1st October 2012
            /// </summary>
            public static readonly DateTime Phase1StartDate = DateTimeUtilities.Utc(2012, 10, 1);
            /// <summary>
            /// first phase employer contribution rate (not statutory minimum - 1%)
            /// </summary>
            public static readonly decimal Phase1EmployerContributionRate = 1;
            /// <summary>
            /// first phase ee contribution rate (not statutory minimum - 1%)
            /// </summary>
            public static readonly decimal Phase1EmployeeContributionRate = 1;
            /// <summary>
            /// second phase of staging occurs from 6th April 2018
            /// </summary>
            public static readonly DateTime Phase2StartDate = DateTimeUtilities.Utc(2018, 4, 6);
            /// <summary>
            /// second phase employer contribution rate (not statutory minimum - 2%)
            /// </summary>
            public static readonly decimal Phase2EmployerContributionRate = 2;
            /// <summary>
            /// second phase contribution rate (not statutory minimum - 3%)
            /// </summary>
            public static readonly decimal Phase2EmployeeContributionRate = 3;
            /// <summary>
            /// third and final phase of staging occurs from 6th April 2019
            /// </summary>
            public static readonly DateTime Phase3StartDate = DateTimeUtilities.Utc(2019, 4, 6);
            /// <summary>
            /// third phase employer contribution rate (not statutory minimum - 3%)
            /// </summary>
            public static readonly decimal Phase3EmployerContributionRate = 3;
            /// <summary>
            /// third phase contribution rate (not statutory minimum - 5%)
            /// </summary>
            public static readonly decimal Phase3EmployeeContributionRate = 5;
            /// <summary>
            /// The fortnight and four-week figures are exact multiples of the weekly ones. For
            /// example, 112 × 2 = 224 and 112 × 4 = 448, while the quarter is the yearly figure
            /// divided by 4 (5824 / 4 = 1456).
            /// </summary>
            static AutoEnrolment()
            {
                // The lower limit per week and per month equals the NIC lower earnings limit, and
                // the yearly figure is 5,824.
                AutoEnrolment.QualifyingEarningsLowerLimit = new Dictionary<PeriodType, decimal> 
                { 
                    { PeriodType.Week,       112M }, 
                    { PeriodType.Fortnight,  224M }, 
                    { PeriodType.FourWeek,   448M }, 
                    { PeriodType.Month,      486M }, 
                    { PeriodType.Quarter,   1456M }, 
                    { PeriodType.TwelveMonth,5824M } 
                };
                // The yearly trigger of 10,000 divided by 12 gives the monthly 833, and divided by
                // 4 gives the quarterly 2,499, both truncated rather than rounded.
                AutoEnrolment.QualifyingEarningsEligibleJobholderTrigger = new Dictionary<PeriodType, decimal> 
                { 
                    { PeriodType.Week,       192M }, 
                    { PeriodType.Fortnight,  384M }, 
                    { PeriodType.FourWeek,   768M }, 
                    { PeriodType.Month,      833M }, 
                    { PeriodType.Quarter,   2499M }, 
                    { PeriodType.TwelveMonth,10000M } 
                };
                // These figures equal the NIC upper earnings limits: weekly 827, monthly 3,583 and
                // yearly 43,000.
                AutoEnrolment.QualifyingEarningsUpperLimit = new Dictionary<PeriodType, decimal> 
                { 
                    { PeriodType.Week,       827M }, 
                    { PeriodType.Fortnight, 1654M }, 
                    { PeriodType.FourWeek,  3308M }, 
                    { PeriodType.Month,     3583M }, 
                    { PeriodType.Quarter,  10750M }, 
                    { PeriodType.TwelveMonth,43000M } 
                };

            }
        }

        /// <summary>
        /// minimum wage constants of the tax year
        /// </summary>
        public static class MinimumWage
        {
            /// <summary>
            /// minimum wage hourly rates by effective date from 2015
            /// </summary>
            public static Dictionary<DateTime, Dictionary<MinimumWageCategory, decimal>> Rates = new Dictionary<DateTime, Dictionary<MinimumWageCategory, decimal>> 
            {
                { 
                    DateTimeUtilities.Utc(2015, 10,  1),
                    new Dictionary<MinimumWageCategory, decimal> 
                    { 
                        { MinimumWageCategory.NationalLivingWage,               6.70M }, 
                        { MinimumWageCategory.NationalMinimumWage_21to24,       6.70M }, 
                        { MinimumWageCategory.NationalMinimumWage_18to20,       5.30M }, 
                        { MinimumWageCategory.NationalMinimumWage_Under18,      3.87M }, 
                        { MinimumWageCategory.NationalMinimumWage_Apprentice,   3.30M }, 
                        { MinimumWageCategory.UkLivingWage,                     7.85M }, 
                        { MinimumWageCategory.LondonLivingWage,                 9.15M }, 
                        { MinimumWageCategory.NotEntitled,                      decimal.MinValue } 
                    }
                },
                { 
                    DateTimeUtilities.Utc(2015, 11,  1),
                    new Dictionary<MinimumWageCategory, decimal> 
                    { 
                        { MinimumWageCategory.NationalLivingWage,               6.70M }, 
                        { MinimumWageCategory.NationalMinimumWage_21to24,       6.70M }, 
                        { MinimumWageCategory.NationalMinimumWage_18to20,       5.30M }, 
                        { MinimumWageCategory.NationalMinimumWage_Under18,      3.87M }, 
                        { MinimumWageCategory.NationalMinimumWage_Apprentice,   3.30M }, 
                        { MinimumWageCategory.UkLivingWage,                     8.25M }, 
                        { MinimumWageCategory.LondonLivingWage,                 9.40M }, 
                        { MinimumWageCategory.NotEntitled,                      decimal.MinValue } 
                    }
                },
                { 
                    DateTimeUtilities.Utc(2016,  4,  1),
                    new Dictionary<MinimumWageCategory, decimal> 
                    { 
                        { MinimumWageCategory.NationalLivingWage,               7.20M }, 
                        { MinimumWageCategory.NationalMinimumWage_21to24,       6.70M }, 
                        { MinimumWageCategory.NationalMinimumWage_18to20,       5.30M }, 
                        { MinimumWageCategory.NationalMinimumWage_Under18,      3.87M }, 
                        { MinimumWageCategory.NationalMinimumWage_Apprentice,   3.30M }, 
                        { MinimumWageCategory.UkLivingWage,                     8.25M }, 
                        { MinimumWageCategory.LondonLivingWage,                 9.40M }, 
                        { MinimumWageCategory.NotEntitled,                      decimal.MinValue } 
                    }
                },
                { 
                    DateTimeUtilities.Utc(2016, 10,  1),
                    new Dictionary<MinimumWageCategory, decimal> 
                    { 
                        { MinimumWageCategory.NationalLivingWage,               7.20M }, 
                        { MinimumWageCategory.NationalMinimumWage_21to24,       6.95M }, 
                        { MinimumWageCategory.NationalMinimumWage_18to20,       5.55M }, 
                        { MinimumWageCategory.NationalMinimumWage_Under18,      4.00M }, 
                        { MinimumWageCategory.NationalMinimumWage_Apprentice,   3.40M }, 
                        { MinimumWageCategory.UkLivingWage,                     8.25M }, 
                        { MinimumWageCategory.LondonLivingWage,                 9.40M }, 
                        { MinimumWageCategory.NotEntitled,                      decimal.MinValue } 
                    }
                },
                { 
                    DateTimeUtilities.Utc(2016, 11,  1),
                    new Dictionary<MinimumWageCategory, decimal> 
                    { 
                        { MinimumWageCategory.NationalLivingWage,               7.20M }, 
                        { MinimumWageCategory.NationalMinimumWage_21to24,       6.95M }, 
                        { MinimumWageCategory.NationalMinimumWage_18to20,       5.55M }, 
                        { MinimumWageCategory.NationalMinimumWage_Under18,      4.00M }, 
                        { MinimumWageCategory.NationalMinimumWage_Apprentice,   3.40M }, 
                        { MinimumWageCategory.UkLivingWage,                     8.45M }, 
                        { MinimumWageCategory.LondonLivingWage,                 9.75M }, 
                        { MinimumWageCategory.NotEntitled,                      decimal.MinValue } 
                    }
                }
            };
        }

        /// <summary>
        /// construction industry scheme contstants of the tax year
        /// </summary>
        public static class Cis
        {
            /// <summary>
            /// gets the construction industry scheme company registration number pattern
            /// </summary>
            public const string CompanyRegistrationNumberPattern = @"[0-9]{6,8}|SC[0-9]{6}|NL[0-9]{6}";
            /// <summary>
            /// gets the vat registration number pattern
            /// </summary>
            public const string VatRegistrationNumberPattern = @"(GB)?([0-9]{9}|[0-9]{12}|GD[0-4][0-9][0-9]|HA[5-9][0-9][0-9])";
            /// <summary>
            /// gets the verification number pattern
            /// </summary>
            public const string SubcontractorVerificationNumberPattern = @"V[0-9]{10}[A-HJ-NP-Z]{0,2}";
            /// <summary>
            /// deduction rate for subcontractors with gross payment status
            /// </summary>
            public static readonly decimal GrossRate = 00M;
            /// <summary>
            /// deduction rate for subcontractors without 'gross' status or 'unmatched' status
            /// </summary>
            public static readonly decimal NetRate = 0.2M;
            /// <summary>
            /// deduction rate for unmatched subcontractors
            /// </summary>
            public static readonly decimal UnmatchedRate = 0.3M;
        }

        /// <summary>
        /// statutory adoption pay constants of the tax year
        /// </summary>
        public static class Sap
        {
            /// <summary>
            /// the number of weeks that entitles a staff to entitlemnet to statutory adoption pay
            /// </summary>
            public const int MinimumWeeks = 1;
            /// <summary>
            /// the number of weeks in Sap that entitles a staff to maximum statutory adoption pay
            /// </summary>
            public const int MaximumWeeks = 52;
            /// <summary>
            /// statutory pay weeks are payable at statutory statutory adoption pay rate
            /// </summary>
            public const int MaximumStatutoryPayWeeks = 39;
            /// <summary>
            /// the number of days before the actual placement date (for Uk adoption) that the matching week might begin
            /// </summary>
            public const int MaximumDaysBeforePlacementDate = 14;
            /// <summary>
            /// the number of weeks in which the statutory adoption pay is paid at the higher rate
            /// </summary>
            public const int UpperRateWeeks = 6;
            /// <summary>
            /// the number of days that the employee can work during their period of statutory adoption pay
            /// </summary>
            public const int AllowableKeepInTouchDays = 10;
        }

        /// <summary>
        /// statutory maternity pay constants of the tax year
        /// </summary>
        public static class Smp
        {
            /// <summary>
            /// number of continuous weeks of employment to be entitled to SMP
            /// </summary>
            public const int WeeksOfContinuousEmployment = 26;
            /// <summary>
            /// the minimum statutory pay weeks that an employee is entitlelment to maternity pay
            /// </summary>
            public const int MinimumWeeks = 2;
            /// <summary>
            /// the number of weeks in SMP that entitles a staff to maximum statutory maternity pay
            /// </summary>
            public const int MaximumWeeks = 52;
            /// <summary>
            /// the maternity pay weeks is payable at maternity pay rate
            /// </summary>
            public const int MaximumStatutoryPayWeeks = 39;
            /// <summary>
            /// the maximum number of weeks before expected week of confinement the employee can decide to start their maternity pay
            /// </summary>
            public const int MaximumWeeksBeforeBirthDate = 11;
            /// <summary>
            /// the matching week as defined in employment law
            /// </summary>
            public const int WeeksBeforeBirthWeek = 15;
            /// <summary>
            /// the number of weeks of illness relevant to the start of the maternity pay period
            /// </summary>
            public const int IllnessWeeks = 4;
            /// <summary>
            /// the number of weeks in which the maternity pay is paid at the higher rate
            /// </summary>
            public const int UpperRateWeeks = 6;
            /// <summary>
            /// the number of days that the employee can work during their period of statutory maternity pay
            /// </summary>
            public const int AllowableKeepInTouchDays = 10;
        }

        /// <summary>
        /// statutory paternity pay constants of the tax year
        /// </summary>
        public static class Spp
        {
            /// <summary>
            /// the minimum ammount of paternity leave that an employee is entitlelment to
            /// through the statutory paternity leave arrangement
            /// </summary>
            public const int MinimumStatutoryPayWeeks = 1;
            /// <summary>
            /// the maximum ammount of paternity leave that an employee is entitlelment to
            /// through the statutory paternity leave arrangement
            /// </summary>
            public const int MaximumStatutoryPayWeeks = 2;
            /// <summary>
            /// the maximum number of weeks after the birth date
            /// </summary>
            public const int MaximumWeeksAfterBirthDate = 8;
            /// <summary>
            /// the matching week as defined in employment law
            /// </summary>
            public const int WeeksBeforeBirthWeek = 15;
            /// <summary>
            /// the number of days that the employee can work during their period of statutory paternity pay
            /// </summary>
            public const int AllowableKeepInTouchDays = 0;
        }
    }
}
