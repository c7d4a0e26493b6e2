/*
 * Computes UK payroll figures on payslip objects: PAYE income tax, employee and employer National
 * Insurance, Class 1A on termination awards and sporting testimonials, student loan and
 * postgraduate loan deductions. There are also standalone helpers for company car benefit
 * percentage, average weekly earnings and retirement date. Calculate runs tax, NIC, student loan
 * and postgraduate loan in that order, and each step writes its results back onto the payslip. NIC
 * takes one of two routes. Ordinary employees are banded per period. Payslips treated as directors
 * get a year-to-date calculation that stacks pay across NIC tables and reports this period as the
 * year-to-date figure less what was already recorded. Rate and threshold tables come from
 * Constants, and the only shared mutable state is the lock-guarded free-pay cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Belvovan.Utilities;

namespace Belvovan.UK.Workings
{
    public static class Calculator
    {
        /// <summary>
        /// Finds the first run of digits anywhere in a tax code, e.g. "1257L" gives "1257" and
        /// "K475" gives "475".
        /// </summary>
        private static readonly Regex IntegerRegex = new Regex("[0-9]+");
        /// <summary>
        /// Keyed on period type and the tax code as passed in (prefix already stripped by
        /// CalculatePaye). Access to the dictionary is guarded by locking on it, so concurrent
        /// callers can share it.
        /// </summary>
        private static readonly Dictionary<Tuple<PeriodType, string>, decimal> Period1FreePayCache = new Dictionary<Tuple<PeriodType, string>, decimal>();
        
        /// <summary>
        /// Extension entry point that fills every deduction on the payslip in a fixed sequence. NIC
        /// here always uses the payslip's own table, because no overriding table is passed.
        /// </summary>
        public static void Calculate(this IPayslip payslip)
        {
            CalculatePaye(payslip);
            CalculateNationalInsuranceContribution(payslip);
            CalculateSld(payslip);
            CalculatePgld(payslip);
        }

        /// <summary>
        /// Returns the free pay (tax-free allowance) for one period under the period-one table
        /// method, negated for K codes. It works from the numeric part of the code: the remainder
        /// of (number − 1) over 500 gives a regular element, and each whole block of 500 adds a
        /// fixed per-period increment. Results are memoised per period type and code, including
        /// zero results.
        /// </summary>
        public static decimal GetPeriod1FreePay(string taxCode, PeriodType periodType)
        {
            var key = new Tuple<PeriodType, string>(periodType, taxCode);

            // The lock is held only for the lookup and the store, not for the calculation. Two
            // callers missing on the same key may both compute it, and the later write stores the
            // same value again.
            lock (Period1FreePayCache)
            {
                if (Period1FreePayCache.ContainsKey(key))
                {
                    return Period1FreePayCache[key];
                }
            }

            // A code with no digits gives an empty match and is treated as number 0. A digit run
            // too long for int makes int.Parse throw OverflowException.
            var intStr = IntegerRegex.Match(taxCode).Value;

            var taxCodeNumber = !string.IsNullOrEmpty(intStr) ? int.Parse(intStr) : 0;

            // Number 0 means no allowance. This check also runs before the K check, so a K code
            // with no digits returns 0 rather than a negative figure.
            if (taxCodeNumber == 0)
            {
                lock (Period1FreePayCache)
                {
                    Period1FreePayCache[key] = 0;
                }

                return 0;
            }

            // Worked example for "1257L" on a basis the maps give as 12 periods a year with length
            // 1. The allowance is 1256, the remainder is 1256 % 500 + 1 = 257, and the regular
            // element is 2579 / 12 = 214.916… rounded up to 214.92.
            var taxFreeAllowance = taxCodeNumber - 1M;

            // All three lookups throw KeyNotFoundException for a period type the Constants maps do
            // not hold.
            var periodBasis = Constants.PeriodTypeToBasisMap[periodType];
            var periodNumberInYear = Constants.PeriodTypeBasisToNumberInYearMap[periodBasis];
            var periodBasisLength = Constants.PeriodTypeToBasisLengthMap[periodType];

            var allowanceRemainder = (taxFreeAllowance % 500) + 1;

            // The 10-per-unit figure plus 9 is spread across the periods in the basis year,
            // rounded up to the penny per basis period.
            var regularPayElement = (allowanceRemainder * 10 + 9) / periodNumberInYear;
            // Rounding happens before scaling by the basis length, so a multi-week period gets a
            // multiple of the rounded per-basis figure rather than a freshly rounded one.
            regularPayElement = regularPayElement.RoundUpPenny() * periodBasisLength;

            // Continuing the example, 1256 / 500 = 2.512 rounds down to 2 whole blocks. The
            // increment is 5000 / 12 = 416.666… rounded up to 416.67, so the cumulative element is
            // 833.34 and the total is 214.92 + 833.34 = 1048.26.
            var cumulativePayOffset = (taxFreeAllowance / 500).RoundDownPound();
            var cumulativePayIncrement = (5000M / periodNumberInYear).RoundUpPenny();

            var cumulativePayElement = cumulativePayOffset * cumulativePayIncrement * periodBasisLength;

            var result = regularPayElement + cumulativePayElement;

            // CalculatePaye has already removed any C or S prefix, so a K code shows its K here. A
            // negative free pay later increases taxable pay instead of reducing it.
            if (taxCode[0] == 'K')
            {
                result = -result;
            }

            lock (Period1FreePayCache)
            {
                Period1FreePayCache[key] = result;
            }

            return result;
        }

        /// <summary>
        /// Multiplies the period number by the per-period factor that annual band limits and
        /// thresholds are scaled by in this class; period 3 gives three times the single-period
        /// factor.
        /// </summary>
        public static decimal GetCumulativeCalculationRatio(PeriodType periodType, int periodNumber)
        {
            return periodNumber * Constants.PeriodTypeToCalculationRatio[periodType];
        }

        /// <summary>
        /// Sets FreePay and Tax for the period, and TaxBeforeRegulatoryLimit except on N codes. On
        /// a cumulative basis the tax is worked out for the year to date, and the tax already paid
        /// is then subtracted.
        /// </summary>
        public static void CalculatePaye(IPayslip payslip)
        {
            // With no tax code the method leaves FreePay, Tax and TaxBeforeRegulatoryLimit exactly
            // as they were.
            if (payslip.TaxCode == null)
            {
                return;
            }

            var freePay = 0M;
            var tax = 0M;

            // Week 53 is always calculated on the period-one basis, even for a cumulative payslip.
            var basis = payslip.CalculationBasis == CalculationBasis.Cumulative && payslip.IsWeek53 ? CalculationBasis.PeriodOne : payslip.CalculationBasis;

            // Codes starting with N charge no tax. On a cumulative basis the tax paid to date
            // comes back as a negative amount; on period one Tax is 0. This branch sets neither
            // the 50% cap nor TaxBeforeRegulatoryLimit.
            if (payslip.TaxCode[0] == 'N')
            {
                if (basis == CalculationBasis.Cumulative)
                {
                    tax = -payslip.CumulativeTax;
                }
            }
            else
            {
                // TrimStart removes every leading C or S character, so the rest of the logic sees
                // forms such as "BR", "D0" or "1257L". The band set, however, is chosen from the
                // first character alone.
                var newTaxCode = payslip.TaxCode.TrimStart('C', 'S');

                var bandType = payslip.TaxCode[0] == 'C' ? TaxBandType.Cymru : (payslip.TaxCode[0] == 'S' ? TaxBandType.Scotland : TaxBandType.Standard);

                var bands = Constants.Tax.Bands[bandType];

                // Period one uses only this period's taxable pay. Cumulative uses the year-to-date
                // figure, which is then set against the year-to-date allowance and year-to-date
                // bands.
                var taxablePay = basis == CalculationBasis.PeriodOne ? payslip.TaxablePay : payslip.CumulativeTaxablePay;

                // BR taxes every whole pound at the basic-rate band's rate with no allowance;
                // pence are dropped before multiplying.
                if (String.CompareOrdinal(newTaxCode, "BR") == 0) // BR
                {
                    var rate = bands.ElementAt(Constants.Tax.BasicRateIndices[bandType]).Rate;

                    tax = Math.Floor(taxablePay) * rate;
                }
                else if (newTaxCode[0] == 'D') // Dn
                {
                    // Only the single character after D is read. D0 sits one band above basic, D1
                    // two above, and so on.
                    var bandsAboveBasic = int.Parse(newTaxCode[1].ToString()) + 1;

                    var bandOffset = Constants.Tax.BasicRateIndices[bandType] + bandsAboveBasic;

                    // An offset past the end of the band array falls back to the top band, so a
                    // high D number takes the highest rate available.
                    var rate = bands[bands.Length <= bandOffset ? bands.Length - 1 : bandOffset].Rate;

                    tax = Math.Floor(taxablePay) * rate;
                }
                else
                {
                    // FreePay is stored even on the cumulative path as the one-period figure; the
                    // year-to-date allowance is worked out separately below.
                    freePay = GetPeriod1FreePay(newTaxCode, payslip.PeriodType);

                    var allowance = basis == CalculationBasis.PeriodOne ? freePay : freePay * payslip.PeriodNumber;

                    var taxable = taxablePay - allowance;

                    // Band amounts are taxed on whole pounds, but the band boundary tests below
                    // compare the unrounded figure.
                    var taxableRounded = taxable.RoundDownPound();

                    // Band limits are annual, so they are scaled to one period (period one) or to
                    // the periods elapsed (cumulative).
                    var ratio = (basis == CalculationBasis.PeriodOne ? 1 : payslip.PeriodNumber) * Constants.PeriodTypeToCalculationRatio[payslip.PeriodType];

                    decimal lastUpperLimit = 0;

                    // Worked example: ratio 0.5, bands 0–37,700 at 20% and 37,700 upward at 40%,
                    // taxable 20,000.50. Band 0 is full up to 18,850, giving 3,770. The top band
                    // takes 20,000 − 18,850 = 1,150 at 40%, giving 460, so the total tax is 4,230.
                    for (var i = 0; i < bands.Length; i++)
                    {
                        var band = bands[i];

                        // Stops at the first band whose scaled lower limit the pay does not
                        // exceed, so a zero or negative taxable amount leaves tax at 0.
                        if (taxable <= (band.LowerLimit * ratio).RoundUpPound())
                        {
                            break;
                        }

                        // True when pay reaches past the next band's scaled lower limit. This band
                        // is then taxed only up to its own upper limit; otherwise the pay ends
                        // inside this band.
                        var notLastBand = i < (bands.Length - 1) && taxable > (bands[i + 1].LowerLimit * ratio).RoundUpPound();

                        // An open-ended top band keeps MaxValue so that scaling it cannot
                        // overflow.
                        var bandUpperLimit = band.UpperLimit == Decimal.MaxValue ? Decimal.MaxValue : (band.UpperLimit * ratio).RoundUpPound();

                        // Measured from the previous band's scaled upper limit rather than this
                        // band's lower limit, so consecutive slices join without a gap.
                        var bandAmount = (notLastBand ? Math.Min(bandUpperLimit, taxableRounded) : taxableRounded) - lastUpperLimit;

                        tax += bandAmount * band.Rate;

                        lastUpperLimit = bandUpperLimit;
                    }
                }

                // Turns year-to-date tax into tax for this period. The result can be negative,
                // which is a refund.
                if (basis == CalculationBasis.Cumulative)
                {
                    tax -= payslip.CumulativeTax;
                }

                // Recorded before the 50% limit so that the uncapped figure stays visible.
                payslip.TaxBeforeRegulatoryLimit = tax.RoundDownPenny();

                // The cap is half of this period's taxable pay, even on a cumulative basis. For
                // example, pay 1,000 and computed tax 700 gives 500. Negative pay skips the cap,
                // and a refund is never reduced by it.
                if (payslip.TaxablePay >= 0 && tax > (payslip.TaxablePay * 0.5M))
                {
                    tax = payslip.TaxablePay * 0.5M;
                }

                tax = tax.RoundDownPenny();
            }

            // For BR and D codes freePay stays 0, because no allowance applies.
            payslip.FreePay = freePay;
            payslip.Tax = tax;
        }

        /// <summary>
        /// Directors treated as such take the year-to-date route. Everyone else is banded on this
        /// period's pay alone. A non-null overridingTable replaces the payslip's own table on both
        /// routes. Class 1A runs on both routes.
        /// </summary>
        public static void CalculateNationalInsuranceContribution(IPayslip payslip, NationalInsuranceTable? overridingTable = null)
        {
            if (payslip is IDirectorPayslip && ((IDirectorPayslip)payslip).IsTreatedAsDirector)
            {
                CalculateCumulativeNationalInsuranceContribution((IDirectorPayslip)payslip, overridingTable);
            }
            else
            {
                // This table selects the contribution rate column; it also feeds the employer
                // earnings limits.
                var table = overridingTable ?? payslip.NationalInsuranceTable;

                CalculateEmployeeNic(payslip, table);
                CalculateEmployerNic(payslip, table);
            }

            CalculateEmployerNicClass1a(payslip);
        }

        /// <summary>
        /// Fills the employee earnings breakdown and the employee contribution from this period's
        /// NicablePay alone.
        /// </summary>
        private static void CalculateEmployeeNic(IPayslip payslip, NationalInsuranceTable table)
        {
            var bands = GetNicEarningsBands(payslip, Constants.Nic.GetEmployeeEarningsLimits(), Constants.Nic.EmployeeRates);

            // All or nothing: pay at or above the LEL reports the whole LEL amount, and pay below
            // it reports 0.
            payslip.EarningsToLel = payslip.NicablePay >= bands[NicEarningsLimit.LowerEarningsLimit].LowerLimit ? bands[NicEarningsLimit.LowerEarningsLimit].LowerLimit : 0;
            // Example with an LEL of 533, a PT of 1,048 and pay of 800: min(800, 1048) − 533 =
            // 267. Pay below the LEL clamps to 0.
            payslip.EarningsFromLelToPt = Math.Max(0, Math.Min(payslip.NicablePay, bands[NicEarningsLimit.PrimaryThreshold].LowerLimit) - bands[NicEarningsLimit.LowerEarningsLimit].LowerLimit);
            payslip.EarningsFromPtToUel = Math.Max(0, Math.Min(payslip.NicablePay, bands[NicEarningsLimit.UpperEarningsLimit].LowerLimit) - bands[NicEarningsLimit.PrimaryThreshold].LowerLimit);

            payslip.EmployeeNIContribution = GetNicAmount(payslip, table, bands);
        }

        /// <summary>
        /// Fills the employer earnings figures and the employer contribution. Exemption zeroes only
        /// the contribution; the earnings figures are still reported.
        /// </summary>
        private static void CalculateEmployerNic(IPayslip payslip, NationalInsuranceTable table)
        {
            var bands = GetNicEarningsBands(payslip, Constants.Nic.GetEmployerEarningsLimits(table), Constants.Nic.EmployerRates);

            // Employer limit sets carry one of several upper secondary threshold keys depending on
            // the table. The first key found in this order is used, and a set with none of them
            // throws.
            var ustKey = bands.ContainsKey(NicEarningsLimit.UpperSecondaryThreshold) ? NicEarningsLimit.UpperSecondaryThreshold
                : bands.ContainsKey(NicEarningsLimit.ApprenticeUpperSecondaryThreshold) ? NicEarningsLimit.ApprenticeUpperSecondaryThreshold
                : bands.ContainsKey(NicEarningsLimit.FreeportUpperSecondaryThreshold) ? NicEarningsLimit.FreeportUpperSecondaryThreshold
                : bands.ContainsKey(NicEarningsLimit.InvestmentZoneUpperSecondaryThreshold) ? NicEarningsLimit.InvestmentZoneUpperSecondaryThreshold
                : bands.ContainsKey(NicEarningsLimit.VeteransUpperSecondaryThreshold) ? NicEarningsLimit.VeteransUpperSecondaryThreshold
                : throw new Exception("UST band not found");

            // Always 0 on the per-period employer path.
            payslip.EarningsFromLelToSt = 0;
            payslip.EarningsFromStToUst = Math.Max(0, Math.Min(payslip.NicablePay, bands[ustKey].LowerLimit) - bands[NicEarningsLimit.SecondaryThreshold].LowerLimit);

            payslip.EmployerNIContribution = payslip.IsExemptFromEmployerContribution ? 0 : GetNicAmount(payslip, table, bands);
        }

        /// <summary>
        /// Turns an ordered set of limits into bands keyed by each band's lower limit. This relies
        /// on limits enumerating from lowest to highest. N limit keys make N − 1 bands, because the
        /// last key only closes the band below it.
        /// </summary>
        private static Dictionary<NicEarningsLimit, NicBand> GetNicEarningsBands(IPayslip payslip, Dictionary<NicEarningsLimit, Dictionary<PeriodType, decimal>> limits, Dictionary<NicEarningsLimit, Dictionary<NationalInsuranceTable, decimal>> rates)
        {
            var result = new Dictionary<NicEarningsLimit, NicBand>();

            var keys = limits.Keys.ToList();

            for (var i = 0; i < keys.Count - 1; i++)
            {
                var key = keys[i];
                var key2 = keys[i + 1];

                // Limits are rounded up to the pound for this period type. A MaxValue limit passes
                // through unrounded so the top band stays open. Each band's rates are looked up
                // under the key that ends it.
                result[key] = new NicBand
                {
                    LowerLimit = limits[key][payslip.PeriodType].RoundUpPound(),
                    UpperLimit = limits[key2][payslip.PeriodType] == decimal.MaxValue ? decimal.MaxValue : limits[key2][payslip.PeriodType].RoundUpPound(),
                    ContributionRates = rates[key2]
                };
            }

            return result;
        }

        /// <summary>
        /// Adds up the contribution band by band for the given table. Each slice is rounded
        /// separately with RoundNicValue. For example, pay of 1,200 in a 1,048–4,189 band at 8%
        /// adds 152 × 0.08 = 12.16.
        /// </summary>
        private static decimal GetNicAmount(IPayslip payslip, NationalInsuranceTable table, Dictionary<NicEarningsLimit, NicBand> bands)
        {
            var nicAmount = 0M;

            foreach (var band in bands)
            {
                // Bands are assumed ascending, so the first band starting at or above the pay ends
                // the loop.
                if (payslip.NicablePay <= band.Value.LowerLimit)
                {
                    break;
                }

                var bandUpperLimit = Math.Min(payslip.NicablePay, band.Value.UpperLimit);

                var bandAmount = (bandUpperLimit - band.Value.LowerLimit);

                var bandRate = band.Value.ContributionRates[table];

                // The table must appear in each band's rate column, or the dictionary lookup
                // throws.
                nicAmount += RoundNicValue(bandAmount * bandRate);
            }

            return nicAmount;
        }

        /// <summary>
        /// Class 1A on the cumulative excess of termination awards over 30,000 and of sporting
        /// testimonial payments over 100,000, at 15%. The amount already charged is subtracted.
        /// Example: awards of 35,000 give 750, less 600 charged earlier, so 150 this period.
        /// </summary>
        private static void CalculateEmployerNicClass1a(IPayslip payslip)
        {
            var exemptAmount = Math.Max(payslip.CumulativeTerminationAwards - 30000, 0) + Math.Max(payslip.CumulativeSportingTestimonialPayments - 100000, 0);
            payslip.EmployerNIClass1aContribution = RoundNicValue(exemptAmount * 0.15M) - payslip.CumulativeEmployerNIClass1aContribution;
        }

        /// <summary>
        /// Returns the fraction of a 52-week year left after the director start date, counted in
        /// whole weeks from StartOfPayrollCalendar. A start 10 days in fails the first week test
        /// and passes the second, giving 51/52. A start before day 7 gives 1, and a start beyond 52
        /// weeks gives 0.
        /// </summary>
        public static decimal GetDirectorNicBandMultiplier(IDirectorPayslip payslip)
        {
            // With no start date, or with a start after the end date, the full year applies and
            // the result is 1. Apart from this check the end date is not used.
            if (payslip.DirectorStartDate.HasValue && (!payslip.DirectorEndDate.HasValue || payslip.DirectorStartDate.Value <= payslip.DirectorEndDate.Value))
            {
                var weeks = 52M;
                var counter = 1;
                while (weeks > 0)
                {
                    if (payslip.DirectorStartDate.Value < Constants.StartOfPayrollCalendar.AddDays(counter * 7))
                    {
                        break;
                    }

                    weeks--;
                    counter++;
                }

                return weeks / 52;
            }

            return 1;
        }

        /// <summary>
        /// Runs the year-to-date employee and then employer calculations with pro-rated annual
        /// bands. It then numbers the payslip's table summaries from 1 in table-priority order.
        /// </summary>
        private static void CalculateCumulativeNationalInsuranceContribution(IDirectorPayslip payslip, NationalInsuranceTable? overridingTable = null)
        {
            var multiplier = GetDirectorNicBandMultiplier(payslip);
            var table = overridingTable ?? payslip.NationalInsuranceTable;

            CalculateCumulativeEmployeeNic(payslip, multiplier, table);
            CalculateCumulativeEmployerNic(payslip, multiplier, table);

            var order = 0;
            foreach (var nicTable in payslip.NationalInsuranceTableSummaries.OrderBy(e => Constants.Nic.TablePriority[e.NationalInsuranceTable]))
            {
                nicTable.Order = ++order;
            }
        }

        /// <summary>
        /// Year-to-date employee NIC for a director. Pay is summed across every table. Each
        /// reported earnings figure is the year-to-date amount less what was reported to date, so
        /// only this period's increase remains.
        /// </summary>
        private static void CalculateCumulativeEmployeeNic(IDirectorPayslip payslip, decimal multiplier, NationalInsuranceTable table)
        {
            // Annual limits scaled by the multiplier replace per-period limits, so a director
            // appointed part way through gets proportionally smaller bands.
            var bands = GetNicEarningsBandsForCumulativeCalculation(Constants.Nic.GetEmployeeEarningsLimits(), Constants.Nic.EmployeeRates, multiplier);

            var nicablePay = payslip.NicablePayToDate.Sum(e => e.Value);

            // Table X reports no earnings breakdown, but its contribution is still computed below.
            if (table == NationalInsuranceTable.X)
            {
                payslip.EarningsToLel = 0;
                payslip.EarningsFromLelToPt = 0;
                payslip.EarningsFromPtToUel = 0;
            }
            else
            {
                // Unlike the per-period path, this uses min(pay, LEL), so partial earnings below
                // the LEL are counted.
                payslip.EarningsToLel = Math.Max(0, Math.Min(nicablePay, bands[NicEarningsLimit.LowerEarningsLimit].LowerLimit) - payslip.EarningsToLelToDate);
                payslip.EarningsFromLelToPt = Math.Max(0, Math.Min(nicablePay, bands[NicEarningsLimit.PrimaryThreshold].LowerLimit) - bands[NicEarningsLimit.LowerEarningsLimit].LowerLimit - payslip.EarningsFromLelToPtToDate);
                payslip.EarningsFromPtToUel = Math.Max(0, Math.Min(nicablePay, bands[NicEarningsLimit.UpperEarningsLimit].LowerLimit) - bands[NicEarningsLimit.PrimaryThreshold].LowerLimit - payslip.EarningsFromPtToUelToDate);
            }

            var amount = GetNicAmountForCumulativeCalculation(payslip, bands);

            // Year-to-date contribution less contributions already recorded; the result can be
            // negative.
            payslip.EmployeeNIContribution = amount - payslip.EmployeeNIContributionToDate;
        }

        /// <summary>
        /// Year-to-date employer NIC for a director. It mirrors the employee version but uses
        /// employer limits for the chosen table, and exemption zeroes the contribution.
        /// </summary>
        private static void CalculateCumulativeEmployerNic(IDirectorPayslip payslip, decimal multiplier, NationalInsuranceTable table)
        {
            var bands = GetNicEarningsBandsForCumulativeCalculation(Constants.Nic.GetEmployerEarningsLimits(table), Constants.Nic.EmployerRates, multiplier);

            // As on the per-period employer path, the first key present wins, and a table with
            // none throws.
            var ustKey = bands.ContainsKey(NicEarningsLimit.UpperSecondaryThreshold) ? NicEarningsLimit.UpperSecondaryThreshold
                : bands.ContainsKey(NicEarningsLimit.ApprenticeUpperSecondaryThreshold) ? NicEarningsLimit.ApprenticeUpperSecondaryThreshold
                : bands.ContainsKey(NicEarningsLimit.FreeportUpperSecondaryThreshold) ? NicEarningsLimit.FreeportUpperSecondaryThreshold
                : bands.ContainsKey(NicEarningsLimit.InvestmentZoneUpperSecondaryThreshold) ? NicEarningsLimit.InvestmentZoneUpperSecondaryThreshold
                : bands.ContainsKey(NicEarningsLimit.VeteransUpperSecondaryThreshold) ? NicEarningsLimit.VeteransUpperSecondaryThreshold
                : throw new Exception("UST band not found");

            var nicablePay = payslip.NicablePayToDate.Sum(e => e.Value);

            if (table == NationalInsuranceTable.X)
            {
                payslip.EarningsFromLelToSt = 0;
                payslip.EarningsFromStToUst = 0;
            }
            else
            {
                payslip.EarningsFromLelToSt = 0;
                // This period's share of earnings between the ST and the UST: the year-to-date
                // figure less EarningsFromStToUstToDate, floored at 0.
                payslip.EarningsFromStToUst = Math.Max(0, Math.Min(nicablePay, bands[ustKey].LowerLimit) - bands[NicEarningsLimit.SecondaryThreshold].LowerLimit - payslip.EarningsFromStToUstToDate);
            }

            var amount = GetNicAmountForCumulativeCalculation(payslip, bands);

            decimal originalEmployerNIContribution = payslip.IsExemptFromEmployerContribution ? 0 : amount;

            payslip.EmployerNIContribution = originalEmployerNIContribution - payslip.EmployerNIContributionToDate;
        }

        /// <summary>
        /// Same band construction as GetNicEarningsBands, but from the TwelveMonth limits times the
        /// multiplier. Example: an annual limit of 6,396 with a multiplier of 51/52 becomes 6,273.
        /// </summary>
        private static Dictionary<NicEarningsLimit, NicBand> GetNicEarningsBandsForCumulativeCalculation(Dictionary<NicEarningsLimit, Dictionary<PeriodType, decimal>> limits, Dictionary<NicEarningsLimit, Dictionary<NationalInsuranceTable, decimal>> rates, decimal multiplier)
        {
            var result = new Dictionary<NicEarningsLimit, NicBand>();

            var keys = limits.Keys.ToList();

            for (var i = 0; i < keys.Count - 1; i++)
            {
                var key = keys[i];
                var key2 = keys[i + 1];

                result[key] = new NicBand
                {
                    LowerLimit = (limits[key][PeriodType.TwelveMonth] * multiplier).RoundUpPound(),
                    UpperLimit = limits[key2][PeriodType.TwelveMonth] == decimal.MaxValue ? decimal.MaxValue : (limits[key2][PeriodType.TwelveMonth] * multiplier).RoundUpPound(),
                    ContributionRates = rates[key2]
                };
            }

            return result;
        }

        /// <summary>
        /// Places each table's year-to-date pay on top of the pay from tables before it, in
        /// priority order. A table's slices therefore fall in the bands its position in the stack
        /// reaches. Along the way it updates each table summary's earnings fields and contribution,
        /// and it returns the total across tables.
        /// </summary>
        private static decimal GetNicAmountForCumulativeCalculation(IDirectorPayslip payslip, Dictionary<NicEarningsLimit, NicBand> bands)
        {
            var nicablePay = payslip.NicablePayToDate;
            var nicAmount = new Dictionary<NationalInsuranceTable, decimal>();

            // The top of the stack so far. Example with bands 0–1,000 and 1,000–10,000: table A
            // with 3,000 takes 1,000 and 2,000. Table B with 2,000 then starts at 3,000, skips the
            // first band and takes 2,000 in the second.
            decimal lastUpperLimit = 0;

            foreach (var nationalInsuranceTableId in nicablePay.Keys.OrderBy(e => Constants.Nic.TablePriority[e]))
            {
                // Every table in NicablePayToDate needs a matching summary, or First throws
                // InvalidOperationException.
                var nationalInsuranceTableSummary = payslip.NationalInsuranceTableSummaries.First(e => e.NationalInsuranceTable == nationalInsuranceTableId);

                nicAmount[nationalInsuranceTableId] = 0;

                foreach (var band in bands)
                {
                    // Ends this table once its top of stack does not reach the band's lower limit.
                    if (lastUpperLimit + nicablePay[nationalInsuranceTableId] <= band.Value.LowerLimit)
                    {
                        break;
                    }

                    // Skips bands wholly below where this table starts in the stack.
                    if (lastUpperLimit > band.Value.UpperLimit)
                    {
                        continue;
                    }

                    var bandUpperLimit = Math.Min(lastUpperLimit + nicablePay[nationalInsuranceTableId], band.Value.UpperLimit);

                    // The slice starts at whichever is higher, the band's lower limit or the stack
                    // position, so earlier tables' pay is never counted twice.
                    var bandAmount = (bandUpperLimit - Math.Max(lastUpperLimit, band.Value.LowerLimit));

                    if (nationalInsuranceTableId != NationalInsuranceTable.X)
                    {
                        // Employee and employer bands are told apart by whether the PT or the ST
                        // key is present. Each summary field adds this slice to its existing
                        // value, capped at the band's width.
                        if (band.Key == default(NicEarningsLimit) && bands.ContainsKey(NicEarningsLimit.PrimaryThreshold))
                        {
                            nationalInsuranceTableSummary.EarningsToLel = Math.Min(band.Value.UpperLimit - band.Value.LowerLimit, nationalInsuranceTableSummary.EarningsToLel + bandAmount);
                        }
                        else if (band.Key == NicEarningsLimit.LowerEarningsLimit && bands.ContainsKey(NicEarningsLimit.PrimaryThreshold))
                        {
                            nationalInsuranceTableSummary.EarningsFromLelToPt = Math.Min(band.Value.UpperLimit - band.Value.LowerLimit, nationalInsuranceTableSummary.EarningsFromLelToPt + bandAmount);
                        }
                        else if (band.Key == NicEarningsLimit.PrimaryThreshold)
                        {
                            nationalInsuranceTableSummary.EarningsFromPtToUel = Math.Min(band.Value.UpperLimit - band.Value.LowerLimit, nationalInsuranceTableSummary.EarningsFromPtToUel + bandAmount);
                        }
                        else if (band.Key == NicEarningsLimit.LowerEarningsLimit && bands.ContainsKey(NicEarningsLimit.SecondaryThreshold))
                        {
                            nationalInsuranceTableSummary.EarningsFromLelToSt = Math.Min(band.Value.UpperLimit - band.Value.LowerLimit, nationalInsuranceTableSummary.EarningsFromLelToSt + bandAmount);
                        }
                        else if (band.Key == NicEarningsLimit.SecondaryThreshold)
                        {
                            nationalInsuranceTableSummary.EarningsFromStToUst = Math.Min(band.Value.UpperLimit - band.Value.LowerLimit, nationalInsuranceTableSummary.EarningsFromStToUst + bandAmount);
                        }
                    }

                    var bandRate = band.Value.ContributionRates[nationalInsuranceTableId];
                    nicAmount[nationalInsuranceTableId] += RoundNicValue(bandAmount * bandRate);
                }

                // The per-table total lands on the employee or the employer side of the summary,
                // again according to which threshold key the bands contain.
                if (bands.ContainsKey(NicEarningsLimit.PrimaryThreshold))
                {
                    nationalInsuranceTableSummary.EmployeeContribution = nicAmount[nationalInsuranceTableId];
                }
                else if (bands.ContainsKey(NicEarningsLimit.SecondaryThreshold))
                {
                    nationalInsuranceTableSummary.EmployerContribution = payslip.IsExemptFromEmployerContribution ? 0 : nicAmount[nationalInsuranceTableId];
                }

                // Table X pay is not added to the stack, so the next table starts at the same
                // point X did.
                if (nationalInsuranceTableId != NationalInsuranceTable.X)
                {
                    lastUpperLimit += nicablePay[nationalInsuranceTableId];
                }
            }

            return nicAmount.Sum(e => e.Value);
        }

        /// <summary>
        /// Rounds to the penny, going down when the fraction of a penny is below 0.6 and up
        /// otherwise. For example, 12.345 gives 12.34 and 12.346 gives 12.35.
        /// </summary>
        public static decimal RoundNicValue(decimal value)
        {
            var pence = value * 100;

            return pence % 1 < 0.6M ? value.RoundDownPenny() : value.RoundUpPenny();
        }

        /// <summary>
        /// Student loan deduction at 9% of NicablePay above a per-period threshold, rounded down to
        /// the whole pound. Example: a scaled threshold of 2,172.08 and pay of 3,000 give 827.92 ×
        /// 0.09 = 74.51, so 74.
        /// </summary>
        public static void CalculateSld(IPayslip payslip)
        {
            var isPlan1 = payslip.IsStudentLoanPlan1;
            // Plans take precedence in the order 1, 2, 4, so only one threshold ever applies even
            // if several flags are set.
            var isPlan2 = !isPlan1 && payslip.IsStudentLoanPlan2;
            var isPlan4 = !isPlan1 && !isPlan2 && payslip.IsStudentLoanPlan4;

            var sld = 0M;

            if (isPlan1 || isPlan2 || isPlan4)
            {
                var threshold = 0M;

                if (isPlan1)
                {
                    threshold = 26_065M;
                }
                else if (isPlan2)
                {
                    threshold = 28_470;
                }
                else if (isPlan4)
                {
                    threshold = 32_745;
                }

                // The annual threshold is scaled to the period and rounded down to the penny
                // before it is compared with pay.
                threshold = (threshold * Constants.PeriodTypeToCalculationRatio[payslip.PeriodType]).RoundDownPenny();

                var deduction = Math.Max(0, payslip.NicablePay - threshold);

                sld = (deduction * 0.09M).RoundDownPound();
            }

            payslip.StudentLoanDeduction = sld;
        }

        /// <summary>
        /// Postgraduate loan deduction at 6% of NicablePay above the scaled 21,000 threshold,
        /// rounded down to the pound. Example: a threshold of 1,750.00 and pay of 3,000 give 75.
        /// Without the flag the result is 0.
        /// </summary>
        public static void CalculatePgld(IPayslip payslip)
        {
            var pgld = 0M;

            if (payslip.IsPostgraduateLoan)
            {
                var threshold = (21_000M * Constants.PeriodTypeToCalculationRatio[payslip.PeriodType]).RoundDownPenny();

                var deduction = Math.Max(0, payslip.NicablePay - threshold);

                pgld = (deduction * 0.06M).RoundDownPound();
            }

            payslip.PostgraduateLoanDeduction = pgld;
        }

        /// <summary>
        /// Returns the company car benefit percentage as a fraction, capped at 0.37. From the date
        /// DateTimeUtilities.Utc(1998) gives onward, it uses CO2 and zero-emission mileage when
        /// emissions are known and engine size otherwise. Earlier cars use engine size alone, with
        /// no diesel supplement.
        /// </summary>
        public static decimal CalculateCompanyCarPercentage(int? co2Emissions, int zeroEmissionsMileage, int engineSize, bool isDiesel, DateTime dateFirstRegistered)
        {
            decimal result;

            if (dateFirstRegistered >= DateTimeUtilities.Utc(1998))
            {
                // A null co2Emissions makes this comparison false, as does a negative value, so
                // both fall to the engine-size bands.
                if (co2Emissions >= 0)
                {
                    if (co2Emissions == 0)
                    {
                        result = 0.03M;
                    }
                    else if (co2Emissions <= 50)
                    {
                        if (zeroEmissionsMileage >= 130)
                        {
                            result = 0.03M;
                        }
                        else if (zeroEmissionsMileage >= 70)
                        {
                            result = 0.06M;
                        }
                        else if (zeroEmissionsMileage >= 40)
                        {
                            result = 0.09M;
                        }
                        else if (zeroEmissionsMileage >= 30)
                        {
                            result = 0.13M;
                        }
                        else
                        {
                            result = 0.15M;
                        }
                    }
                    else
                    {
                        // Above 50, emissions round down to a multiple of 5, and each 5 over 50
                        // adds one percentage point. For example, 87 becomes 85, giving 0.16 +
                        // 35/500 = 0.23.
                        co2Emissions = (int)Math.Floor(co2Emissions.Value / 5M) * 5;

                        result = 0.16M + ((co2Emissions.Value - 50) / 500M);
                    }

                    // The diesel supplement is added before the cap, so 85 on a diesel gives 0.27.
                    // It applies to zero-emission and low-emission results too.
                    if (isDiesel)
                    {
                        result += 0.04M;
                    }
                }
                else
                {
                    if (engineSize <= 1400)
                    {
                        result = 0.24M;
                    }
                    else if (engineSize <= 2000)
                    {
                        result = 0.35M;
                    }
                    else
                    {
                        result = 0.37M;
                    }

                    if (isDiesel)
                    {
                        result += 0.04M;
                    }
                }
            }
            else
            {
                if (engineSize <= 1400)
                {
                    result = 0.24M;
                }
                else if (engineSize <= 2000)
                {
                    result = 0.35M;
                }
                else
                {
                    result = 0.37M;
                }
            }

            // The cap is applied last, so the diesel supplement cannot push any car past 0.37.
            if (result > 0.37M)
            {
                result = 0.37M;
            }

            return result;
        }

        /// <summary>
        /// Builds the auto-calculation from the leave record and copies its AverageWeeklyEarnings
        /// back onto the same record.
        /// </summary>
        public static void CalculateAverageWeeklyEarnings(IParentingLeave leave)
        {
            var autoCalculation = new AverageWeeklyEarningsAutoCalculation(leave);
            leave.AverageWeeklyEarnings = autoCalculation.AverageWeeklyEarnings;
        }

        /// <summary>
        /// Maps a date of birth to a retirement date through checks running from the latest birth
        /// cohort to the earliest; the first match wins, so reordering changes results. Later
        /// cohorts add a fixed number of years or return fixed dates by month. Women born before
        /// the date tested at the isFemale check retire at 60.
        /// </summary>
        public static DateTime GetRetirementDate(DateTime dateOfBirth, bool isFemale)
        {
            // Example: a birth on or after this date adds 68 years, and each earlier monthly
            // cohort down to the 1977 date gets a fixed date.
            if (dateOfBirth >= DateTimeUtilities.Utc(1978, 4, 6))
            {
                return dateOfBirth.AddYears(68);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1978, 3, 6))
            {
                return DateTimeUtilities.Utc(2046, 3, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1978, 2, 6))
            {
                return DateTimeUtilities.Utc(2046, 1, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1978, 1, 6))
            {
                return DateTimeUtilities.Utc(2045, 11, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1977, 12, 6))
            {
                return DateTimeUtilities.Utc(2045, 9, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1977, 11, 6))
            {
                return DateTimeUtilities.Utc(2045, 7, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1977, 10, 6))
            {
                return DateTimeUtilities.Utc(2045, 5, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1977, 9, 6))
            {
                return DateTimeUtilities.Utc(2045, 3, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1977, 8, 6))
            {
                return DateTimeUtilities.Utc(2045, 1, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1977, 7, 6))
            {
                return DateTimeUtilities.Utc(2044, 11, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1977, 6, 6))
            {
                return DateTimeUtilities.Utc(2044, 9, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1977, 5, 6))
            {
                return DateTimeUtilities.Utc(2044, 7, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1977, 4, 6))
            {
                return DateTimeUtilities.Utc(2044, 5, 6);
            }

            // From here to the 1960 checks, each monthly cohort adds 66 years plus one more month
            // than the cohort before it. For example, a birth on the 20th of July 1960 gives 66
            // years 4 months.
            if (dateOfBirth >= DateTimeUtilities.Utc(1961, 3, 6))
            {
                return dateOfBirth.AddYears(67);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1961, 2, 6))
            {
                return dateOfBirth.AddYears(66).AddMonths(11);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1961, 1, 6))
            {
                return dateOfBirth.AddYears(66).AddMonths(10);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1960, 12, 6))
            {
                return dateOfBirth.AddYears(66).AddMonths(9);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1960, 11, 6))
            {
                return dateOfBirth.AddYears(66).AddMonths(8);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1960, 10, 6))
            {
                return dateOfBirth.AddYears(66).AddMonths(7);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1960, 9, 6))
            {
                return dateOfBirth.AddYears(66).AddMonths(6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1960, 8, 6))
            {
                return dateOfBirth.AddYears(66).AddMonths(5);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1960, 7, 6))
            {
                return dateOfBirth.AddYears(66).AddMonths(4);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1960, 6, 6))
            {
                return dateOfBirth.AddYears(66).AddMonths(3);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1960, 5, 6))
            {
                return dateOfBirth.AddYears(66).AddMonths(2);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1960, 4, 6))
            {
                return dateOfBirth.AddYears(66).AddMonths(1);
            }

            // Everyone born from this date up to the 1960 cohorts adds 66 years, whatever their
            // sex.
            if (dateOfBirth >= DateTimeUtilities.Utc(1954, 10, 6))
            {
                return dateOfBirth.AddYears(66);
            }

            // Placed before the remaining checks so that women born before this date return at 60
            // rather than falling through to the later branches.
            if (isFemale && dateOfBirth < DateTimeUtilities.Utc(1950, 4, 6))
            {
                return dateOfBirth.AddYears(60);
            }
            // These fixed dates apply to both sexes for births from the 1953 December cohort
            // onward.
            if (dateOfBirth >= DateTimeUtilities.Utc(1954, 9, 6))
            {
                return DateTimeUtilities.Utc(2020, 9, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1954, 8, 6))
            {
                return DateTimeUtilities.Utc(2020, 7, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1954, 7, 6))
            {
                return DateTimeUtilities.Utc(2020, 5, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1954, 6, 6))
            {
                return DateTimeUtilities.Utc(2020, 3, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1954, 5, 6))
            {
                return DateTimeUtilities.Utc(2020, 1, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1954, 4, 6))
            {
                return DateTimeUtilities.Utc(2019, 11, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1954, 3, 6))
            {
                return DateTimeUtilities.Utc(2019, 9, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1954, 2, 6))
            {
                return DateTimeUtilities.Utc(2019, 7, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1954, 1, 6))
            {
                return DateTimeUtilities.Utc(2019, 5, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1953, 12, 6))
            {
                return DateTimeUtilities.Utc(2019, 3, 6);
            }

            // Men born before the December 1953 cohort retire at 65. For example, a man born on
            // the 10th of November 1953 retires on the 10th of November 2018, while a woman born
            // then gets the fixed November 2018 date below.
            if (!isFemale)
            {
                return dateOfBirth.AddYears(65);
            }

            // Women's monthly cohorts, running back to the April 1950 date; each returns a fixed
            // retirement date.
            if (dateOfBirth >= DateTimeUtilities.Utc(1953, 11, 6))
            {
                return DateTimeUtilities.Utc(2018, 11, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1953, 10, 6))
            {
                return DateTimeUtilities.Utc(2018, 7, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1953, 9, 6))
            {
                return DateTimeUtilities.Utc(2018, 3, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1953, 8, 6))
            {
                return DateTimeUtilities.Utc(2017, 11, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1953, 7, 6))
            {
                return DateTimeUtilities.Utc(2017, 7, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1953, 6, 6))
            {
                return DateTimeUtilities.Utc(2017, 3, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1953, 5, 6))
            {
                return DateTimeUtilities.Utc(2016, 11, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1953, 4, 6))
            {
                return DateTimeUtilities.Utc(2016, 7, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1953, 3, 6))
            {
                return DateTimeUtilities.Utc(2016, 3, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1953, 2, 6))
            {
                return DateTimeUtilities.Utc(2016, 1, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1953, 1, 6))
            {
                return DateTimeUtilities.Utc(2015, 11, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1952, 12, 6))
            {
                return DateTimeUtilities.Utc(2015, 9, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1952, 11, 6))
            {
                return DateTimeUtilities.Utc(2015, 7, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1952, 10, 6))
            {
                return DateTimeUtilities.Utc(2015, 5, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1952, 9, 6))
            {
                return DateTimeUtilities.Utc(2015, 3, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1952, 8, 6))
            {
                return DateTimeUtilities.Utc(2015, 1, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1952, 7, 6))
            {
                return DateTimeUtilities.Utc(2014, 11, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1952, 6, 6))
            {
                return DateTimeUtilities.Utc(2014, 9, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1952, 5, 6))
            {
                return DateTimeUtilities.Utc(2014, 7, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1952, 4, 6))
            {
                return DateTimeUtilities.Utc(2014, 5, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1952, 3, 6))
            {
                return DateTimeUtilities.Utc(2014, 3, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1952, 2, 6))
            {
                return DateTimeUtilities.Utc(2014, 1, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1952, 1, 6))
            {
                return DateTimeUtilities.Utc(2013, 11, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1951, 12, 6))
            {
                return DateTimeUtilities.Utc(2013, 9, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1951, 11, 6))
            {
                return DateTimeUtilities.Utc(2013, 7, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1951, 10, 6))
            {
                return DateTimeUtilities.Utc(2013, 5, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1951, 9, 6))
            {
                return DateTimeUtilities.Utc(2013, 3, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1951, 8, 6))
            {
                return DateTimeUtilities.Utc(2013, 1, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1951, 7, 6))
            {
                return DateTimeUtilities.Utc(2012, 11, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1951, 6, 6))
            {
                return DateTimeUtilities.Utc(2012, 9, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1951, 5, 6))
            {
                return DateTimeUtilities.Utc(2012, 7, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1951, 4, 6))
            {
                return DateTimeUtilities.Utc(2012, 5, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1951, 3, 6))
            {
                return DateTimeUtilities.Utc(2012, 3, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1951, 2, 6))
            {
                return DateTimeUtilities.Utc(2012, 1, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1951, 1, 6))
            {
                return DateTimeUtilities.Utc(2011, 11, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1950, 12, 6))
            {
                return DateTimeUtilities.Utc(2011, 9, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1950, 11, 6))
            {
                return DateTimeUtilities.Utc(2011, 7, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1950, 10, 6))
            {
                return DateTimeUtilities.Utc(2011, 5, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1950, 9, 6))
            {
                return DateTimeUtilities.Utc(2011, 3, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1950, 8, 6))
            {
                return DateTimeUtilities.Utc(2011, 1, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1950, 7, 6))
            {
                return DateTimeUtilities.Utc(2010, 11, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1950, 6, 6))
            {
                return DateTimeUtilities.Utc(2010, 9, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1950, 5, 6))
            {
                return DateTimeUtilities.Utc(2010, 7, 6);
            }
            if (dateOfBirth >= DateTimeUtilities.Utc(1950, 4, 6))
            {
                return DateTimeUtilities.Utc(2010, 5, 6);
            }

            return DateTimeUtilities.UtcMaxValue;
        }
    }
}
