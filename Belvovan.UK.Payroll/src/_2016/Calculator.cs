/*
 * Works out PAYE income tax, National Insurance contributions and student loan deductions for a
 * payslip, and average weekly earnings for parental leave, writing each result back onto the
 * object passed in. Calculate runs the three payslip calculations in turn; each reads input fields
 * and sets only its own outputs. Free pay per tax code and period type is memoised in a static
 * dictionary that every call shares. Payslips treated as directors take a cumulative NIC path that
 * spreads year-to-date pay across NI tables in priority order. The parental leave overloads each
 * pick a reference week and hand it to one private averaging routine.
 */
namespace Belvovan.UK.Payroll._2016
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Belvovan.Utilities;
    using Belvovan.UK.Workings;

    public static class Calculator
    {
        /// <summary>
        /// Matches the first run of digits in a tax code, so "1100L" yields "1100"; a code with no
        /// digits gives an empty match.
        /// </summary>
        private static readonly Regex IntegerRegex = new Regex(@"[0-9]+");

        /// <summary>
        /// Keyed by period type and the tax code as passed in, with leading S already trimmed when
        /// called from CalculatePaye. Entries are added and never removed, and zero results are
        /// cached too.
        /// </summary>
        private static readonly Dictionary<Tuple<PeriodType, string>, decimal> Period1FreePayCache = new Dictionary<Tuple<PeriodType, string>, decimal>();

        /// <summary>
        /// Tax, then NIC, then student loan; each step writes separate payslip fields.
        /// </summary>
        public static void Calculate(this IPayslip payslip)
        {
            CalculatePaye(payslip);
            CalculateNationalInsuranceContribution(payslip);
            CalculateSld(payslip);
        }

        private static bool IsUsingScottishRateOfIncomeTax(string taxCode)
        {
            // Indexes the first character, so an empty tax code throws IndexOutOfRangeException.
            return taxCode[0] == 'S';
        }

        /// <summary>
        /// Returns cached free pay when present; otherwise it derives it from the code's number and
        /// caches it before returning.
        /// </summary>
        public static decimal GetPeriod1FreePay(string taxCode, PeriodType periodType)
        {
            var key = new Tuple<PeriodType, string>(periodType, taxCode);
            if (Period1FreePayCache.ContainsKey(key))
            {
                return Period1FreePayCache[key];
            }

            var intString = IntegerRegex.Match(taxCode).Value;
            // No digits means a base of 0; a digit run too large for an int makes int.Parse throw
            // OverflowException.
            var @base = !string.IsNullOrEmpty(intString) ? int.Parse(intString) : 0;

            // A zero base gives zero free pay and returns before taxCode[0] is read, so an empty
            // code is handled here.
            if (@base == 0)
            {
                return Period1FreePayCache[key] = decimal.Zero;
            }

            var taxFreeAllowance = (decimal)@base - decimal.One;

            var periodTypeBasis = Constants.PeriodTypeToBasisMap[periodType];
            var periodsPerYear = Constants.PeriodTypeBasisToNumberInYearMap[periodTypeBasis];
            var periodBasisLength = Constants.PeriodTypeToBasisLengthMap[periodType];

            // Worked example for "1100L", assuming 12 periods per year and a basis length of 1:
            // the allowance is 1099, 1099 % 500 = 99, (99 + 1) * 10 + 9 = 1009, and 1009 / 12
            // rounds up to 84.09.
            var regularPayElement = (((taxFreeAllowance % 500m) + decimal.One) * 10m + 9m) / periodsPerYear;
            regularPayElement = regularPayElement.RoundUpPenny() * periodBasisLength;

            var chunksOf500 = (taxFreeAllowance / 500m).RoundDownPound();
            var cumulativePayIncrement = (5000m / periodsPerYear).RoundUpPenny();
            // Continuing the example: 1099 / 500 = 2.198 rounds down to 2 chunks, 5000 / 12 rounds
            // up to 416.67, and 2 * 416.67 * 1 = 833.34, so free pay is 84.09 + 833.34 = 917.43.
            var cumulativePayElement = chunksOf500 * cumulativePayIncrement * periodBasisLength;
            var freePay = regularPayElement + cumulativePayElement;

            // For a K code the amount is negated, so later subtraction of free pay adds it to
            // taxable pay instead.
            if (taxCode[0] == 'K')
            {
                freePay = -freePay;
            }

            return Period1FreePayCache[key] = freePay;
        }

        /// <summary>
        /// Gives the same product of period number and per-period ratio that CalculatePaye builds
        /// for a cumulative payslip.
        /// </summary>
        public static decimal GetCumulativeCalculationRatio(PeriodType periodType, int periodNumber)
        {
            return periodNumber * Constants.PeriodTypeToCalculationRatio[periodType];
        }

        public static void CalculatePaye(IPayslip payslip)
        {
            // With no tax code, FreePay and Tax keep whatever values they already had.
            if (payslip.TaxCode == null)
            {
                return;
            }

            var freePay = .0m;
            var additionalTax = .0m;

            // A cumulative payslip in week 53 is worked out on the period-one basis.
            var calculationBasis = payslip.CalculationBasis == CalculationBasis.Cumulative && payslip.IsWeek53 ? CalculationBasis.PeriodOne : payslip.CalculationBasis;

            // This checks the untrimmed code. On the cumulative basis it returns all tax paid so
            // far as a negative amount; on period one, tax stays zero. This branch skips the 50%
            // cap and penny rounding.
            if (payslip.TaxCode[0] == 'N')
            {
                if (calculationBasis == CalculationBasis.Cumulative)
                {
                    additionalTax = -(payslip.AdditionalPreviousTax + payslip.CumulativeTax);
                }
            }
            else
            {
                // TrimStart removes every leading 'S', and the band set is chosen from the
                // original code.
                var taxCodeWithoutS = payslip.TaxCode.TrimStart('S');
                var isUsingScottishRateOfIncomeTax = IsUsingScottishRateOfIncomeTax(payslip.TaxCode);
                var taxBands = Constants.Tax.Bands[isUsingScottishRateOfIncomeTax ? TaxBandType.ScottishVariableRate : TaxBandType.Standard];

                // Period one taxes only this period's pay; the cumulative basis taxes pay to date.
                var calculationTaxablePay = calculationBasis == CalculationBasis.PeriodOne ? payslip.TaxablePay : payslip.CumulativeTaxablePay;
                if (string.CompareOrdinal(taxCodeWithoutS, "BR") == 0)
                {
                    var basicRateBand = taxBands.ElementAt(Constants.Tax.BasicRateIndices[isUsingScottishRateOfIncomeTax ? TaxBandType.ScottishVariableRate : TaxBandType.Standard]);
                    // BR taxes all pay at the rate of the band found through BasicRateIndices,
                    // with pay floored to whole pounds and no free pay.
                    additionalTax = System.Math.Floor(calculationTaxablePay) * basicRateBand.Rate;
                }
                else if (taxCodeWithoutS[0] == 'D')
                {
                    // The digit after D picks a band above the basic rate band: D0 picks the next
                    // band and D1 the one after. Only one character is parsed, so a non-digit
                    // throws FormatException.
                    var difBand = taxBands.ElementAt(int.Parse(taxCodeWithoutS[1].ToString()) + 1 + Constants.Tax.BasicRateIndices[isUsingScottishRateOfIncomeTax ? TaxBandType.ScottishVariableRate : TaxBandType.Standard]);
                    additionalTax = System.Math.Floor(calculationTaxablePay) * difBand.Rate;
                }
                else
                {
                    // Free pay is per period; on the cumulative basis it is multiplied by the
                    // period number just below.
                    freePay = GetPeriod1FreePay(taxCodeWithoutS, payslip.PeriodType);

                    // Getting pay breakdown into tax bands

                    var calculationFreePay = calculationBasis == CalculationBasis.PeriodOne ? freePay : freePay * payslip.PeriodNumber;

                    // Taxable is the taxable pay after free pay, used unrounded to pick bands and
                    // rounded down to the pound for the amount taxed.
                    var taxable = calculationTaxablePay - calculationFreePay;

                    // This rounded figure sets the amount taxed in each band.
                    var taxableRounded = taxable.RoundDownPound();

                    // Band limits are multiplied by this ratio and rounded up to the pound. That
                    // is one period's ratio on period one, or period number times it when
                    // cumulative.
                    var calculationRatio = (calculationBasis == CalculationBasis.PeriodOne ? decimal.One : payslip.PeriodNumber) *
                        Constants.PeriodTypeToCalculationRatio[payslip.PeriodType];

                    // Holds the scaled upper limit of the previous band. It starts at zero, so the
                    // first band taxes from zero.
                    var lastLimit = .0m;
                    for (var index = 0; index < taxBands.Length; ++index)
                    {
                        var taxBand = taxBands[index];

                        // Stops at the first band that taxable pay does not get past. Zero or
                        // negative taxable pay from a K code or low earnings leaves tax at zero
                        // here.
                        if (taxable <= (taxBand.LowerLimit * calculationRatio).RoundUpPound())
                        {
                            break;
                        }

                        // This is true when pay also reaches the next band, so this band is capped
                        // at its own upper limit.
                        var notLastBand = index < taxBands.Length - 1 && taxable > (taxBands[index + 1].LowerLimit * calculationRatio).RoundUpPound();

                        var newUpperLimit = taxBand.UpperLimit == decimal.MaxValue ? decimal.MaxValue : (taxBand.UpperLimit * calculationRatio).RoundUpPound();

                        // Example with a ratio of 1, a 20% band from 0 to 100 and a 40% band above
                        // it: taxable 150.70 rounds to 150, so band one takes min(100, 150) - 0 =
                        // 100 and gives 20; band two takes 150 - 100 = 50 and gives 20; the total
                        // is 40.
                        var currentTaxableBandPay = (notLastBand ? System.Math.Min(newUpperLimit, taxableRounded) : taxableRounded) - lastLimit;

                        additionalTax += currentTaxableBandPay * taxBand.Rate;

                        lastLimit = newUpperLimit;
                    }
                }

                if (calculationBasis == CalculationBasis.Cumulative)
                {
                    // Tax already paid is subtracted, so the tax for this period can be negative,
                    // which is a refund.
                    additionalTax -= payslip.CumulativeTax;
                }

                // The cap is half of this period's taxable pay, even on the cumulative basis, and
                // applies only when that pay is not negative.
                if (payslip.TaxablePay >= decimal.Zero && additionalTax > payslip.TaxablePay * .5m)
                {
                    additionalTax = payslip.TaxablePay * .5m;
                }

                additionalTax = additionalTax.RoundDownPenny();
            }

            // Stores the per-period free pay, not the cumulative figure. It stays zero for BR, D
            // and N codes.
            payslip.FreePay = freePay;
            payslip.Tax = additionalTax;
        }

        public static void CalculateNationalInsuranceContribution(IPayslip payslip, NationalInsuranceTable? overridingTable = null)
        {
            // A director payslip flagged as treated as a director is handled entirely by the
            // cumulative path.
            if (payslip is IDirectorPayslip && ((IDirectorPayslip)payslip).IsTreatedAsDirector)
            {
                CalculateCumulativeNationalInsuranceContribution((IDirectorPayslip)payslip, overridingTable);
                return;
            }

            var periodType = payslip.PeriodType;

            var basis = Constants.PeriodTypeToBasisMap[periodType];
            var basisLength = Constants.PeriodTypeToBasisLengthMap[periodType];
            var periodsPerYear = Constants.PeriodTypeBasisToNumberInYearMap[basis];

            // A supplied table replaces the payslip's own table when rates are looked up.
            var overridingTableOrLiveTable = overridingTable ?? payslip.NationalInsuranceTable;

            // Each band runs from one earnings limit to the next, found through item + 1, and
            // takes its rates from the entry at item + 1.
            var bands = new Dictionary<NationalInsuranceEarningsLimitType, NicBand>();

            // Only for monthly or weekly basis now
            foreach (var item in Constants.Nic.EarningsLimits.Keys.TakeWhile(e => e != NationalInsuranceEarningsLimitType.AboveUpperEarningsLimit))
            {
                // Weekly and monthly periods use their own basis limits times basis length. Other
                // periods take a share of the yearly limit: with a basis length of 2 and 52
                // periods per year, that is 2/52 of it, rounded up to the pound.
                bands[item] = new NicBand
                {
                    LowerLimit = payslip.PeriodType == PeriodType.Week || payslip.PeriodType == PeriodType.Month ? (Constants.Nic.EarningsLimits[item][basis] * basisLength).RoundUpPound() : (Constants.Nic.EarningsLimits[item][PeriodTypeBasis.Yearly] * ((decimal)basisLength / periodsPerYear)).RoundUpPound(),
                    UpperLimit = payslip.PeriodType == PeriodType.Week || payslip.PeriodType == PeriodType.Month ? Constants.Nic.EarningsLimits[item + 1][basis] == decimal.MaxValue ? decimal.MaxValue : (Constants.Nic.EarningsLimits[item + 1][basis] * basisLength).RoundUpPound() : Constants.Nic.EarningsLimits[item + 1][PeriodTypeBasis.Yearly] == decimal.MaxValue ? decimal.MaxValue : (Constants.Nic.EarningsLimits[item + 1][PeriodTypeBasis.Yearly] * ((decimal)basisLength / periodsPerYear)).RoundUpPound(),
                    EmployeeContributionRates = Constants.Nic.EmployeeRates[item + 1],
                    EmployerContributionRates = Constants.Nic.EmployerRates[item + 1]
                };
            }

            // The lower earnings limit is recorded in full once pay reaches it, and as zero below
            // it, not as a part amount.
            payslip.EarningsToLel = payslip.NicablePay >= bands[NationalInsuranceEarningsLimitType.LowerEarningsLimit].LowerLimit ? bands[NationalInsuranceEarningsLimitType.LowerEarningsLimit].LowerLimit : 0m;
            // Each band slice is pay clamped between the two limits. With limits 100 and 150 and
            // pay of 120, this gives 20, and the slices above it give 0.
            payslip.EarningsFromLelToPt = System.Math.Max(decimal.Zero, System.Math.Min(payslip.NicablePay, bands[NationalInsuranceEarningsLimitType.PrimaryThreshold].LowerLimit) - bands[NationalInsuranceEarningsLimitType.LowerEarningsLimit].LowerLimit);
            payslip.EarningsFromPtToSt = System.Math.Max(decimal.Zero, System.Math.Min(payslip.NicablePay, bands[NationalInsuranceEarningsLimitType.SecondaryThreshold].LowerLimit) - bands[NationalInsuranceEarningsLimitType.PrimaryThreshold].LowerLimit);
            payslip.EarningsFromStToUel = System.Math.Max(decimal.Zero, System.Math.Min(payslip.NicablePay, bands[NationalInsuranceEarningsLimitType.UpperEarningsLimit].LowerLimit) - bands[NationalInsuranceEarningsLimitType.SecondaryThreshold].LowerLimit);

            var employeeContribution = .0m;
            var employerContribution = .0m;

            foreach (var band in bands)
            {
                // Bands are visited from the lowest limit up, and the loop stops at the first band
                // that pay does not exceed.
                if (payslip.NicablePay <= band.Value.LowerLimit)
                {
                    break;
                }

                var payToProcess = System.Math.Min(payslip.NicablePay, band.Value.UpperLimit) - band.Value.LowerLimit;

                var relevantEmployeeRate = band.Value.EmployeeContributionRates[overridingTableOrLiveTable];
                var relevantEmployerRate = band.Value.EmployerContributionRates[overridingTableOrLiveTable];

                // Each band's contribution is rounded on its own before it is added, so the total
                // can differ from rounding the sum once.
                employeeContribution += RoundNicValue(payToProcess * relevantEmployeeRate);
                if (!payslip.IsExemptFromEmployerContribution)
                {
                    employerContribution += RoundNicValue(payToProcess * relevantEmployerRate);
                }
            }

            payslip.EmployeeNIContribution = employeeContribution;
            payslip.EmployerNIContribution = employerContribution;
        }

        /// <summary>
        /// Computes year-to-date contributions against year-scaled limits and returns only the part
        /// not already charged.
        /// </summary>
        private static void CalculateCumulativeNationalInsuranceContribution(IDirectorPayslip payslip, NationalInsuranceTable? overridingTable = null)
        {
            var overridingTableOrLiveTable = overridingTable ?? payslip.NationalInsuranceTable;

            var nicablePayToDate = payslip.NicablePayToDate;

            var bands = new Dictionary<NationalInsuranceEarningsLimitType, NicBand>();
            var employeeContributionPerNationalInsuranceTable = new Dictionary<NationalInsuranceTable, decimal>();
            var employerContributionPerNationalInsuranceTable = new Dictionary<NationalInsuranceTable, decimal>();

            // Starts at a full 52 weeks and loses one week for each whole week before the director
            // start date. A start 10 days after StartOfPayrollCalendar passes week 1, since 10 is
            // not below 7, and stops at week 2, giving 51. A start a year or more later brings it
            // down to zero.
            var multiplier = 52m;
            if (payslip.DirectorStartDate.HasValue && (!payslip.DirectorEndDate.HasValue || payslip.DirectorStartDate.Value <= payslip.DirectorEndDate.Value))
            {
                for (var week = 1; multiplier > decimal.Zero; ++week)
                {
                    if (payslip.DirectorStartDate.Value < Constants.StartOfPayrollCalendar.AddDays(week * 7))
                    {
                        break;
                    }

                    --multiplier;
                }
            }

            // The yearly limits below are scaled by this fraction of 52 weeks and rounded up to
            // the pound.
            var basisLength = multiplier / 52m;

            foreach (var item in Constants.Nic.EarningsLimits.Keys.TakeWhile(e => e != NationalInsuranceEarningsLimitType.AboveUpperEarningsLimit))
            {
                bands[item] = new NicBand
                {
                    LowerLimit = (Constants.Nic.EarningsLimits[item][PeriodTypeBasis.Yearly] * basisLength).RoundUpPound(),
                    UpperLimit = Constants.Nic.EarningsLimits[item + 1][PeriodTypeBasis.Yearly] == decimal.MaxValue ? decimal.MaxValue : (Constants.Nic.EarningsLimits[item + 1][PeriodTypeBasis.Yearly] * basisLength).RoundUpPound(),
                    EmployeeContributionRates = Constants.Nic.EmployeeRates[item + 1],
                    EmployerContributionRates = Constants.Nic.EmployerRates[item + 1]
                };
            }

            // Sums the pay to date of all tables before they are split into bands.
            var cumulativeTaxablePay = nicablePayToDate.Sum(e => e.Value);

            // When the live or overriding table is X, the reported earnings slices for this
            // payslip are zero.
            if (overridingTableOrLiveTable == NationalInsuranceTable.X)
            {
                payslip.EarningsToLel = .0m;
                payslip.EarningsFromLelToPt = .0m;
                payslip.EarningsFromPtToSt = .0m;
                payslip.EarningsFromStToUel = .0m;
            }
            else
            {
                // Each slice is the year-to-date amount inside the band minus what was already
                // reported in it, floored at zero. Unlike the per-period path, the part below the
                // lower earnings limit can be partial here.
                payslip.EarningsToLel = System.Math.Max(decimal.Zero, System.Math.Min(cumulativeTaxablePay, bands[NationalInsuranceEarningsLimitType.LowerEarningsLimit].LowerLimit) - payslip.EarningsToLelToDate);
                payslip.EarningsFromLelToPt = System.Math.Max(decimal.Zero, System.Math.Min(cumulativeTaxablePay, bands[NationalInsuranceEarningsLimitType.PrimaryThreshold].LowerLimit) - bands[NationalInsuranceEarningsLimitType.LowerEarningsLimit].LowerLimit - payslip.EarningsFromLelToPtToDate);
                payslip.EarningsFromPtToSt = System.Math.Max(decimal.Zero, System.Math.Min(cumulativeTaxablePay, bands[NationalInsuranceEarningsLimitType.SecondaryThreshold].LowerLimit) - bands[NationalInsuranceEarningsLimitType.PrimaryThreshold].LowerLimit - payslip.EarningsFromPtToStToDate);
                payslip.EarningsFromStToUel = System.Math.Max(decimal.Zero, System.Math.Min(cumulativeTaxablePay, bands[NationalInsuranceEarningsLimitType.UpperEarningsLimit].LowerLimit) - bands[NationalInsuranceEarningsLimitType.SecondaryThreshold].LowerLimit - payslip.EarningsFromStToUelToDate);
            }

            var alreadyProcessed = .0m;

            // Tables are taken in priority order, and each one's pay is stacked on top of the pay
            // already placed, so earlier tables fill the lower bands first. First throws if a
            // table has no matching summary.
            foreach (var nationalInsuranceTableId in nicablePayToDate.Keys.OrderBy(e => Constants.Nic.TablePriority[e]))
            {
                var summary = payslip.NationalInsuranceTableSummaries.First(e => e.NationalInsuranceTable == nationalInsuranceTableId);

                employeeContributionPerNationalInsuranceTable[nationalInsuranceTableId] = .0m;
                employerContributionPerNationalInsuranceTable[nationalInsuranceTableId] = .0m;

                foreach (var band in bands)
                {
                    if (alreadyProcessed + nicablePayToDate[nationalInsuranceTableId] <= band.Value.LowerLimit)
                    {
                        break;
                    }

                    // Skips bands that earlier tables have already filled past.
                    if (alreadyProcessed > band.Value.UpperLimit)
                    {
                        continue;
                    }

                    // This is the overlap of the stacked range with the band. For a band from 100
                    // to 150, with 120 already placed and a table pay of 50, it is min(170, 150) -
                    // max(120, 100) = 30.
                    var payToProcess = System.Math.Min(alreadyProcessed + nicablePayToDate[nationalInsuranceTableId], band.Value.UpperLimit) - System.Math.Max(alreadyProcessed, band.Value.LowerLimit);

                    if (nationalInsuranceTableId != NationalInsuranceTable.X)
                    {
                        if (band.Key == NationalInsuranceEarningsLimitType.Unliable)
                        {
                            // Summary slices add onto their existing values and are capped at the
                            // band's width.
                            summary.EarningsToLel = System.Math.Min(band.Value.UpperLimit - band.Value.LowerLimit, summary.EarningsToLel + payToProcess);
                        }
                        else if (band.Key == NationalInsuranceEarningsLimitType.LowerEarningsLimit)
                        {
                            summary.EarningsFromLelToPt = System.Math.Min(band.Value.UpperLimit - band.Value.LowerLimit, summary.EarningsFromLelToPt + payToProcess);
                        }
                        else if (band.Key == NationalInsuranceEarningsLimitType.PrimaryThreshold)
                        {
                            summary.EarningsFromPtToSt = System.Math.Min(band.Value.UpperLimit - band.Value.LowerLimit, summary.EarningsFromPtToSt + payToProcess);
                        }
                        else if (band.Key == NationalInsuranceEarningsLimitType.SecondaryThreshold)
                        {
                            summary.EarningsFromStToUel = System.Math.Min(band.Value.UpperLimit - band.Value.LowerLimit, summary.EarningsFromStToUel + payToProcess);
                        }
                    }

                    var relevantEmployeeRate = band.Value.EmployeeContributionRates[nationalInsuranceTableId];
                    var relevantEmployerRate = band.Value.EmployerContributionRates[nationalInsuranceTableId];

                    employeeContributionPerNationalInsuranceTable[nationalInsuranceTableId] += RoundNicValue(payToProcess * relevantEmployeeRate);
                    if (!payslip.IsExemptFromEmployerContribution)
                    {
                        employerContributionPerNationalInsuranceTable[nationalInsuranceTableId] += RoundNicValue(payToProcess * relevantEmployerRate);
                    }
                }

                summary.EmployeeContribution = employeeContributionPerNationalInsuranceTable[nationalInsuranceTableId];
                summary.EmployerContribution = employerContributionPerNationalInsuranceTable[nationalInsuranceTableId];

                // Pay on table X is not added to the stack, so it does not use band room for later
                // tables.
                if (nationalInsuranceTableId != NationalInsuranceTable.X)
                {
                    alreadyProcessed += nicablePayToDate[nationalInsuranceTableId];
                }
            }

            var totalEmployeeContribution = employeeContributionPerNationalInsuranceTable.Sum(e => e.Value);
            var totalEmployerContribution = employerContributionPerNationalInsuranceTable.Sum(e => e.Value);

            // Ordering by priority and checking if need to combine
            var i = 0;
            // Order numbers 1, 2 and so on follow table priority.
            foreach (var item in payslip.NationalInsuranceTableSummaries.OrderBy(e => Constants.Nic.TablePriority[e.NationalInsuranceTable]))
            {
                item.Order = ++i;
            }

            // Lowest priority comes first. The final item is never merged.
            var sortedTableSummaries = payslip.NationalInsuranceTableSummaries.OrderByDescending(e => e.Order).ToList();

            for (var index = 0; index < sortedTableSummaries.Count; ++index)
            {
                if (index == sortedTableSummaries.Count - 1)
                {
                    break;
                }

                // A summary with no earnings in any slice passes its contributions to the next
                // summary and is deleted. Merged amounts can move on again if that summary is
                // empty as well.
                if (sortedTableSummaries[index].EarningsToLel + sortedTableSummaries[index].EarningsFromLelToPt + sortedTableSummaries[index].EarningsFromPtToSt + sortedTableSummaries[index].EarningsFromStToUel == decimal.Zero)
                {
                    sortedTableSummaries[index + 1].EmployeeContribution += sortedTableSummaries[index].EmployeeContribution;
                    sortedTableSummaries[index + 1].EmployerContribution += sortedTableSummaries[index].EmployerContribution;

                    sortedTableSummaries[index].Delete();
                }
            }

            // Calculating current payment contributions
            var currentEmployeeContribution = totalEmployeeContribution - payslip.EmployeeNIContributionToDate;
            // This subtracts what was charged earlier in the year, so the result can be negative.
            var currentEmployerContribution = totalEmployerContribution - payslip.EmployerNIContributionToDate;

            // Putting results into object
            payslip.EmployeeNIContribution = currentEmployeeContribution;
            payslip.EmployerNIContribution = currentEmployerContribution;
        }

        public static decimal RoundNicValue(decimal value)
        {
            // Rounds up only when the part below a penny is at least 0.6: 12.346 becomes 12.35 and
            // 12.345 becomes 12.34. Because % keeps the sign, negative values always take the
            // round-down branch.
            return (value * 100m % 1m >= .6m) ? value.RoundUpPenny() : value.RoundDownPenny();
        }

        public static void CalculateSld(IPayslip payslip)
        {
            // Plan 1's threshold wins if both flags are set. The yearly threshold is scaled to the
            // period and rounded down to the penny, and the pay above it is charged at the rate
            // and rounded down to the pound. Pay below the threshold gives zero.
            payslip.StudentLoanDeduction = (payslip.IsStudentLoanPlan1 || payslip.IsStudentLoanPlan2) ? (System.Math.Max(decimal.Zero, payslip.NicablePay - ((payslip.IsStudentLoanPlan1 ? Constants.StudentLoan.Plan1AnnualTheshold : Constants.StudentLoan.Plan2AnnualTheshold) * Constants.PeriodTypeToCalculationRatio[payslip.PeriodType]).RoundDownPenny()) * Constants.StudentLoan.Rate).RoundDownPound() : decimal.Zero;
        }

        /// <summary>
        /// Maternity, paternity and shared parental leave average up to their qualifying week.
        /// </summary>
        public static void CalculateAverageWeeklyEarnings(IMaternityLeave leave)
        {
            CalculateAverageWeeklyEarnings(leave, leave.QualifyingWeek);
        }

        public static void CalculateAverageWeeklyEarnings(IPaternityLeave leave)
        {
            CalculateAverageWeeklyEarnings(leave, leave.QualifyingWeek);
        }

        public static void CalculateAverageWeeklyEarnings(ISharedParentalLeave leave)
        {
            CalculateAverageWeeklyEarnings(leave, leave.QualifyingWeek);
        }

        /// <summary>
        /// Adoption-related leave averages up to its matching week instead.
        /// </summary>
        public static void CalculateAverageWeeklyEarnings(IAdoptionLeave leave)
        {
            CalculateAverageWeeklyEarnings(leave, leave.MatchingWeek);
        }

        public static void CalculateAverageWeeklyEarnings(IPaternityLeaveForAdoption leave)
        {
            CalculateAverageWeeklyEarnings(leave, leave.MatchingWeek);
        }

        public static void CalculateAverageWeeklyEarnings(ISharedParentalLeaveForAdoption leave)
        {
            CalculateAverageWeeklyEarnings(leave, leave.MatchingWeek);
        }

        private static void CalculateAverageWeeklyEarnings(IParentingLeave leave, System.DateTime birthOrMatchingWeek)
        {
            var earnings = leave.GetEmployeeEarnings();

            // The window ends on the last earnings dated before the end of the reference week. If
            // there are none, it ends on that week's last day.
            var to = birthOrMatchingWeek.AddDays(6);

            var closestMonth = earnings.Where(e => e.Date < to).OrderByDescending(e => e.Date).FirstOrDefault();
            if (closestMonth != null)
            {
                to = closestMonth.Date;
            }

            // The 56-day window excludes its start date and includes its end date.
            var from = to.AddDays(-56);

            var totalPay = earnings.Where(e => e.Date > from && e.Date <= to).Sum(e => e.Amount);

            // With no pay in the window, the average is zero and the earnings basis is not looked
            // up.
            if (totalPay == decimal.Zero)
            {
                leave.AverageWeeklyEarnings = decimal.Zero;
                return;
            }

            if (leave.GetEmployeeEarningsBasis(from, to) == PeriodTypeBasis.Monthly)
            {
                // Monthly earnings are halved and then scaled by the fixed factor shown.
                leave.AverageWeeklyEarnings = (totalPay / 2m) * 0.2307692307692307692307692308m;
            }
            else
            {
                // Other bases divide the window total by 8.
                leave.AverageWeeklyEarnings = totalPay / 8m;
            }
        }
    }
}
