/*
 * Works out a payslip's income tax, National Insurance and student loan deduction, reading inputs
 * from an IPayslip and writing results back onto it. Tax uses a period free-pay figure derived
 * from the digits in the tax code. That figure is held in a static cache for the life of the
 * process. Tax then applies rate bands whose limits are scaled to the pay period. NI builds
 * earnings bands for the period, or for the whole year pro-rated from a director's start week, and
 * rounds each band's contribution separately before applying rebates.
 */
namespace Belvovan.UK.Payroll._2014 {
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Text.RegularExpressions;

  public static class Calculator {

    /// <summary>
    /// Matches the first run of digits in a tax code, e.g. "1000" in "S1000L"; a code with no
    /// digits gives an empty match.
    /// </summary>
    private static readonly Regex IntegerRegex = new Regex("[0-9]+");

    /// <summary>
    /// Free pay per (period type, tax code) pair, filled by GetPeriod1FreePay and never cleared
    /// here, so each pair is worked out once per process.
    /// </summary>
    private static readonly Dictionary<Tuple<PeriodType, String>, Decimal> Period1FreePayCache = new Dictionary<Tuple<PeriodType, String>, Decimal>();

    /// <summary>
    /// Extension entry point: runs PAYE, then NI, then the student loan deduction, each writing its
    /// results onto the same payslip.
    /// </summary>
    public static void Calculate(this IPayslip payslip) {
      CalculatePaye(payslip);
      CalculateNationalInsuranceContribution(payslip);
      CalculateSld(payslip);
    }

    /// <summary>
    /// An 'S' anywhere in the code, not only at the start, selects the Scottish bands.
    /// </summary>
    private static Boolean IsUsingScottishVariableRate(String taxCode) {
      return taxCode.IndexOf('S') > -1;
    }

    /// <summary>
    /// Returns one period's free pay for a tax code. The digits are split into whole blocks of 500
    /// plus a remainder. The remainder and the value of one block are each divided by the basis's
    /// periods per year, rounded up to a penny and multiplied by the period's basis length. A code
    /// with no digits gives 0, and a K or SK prefix makes the result negative. The cache is checked
    /// first, so a repeated code skips the parsing.
    /// </summary>
    public static Decimal GetPeriod1FreePay(String taxCode, PeriodType periodType) {
      var cacheKey = new Tuple<PeriodType, String>(periodType, taxCode);
      if (Period1FreePayCache.ContainsKey(cacheKey)) {
        return Period1FreePayCache[cacheKey];
      }
      var regExMatch = IntegerRegex.Match(taxCode).Value;
      var allowances = !String.IsNullOrEmpty(regExMatch) ? int.Parse(regExMatch) : 0;
      if (allowances == 0) {
        return Period1FreePayCache[cacheKey] = 0m;
      }
      // Works on the digits minus one: for "1000L", 999 % 500 = 499 gives (499 + 1) * 10 + 9 =
      // 5009 to spread over the year, and 999 / 500 = 1.998 goes to RoundDownPound as the count of
      // 5000 blocks.
      var taxableCalculationRatio = allowances - 1m;
      var periodTypeBasis = Constants.PeriodTypeToBasisMap[periodType];
      var numberInYearForPeriodTypeBasis = Constants.PeriodTypeBasisToNumberInYearMap[periodTypeBasis];
      var lengthOfPeriodTypeBasisInWeeks = Constants.PeriodTypeToBasisLengthMap[periodType];
      var fromUnsplitUnits = (((taxableCalculationRatio % 500) + 1) * 10 + 9) / numberInYearForPeriodTypeBasis;
      // The per-basis amount is rounded up to a penny before scaling, so a period several basis
      // units long gets that many rounded unit amounts rather than one rounded total.
      fromUnsplitUnits = fromUnsplitUnits.RoundUpPenny() * lengthOfPeriodTypeBasisInWeeks;
      var fromSplitUnits = (taxableCalculationRatio / 500).RoundDownPound();
      var fromSplitUnitsUnitValue = (5000m / numberInYearForPeriodTypeBasis).RoundUpPenny();
      var totalFromSplitUnits = fromSplitUnits * fromSplitUnitsUnitValue * lengthOfPeriodTypeBasisInWeeks;
      var result = fromUnsplitUnits + totalFromSplitUnits;
      // A K or SK code makes free pay negative, so subtracting it in CalculatePaye raises the
      // taxable amount.
      if (taxCode[0] == 'K' || (taxCode.Length > 1 && taxCode[0] == 'S' && taxCode[1] == 'K')) {
        result = -result;
      }
      return Period1FreePayCache[cacheKey] = result;
    }

    /// <summary>
    /// Period number times the period type's calculation ratio, e.g. period 3 gives three times the
    /// per-period ratio.
    /// </summary>
    public static Decimal GetCumulativeCalculationRatio(PeriodType periodType, int periodNumber) {
      return periodNumber * Constants.PeriodTypeToCalculationRatio[periodType];
    }

    /// <summary>
    /// Sets FreePay and Tax for this period. N codes refund on a cumulative basis, BR and D codes
    /// tax all pay at one band's rate, and other codes subtract free pay and tax the rest band by
    /// band. On a cumulative basis the figure is year-to-date, so tax already paid is taken off. A
    /// null code leaves both fields as they were.
    /// </summary>
    public static void CalculatePaye(IPayslip payslip) {
      if (payslip.TaxCode == null) {
        return;
      }
      var freePay = 0m;
      var tax = 0m;
      // Week 53 on a cumulative basis is worked as a single period.
      var calculationBasis = payslip.CalculationBasis == CalculationBasis.Cumulative && payslip.IsWeek53 ? CalculationBasis.PeriodOne : payslip.CalculationBasis;
      if (payslip.TaxCode[0] == 'N') {
        // On a cumulative N code the tax is the negative of all earlier tax, refunding it;
        // otherwise it stays 0. This branch skips the K cap and the penny rounding below.
        if (calculationBasis == CalculationBasis.Cumulative) {
          tax = -(payslip.AdditionalPreviousTax + payslip.CumulativeTax);
        }
      }
      else {
        var isUsingScottishVariableRate = IsUsingScottishVariableRate(payslip.TaxCode);
        var bands = Constants.Tax.Bands[isUsingScottishVariableRate ? TaxBandType.Scottish : TaxBandType.Rest];
        // Period one taxes only this period's pay; cumulative uses year-to-date pay.
        var taxableCalculationRatio = calculationBasis == CalculationBasis.PeriodOne ? payslip.TaxablePay : payslip.CumulativeTaxablePay;
        // BR must match exactly and ordinally; pay is floored to whole pounds before the basic
        // rate is applied.
        if (String.CompareOrdinal(payslip.TaxCode, "BR") == 0) {
          var rate = bands.ElementAt(Constants.Tax.BasicRateIndices[isUsingScottishVariableRate ? TaxBandType.Scottish : TaxBandType.Rest]).Rate;
          tax = Math.Floor(taxableCalculationRatio) * rate;
        }
        else if (payslip.TaxCode[0] == 'D') {
          // The digit after D picks a band above basic: D0 is one band above, D1 two above. A
          // non-digit second character makes int.Parse throw FormatException.
          var rate = bands.ElementAt(int.Parse(payslip.TaxCode[1].ToString()) + 1 + Constants.Tax.BasicRateIndices[isUsingScottishVariableRate ? TaxBandType.Scottish : TaxBandType.Rest]).Rate;
          tax = Math.Floor(taxableCalculationRatio) * rate;
        }
        else {
          freePay = GetPeriod1FreePay(payslip.TaxCode, payslip.PeriodType);
          // Cumulative free pay is the period figure times the period number, e.g. 100 free pay in
          // period 3 allows 300.
          var oneCalculationRatioPayable = calculationBasis == CalculationBasis.PeriodOne ? freePay : freePay * payslip.PeriodNumber;
          var taxableExcess = taxableCalculationRatio - oneCalculationRatioPayable;
          // Taxable excess after RoundDownPound; every band's taxed slice is measured against this
          // figure rather than the unrounded excess.
          var lowerTwentyBandLimit = taxableExcess.RoundDownPound();
          // Scales the band limits to the pay being taxed: one period on period one, PeriodNumber
          // periods when cumulative.
          var divider = (calculationBasis == CalculationBasis.PeriodOne ? 1 : payslip.PeriodNumber) * Constants.PeriodTypeToCalculationRatio[payslip.PeriodType];
          var lowerBandLimit = 0m;
          // Bands must be in ascending order. The loop stops at the first band whose scaled lower
          // limit the excess does not exceed. Each band taxes from the previous band's scaled
          // upper limit up to its own upper limit when the excess reaches the next band, or else
          // up to the rounded excess.
          for (var i = 0; i < bands.Length; i++) {
            var band = bands[i];
            if (taxableExcess <= (band.LowerLimit * divider).RoundUpPound()) {
              break;
            }
            var isMixed = i < bands.Length - 1 && taxableExcess > (bands[i + 1].LowerLimit * divider).RoundUpPound();
            // The open top band keeps Decimal.MaxValue unscaled, because multiplying it by a
            // divider above 1 would throw OverflowException.
            var upperBandLimit = band.UpperLimit == Decimal.MaxValue ? Decimal.MaxValue : band.UpperLimit * divider;
            var taxablePayInBand = (isMixed ? Math.Min(upperBandLimit, lowerTwentyBandLimit) : lowerTwentyBandLimit) - lowerBandLimit;
            tax += taxablePayInBand * band.Rate;
            lowerBandLimit = upperBandLimit;
          }
        }
        // Applies to BR and D results too, since it runs after all three branches.
        if (calculationBasis == CalculationBasis.Cumulative) {
          tax -= payslip.CumulativeTax;
        }
        // For K codes the period's tax is capped at half of this period's TaxablePay, and the cap
        // is applied after earlier tax is subtracted.
        if ((payslip.TaxCode[0] == 'K' || (payslip.TaxCode.Length > 1 && payslip.TaxCode[0] == 'S' && payslip.TaxCode[1] == 'K')) && tax > payslip.TaxablePay * 0.5m) {
          tax = payslip.TaxablePay * 0.5m;
        }
        // Tax is cut to pennies through RoundDownPenny only here, after the K cap.
        tax = tax.RoundDownPenny();
      }
      payslip.FreePay = freePay;
      payslip.Tax = tax;
    }

/// <summary>
/// Sets the period's NI band earnings and the employee and employer contributions. When
/// overridingTable is given, it replaces the payslip's NI table for rate lookups. Payslips flagged
/// IsTreatedAsDirector go to the cumulative method instead.
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Reviewed."), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Reviewed.")]
    public static void CalculateNationalInsuranceContribution(IPayslip payslip, NationalInsuranceTable? overridingTable = null) {
      if (payslip is IDirectorPayslip && ((IDirectorPayslip)payslip).IsTreatedAsDirector) {
        CalculateCumulativeNationalInsuranceContribution((IDirectorPayslip)payslip, overridingTable);
        return;
      }
      var periodType = payslip.PeriodType;
      var periodTypeBasis = Constants.PeriodTypeToBasisMap[periodType];
      var lengthOfPeriodTypeBasisInWeeks = Constants.PeriodTypeToBasisLengthMap[periodType];
      var numberInYearForPeriodTypeBasis = Constants.PeriodTypeBasisToNumberInYearMap[periodTypeBasis];
      var nationalInsuranceTable = overridingTable ?? payslip.NationalInsuranceTable;
      var nicBands = new Dictionary<NationalInsuranceEarningsLimitType, NicBand>();
      // Builds one band per earnings limit before AboveUpperEarningsLimit. Each band runs from its
      // own limit to the next limit and uses the rates stored under the next limit's key. Weekly
      // and monthly pay use the table's period limit times the basis length. Other period types
      // pro-rate the yearly limit by the basis length over the periods per year. All limits are
      // rounded up to a pound, and int.MaxValue marks a band with no top.
      foreach (var earningsLimitType in Constants.Nic.EarningsLimits.Keys.TakeWhile(e => e != NationalInsuranceEarningsLimitType.AboveUpperEarningsLimit)) {
        nicBands[earningsLimitType] = new NicBand {
          LowerLimit = payslip.PeriodType == PeriodType.Week || payslip.PeriodType == PeriodType.Month ? (Constants.Nic.EarningsLimits[earningsLimitType][periodTypeBasis] * lengthOfPeriodTypeBasisInWeeks).RoundUpPound() : (Constants.Nic.EarningsLimits[earningsLimitType][PeriodTypeBasis.Yearly] * (lengthOfPeriodTypeBasisInWeeks / (decimal)numberInYearForPeriodTypeBasis)).RoundUpPound(),
          UpperLimit = payslip.PeriodType == PeriodType.Week || payslip.PeriodType == PeriodType.Month ? Constants.Nic.EarningsLimits[earningsLimitType + 1][periodTypeBasis] == int.MaxValue ? int.MaxValue : (Constants.Nic.EarningsLimits[earningsLimitType + 1][periodTypeBasis] * lengthOfPeriodTypeBasisInWeeks).RoundUpPound() : Constants.Nic.EarningsLimits[earningsLimitType + 1][PeriodTypeBasis.Yearly] == int.MaxValue ? int.MaxValue : (Constants.Nic.EarningsLimits[earningsLimitType + 1][PeriodTypeBasis.Yearly] * (lengthOfPeriodTypeBasisInWeeks / (decimal)numberInYearForPeriodTypeBasis)).RoundUpPound(),
          EmployeeContributionRates = Constants.Nic.EmployeeRates[earningsLimitType + 1],
          EmployeeRebateRates = Constants.Nic.EmployeeRebateRates[earningsLimitType + 1],
          EmployerContributionRates = Constants.Nic.EmployerRates[earningsLimitType + 1],
          EmployerRebateRates = Constants.Nic.EmployerRebateRates[earningsLimitType + 1]
        };
      }
      // Earnings up to the LEL are all or nothing: the full LEL once pay reaches it, otherwise 0.
      payslip.EarningsToLel = payslip.NicablePay >= nicBands[NationalInsuranceEarningsLimitType.LowerEarningsLimit].LowerLimit ? nicBands[NationalInsuranceEarningsLimitType.LowerEarningsLimit].LowerLimit : 0;
      // Each later figure is pay clipped to the span between two adjacent limits and floored at 0;
      // e.g. with limits of 111 and 153, pay of 130 gives 19.
      payslip.EarningsFromLelToSt = Math.Max(0, Math.Min(payslip.NicablePay, nicBands[NationalInsuranceEarningsLimitType.SecondaryThreshold].LowerLimit) - nicBands[NationalInsuranceEarningsLimitType.LowerEarningsLimit].LowerLimit);
      payslip.EarningsFromStToPt = Math.Max(0, Math.Min(payslip.NicablePay, nicBands[NationalInsuranceEarningsLimitType.PrimaryThreshold].LowerLimit) - nicBands[NationalInsuranceEarningsLimitType.SecondaryThreshold].LowerLimit);
      payslip.EarningsFromPtToUap = Math.Max(0, Math.Min(payslip.NicablePay, nicBands[NationalInsuranceEarningsLimitType.UpperAccrualPoint].LowerLimit) - nicBands[NationalInsuranceEarningsLimitType.PrimaryThreshold].LowerLimit);
      payslip.EarningsFromUapToUel = Math.Max(0, Math.Min(payslip.NicablePay, nicBands[NationalInsuranceEarningsLimitType.UpperEarningsLimit].LowerLimit) - nicBands[NationalInsuranceEarningsLimitType.UpperAccrualPoint].LowerLimit);
      var edsc = 0m;
      var ensc = 0m;
      var eersc = 0m;
      var ersc = 0m;
      // The early break assumes the bands are visited from the lowest limit up.
      foreach (var nicBand in nicBands) {
        if (payslip.NicablePay <= nicBand.Value.LowerLimit) {
          break;
        }
        var nicablePay = Math.Min(payslip.NicablePay, nicBand.Value.UpperLimit) - nicBand.Value.LowerLimit;
        var employeeContributionRate = nicBand.Value.EmployeeContributionRates[nationalInsuranceTable];
        var employeeRebateRate = nicBand.Value.EmployeeRebateRates[nationalInsuranceTable];
        var employerContributionRate = nicBand.Value.EmployerContributionRates[nationalInsuranceTable];
        var employerRebateRate = nicBand.Value.EmployerRebateRates[nationalInsuranceTable];
        // Each band's share is rounded on its own with RoundNicValue before being summed.
        edsc += RoundNicValue(nicablePay * employeeContributionRate);
        if (employeeRebateRate > 0) {
          ensc += RoundNicValue(nicablePay * employeeRebateRate);
        }
        eersc += RoundNicValue(nicablePay * employerContributionRate);
        if (employerRebateRate > 0) {
          ersc += RoundNicValue(nicablePay * employerRebateRate);
        }
      }
      // The employee rebate cancels employee contributions up to their total. Any employee rebate
      // left over, plus the employer rebate, comes off the employer's figure. E.g. an employee
      // rebate of 5 on contributions of 3 leaves the employee at 0 and cuts the employer by the
      // employer rebate plus 2.
      if (ensc > 0 || ersc > 0) {
        var employeeRebate = Math.Min(ensc, edsc);
        if (employeeRebate > 0) {
          edsc -= employeeRebate;
        }
        eersc -= ersc + (ensc - employeeRebate);
      }
      payslip.EmployeeNIContribution = edsc;
      // Exemption forces 0 whatever the sign, unlike the director path, which zeroes only a
      // positive figure.
      payslip.EmployerNIContribution = payslip.IsExemptFromEmployerContribution ? 0 : eersc;
    }

/// <summary>
/// Director NI works on year-to-date pay against annual limits pro-rated from the director's start
/// week. Pay is split across NI tables in TablePriority order, with each table stacked above the
/// pay of the tables before it. This period's contributions are the year-to-date totals minus what
/// was already paid, and the table summaries are filled per table and then merged.
/// </summary>
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Reviewed."), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Reviewed.")]
    private static void CalculateCumulativeNationalInsuranceContribution(IDirectorPayslip payslip, NationalInsuranceTable? overridingTable = null) {
      var nationalInsuranceTable = overridingTable ?? payslip.NationalInsuranceTable;
      var nicablePayToDate = payslip.NicablePayToDate;
      var nicBands = new Dictionary<NationalInsuranceEarningsLimitType, NicBand>();
      var edsc = new Dictionary<NationalInsuranceTable, decimal>();
      var ensc = new Dictionary<NationalInsuranceTable, decimal>();
      var eersc = new Dictionary<NationalInsuranceTable, decimal>();
      var ersc = new Dictionary<NationalInsuranceTable, decimal>();
      Decimal start;
      // Counts the weeks left to week 52: each whole week between the calendar start and the start
      // date takes one off. E.g. a start 9 days after the calendar start passes the 7-day check
      // once, giving 51 and a ratio of 51/52. No start date, a start after the end date, or a
      // start before the calendar start all give 52; a start past week 52 gives 0.
      if (payslip.DirectorStartDate.HasValue && (!payslip.DirectorEndDate.HasValue || !(payslip.DirectorStartDate.Value > payslip.DirectorEndDate.Value))) {
        var length = 52m;
        var start2 = 1;
        while (length > 0) {
          if (payslip.DirectorStartDate.Value < Constants.StartOfPayrollCalendar.AddDays(start2 * 7)) {
            break;
          }
          length--;
          start2++;
        }
        start = length;
      } else {
        start = 52;
      }
      var ratio = start / 52;
      // The same bands as the per-period method, but built from yearly limits times the ratio and
      // rounded up to a pound.
      foreach (var earningsLimitType in Constants.Nic.EarningsLimits.Keys.TakeWhile(e => e != NationalInsuranceEarningsLimitType.AboveUpperEarningsLimit)) {
        nicBands[earningsLimitType] = new NicBand {
          LowerLimit = (Constants.Nic.EarningsLimits[earningsLimitType][PeriodTypeBasis.Yearly] * ratio).RoundUpPound(),
          UpperLimit = Constants.Nic.EarningsLimits[earningsLimitType + 1][PeriodTypeBasis.Yearly] == int.MaxValue ? int.MaxValue : (Constants.Nic.EarningsLimits[earningsLimitType + 1][PeriodTypeBasis.Yearly] * ratio).RoundUpPound(),
          EmployeeContributionRates = Constants.Nic.EmployeeRates[earningsLimitType + 1],
          EmployeeRebateRates = Constants.Nic.EmployeeRebateRates[earningsLimitType + 1],
          EmployerContributionRates = Constants.Nic.EmployerRates[earningsLimitType + 1],
          EmployerRebateRates = Constants.Nic.EmployerRebateRates[earningsLimitType + 1]
        };
      }
      // Total year-to-date NIable pay across every table.
      var sumOfNicablePayToDate = nicablePayToDate.Sum(e => e.Value);
      // On table X the payslip's band earnings are all 0. Otherwise each one is the year-to-date
      // pay falling in that band minus what earlier periods already recorded there.
      if (nationalInsuranceTable == NationalInsuranceTable.X) {
        payslip.EarningsToLel = 0;
        payslip.EarningsFromLelToSt = 0;
        payslip.EarningsFromStToPt = 0;
        payslip.EarningsFromPtToUap = 0;
        payslip.EarningsFromUapToUel = 0;
      } else {
        payslip.EarningsToLel = Math.Max(0, Math.Min(sumOfNicablePayToDate, nicBands[NationalInsuranceEarningsLimitType.LowerEarningsLimit].LowerLimit) - payslip.EarningsToLelToDate);
        // The to-date LEL-to-PT total covers two bands, so it is split: the part up to the width
        // from LEL to ST counts against that band, and only the rest counts against ST to PT.
        payslip.EarningsFromLelToSt = Math.Max(0, Math.Min(sumOfNicablePayToDate, nicBands[NationalInsuranceEarningsLimitType.SecondaryThreshold].LowerLimit) - nicBands[NationalInsuranceEarningsLimitType.LowerEarningsLimit].LowerLimit - Math.Min(nicBands[NationalInsuranceEarningsLimitType.SecondaryThreshold].LowerLimit - nicBands[NationalInsuranceEarningsLimitType.LowerEarningsLimit].LowerLimit, payslip.EarningsFromLelToPtToDate));
        payslip.EarningsFromStToPt = Math.Max(0, Math.Min(sumOfNicablePayToDate, nicBands[NationalInsuranceEarningsLimitType.PrimaryThreshold].LowerLimit) - nicBands[NationalInsuranceEarningsLimitType.SecondaryThreshold].LowerLimit - Math.Max(0, Math.Min(nicBands[NationalInsuranceEarningsLimitType.PrimaryThreshold].LowerLimit - nicBands[NationalInsuranceEarningsLimitType.SecondaryThreshold].LowerLimit, payslip.EarningsFromLelToPtToDate - (nicBands[NationalInsuranceEarningsLimitType.SecondaryThreshold].LowerLimit - nicBands[NationalInsuranceEarningsLimitType.LowerEarningsLimit].LowerLimit))));
        payslip.EarningsFromPtToUap = Math.Max(0, Math.Min(sumOfNicablePayToDate, nicBands[NationalInsuranceEarningsLimitType.UpperAccrualPoint].LowerLimit) - nicBands[NationalInsuranceEarningsLimitType.PrimaryThreshold].LowerLimit - payslip.EarningsFromPtToUapToDate);
        payslip.EarningsFromUapToUel = Math.Max(0, Math.Min(sumOfNicablePayToDate, nicBands[NationalInsuranceEarningsLimitType.UpperEarningsLimit].LowerLimit) - nicBands[NationalInsuranceEarningsLimitType.UpperAccrualPoint].LowerLimit - payslip.EarningsFromUapToUelToDate);
      }
      // Year-to-date pay already placed in bands by earlier tables; each table's pay is laid on
      // top of it.
      var edscableCumulativePay = 0m;
      foreach (var nationalInsuranceTableId in nicablePayToDate.Keys.OrderBy(e => Constants.Nic.TablePriority[e])) {
        // First throws InvalidOperationException if the payslip has no summary for a table present
        // in NicablePayToDate.
        var nationalInsuranceTableSummary = payslip.NationalInsuranceTableSummaries.First(e => e.NationalInsuranceTable == nationalInsuranceTableId);
        edsc[nationalInsuranceTableId] = 0;
        ensc[nationalInsuranceTableId] = 0;
        eersc[nationalInsuranceTableId] = 0;
        ersc[nationalInsuranceTableId] = 0;
        foreach (var nicBand in nicBands) {
          // Stops once this table's pay ends at or below the band's lower limit, and skips bands
          // wholly below what earlier tables filled.
          if (edscableCumulativePay + nicablePayToDate[nationalInsuranceTableId] <= nicBand.Value.LowerLimit) {
            break;
          }
          if (edscableCumulativePay > nicBand.Value.UpperLimit) {
            continue;
          }
          // The overlap of this table's slice with the band; e.g. earlier pay of 100, this table's
          // 50 and a band of 120 to 200 give 150 − 120 = 30.
          var nicablePay = Math.Min(edscableCumulativePay + nicablePayToDate[nationalInsuranceTableId], nicBand.Value.UpperLimit) - Math.Max(edscableCumulativePay, nicBand.Value.LowerLimit);
          if (nationalInsuranceTableId != NationalInsuranceTable.X) {
            // The enum's default value stands for the band below the LEL. Each summary band figure
            // is capped at that band's width, and table X records no band earnings.
            if (nicBand.Key == default(NationalInsuranceEarningsLimitType)) {
              nationalInsuranceTableSummary.EarningsToLel = Math.Min(nicBand.Value.UpperLimit - nicBand.Value.LowerLimit, nationalInsuranceTableSummary.EarningsToLel + nicablePay);
            } else if (nicBand.Key == NationalInsuranceEarningsLimitType.LowerEarningsLimit) {
              nationalInsuranceTableSummary.EarningsFromLelToSt = Math.Min(nicBand.Value.UpperLimit - nicBand.Value.LowerLimit, nationalInsuranceTableSummary.EarningsFromLelToSt + nicablePay);
            } else if (nicBand.Key == NationalInsuranceEarningsLimitType.SecondaryThreshold) {
              nationalInsuranceTableSummary.EarningsFromStToPt = Math.Min(nicBand.Value.UpperLimit - nicBand.Value.LowerLimit, nationalInsuranceTableSummary.EarningsFromStToPt + nicablePay);
            } else if (nicBand.Key == NationalInsuranceEarningsLimitType.PrimaryThreshold) {
              nationalInsuranceTableSummary.EarningsFromPtToUap = Math.Min(nicBand.Value.UpperLimit - nicBand.Value.LowerLimit, nationalInsuranceTableSummary.EarningsFromPtToUap + nicablePay);
            } else if (nicBand.Key == NationalInsuranceEarningsLimitType.UpperAccrualPoint) {
              nationalInsuranceTableSummary.EarningsFromUapToUel = Math.Min(nicBand.Value.UpperLimit - nicBand.Value.LowerLimit, nationalInsuranceTableSummary.EarningsFromUapToUel + nicablePay);
            }
          }
          var employeeContributionRate = nicBand.Value.EmployeeContributionRates[nationalInsuranceTableId];
          var employeeRebateRate = nicBand.Value.EmployeeRebateRates[nationalInsuranceTableId];
          var employerContributionRate = nicBand.Value.EmployerContributionRates[nationalInsuranceTableId];
          var employerRebateRate = nicBand.Value.EmployerRebateRates[nationalInsuranceTableId];
          edsc[nationalInsuranceTableId] += RoundNicValue(nicablePay * employeeContributionRate);
          if (employeeRebateRate > 0) {
            ensc[nationalInsuranceTableId] += RoundNicValue(nicablePay * employeeRebateRate);
          }
          eersc[nationalInsuranceTableId] += RoundNicValue(nicablePay * employerContributionRate);
          if (employerRebateRate > 0) {
            ersc[nationalInsuranceTableId] += RoundNicValue(nicablePay * employerRebateRate);
          }
        }
        if (ensc[nationalInsuranceTableId] > 0 || ersc[nationalInsuranceTableId] > 0) {
          var employeeRebate = Math.Min(ensc[nationalInsuranceTableId], edsc[nationalInsuranceTableId]);
          if (employeeRebate > 0) {
            edsc[nationalInsuranceTableId] -= employeeRebate;
          }
          eersc[nationalInsuranceTableId] -= ersc[nationalInsuranceTableId] + (ensc[nationalInsuranceTableId] - employeeRebate);
        }
        nationalInsuranceTableSummary.EmployeeContribution = edsc[nationalInsuranceTableId];
        nationalInsuranceTableSummary.EmployerContribution = eersc[nationalInsuranceTableId];
        // Table X pay is charged but does not move the stacking point, so the next table starts
        // from the same place.
        if (nationalInsuranceTableId != NationalInsuranceTable.X) {
          edscableCumulativePay += nicablePayToDate[nationalInsuranceTableId];
        }
      }
      // The year totals are taken before the summaries are merged, so the merging below does not
      // change them.
      var sumOfEmployeeContributionRates = edsc.Sum(e => e.Value);
      var sumOfEmployerContributionRates = eersc.Sum(e => e.Value);
      var summaryOrder = 0;
      // Numbers the summaries 1, 2, 3 and so on by TablePriority.
      foreach (var nationalInsuranceTableSummary in payslip.NationalInsuranceTableSummaries.OrderBy(e => Constants.Nic.TablePriority[e.NationalInsuranceTable])) {
        nationalInsuranceTableSummary.Order = ++summaryOrder;
      }
      // Walks from the highest Order down. A summary with no band earnings passes its
      // contributions to the next lower one and is deleted, so amounts can chain down several
      // steps. The lowest-Order summary is never deleted.
      var nationalInsuranceTableSummariesToUse = payslip.NationalInsuranceTableSummaries.OrderByDescending(e => e.Order).ToList();
      for (var i = 0; i < nationalInsuranceTableSummariesToUse.Count; i++) {
        if (i == nationalInsuranceTableSummariesToUse.Count - 1) {
          break;
        }
        if (nationalInsuranceTableSummariesToUse[i].EarningsToLel + nationalInsuranceTableSummariesToUse[i].EarningsFromLelToSt + nationalInsuranceTableSummariesToUse[i].EarningsFromStToPt + nationalInsuranceTableSummariesToUse[i].EarningsFromPtToUap + nationalInsuranceTableSummariesToUse[i].EarningsFromUapToUel == 0) {
          nationalInsuranceTableSummariesToUse[i + 1].EmployeeContribution += nationalInsuranceTableSummariesToUse[i].EmployeeContribution;
          nationalInsuranceTableSummariesToUse[i + 1].EmployerContribution += nationalInsuranceTableSummariesToUse[i].EmployerContribution;
          nationalInsuranceTableSummariesToUse[i].Delete();
        }
      }
      // Period contributions are the year-to-date totals minus what was already paid, so they can
      // be negative.
      var employeeNi = sumOfEmployeeContributionRates - payslip.EmployeeNIContributionToDate;
      var employeeEiAndNi = sumOfEmployerContributionRates - payslip.EmployerNIContributionToDate;
      // Exemption zeroes only a positive employer figure; a negative one passes through.
      if (employeeEiAndNi > 0 && payslip.IsExemptFromEmployerContribution) {
        employeeEiAndNi = 0;
      }
      payslip.EmployeeNIContribution = employeeNi;
      payslip.EmployerNIContribution = employeeEiAndNi;
    }

    /// <summary>
    /// Rounds to pennies with a cut-off of 0.6 on the fractional penny: 1.235 gives 1.23 and 1.236
    /// gives 1.24.
    /// </summary>
    private static Decimal RoundNicValue(Decimal value) {
      if (((value * 100) % 1) >= 0.6m) {
        return value.RoundUpPenny();
      }
      return value.RoundDownPenny();
    }

    /// <summary>
    /// The student loan deduction is 9% of NIable pay above a threshold, with the result passed
    /// through RoundDownPound. The threshold is the yearly 16910 times the period ratio, rounded
    /// down to a penny. Payslips that are not deductible, and pay below the threshold, give 0. E.g.
    /// a ratio of 1/12 gives a threshold of 1409.16, so pay of 2000 gives 590.84 × 0.09 = 53.1756
    /// before rounding.
    /// </summary>
    public static void CalculateSld(IPayslip payslip) {
      var studentLoanDeduction = 0m;
      if (payslip.IsStudentLoanDeductable) {
        var sld = (16910 * Constants.PeriodTypeToCalculationRatio[payslip.PeriodType]).RoundDownPenny();
        studentLoanDeduction = (Math.Max(0, payslip.NicablePay - sld) * 0.09m).RoundDownPound();
      }
      payslip.StudentLoanDeduction = studentLoanDeduction;
    }

  }

}
