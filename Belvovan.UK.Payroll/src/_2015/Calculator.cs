/*
 * Works out a payslip's income tax, National Insurance and student loan deduction for one pay
 * period, and average weekly earnings for parenting leave. Results are written back onto the
 * payslip or leave object passed in, not returned. Calculate runs the three payslip steps in a
 * fixed order. Each step reads inputs from the payslip and the Constants rate tables and sets only
 * its own output fields, so no step reads another step's output. Tax uses tax-code free pay, which
 * is memoised in a static cache shared by all callers. NI follows one of two routes: per-period
 * banding for ordinary employees, or annual cumulative banding across several NI tables for
 * directors, which also rewrites the payslip's table summaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Belvovan.UK.Payroll._2015 {
    public static class Calculator {
        /// <summary>
        /// Finds the first run of digits in a tax code; this number drives the free-pay arithmetic,
        /// and any letters before or after it are ignored here.
        /// </summary>
        private static readonly Regex IntegerRegex = new Regex("[0-9]+");

        /// <summary>
        /// Memoises GetPeriod1FreePay per (period type, tax code) pair. Entries are added and never
        /// removed, so the cache lasts for the whole process and is shared by every caller.
        /// </summary>
        private static readonly Dictionary<Tuple<PeriodType, string>, decimal> Period1FreePayCache = new Dictionary<Tuple<PeriodType, string>, decimal>();

        /// <summary>
        /// Runs tax, then NI, then student loan. Because each step writes its own payslip fields, a
        /// caller that needs only one result can call that step directly.
        /// </summary>
        public static void Calculate(this IPayslip payslip) {
            CalculatePaye(payslip);
            CalculateNationalInsuranceContribution(payslip);
            CalculateSld(payslip);
        }

        /// <summary>
        /// Any 'S' anywhere in the code, not only a leading one, selects the Scottish band table.
        /// </summary>
        private static bool IsUsingScottishVariableRate(string taxCode) {
            return (taxCode.IndexOf('S') > -1);
        }

        /// <summary>
        /// Returns the free pay for one period of the given type. It is negative for K codes, so
        /// subtracting it raises taxable pay. The cumulative caller multiplies this value by the
        /// period number.
        /// </summary>
        public static decimal GetPeriod1FreePay(string taxCode, PeriodType periodType) {
            var key = new Tuple<PeriodType, string>(periodType, taxCode);

            // A cached value is returned before any parsing, so each code is parsed once per
            // period type.
            if (Period1FreePayCache.ContainsKey(key)) {
                return Period1FreePayCache[key];
            }

            var integer = IntegerRegex.Match(taxCode);
            // A code with no digits parses as 0, as does a digit run of all zeros; both give zero
            // free pay. A digit run too large for an int makes Int32.Parse throw.
            var value = !String.IsNullOrEmpty(integer.Value) ? Int32.Parse(integer.Value) : 0;

            if (value == 0) {
                Period1FreePayCache[key] = 0M;
                return 0;
            }

            // Worked example for 1000L: value 1000 gives structureValue 999; 999 % 500 is 499, so
            // the numerator below is (499 + 1) * 10 + 9 = 5009; 999 / 500 = 1.998 feeds rotov.
            var structureValue = value - 1M;
            var periodBasis = Constants.PeriodTypeToBasisMap[periodType];
            var periodBasisLength = Constants.PeriodTypeBasisToNumberInYearMap[periodBasis];
            var periodLength = Constants.PeriodTypeToBasisLengthMap[periodType];
            // The remainder part is spread over the periods of the basis year. The next line
            // rounds it up to a penny per basis period before multiplying by periodLength, so a
            // multi-period type gets a whole multiple of the rounded basis amount.
            var structure = (((structureValue % 500M) + 1M) * 10M + 9M) / periodBasisLength;
            structure = (((structure).RoundUpPenny())) * ((decimal) periodLength);
            // Counts whole 500-blocks of the code number. Each block adds a fixed per-basis-period
            // amount (5000 split over the basis year, rounded up to the penny), scaled by
            // periodLength.
            var rotov = (structureValue / 500M).RoundDownPound();
            var rate = (((5000M) / periodBasisLength)).RoundUpPenny();
            var rotovDeduction = rotov * rate * ((decimal) periodLength);
            var period1FreePay = structure + rotovDeduction;

            // Only a leading K or SK negates the allowance, turning it into an addition to pay.
            if (taxCode[0] == 'K' || (taxCode.Length > 1 && taxCode[0] == 'S' && taxCode[1] == 'K'))
                period1FreePay = -period1FreePay;

            Period1FreePayCache[key] = period1FreePay;
            return period1FreePay;
        }

        /// <summary>
        /// Public helper giving the share of annual band limits reached by a period number;
        /// CalculatePaye computes the same product inline.
        /// </summary>
        public static decimal GetCumulativeCalculationRatio(PeriodType periodType, int periodNumber) {
            return periodNumber * Constants.PeriodTypeToCalculationRatio[periodType];
        }

        /// <summary>
        /// Sets FreePay and Tax; a null tax code leaves both untouched. On cumulative basis the
        /// result is tax on pay to date less CumulativeTax already taken, so it can be negative.
        /// </summary>
        public static void CalculatePaye(IPayslip payslip) {
            if (payslip.TaxCode == null)
                return;

            var freePay = 0M;
            var tax = 0M;
            // A week 53 payslip on cumulative basis is worked on period-one basis, for this
            // calculation only; the payslip's own CalculationBasis is not changed.
            var calculationBasis = ((payslip.CalculationBasis == CalculationBasis.Cumulative) && payslip.IsWeek53) ? CalculationBasis.PeriodOne : payslip.CalculationBasis;

            // Codes starting with N charge no tax. On cumulative basis, all tax already taken plus
            // AdditionalPreviousTax is handed back. This branch skips the cap and the penny
            // rounding below, and on period-one basis tax stays 0.
            if (payslip.TaxCode[0] == 'N') {
                if (calculationBasis == CalculationBasis.Cumulative) {
                    tax = -(payslip.AdditionalPreviousTax + payslip.CumulativeTax);
                }
            } else {
                var isUsingScottishVariableRate = IsUsingScottishVariableRate(payslip.TaxCode);
                var bands = Constants.Tax.Bands[isUsingScottishVariableRate ? TaxBandType.ScotlandRateApplies : TaxBandType.UkRateApplies];
                // Period-one basis taxes this period's pay alone; cumulative basis taxes pay to
                // date, with the band limits below scaled to match.
                var taxablePay = calculationBasis == CalculationBasis.PeriodOne ? payslip.TaxablePay : payslip.CumulativeTaxablePay;

                if (String.CompareOrdinal(payslip.TaxCode, "BR") == 0) {
                    var rate = bands.ElementAt(Constants.Tax.BasicRateIndices[isUsingScottishVariableRate ? TaxBandType.ScotlandRateApplies : TaxBandType.UkRateApplies]).Rate;
                    // Flat rate: whole pounds of pay times the basic-rate band's rate, with no
                    // free pay and no band walk.
                    tax = Math.Floor(taxablePay) * rate;
                } else if (payslip.TaxCode[0] == 'D') {
                    // D codes pick a band above the basic-rate band: D0 the next band, D1 the one
                    // after. The character after D must be a digit or Int32.Parse throws, and the
                    // resulting index must exist or ElementAt throws.
                    var rate = bands.ElementAt((Int32.Parse(payslip.TaxCode[1].ToString())) + 1 + Constants.Tax.BasicRateIndices[isUsingScottishVariableRate ? TaxBandType.ScotlandRateApplies : TaxBandType.UkRateApplies]).Rate;
                    tax = Math.Floor(taxablePay) * rate;
                } else {
                    // The single-period free pay is what ends up in FreePay, even on cumulative
                    // basis, where the amount actually deducted is that value times PeriodNumber.
                    freePay = GetPeriod1FreePay(payslip.TaxCode, payslip.PeriodType);
                    var period1FreePay = calculationBasis == CalculationBasis.PeriodOne ? freePay : (freePay) * payslip.PeriodNumber;
                    var amountOfPayInTaxCodeDegree = taxablePay - period1FreePay;
                    // Band slices use whole pounds, while the unrounded amount decides which bands
                    // are entered.
                    var amountOfWholePayInTaxCodeDegree = amountOfPayInTaxCodeDegree.RoundDownPound();
                    // Scales annual band limits to this period or to pay to date; for example,
                    // period 3 on cumulative basis uses three times the per-period ratio.
                    var cumulativeCalculationRatio = (calculationBasis == CalculationBasis.PeriodOne ? 1 : payslip.PeriodNumber) * Constants.PeriodTypeToCalculationRatio[payslip.PeriodType];
                    // Holds the previous band's scaled upper limit; each band taxes only the pay
                    // above it.
                    var lastBandUpperLimit = 0M;

                    for (int index = 0; index < bands.Length; index++) {
                        var band = bands[index];

                        // The walk stops at the first band whose scaled lower limit, rounded up to
                        // a pound, is not exceeded. This relies on the bands being ordered by
                        // ascending limit.
                        if (amountOfPayInTaxCodeDegree <= (band.LowerLimit*cumulativeCalculationRatio).RoundUpPound()) {
                            break;
                        }

                        // If pay also passes the next band's lower limit, this band is taxed up to
                        // its scaled upper limit; otherwise pay ends inside it. For illustration,
                        // with scaled bands 0–100 and 100–200 and 150.70 above free pay: band one
                        // taxes min(100, 150) - 0 = 100, band two taxes 150 - 100 = 50.
                        var isNotLastBand = index < (bands.Length - 1) && amountOfPayInTaxCodeDegree > (bands[index + 1].LowerLimit*cumulativeCalculationRatio).RoundUpPound();
                        // An open-ended top band keeps MaxValue rather than multiplying it, since
                        // a ratio above one would overflow decimal.
                        var bandUpperLimit = (band.UpperLimit == Decimal.MaxValue) ? Decimal.MaxValue : (band.UpperLimit*cumulativeCalculationRatio);
                        var taxableAmount = (isNotLastBand ? Math.Min(bandUpperLimit, amountOfWholePayInTaxCodeDegree) : amountOfWholePayInTaxCodeDegree) - lastBandUpperLimit;

                        tax += taxableAmount*band.Rate;
                        lastBandUpperLimit = bandUpperLimit;
                    }
                }

                if (calculationBasis == CalculationBasis.Cumulative) {
                    // Subtracting the tax already taken from the tax due to date leaves this
                    // period's figure.
                    tax -= payslip.CumulativeTax;
                }

                // Tax is capped at half of this period's taxable pay. The cap is skipped when
                // taxable pay is negative, and a refund (negative tax) never reaches it.
                if ((payslip.TaxablePay >= 0) && (tax > payslip.TaxablePay*0.5M)) {
                    tax = payslip.TaxablePay*0.5M;
                }

                tax = tax.RoundDownPenny();
            }

            // Written for every non-null code; FreePay stays 0 for N, BR and D codes.
            payslip.FreePay = freePay;
            payslip.Tax = tax;
        }

        /// <summary>
        /// Sets the earnings-bucket fields and employee and employer NI on the payslip. When given,
        /// overridingTable replaces the payslip's table letter for rate lookup only. Payslips
        /// flagged IsTreatedAsDirector take the annual cumulative route instead.
        /// </summary>
        public static void CalculateNationalInsuranceContribution(IPayslip payslip, NationalInsuranceTable? overridingTable = null) {
            if (payslip is IDirectorPayslip && ((IDirectorPayslip) payslip).IsTreatedAsDirector) {
                CalculateCumulativeNationalInsuranceContribution((IDirectorPayslip) payslip, overridingTable);
                return;
            }

            var periodType = payslip.PeriodType;
            var periodBasis = Constants.PeriodTypeToBasisMap[periodType];
            var periodLength = Constants.PeriodTypeToBasisLengthMap[periodType];
            var periodBasisLength = Constants.PeriodTypeBasisToNumberInYearMap[periodBasis];
            var overridingOrCurrentTable = overridingTable ?? payslip.NationalInsuranceTable;
            var nicBands = new Dictionary<NationalInsuranceEarningsLimitType, NicBand>();

            // Builds one band per earnings limit, stopping before AboveUpperEarningsLimit. Each
            // band runs from its own limit to the next enum value's limit and uses the rates
            // stored under that next value, so the limit types must be consecutive enum values.
            foreach (var earningsLimit in Constants.Nic.EarningsLimits.Keys.TakeWhile((e) => e != NationalInsuranceEarningsLimitType.AboveUpperEarningsLimit)) {
                // Weekly and monthly payslips use their basis limit times periodLength; any other
                // period type prorates the yearly limit by periodLength over the basis year count.
                // Both round up to a pound, and a MaxValue upper limit is kept unscaled.
                nicBands[earningsLimit] = new NicBand {
                    LowerLimit = ((payslip.PeriodType == PeriodType.Week) || (payslip.PeriodType == PeriodType.Month)) ? (Constants.Nic.EarningsLimits[earningsLimit][periodBasis]*periodLength).RoundUpPound() : (Constants.Nic.EarningsLimits[earningsLimit][PeriodTypeBasis.Yearly]*((decimal) periodLength/periodBasisLength)).RoundUpPound(),
                    UpperLimit = ((payslip.PeriodType == PeriodType.Week) || (payslip.PeriodType == PeriodType.Month)) ? Constants.Nic.EarningsLimits[(NationalInsuranceEarningsLimitType) (earningsLimit + 1)][periodBasis] == Decimal.MaxValue ? Decimal.MaxValue : (Constants.Nic.EarningsLimits[(NationalInsuranceEarningsLimitType) (earningsLimit + 1)][periodBasis]*periodLength).RoundUpPound() : Constants.Nic.EarningsLimits[(NationalInsuranceEarningsLimitType) (earningsLimit + 1)][PeriodTypeBasis.Yearly] == Decimal.MaxValue ? Decimal.MaxValue : (Constants.Nic.EarningsLimits[(NationalInsuranceEarningsLimitType) (earningsLimit + 1)][PeriodTypeBasis.Yearly]*((decimal) periodLength/periodBasisLength)).RoundUpPound(),
                    EmployeeContributionRates = Constants.Nic.EmployeeRates[(NationalInsuranceEarningsLimitType) (earningsLimit + 1)],
                    EmployeeRebateRates = Constants.Nic.EmployeeRebateRates[(NationalInsuranceEarningsLimitType) (earningsLimit + 1)],
                    EmployerContributionRates = Constants.Nic.EmployerRates[(NationalInsuranceEarningsLimitType) (earningsLimit + 1)],
                    EmployerRebateRates = Constants.Nic.EmployerRebateRates[(NationalInsuranceEarningsLimitType) (earningsLimit + 1)]
                };
            }

            // Splits NicablePay at the band limits, clipping each bucket at zero. For
            // illustration, with LEL 100, PT 150 and pay 130: EarningsToLel is 100,
            // EarningsFromLelToPt is 30, and the higher buckets are 0. Pay below LEL records
            // nothing, not the partial amount.
            payslip.EarningsToLel = payslip.NicablePay >= nicBands[NationalInsuranceEarningsLimitType.LowerEarningsLimit].LowerLimit ? nicBands[NationalInsuranceEarningsLimitType.LowerEarningsLimit].LowerLimit : 0;
            payslip.EarningsFromLelToPt = Math.Max(0, Math.Min(payslip.NicablePay, nicBands[NationalInsuranceEarningsLimitType.PrimaryThreshold].LowerLimit) - nicBands[NationalInsuranceEarningsLimitType.LowerEarningsLimit].LowerLimit);
            payslip.EarningsFromPtToSt = Math.Max(0, Math.Min(payslip.NicablePay, nicBands[NationalInsuranceEarningsLimitType.SecondaryThreshold].LowerLimit) - nicBands[NationalInsuranceEarningsLimitType.PrimaryThreshold].LowerLimit);
            payslip.EarningsFromStToUap = Math.Max(0, Math.Min(payslip.NicablePay, nicBands[NationalInsuranceEarningsLimitType.UpperAccrualPoint].LowerLimit) - nicBands[NationalInsuranceEarningsLimitType.SecondaryThreshold].LowerLimit);
            payslip.EarningsFromUapToUel = Math.Max(0, Math.Min(payslip.NicablePay, nicBands[NationalInsuranceEarningsLimitType.UpperEarningsLimit].LowerLimit) - nicBands[NationalInsuranceEarningsLimitType.UpperAccrualPoint].LowerLimit);

            var employeeContribution = 0M;
            var employeeRebate = 0M;
            var employerContribution = 0M;
            var employerRebate = 0M;

            // Each band takes the slice of pay between its limits, and the loop stops at the first
            // band that pay does not pass. Every product is rounded separately with RoundNicValue
            // before it is summed.
            foreach (var nicBand in nicBands) {
                if (payslip.NicablePay <= nicBand.Value.LowerLimit)
                    break;

                var taxableAmount = Math.Min(payslip.NicablePay, nicBand.Value.UpperLimit) - nicBand.Value.LowerLimit;
                var currentEmployeeContribution = nicBand.Value.EmployeeContributionRates[overridingOrCurrentTable];
                var currentEmployeeRebate = nicBand.Value.EmployeeRebateRates[overridingOrCurrentTable];
                var currentEmployerContribution = nicBand.Value.EmployerContributionRates[overridingOrCurrentTable];
                var currentEmployerRebate = nicBand.Value.EmployerRebateRates[overridingOrCurrentTable];

                employeeContribution += RoundNicValue(taxableAmount*currentEmployeeContribution);

                if (currentEmployeeRebate > 0)
                    employeeRebate += RoundNicValue(taxableAmount*currentEmployeeRebate);

                // Exempt employers skip both the employer contribution and the employer rebate for
                // this band.
                if (payslip.IsExemptFromEmployerContribution)
                    continue;

                employerContribution += RoundNicValue(taxableAmount*currentEmployerContribution);

                if (currentEmployerRebate > 0)
                    employerRebate += RoundNicValue(taxableAmount*currentEmployerRebate);
            }

            // The employee rebate first reduces the employee contribution, but not below zero. Any
            // leftover is taken from the employer together with the employer rebate. E.g. with
            // contribution 5, employee rebate 8 and employer rebate 2, the employee pays 0 and the
            // employer figure drops by 2 + 3 = 5. An exempt employer stays at 0.
            if ((employeeRebate > 0) || (employerRebate > 0)) {
                var outstandingRebate = Math.Min(employeeRebate, employeeContribution);

                if (outstandingRebate > 0)
                    employeeContribution -= outstandingRebate;

                if (!payslip.IsExemptFromEmployerContribution)
                    employerContribution -= (employerRebate + (employeeRebate - outstandingRebate));
            }

            payslip.EmployeeNIContribution = employeeContribution;
            payslip.EmployerNIContribution = employerContribution;
        }

        /// <summary>
        /// Cumulative NI for directors. Pay to date per table is stacked through bands prorated for
        /// the weeks of directorship, and per-table summaries are refreshed and merged. This
        /// period's NI is the cumulative total minus the amount already recorded.
        /// </summary>
        private static void CalculateCumulativeNationalInsuranceContribution(IDirectorPayslip payslip, NationalInsuranceTable? overridingTable = null) {
            var overridingOrCurrentTable = overridingTable ?? payslip.NationalInsuranceTable;
            var paymentsToDate = payslip.NicablePayToDate;
            var nicBands = new Dictionary<NationalInsuranceEarningsLimitType, NicBand>();
            var employeeContributions = new Dictionary<NationalInsuranceTable, decimal>();
            var employeeRebates = new Dictionary<NationalInsuranceTable, decimal>();
            var employerContributions = new Dictionary<NationalInsuranceTable, decimal>();
            var employerRebates = new Dictionary<NationalInsuranceTable, decimal>();

            decimal weekOfBeginningCount;

            // Each pass removes one full week from StartOfPayrollCalendar that ended on or before
            // the start date. For a start 20 days in, day 7 and day 14 are not after it and day 21
            // is, so 50 weeks remain.
            if (payslip.DirectorStartDate.HasValue && (!payslip.DirectorEndDate.HasValue || (payslip.DirectorStartDate.Value <= payslip.DirectorEndDate.Value))) {
                var remainingWeeksCount = 52M;
                var weekIndex = 1;

                while (remainingWeeksCount > 0) {
                    if (payslip.DirectorStartDate.Value < Constants.StartOfPayrollCalendar.AddDays(weekIndex*7))
                        break;

                    remainingWeeksCount--;
                    weekIndex++;
                }

                weekOfBeginningCount = remainingWeeksCount;
            } else {
                // No start date, or a start after the end date, gives a full 52-week year.
                weekOfBeginningCount = 52;
            }

            // Fraction of the year, e.g. 50/52, used to prorate every yearly limit below.
            var periodLength = weekOfBeginningCount/52;

            foreach (var earningsLimit in Constants.Nic.EarningsLimits.Keys.TakeWhile((e) => e != NationalInsuranceEarningsLimitType.AboveUpperEarningsLimit)) {
                nicBands[earningsLimit] = new NicBand {
                    LowerLimit = (Constants.Nic.EarningsLimits[earningsLimit][PeriodTypeBasis.Yearly]*periodLength).RoundUpPound(),
                    UpperLimit = Constants.Nic.EarningsLimits[(NationalInsuranceEarningsLimitType) (earningsLimit + 1)][PeriodTypeBasis.Yearly] == Decimal.MaxValue ? Decimal.MaxValue : (Constants.Nic.EarningsLimits[(NationalInsuranceEarningsLimitType) (earningsLimit + 1)][PeriodTypeBasis.Yearly]*periodLength).RoundUpPound(),
                    EmployeeContributionRates = Constants.Nic.EmployeeRates[(NationalInsuranceEarningsLimitType) (earningsLimit + 1)],
                    EmployeeRebateRates = Constants.Nic.EmployeeRebateRates[(NationalInsuranceEarningsLimitType) (earningsLimit + 1)],
                    EmployerContributionRates = Constants.Nic.EmployerRates[(NationalInsuranceEarningsLimitType) (earningsLimit + 1)],
                    EmployerRebateRates = Constants.Nic.EmployerRebateRates[(NationalInsuranceEarningsLimitType) (earningsLimit + 1)]
                };
            }

            // paymentsToDate maps each NI table to its pay to date; the buckets use the total
            // across all tables.
            var paymentsToDateSum = paymentsToDate.Sum(e => e.Value);

            // Under table X, no bucket earnings are reported.
            if (overridingOrCurrentTable == NationalInsuranceTable.X) {
                payslip.EarningsToLel = 0;
                payslip.EarningsFromLelToPt = 0;
                payslip.EarningsFromPtToSt = 0;
                payslip.EarningsFromStToUap = 0;
                payslip.EarningsFromUapToUel = 0;
            } else {
                // Each bucket is the cumulative amount in that band less what earlier payslips
                // already reported, floored at zero, so only this period's increase is stored.
                payslip.EarningsToLel = Math.Max(0, Math.Min(paymentsToDateSum, nicBands[NationalInsuranceEarningsLimitType.LowerEarningsLimit].LowerLimit) - payslip.EarningsToLelToDate);
                payslip.EarningsFromLelToPt = Math.Max(0, Math.Min(paymentsToDateSum, nicBands[NationalInsuranceEarningsLimitType.PrimaryThreshold].LowerLimit) - nicBands[NationalInsuranceEarningsLimitType.LowerEarningsLimit].LowerLimit - payslip.EarningsFromLelToPtToDate);
                payslip.EarningsFromPtToSt = Math.Max(0, Math.Min(paymentsToDateSum, nicBands[NationalInsuranceEarningsLimitType.SecondaryThreshold].LowerLimit) - nicBands[NationalInsuranceEarningsLimitType.PrimaryThreshold].LowerLimit - payslip.EarningsFromPtToStToDate);
                payslip.EarningsFromStToUap = Math.Max(0, Math.Min(paymentsToDateSum, nicBands[NationalInsuranceEarningsLimitType.UpperAccrualPoint].LowerLimit) - nicBands[NationalInsuranceEarningsLimitType.SecondaryThreshold].LowerLimit - payslip.EarningsFromStToUapToDate);
                payslip.EarningsFromUapToUel = Math.Max(0, Math.Min(paymentsToDateSum, nicBands[NationalInsuranceEarningsLimitType.UpperEarningsLimit].LowerLimit) - nicBands[NationalInsuranceEarningsLimitType.UpperAccrualPoint].LowerLimit - payslip.EarningsFromUapToUelToDate);
            }

            // Holds earnings already placed in bands by tables handled earlier; each table's pay
            // is stacked above it.
            var previousPaymentsToDateSum = 0M;

            // Tables are processed in TablePriority order, so the stacking is fixed. Every table
            // here needs a matching summary, or First throws.
            foreach (var nationalInsuranceTableId in paymentsToDate.Keys.OrderBy(e => Constants.Nic.TablePriority[e])) {
                var summary = payslip.NationalInsuranceTableSummaries.First(e => e.NationalInsuranceTable == nationalInsuranceTableId);
                employeeContributions[nationalInsuranceTableId] = 0M;
                employeeRebates[nationalInsuranceTableId] = 0M;
                employerContributions[nationalInsuranceTableId] = 0M;
                employerRebates[nationalInsuranceTableId] = 0M;

                foreach (var nicBand in nicBands) {
                    // Stops once this table's top reaches no further than the band's lower limit;
                    // the next check skips bands lying wholly below the earlier tables' earnings.
                    if ((previousPaymentsToDateSum + paymentsToDate[nationalInsuranceTableId]) <= nicBand.Value.LowerLimit)
                        break;

                    if ((previousPaymentsToDateSum > nicBand.Value.UpperLimit))
                        continue;

                    // Overlap of this table's span with the band. For illustration, with earlier
                    // tables at 120, this table adding 50 and a band of 100–150: min(170, 150) -
                    // max(120, 100) = 30.
                    var taxableAmount = Math.Min(previousPaymentsToDateSum + paymentsToDate[nationalInsuranceTableId], nicBand.Value.UpperLimit) - Math.Max(previousPaymentsToDateSum, nicBand.Value.LowerLimit);

                    // Summary buckets accumulate but are capped at the band width; table X
                    // summaries get no bucket earnings.
                    if (nationalInsuranceTableId != NationalInsuranceTable.X) {
                        if (nicBand.Key == NationalInsuranceEarningsLimitType.BelowLowerEarningsLimit) {
                            summary.EarningsToLel = Math.Min(nicBand.Value.UpperLimit - nicBand.Value.LowerLimit, summary.EarningsToLel + taxableAmount);
                        } else if (nicBand.Key == NationalInsuranceEarningsLimitType.LowerEarningsLimit) {
                            summary.EarningsFromLelToPt = Math.Min(nicBand.Value.UpperLimit - nicBand.Value.LowerLimit, summary.EarningsFromLelToPt + taxableAmount);
                        } else if (nicBand.Key == NationalInsuranceEarningsLimitType.PrimaryThreshold) {
                            summary.EarningsFromPtToSt = Math.Min(nicBand.Value.UpperLimit - nicBand.Value.LowerLimit, summary.EarningsFromPtToSt + taxableAmount);
                        } else if (nicBand.Key == NationalInsuranceEarningsLimitType.SecondaryThreshold) {
                            summary.EarningsFromStToUap = Math.Min(nicBand.Value.UpperLimit - nicBand.Value.LowerLimit, summary.EarningsFromStToUap + taxableAmount);
                        } else if (nicBand.Key == NationalInsuranceEarningsLimitType.UpperAccrualPoint) {
                            summary.EarningsFromUapToUel = Math.Min(nicBand.Value.UpperLimit - nicBand.Value.LowerLimit, summary.EarningsFromUapToUel + taxableAmount);
                        }
                    }

                    var currentEmployeeContribution = nicBand.Value.EmployeeContributionRates[nationalInsuranceTableId];
                    var currentEmployeeRebate = nicBand.Value.EmployeeRebateRates[nationalInsuranceTableId];
                    var currentEmployerContribution = nicBand.Value.EmployerContributionRates[nationalInsuranceTableId];
                    var currentEmployerRebate = nicBand.Value.EmployerRebateRates[nationalInsuranceTableId];

                    employeeContributions[nationalInsuranceTableId] += RoundNicValue(taxableAmount*currentEmployeeContribution);

                    if (currentEmployeeRebate > 0)
                        employeeRebates[nationalInsuranceTableId] += RoundNicValue(taxableAmount*currentEmployeeRebate);

                    if (payslip.IsExemptFromEmployerContribution)
                        continue;

                    employerContributions[nationalInsuranceTableId] += RoundNicValue(taxableAmount*currentEmployerContribution);

                    if (currentEmployerRebate > 0)
                        employerRebates[nationalInsuranceTableId] += RoundNicValue(taxableAmount*currentEmployerRebate);
                }

                // Applies the same rebate offsetting as the per-period route, separately for each
                // table.
                if ((employeeRebates[nationalInsuranceTableId] > 0) || (employerRebates[nationalInsuranceTableId] > 0)) {
                    var outstandingRebate = Math.Min(employeeRebates[nationalInsuranceTableId], employeeContributions[nationalInsuranceTableId]);

                    if (outstandingRebate > 0)
                        employeeContributions[nationalInsuranceTableId] -= outstandingRebate;

                    if (!payslip.IsExemptFromEmployerContribution)
                        employerContributions[nationalInsuranceTableId] -= (employerRebates[nationalInsuranceTableId] + (employeeRebates[nationalInsuranceTableId] - outstandingRebate));
                }

                summary.EmployeeContribution = employeeContributions[nationalInsuranceTableId];
                summary.EmployerContribution = employerContributions[nationalInsuranceTableId];

                // Table X pay is not added, so the next table is banded from the same starting
                // point.
                if (nationalInsuranceTableId != NationalInsuranceTable.X)
                    previousPaymentsToDateSum += paymentsToDate[nationalInsuranceTableId];
            }

            var employeeContribution = employeeContributions.Sum(e => e.Value);
            var employerContribution = employerContributions.Sum(e => e.Value);
            var order = 0;

            // Numbers the summaries 1..n by table priority, including any summary with no pay to
            // date.
            foreach (var nic in payslip.NationalInsuranceTableSummaries.OrderBy(e => Constants.Nic.TablePriority[e.NationalInsuranceTable])) {
                nic.Order = ++order;
            }

            var nationalInsuranceTableSummaries = payslip.NationalInsuranceTableSummaries.OrderByDescending(e => e.Order).ToList();

            // Walking from the highest Order down, a summary with no bucket earnings passes its
            // contributions to the next lower Order and is deleted. The last one is never merged
            // away, so no contribution is lost.
            for (var index = 0; index < nationalInsuranceTableSummaries.Count; index++) {
                if (index == (nationalInsuranceTableSummaries.Count - 1))
                    break;

                if (((nationalInsuranceTableSummaries[index].EarningsToLel + nationalInsuranceTableSummaries[index].EarningsFromLelToPt + nationalInsuranceTableSummaries[index].EarningsFromPtToSt + nationalInsuranceTableSummaries[index].EarningsFromStToUap + nationalInsuranceTableSummaries[index].EarningsFromUapToUel) != 0))
                    continue;

                nationalInsuranceTableSummaries[index + 1].EmployeeContribution += nationalInsuranceTableSummaries[index].EmployeeContribution;
                nationalInsuranceTableSummaries[index + 1].EmployerContribution += nationalInsuranceTableSummaries[index].EmployerContribution;
                nationalInsuranceTableSummaries[index].Delete();
            }

            // Cumulative totals less contributions already recorded give this period's NI, which
            // can be negative.
            var employeeNIContributionToDate = employeeContribution - payslip.EmployeeNIContributionToDate;
            var employerNIContributionToDate = employerContribution - payslip.EmployerNIContributionToDate;

            payslip.EmployeeNIContribution = employeeNIContributionToDate;
            payslip.EmployerNIContribution = employerNIContributionToDate;
        }

        private static decimal RoundNicValue(decimal value) {
            // Rounds to a penny, but upward only when the part beyond the penny is at least 0.6 of
            // one: 1.2351 gives 1.23, and 1.2361 gives 1.24.
            return ((value*100M)%1M) >= 0.6M ? value.RoundUpPenny() : value.RoundDownPenny();
        }

        public static void CalculateSld(IPayslip payslip) {
            // The yearly figure 17335 is scaled by the period ratio and rounded down to the penny
            // to give this period's threshold.
            var sld = payslip.IsStudentLoanDeductable ? (17335M*Constants.PeriodTypeToCalculationRatio[payslip.PeriodType]).RoundDownPenny() : 0;

            // Takes 9% of pay above the threshold, rounded down to whole pounds; for illustration,
            // threshold 1400.00 and pay 2000.00 give 600 × 0.09 = 54. Pay at or below the
            // threshold gives 0.
            payslip.StudentLoanDeduction = payslip.IsStudentLoanDeductable ? ((Math.Max(0, payslip.NicablePay - sld))*0.09M).RoundDownPound() : 0;
        }

        /// <summary>
        /// The public overloads choose the reference week: QualifyingWeek for birth-based leave and
        /// MatchingWeek for adoption-based leave. All of them share one private calculation.
        /// </summary>
        public static void CalculateAverageWeeklyEarnings(IMaternityLeave leave) {
            CalculateAverageWeeklyEarnings(leave, leave.QualifyingWeek);
        }

        public static void CalculateAverageWeeklyEarnings(IOrdinaryPaternityLeave leave) {
            CalculateAverageWeeklyEarnings(leave, leave.QualifyingWeek);
        }

        public static void CalculateAverageWeeklyEarnings(IAdditionalPaternityLeave leave) {
            CalculateAverageWeeklyEarnings(leave, leave.QualifyingWeek);
        }

        public static void CalculateAverageWeeklyEarnings(ISharedParentalLeave leave) {
            CalculateAverageWeeklyEarnings(leave, leave.QualifyingWeek);
        }
        public static void CalculateAverageWeeklyEarnings(IAdoptionLeave leave) {
            CalculateAverageWeeklyEarnings(leave, leave.MatchingWeek);
        }

        public static void CalculateAverageWeeklyEarnings(IOrdinaryPaternityLeaveForAdoption leave) {
            CalculateAverageWeeklyEarnings(leave, leave.MatchingWeek);
        }

        public static void CalculateAverageWeeklyEarnings(IAdditionalPaternityLeaveForAdoption leave) {
            CalculateAverageWeeklyEarnings(leave, leave.MatchingWeek);
        }

        public static void CalculateAverageWeeklyEarnings(ISharedParentalLeaveForAdoption leave) {
            CalculateAverageWeeklyEarnings(leave, leave.MatchingWeek);
        }

        /// <summary>
        /// Sets AverageWeeklyEarnings from pay in an eight-week window ending at the last payment
        /// before the reference week's sixth day.
        /// </summary>
        private static void CalculateAverageWeeklyEarnings(IParentingLeave leave, DateTime birthOrMatchingWeek) {
            var employeeEarnings = leave.GetEmployeeEarnings();
            var date2 = birthOrMatchingWeek.AddDays(6);
            // The latest payment strictly before date2 becomes the window end; if there is none,
            // date2 stays at the week start plus six days.
            var qualifyingEarning = employeeEarnings.Where(e => (e.Date < date2)).OrderByDescending(e => e.Date).FirstOrDefault();

            if (qualifyingEarning != null)
                date2 = qualifyingEarning.Date;

            // The window excludes date1 and includes date2, so a payment exactly 56 days before
            // the end does not count.
            var date1 = date2.AddDays(-56);
            var nicablePaymentsInPeriod = employeeEarnings.Where(e => (e.Date > date1) && (e.Date <= date2)).Sum(e => e.Amount);

            if (nicablePaymentsInPeriod == 0) {
                leave.AverageWeeklyEarnings = 0;
                return;
            }

            // For monthly-paid employees, half the window total is taken as one month's pay and
            // then scaled by the fixed factor.
            if (leave.GetEmployeeEarningsBasis(date1, date2) == PeriodTypeBasis.Monthly) {
                leave.AverageWeeklyEarnings = (nicablePaymentsInPeriod/2)*0.2307692307692307692307692308M;
                return;
            }

            // Otherwise the window is treated as eight weeks of pay: e.g. 2400 gives 300.
            leave.AverageWeeklyEarnings = nicablePaymentsInPeriod/8;
        }
    }
}
