/*
 * Works out one payroll period's statutory deductions (PRD, PAYE, USC and PRSI), LPT and
 * benefit-in-kind notional pay, reading inputs from an IPayslip and writing results back onto it.
 * Calculate runs PRD, PAYE, USC and PRSI in a fixed order. PRD lowers the PAYE and employer PRSI
 * pay bases that later steps read, so that order matters. Cumulative calculations scale annual
 * cut-offs and credits by the share of the year elapsed and then subtract what has already been
 * paid; the other bases work on the single period. LPT and the benefit methods are public and run
 * apart from Calculate. When recording is on, every step also appends readable lines to the
 * payslip's step-by-step instruction sets.
 */
namespace Belvovan.IE.Payroll._2013 {
  using System;
  using System.Linq;

  /// <summary>
  /// Holds no state of its own. Every method reads from the payslip (and benefit) passed in and
  /// writes results back onto them, so the payslip object is what carries data from one step to the
  /// next. Calculate is an extension method on IPayslip.
  /// </summary>
  public static class Calculator {
    /// <summary>
    /// The four steps must run in this order. CalculatePrd reduces PayeablePay,
    /// CumulativePayeablePay and EmployerPrsiablePay, which CalculatePaye and CalculateEmployerPrsi
    /// then read. UscablePay and EmployeePrsiablePay are not touched by PRD. Calling this twice on
    /// the same payslip would take PRD off those bases a second time.
    /// </summary>
    public static void Calculate(this IPayslip payslip) {
      CalculatePrd(payslip);
      CalculatePaye(payslip);
      // USC works from UscablePay, which the PRD step left unchanged.
      CalculateUsc(payslip);
      CalculatePrsi(payslip);
    }

    /// <summary>
    /// Computes PRD on a to-date basis. It applies the chosen method to CumulativePrdablePay,
    /// subtracts PrdAlreadyPaid, stores the result in payslip.Prd and, only when that is positive,
    /// removes it from the PAYE and employer PRSI bases. NotApplicable leaves value at 0, so Prd is
    /// written as 0 and no base changes.
    /// </summary>
    private static void CalculatePrd(IPayslip payslip) {
      // NotApplicable skips recording entirely, so such payslips get no PRD section at all rather
      // than an empty one.
      var recordInstructions = payslip.IsRecordingStepByStepInstructions && payslip.PayrollPrdCalculationMethod != PrdCalculationMethod.NotApplicable;
      if (recordInstructions) {
        // Each method appends its own set and then writes only to
        // StepByStepInstructionSets.Last(), so nothing else may add a set while a method is
        // recording. No figure in the calculation reads anything the recording blocks produce, so
        // switching recording off gives the same results.
        payslip.StepByStepInstructionSets.Add(new StepByStepInstructionSet("Pensions Related Deduction (PRD)"));
      }

      decimal value = 0;
      if (payslip.PayrollPrdCalculationMethod != PrdCalculationMethod.NotApplicable) {
        // Every method works on cumulative pay to date across this and previous employments. This
        // period's PrdablePay is only displayed; the period's share comes out later when
        // PrdAlreadyPaid is subtracted.
        decimal prdablePay = payslip.CumulativePrdablePay;

        if (recordInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(string.Format("Gross pay for PRD in {0}", payslip.PayrollPeriodType.AsString(true)), payslip.PrdablePay, StepByStepInstructionValueFormat.Monetary));
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Gross pay for PRD to date"));
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("This employment", payslip.CumulativePrdablePayInThisEmployment, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Previous employment(s)", (payslip.CumulativePrdablePay - payslip.CumulativePrdablePayInThisEmployment), StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
          // The Total's reference string joins GetNextIdentifier with ReadIdentifierBuffer, read
          // after the two tagged lines above. Reordering these calls changes which identifiers the
          // printed formula shows.
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", payslip.CumulativePrdablePay, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer())) { IsIndented = true });
        }

        // This is the fraction of the tax year elapsed, used to scale annual cut-offs to date. For
        // example, month 3 gives 3/12 = 0.25, so an annual cut-off of 12,000 becomes 3,000. It is
        // computed for every method, but only the Standard branch uses it.
        decimal cumulativeCalculationRatio = GetCumulativeCalculationRatio(payslip.PayrollPeriodType, payslip.PeriodNumber);
        if (recordInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("PRD rates"));
        }

        // The Standard method is banded: pay up to cut-off 1, between 1 and 2, between 2 and 3,
        // and above 3, each slice at its own rate, then summed. A later band is entered only when
        // pay exceeds the previous cut-off, and Math.Min keeps each slice inside its band.
        if (payslip.PayrollPrdCalculationMethod == PrdCalculationMethod.Standard) {
          // Cut-offs to date are the annual constants times the elapsed-year ratio. They are not
          // rounded.
          decimal cutOffPoint1 = Constants.Prd.AnnualCutOffPoint1 * cumulativeCalculationRatio;
          decimal cutOffPoint2 = Constants.Prd.AnnualCutOffPoint2 * cumulativeCalculationRatio;
          decimal cutOffPoint3 = Constants.Prd.AnnualCutOffPoint3 * cumulativeCalculationRatio;

          if (recordInstructions) {
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Annual PRD cut off point 1", Constants.Prd.AnnualCutOffPoint1, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("PRD cut off point 1 to date", cutOffPoint1, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}×{2}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(), GetCumulativeCalculationRatioAsString(payslip.PayrollPeriodType, payslip.PeriodNumber))));
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Annual PRD cut off point 2", Constants.Prd.AnnualCutOffPoint2, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("PRD cut off point 2 to date", cutOffPoint2, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}×{2}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(), GetCumulativeCalculationRatioAsString(payslip.PayrollPeriodType, payslip.PeriodNumber))));
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Annual PRD cut off point 3", Constants.Prd.AnnualCutOffPoint3, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("PRD cut off point 3 to date", cutOffPoint3, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}×{2}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(), GetCumulativeCalculationRatioAsString(payslip.PayrollPeriodType, payslip.PeriodNumber))));
          }
          decimal taxable = Math.Min(prdablePay, cutOffPoint1);
          decimal amount = 0m;
          value += amount;

          if (recordInstructions) {
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(string.Format("{0} @ {1}", taxable.ToString("N02"), Constants.Prd.Rate1.ToString("#0.##%")), amount, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
          }

          if (prdablePay > cutOffPoint1) {
            // This is the slice between cut-offs 1 and 2. With cut-offs to date of 3,000 and 6,000
            // and pay to date of 4,500, taxable is 4,500 − 3,000 = 1,500. If pay is 7,000, the
            // full band width of 3,000 is used.
            taxable = Math.Min(prdablePay, cutOffPoint2) - cutOffPoint1;
            amount = taxable * Constants.Prd.Rate2;
            value += amount;
            if (recordInstructions) {
              payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(string.Format("{0} @ {1}", taxable.ToString("N02"), Constants.Prd.Rate2.ToString("#0.##%")), amount, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
            }
          }

          if (prdablePay > cutOffPoint2) {
            // This is the slice between cut-offs 2 and 3, built the same way. Pay that stops
            // inside the band gives pay minus cut-off 2; otherwise it gives the full band width.
            taxable = Math.Min(prdablePay, cutOffPoint3) - cutOffPoint2;
            amount = taxable * Constants.Prd.Rate3;
            value += amount;
            if (recordInstructions) {
              payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(string.Format("{0} @ {1}", taxable.ToString("N02"), Constants.Prd.Rate3.ToString("#0.##%")), amount, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
            }
          }

          if (prdablePay > cutOffPoint3) {
            // Everything above cut-off 3 is charged at the marginal rate with no upper cap.
            taxable = prdablePay - cutOffPoint3;
            amount = taxable * Constants.Prd.MarginalRate;
            value += amount;
            if (recordInstructions) {
              payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(string.Format("{0} @ {1}", taxable.ToString("N02"), Constants.Prd.MarginalRate.ToString("#0.##%")), amount, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
            }
          }

          // Rounding is done once on the summed bands, not per band, so the per-band amounts
          // recorded above can differ from the total by a fraction of a penny.
          value = value.RoundToNearestPenny();

          if (recordInstructions) {
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", value, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer())) { IsIndented = true });
          }
        } else if (payslip.PayrollPrdCalculationMethod == PrdCalculationMethod.FivePercent) {
          // The flat-rate methods charge one percentage on all cumulative PRD-able pay, with no
          // cut-offs. For example, 20,000 to date at 5% gives 1,000.00 before the amount already
          // paid is subtracted.
          value = prdablePay * 0.05m;
          value = value.RoundToNearestPenny();

          if (recordInstructions) {
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(string.Format("{0} @ {1}", prdablePay.ToString("N02"), 0.05m.ToString("#0.##%")), value, StepByStepInstructionValueFormat.Monetary) { IsIndented = true, IsItalic = true });
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", value, StepByStepInstructionValueFormat.Monetary, string.Format("{0}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"))) { IsIndented = true });
          }
        } else if (payslip.PayrollPrdCalculationMethod == PrdCalculationMethod.TenPercent) {
          // Same as the 5% branch at 10%: 20,000 to date gives 2,000.00.
          value = prdablePay * 0.10m;
          value = value.RoundToNearestPenny();

          if (recordInstructions) {
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(string.Format("{0} @ {1}", prdablePay.ToString("N02"), 0.10m.ToString("#0.##%")), value, StepByStepInstructionValueFormat.Monetary) { IsIndented = true, IsItalic = true });
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", value, StepByStepInstructionValueFormat.Monetary, string.Format("{0}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"))) { IsIndented = true });
          }
        } else if (payslip.PayrollPrdCalculationMethod == PrdCalculationMethod.TenPointFivePercent) {
          // Same again at 10.5%: 20,000 to date gives 2,100.00.
          value = prdablePay * 0.105m;
          value = value.RoundToNearestPenny();

          if (recordInstructions) {
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(string.Format("{0} @ {1}", prdablePay.ToString("N02"), 0.105m.ToString("#0.##%")), value, StepByStepInstructionValueFormat.Monetary) { IsIndented = true, IsItalic = true });
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", value, StepByStepInstructionValueFormat.Monetary, string.Format("{0}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"))) { IsIndented = true });
          }
        }

        if (recordInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("PRD paid to date"));
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("This employment", payslip.PrdAlreadyPaid - payslip.PrdInPreviousEmployment, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Previous employment(s)", payslip.PrdInPreviousEmployment, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", payslip.PrdAlreadyPaid, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer())) { IsIndented = true });
          // Shown as the to-date total less PRD already paid, which is exactly the amount assigned
          // just below.
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total PRD due", value - payslip.PrdAlreadyPaid, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("1", "–"))) { IsBold = true });
        }

        // Turns the to-date liability into this period's amount. If more has been paid than is due
        // to date, for example after pay fell, the result is negative and Prd is stored as a
        // negative figure.
        value -= payslip.PrdAlreadyPaid;
      }

      payslip.Prd = value;

      // Only a positive PRD reduces the other bases. Zero or negative PRD leaves PAYE and employer
      // PRSI pay as they were.
      if (value > 0) {
        // PAYE-able pay cannot go below zero. With PayeablePay of 100 and PRD of 150, taxablePay
        // is 0.
        var taxablePay = Math.Max(0, payslip.PayeablePay - value);
        // Cumulative pay falls by the amount actually removed from this period's pay, not by the
        // full PRD. In the example above it falls by 100, which keeps the cumulative figure in
        // step with the period figure.
        payslip.CumulativePayeablePay -= payslip.PayeablePay - taxablePay;
        payslip.PayeablePay = taxablePay;
        // Employer PRSI pay is reduced by the full PRD, floored at zero. Employee PRSI pay and USC
        // pay are not reduced here.
        payslip.EmployerPrsiablePay = Math.Max(0, payslip.EmployerPrsiablePay - value);
      }
    }

    /// <summary>
    /// Computes PAYE on the emergency, period-one or cumulative basis. Pay up to the cut-off is
    /// charged at 20% and pay above it at a higher rate; the credit is then deducted, and on the
    /// cumulative basis PAYE already paid is subtracted. On the taxed path it writes
    /// PayeAtLowerRate, PayeAtUpperRate and the actual period cut-off and credit. It always writes
    /// Paye.
    /// </summary>
    private static void CalculatePaye(IPayslip payslip) {
      // In week 53 a cumulative payroll is taxed on the period-one basis instead, so the 53/52
      // ratio is never used for PAYE. Emergency and period-one bases pass through unchanged.
      var calculationBasis = payslip.PayrollCalculationBasis == CalculationBasis.Cumulative && payslip.IsWeek53 ? CalculationBasis.PeriodOne : payslip.PayrollCalculationBasis;
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Add(new StepByStepInstructionSet("Pay As You Earn (PAYE)"));
        // The label notes the week 53 override, while the basis text shows the effective basis.
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Calculation basis" + ((payslip.PayrollCalculationBasis == CalculationBasis.Cumulative && payslip.IsWeek53) ? " (week 53 override)" : null), calculationBasis.AsString(false)));
      }

      decimal value;
      // An exclusion order zeroes PAYE on every basis except emergency. On the cumulative basis,
      // PAYE already paid is still subtracted further down, so the result can be a refund.
      if (calculationBasis != CalculationBasis.Emergency && payslip.IsPayeExclusionOrder) {
        value = 0;
        if (payslip.IsRecordingStepByStepInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("PAYE", value, StepByStepInstructionValueFormat.Monetary, string.Format("{0}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"))));
        }
      } else {
        // All three start at 0, so a basis that none of the branches below handles ends up with
        // zero PAYE.
        decimal taxablePay = 0m;
        decimal periodCutOffPoint = 0m;
        decimal periodCredit = 0m;
        if (calculationBasis == CalculationBasis.Emergency) {
          // Emergency tax works on this period's pay alone.
          taxablePay = payslip.PayeablePay;
          // Without a PPS number, both the cut-off and the credit stay 0, so the whole period's
          // pay falls in the upper band and no credit is given.
          if (!string.IsNullOrEmpty(payslip.PpsNumber)) {
            // The emergency cut-off applies only while RelativePeriodNumber is within the count
            // looked up for this period type; after that it drops to 0. The credit has its own
            // separate period count.
            if (payslip.RelativePeriodNumber <= Constants.Paye.EmergencyPayeCutOffPointPeriodCount[payslip.PayrollPeriodType]) {
              periodCutOffPoint = Constants.Paye.EmergencyPayeCutOffPoint[payslip.PayrollPeriodType];
            }

            if (payslip.RelativePeriodNumber <= Constants.Paye.EmergencyPayeCreditPeriodCount[payslip.PayrollPeriodType]) {
              periodCredit = Constants.Paye.EmergencyPayeCredit[payslip.PayrollPeriodType];
            }
          }

          // Records the period figures actually applied so they can be reported. On the emergency
          // and period-one bases these are the same values used in the bands.
          payslip.ActualPeriodPayeCutOffPoint = periodCutOffPoint;
          payslip.ActualPeriodPayeCredit = periodCredit;

          if (payslip.IsRecordingStepByStepInstructions) {
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Gross pay for PAYE", payslip.CumulativePayeablePay, StepByStepInstructionValueFormat.Monetary));
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"{payslip.PayrollPeriodType.AsString(false)} PAYE cut off point", periodCutOffPoint, StepByStepInstructionValueFormat.Monetary));
          }
        } else if (calculationBasis == CalculationBasis.PeriodOne) {
          taxablePay = payslip.PayeablePay;
          // Period-one figures are scaled by GetPeriodLength: doubled for fortnightly, quadrupled
          // for four-weekly, unchanged otherwise. A per-period figure of 500 on a fortnightly
          // payroll therefore becomes 1,000.
          periodCutOffPoint = payslip.PeriodPayeCutOffPoint * GetPeriodLength(payslip.PayrollPeriodType);
          periodCredit = payslip.PeriodPayeCredit * GetPeriodLength(payslip.PayrollPeriodType);

          payslip.ActualPeriodPayeCutOffPoint = periodCutOffPoint;
          payslip.ActualPeriodPayeCredit = periodCredit;

          if (payslip.IsRecordingStepByStepInstructions) {
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Gross pay for PAYE", taxablePay, StepByStepInstructionValueFormat.Monetary));
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"{payslip.PayrollPeriodType.AsString(false)} PAYE cut off point", periodCutOffPoint, StepByStepInstructionValueFormat.Monetary));
          }
        } else if (calculationBasis == CalculationBasis.Cumulative) {
          // The cumulative basis taxes pay to date, including previous employments, against the
          // annual cut-off and credit scaled to date. In month 6, an annual cut-off of 30,000
          // becomes 15,000.
          taxablePay = payslip.CumulativePayeablePay;
          decimal cumulativeCalculationRatio = GetCumulativeCalculationRatio(payslip.PayrollPeriodType, payslip.PeriodNumber);
          periodCutOffPoint = payslip.AnnualPayeCutOffPoint * cumulativeCalculationRatio;
          periodCredit = payslip.AnnualPayeCredit * cumulativeCalculationRatio;

          // Stores the average per-period cut-off and credit by dividing the to-date figure by
          // PeriodNumber: 15,000 in month 6 gives 2,500. PeriodNumber must be nonzero here,
          // because decimal division by zero throws.
          payslip.ActualPeriodPayeCutOffPoint = periodCutOffPoint / payslip.PeriodNumber;
          payslip.ActualPeriodPayeCredit = periodCredit / payslip.PeriodNumber;

          if (payslip.IsRecordingStepByStepInstructions) {
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"Gross pay for PAYE in {payslip.PayrollPeriodType.AsString(true)}", payslip.PayeablePay, StepByStepInstructionValueFormat.Monetary));
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Gross pay for PAYE to date"));
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("This employment", payslip.CumulativePayeablePayInThisEmployment, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Previous employment(s)", (payslip.CumulativePayeablePay - payslip.CumulativePayeablePayInThisEmployment), StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", payslip.CumulativePayeablePay, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer())) { IsIndented = true });
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Annual PAYE cut off point", payslip.AnnualPayeCutOffPoint, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("PAYE cut off point to date", periodCutOffPoint, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}×{2}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(), GetCumulativeCalculationRatioAsString(payslip.PayrollPeriodType, payslip.PeriodNumber))));
          }
        }

        if (payslip.IsRecordingStepByStepInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("PAYE rates"));
        }

        // Lower band: pay up to the cut-off at 20%. With pay of 10,000 and a cut-off of 8,000,
        // this is 8,000 × 20% = 1,600. When pay is below the cut-off, all of it is taxed here.
        decimal taxable = Math.Min(taxablePay, periodCutOffPoint);
        decimal amount = taxable * 0.20m;

        payslip.PayeAtLowerRate = amount;
        value = amount;

        if (payslip.IsRecordingStepByStepInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(string.Format("{0} @ {1}", taxable.ToString("N02"), 0.20m.ToString("#0.##%")), amount, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
        }

        // The upper band applies only when pay exceeds the cut-off. Continuing the example, 2,000
        // × 41% = 820, so gross tax is 2,420.
        if (taxablePay > periodCutOffPoint) {
          taxable = taxablePay - periodCutOffPoint;
          // The upper rate is 40% only when the basis is not emergency and IsExemptFromPaye is
          // set; otherwise it is 41%. The same expression is repeated in the recording line below
          // and must be kept in step with this one.
          amount = taxable * (calculationBasis != CalculationBasis.Emergency && payslip.IsExemptFromPaye ? 0.40m : 0.41m);

          payslip.PayeAtUpperRate = amount;
          value += amount;

          if (payslip.IsRecordingStepByStepInstructions) {
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(string.Format("{0} @ {1}", taxable.ToString("N02"), (calculationBasis != CalculationBasis.Emergency && payslip.IsExemptFromPaye ? 0.40m : 0.41m).ToString("#0.##%")), amount, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
          }
        } else {
          // Cleared explicitly so that a figure left on the payslip from an earlier calculation
          // does not survive.
          payslip.PayeAtUpperRate = 0m;
        }

        if (payslip.IsRecordingStepByStepInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", value, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer())) { IsIndented = true });
        }

        // The credit comes off gross tax, floored at zero, before rounding. With 2,420 gross and a
        // credit to date of 1,650, the result is 770. On the cumulative basis this is still tax
        // due to date, not tax for this period.
        value = Math.Max(value - periodCredit, 0);
        value = value.RoundToNearestPenny();

        if (payslip.IsRecordingStepByStepInstructions) {
          if (calculationBasis == CalculationBasis.Cumulative) {
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Annual PAYE credit", payslip.AnnualPayeCredit, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("PAYE credit to date", periodCredit, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}×{2}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(), GetCumulativeCalculationRatioAsString(payslip.PayrollPeriodType, payslip.PeriodNumber))));
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("PAYE due to date", value, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("1", "–"))));
          } else {
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"{payslip.PayrollPeriodType.AsString(false)} PAYE credit", periodCredit, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1")));
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total PAYE due", value, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("1", "–"))) { IsBold = true });
          }
        }
      }

      // Only the cumulative basis subtracts PAYE already paid; the emergency and period-one
      // results are this period's PAYE directly. A negative result is a refund.
      if (calculationBasis == CalculationBasis.Cumulative) {
        if (payslip.IsRecordingStepByStepInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("PAYE paid to date"));
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("This employment", payslip.PayeAlreadyPaid - payslip.PayeInPreviousEmployment, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Previous employment(s)", payslip.PayeInPreviousEmployment, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", payslip.PayeAlreadyPaid, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer())) { IsIndented = true });
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total PAYE due", value - payslip.PayeAlreadyPaid, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("2", "–"))) { IsBold = true });
        }

        value -= payslip.PayeAlreadyPaid;
      }

      // A refund is held back to zero only when the period has no PAYE-able pay (measured after
      // the PRD reduction) and IsZeroPayTaxRefundWithheld is set. Positive PAYE, and refunds in
      // periods with pay, are left alone.
      if (payslip.PayeablePay == 0m && value < 0 && payslip.IsZeroPayTaxRefundWithheld) {
        value = 0;
        if (payslip.IsRecordingStepByStepInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Adjusted PAYE due (zero pay tax refund withheld)", value, StepByStepInstructionValueFormat.Monetary) { IsBold = true });
        }
      }

      payslip.Paye = value;
    }

    /// <summary>
    /// Computes USC on the emergency, period-one or cumulative basis. Non-emergency bases charge a
    /// lower band up to cut-off 1, then either two more bands (when cut-off 2 is present) or one.
    /// The cumulative basis subtracts USC already paid. Only payslip.Usc is written.
    /// </summary>
    private static void CalculateUsc(IPayslip payslip) {
      // Unlike PAYE, week 53 switches a cumulative payroll to period-one only when the USC-able
      // pay to date before this period (CumulativeUscablePay − UscablePay) exceeds 16016.
      // Otherwise the cumulative basis stays, with a 53/52 ratio.
      var calculationBasis = payslip.PayrollCalculationBasis == CalculationBasis.Cumulative && payslip.IsWeek53 && (payslip.CumulativeUscablePay - payslip.UscablePay) > 16016m ? CalculationBasis.PeriodOne : payslip.PayrollCalculationBasis;
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Add(new StepByStepInstructionSet("Universal Social Charge (USC)"));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Calculation basis" + ((payslip.PayrollCalculationBasis == CalculationBasis.Cumulative && payslip.IsWeek53) ? " (week 53 override)" : null), calculationBasis.AsString(false)));
      }

      decimal value;
      // The emergency basis is always charged, even under an exclusion order or USC exemption.
      // Other bases are charged unless either of those applies, in which case USC is 0.
      if (calculationBasis == CalculationBasis.Emergency || !(payslip.IsPayeExclusionOrder || payslip.IsExemptFromUsc)) {
        decimal taxablePay = 0m;
        // Cut-offs are nullable. A null second cut-off selects the two-band calculation below. If
        // the payslip's second cut-off is null, the lifted multiplication below leaves it null.
        decimal? periodCutOffPoint1 = default;
        decimal? periodCutOffPoint2 = default;
        if (calculationBasis == CalculationBasis.PeriodOne) {
          taxablePay = payslip.UscablePay;

          // In week 53 on the period-one basis both cut-offs are forced to 0, so all pay lies past
          // cut-off 2. Pay of 1,000 gives 0 at Rate1, 0 at Rate2 and 1,000 at MarginalRate.
          if (!payslip.IsWeek53) {
            // Scaled by GetPeriodLength as for PAYE, so fortnightly cut-offs double and
            // four-weekly cut-offs quadruple.
            periodCutOffPoint1 = payslip.PeriodUscCutOffPoint1 * GetPeriodLength(payslip.PayrollPeriodType);
            periodCutOffPoint2 = payslip.PeriodUscCutOffPoint2 * GetPeriodLength(payslip.PayrollPeriodType);
          } else {
            periodCutOffPoint1 = 0m;
            periodCutOffPoint2 = 0m;
          }

          if (payslip.IsRecordingStepByStepInstructions) {
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Gross pay for USC", taxablePay, StepByStepInstructionValueFormat.Monetary));
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"{payslip.PayrollPeriodType.AsString(false)} USC cut off point 1", (decimal)periodCutOffPoint1, StepByStepInstructionValueFormat.Monetary));
            if (periodCutOffPoint2 != null) {
              payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"{payslip.PayrollPeriodType.AsString(false)} USC cut off point 2", (decimal)periodCutOffPoint2, StepByStepInstructionValueFormat.Monetary));
            }
          }
        } else if (calculationBasis == CalculationBasis.Cumulative) {
          // Cumulative USC uses pay to date across employments, measured against annual cut-offs
          // scaled by the elapsed-year ratio.
          taxablePay = payslip.CumulativeUscablePay;
          decimal cumulativeCalculationRatio = GetCumulativeCalculationRatio(payslip.PayrollPeriodType, payslip.PeriodNumber);
          periodCutOffPoint1 = payslip.AnnualUscCutOffPoint1 * cumulativeCalculationRatio;
          periodCutOffPoint2 = payslip.AnnualUscCutOffPoint2 * cumulativeCalculationRatio;

          if (payslip.IsRecordingStepByStepInstructions) {
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"Gross pay for USC in {payslip.PayrollPeriodType.AsString(true)}", payslip.UscablePay, StepByStepInstructionValueFormat.Monetary));
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Gross pay for USC to date"));
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("This employment", payslip.CumulativeUscablePayInThisEmployment, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Previous employment(s)", (payslip.CumulativeUscablePay - payslip.CumulativeUscablePayInThisEmployment), StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", payslip.CumulativeUscablePay, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer())) { IsIndented = true });
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Annual USC cut off point 1", payslip.AnnualUscCutOffPoint1, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("USC cut off point 1 to date", (decimal)periodCutOffPoint1, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}×{2}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(), GetCumulativeCalculationRatioAsString(payslip.PayrollPeriodType, payslip.PeriodNumber))));
            if (periodCutOffPoint2 != null) {
              payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Annual USC cut off point 2", (decimal)payslip.AnnualUscCutOffPoint2, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
              payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("USC cut off point 2 to date", (decimal)periodCutOffPoint2, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}×{2}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(), GetCumulativeCalculationRatioAsString(payslip.PayrollPeriodType, payslip.PeriodNumber))));
            }
          }
        } else if (calculationBasis == CalculationBasis.Emergency) {
          // Emergency USC uses no cut-offs. They stay null, and a single emergency rate applies to
          // this period's pay.
          taxablePay = payslip.UscablePay;
        }

        if (payslip.IsRecordingStepByStepInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("USC rates"));
        }

        if (calculationBasis == CalculationBasis.Emergency) {
          // Rounded here because the emergency result does not go through the banded rounding
          // below.
          value = (taxablePay * Constants.Usc.EmergencyRate).RoundToNearestPenny();

          if (payslip.IsRecordingStepByStepInstructions) {
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(string.Format("{0} @ {1}", taxablePay.ToString("N02"), Constants.Usc.EmergencyRate.ToString("#0.##%")), value, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
          }
        } else {
          decimal uscAtLowerRate = 0;
          decimal? uscAtMiddleRate = default, uscAtUpperRate = default;

          // A null cut-off 1 gives a lower slice of 0. C# comparisons against a null cut-off are
          // false, so the bands that test it are then skipped.
          decimal taxable = Math.Min(taxablePay, periodCutOffPoint1 ?? 0);
          uscAtLowerRate = taxable * Constants.Usc.Rate1;
          if (payslip.IsRecordingStepByStepInstructions) {
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(string.Format("{0} @ {1}", taxable.ToString("N02"), Constants.Usc.Rate1.ToString("#0.##%")), uscAtLowerRate, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
          }

          // With a second cut-off there are three bands. Cut-offs of 1,000 and 3,000 with pay of
          // 4,000 give 1,000 at Rate1, 2,000 at Rate2 and 1,000 at MarginalRate.
          if (periodCutOffPoint2 != null) {
            if (taxablePay > periodCutOffPoint1) {
              taxable = Math.Min(taxablePay, (decimal)periodCutOffPoint2) - (decimal)periodCutOffPoint1;
              uscAtMiddleRate = taxable * Constants.Usc.Rate2;
              if (payslip.IsRecordingStepByStepInstructions) {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(string.Format("{0} @ {1}", taxable.ToString("N02"), Constants.Usc.Rate2.ToString("#0.##%")), (decimal)uscAtMiddleRate, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
              }
            }

            if (taxablePay > periodCutOffPoint2) {
              taxable = taxablePay - (decimal)periodCutOffPoint2;
              uscAtUpperRate = taxable * Constants.Usc.MarginalRate;
              if (payslip.IsRecordingStepByStepInstructions) {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(string.Format("{0} @ {1}", taxable.ToString("N02"), Constants.Usc.MarginalRate.ToString("#0.##%")), (decimal)uscAtUpperRate, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
              }
            }
          } else {
            // Without a second cut-off there are only two bands. Everything above cut-off 1 is
            // charged at Rate2 with no upper limit, and MarginalRate is not used.
            if (taxablePay > periodCutOffPoint1) {
              taxable = taxablePay - (decimal)periodCutOffPoint1;
              uscAtMiddleRate = taxable * Constants.Usc.Rate2;
              if (payslip.IsRecordingStepByStepInstructions) {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(string.Format("{0} @ {1}", taxable.ToString("N02"), Constants.Usc.Rate2.ToString("#0.##%")), (decimal)uscAtMiddleRate, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
              }
            }
          }

          // Bands that were not reached stay null. Convert.ToDecimal turns a null boxed value into
          // 0, so they add nothing. Rounding is applied once, to the sum.
          value = uscAtLowerRate + Convert.ToDecimal(uscAtMiddleRate) + Convert.ToDecimal(uscAtUpperRate);
          value = value.RoundToNearestPenny();
        }

        if (payslip.IsRecordingStepByStepInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", value, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer())) { IsIndented = true });
        }
      } else {
        value = 0;
        if (payslip.IsRecordingStepByStepInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("USC", value, StepByStepInstructionValueFormat.Monetary, string.Format("{0}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"))));
        }
      }

      // As with PAYE, only the cumulative basis subtracts USC already paid, and the result may be
      // negative.
      if (calculationBasis == CalculationBasis.Cumulative) {
        if (payslip.IsRecordingStepByStepInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("USC paid to date"));
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("This employment", payslip.UscAlreadyPaid - payslip.UscInPreviousEmployment, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Previous employment(s)", payslip.UscInPreviousEmployment, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", payslip.UscAlreadyPaid, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer())) { IsIndented = true });
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total USC due", value - payslip.UscAlreadyPaid, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("1", "–"))) { IsBold = true });
        }

        value -= payslip.UscAlreadyPaid;
      } else {
        if (payslip.IsRecordingStepByStepInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total USC due", value, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer())) { IsBold = true });
        }
      }

      // Same zero-pay refund rule as PAYE, tested against this period's USC-able pay.
      if (payslip.UscablePay == 0m && value < 0 && payslip.IsZeroPayTaxRefundWithheld) {
        value = 0;
        if (payslip.IsRecordingStepByStepInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Adjusted USC due (zero pay tax refund withheld)", value, StepByStepInstructionValueFormat.Monetary) { IsBold = true });
        }
      }

      payslip.Usc = value;
    }

    /// <summary>
    /// Employee PRSI runs first, then employer. Each side finds its own subclass from its own pay
    /// base.
    /// </summary>
    private static void CalculatePrsi(IPayslip payslip) {
      CalculateEmployeePrsi(payslip);
      CalculateEmployerPrsi(payslip);
    }

    /// <summary>
    /// Finds the PRSI subclass whose income band contains the employee's weekly or monthly income
    /// and applies that subclass's employee band rates. Share-based remuneration and directors'
    /// fees are taken out of the banded pay and charged separately at 4%.
    /// </summary>
    private static void CalculateEmployeePrsi(IPayslip payslip) {
      // An exclusion order without IsE101 gives zero employee PRSI with subclass name M.
      // EmployeePrsiSubclass is left unset and no instruction set is added.
      if (payslip.IsPayeExclusionOrder && !payslip.IsE101) {
        payslip.EmployeePrsi = 0;
        payslip.EmployeePrsiSubclassName = "M";
        return;
      }

      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Add(new StepByStepInstructionSet("Employee Pay Related Social Insurance (PRSI)"));
      }

      decimal value = 0;

      // Monthly bands are used only for monthly payrolls with
      // UseWeeklyPrsiCalculationForMonthlyPay off. Weekly, fortnightly and four-weekly payrolls,
      // and monthly ones with the flag set, are measured per insurable week.
      PeriodTypeBasis periodTypeBasis = (payslip.PayrollPeriodType == PeriodType.Month && !payslip.UseWeeklyPrsiCalculationForMonthlyPay) ? PeriodTypeBasis.Month : PeriodTypeBasis.Week;
      // Negative PRSI-able pay is treated as 0.
      decimal chargeablePay = Math.Max(0, payslip.EmployeePrsiablePay);

      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"Gross pay for employee PRSI in {payslip.PayrollPeriodType.AsString(true)}", chargeablePay, StepByStepInstructionValueFormat.Monetary));
      }

      if (payslip.ShareBasedRemuneration > 0m) {
        if (payslip.IsRecordingStepByStepInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("of which Share Based Remuneration", payslip.ShareBasedRemuneration, StepByStepInstructionValueFormat.Monetary) { IsIndented = true, IsItalic = true });
        }

        // Share-based remuneration is removed from the banded pay here and charged separately
        // further down.
        chargeablePay -= payslip.ShareBasedRemuneration;
      }

      if (payslip.DirectorsFees > 0m) {
        if (payslip.IsRecordingStepByStepInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("of which Directors’ Fees", payslip.DirectorsFees, StepByStepInstructionValueFormat.Monetary) { IsIndented = true, IsItalic = true });
        }

        // Directors' fees are removed from the banded pay in the same way.
        chargeablePay -= payslip.DirectorsFees;
      }

      // On the weekly basis, period pay is divided by insurable weeks: 900 over 2 weeks gives 450
      // a week. This figure only chooses the subclass. Zero insurable weeks gives 0 instead of
      // dividing by zero.
      decimal periodBasisIncome = periodTypeBasis == PeriodTypeBasis.Month ? chargeablePay : payslip.InsurableWeeks == 0 ? 0 : chargeablePay / payslip.InsurableWeeks;
      if (payslip.IsRecordingStepByStepInstructions && payslip.PayrollPeriodType != PeriodType.Week && periodTypeBasis != PeriodTypeBasis.Month) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"Weekly income", periodBasisIncome, StepByStepInstructionValueFormat.Monetary));
      }

      // Takes the first subclass of the payroll's PRSI class whose band for this basis contains
      // the income. The order of Constants.Prsi.Subclasses therefore decides between overlapping
      // bands.
      var prsiSubclass = Constants.Prsi.Subclasses.Where(e => e.PrsiClass == payslip.PayrollPrsiClass).FirstOrDefault(e => e.GetBand(periodTypeBasis).Contains(periodBasisIncome));
      // No matching subclass stops the whole calculation with an exception. PAYE and USC have
      // already been written to the payslip by then, but PRSI has not.
      if (prsiSubclass == null) {
        throw new Exception("Could not find an employee PRSI subclass applicable to this payslip.");
      }

      payslip.EmployeePrsiSubclass = prsiSubclass;
      payslip.EmployeePrsiSubclassName = prsiSubclass.FullName;

      if (payslip.IsRecordingStepByStepInstructions) {
        // With zero insurable weeks the subclass is shown as n/a, although the subclass found for
        // an income of 0 is still stored above.
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"PRSI subclass", payslip.InsurableWeeks == 0 ? "n/a" : prsiSubclass.FullName));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"PRSI rates"));
      }

      // Applies every employee rate listed for this subclass and basis and sums the amounts.
      foreach (var contributionRate in prsiSubclass.EmployeeRates[periodTypeBasis]) {
        // Rate bands are stated per week or per month. On the weekly basis each band is multiplied
        // by the insurable weeks so it matches the period's pay; a two-week period doubles it.
        Band band = contributionRate.Band.MultipliedBy(periodTypeBasis == PeriodTypeBasis.Month ? 1 : payslip.InsurableWeeks);

        // Employee amounts are not rounded per band; the sum is rounded once at the end. Employer
        // PRSI, by contrast, rounds each band.
        decimal amount = band.GetQuantity(chargeablePay) * contributionRate.Rate;
        if (payslip.IsRecordingStepByStepInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(string.Format("{0} @ {1}%", band.GetQuantity(chargeablePay).ToString("N02"), (contributionRate.Rate * 100m).ToString("#0.##")), amount, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
        }

        value += amount;
      }

      if (payslip.ShareBasedRemuneration > 0m) {
        // Each special component is charged at a flat 4% and rounded on its own before being
        // added: 1,000 gives 40.00.
        decimal amount = (payslip.ShareBasedRemuneration * 0.04m).RoundToNearestPenny();
        if (payslip.IsRecordingStepByStepInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"PRSI on Share Based Remuneration"));
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(string.Format("{0} @ {1}%", payslip.ShareBasedRemuneration, 4.00m.ToString("#0.##")), amount, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
        }

        value += amount;
      }

      if (payslip.DirectorsFees > 0m) {
        decimal amount = (payslip.DirectorsFees * 0.04m).RoundToNearestPenny();
        if (payslip.IsRecordingStepByStepInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"PRSI on Directors’ Fees"));
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(string.Format("{0} @ {1}%", payslip.DirectorsFees, 4.00m.ToString("#0.##")), amount, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
        }

        value += amount;
      }

      // Final rounding of the banded total plus the special charges.
      value = value.RoundToNearestPenny();

      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total employee PRSI", value, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer())) { IsBold = true });
      }

      payslip.EmployeePrsi = value;
    }

    /// <summary>
    /// Same subclass lookup as the employee side, but on EmployerPrsiablePay. CalculatePrd has
    /// already reduced that base when PRD was positive. There is no separate charge here for
    /// share-based remuneration or directors' fees.
    /// </summary>
    private static void CalculateEmployerPrsi(IPayslip payslip) {
      // The same exclusion-order rule as the employee side, applied independently.
      if (payslip.IsPayeExclusionOrder && !payslip.IsE101) {
        payslip.EmployerPrsi = 0;
        payslip.EmployerPrsiSubclassName = "M";
        return;
      }

      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Add(new StepByStepInstructionSet("Employer Pay Related Social Insurance (PRSI)"));
      }

      decimal value = 0;

      PeriodTypeBasis periodTypeBasis = (payslip.PayrollPeriodType == PeriodType.Month && !payslip.UseWeeklyPrsiCalculationForMonthlyPay) ? PeriodTypeBasis.Month : PeriodTypeBasis.Week;
      decimal chargeablePay = Math.Max(0, payslip.EmployerPrsiablePay);

      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"Gross pay for employer PRSI in {payslip.PayrollPeriodType.AsString(true)}", chargeablePay, StepByStepInstructionValueFormat.Monetary));
      }

      // Same weekly-income rule as the employee side. Zero insurable weeks gives 0.
      decimal periodBasisIncome = periodTypeBasis == PeriodTypeBasis.Month ? chargeablePay : payslip.InsurableWeeks == 0 ? 0 : chargeablePay / payslip.InsurableWeeks;
      if (payslip.IsRecordingStepByStepInstructions && payslip.PayrollPeriodType != PeriodType.Week && periodTypeBasis != PeriodTypeBasis.Month) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"Weekly income", periodBasisIncome, StepByStepInstructionValueFormat.Monetary));
      }

      // First matching subclass of the payroll's PRSI class, chosen by the employer pay base; it
      // can differ from the employee's subclass.
      var prsiSubclass = Constants.Prsi.Subclasses.Where(e => e.PrsiClass == payslip.PayrollPrsiClass).FirstOrDefault(e => e.GetBand(periodTypeBasis).Contains(periodBasisIncome));
      if (prsiSubclass == null) {
        throw new Exception("Could not find an employer PRSI subclass applicable to this payslip.");
      }

      payslip.EmployerPrsiSubclass = prsiSubclass;
      payslip.EmployerPrsiSubclassName = prsiSubclass.FullName;

      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"PRSI subclass", payslip.InsurableWeeks == 0 ? "n/a" : prsiSubclass.FullName));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"PRSI rates") { IsItalic = true });
      }

      // Applies every employer rate listed for this subclass and basis.
      foreach (var contributionRate in prsiSubclass.EmployerRates[periodTypeBasis]) {
        Band band = contributionRate.Band.MultipliedBy(periodTypeBasis == PeriodTypeBasis.Month ? 1 : payslip.InsurableWeeks);

        // Each band's employer amount is rounded to the penny before it is added, so the total is
        // a sum of rounded parts.
        decimal amount = (band.GetQuantity(chargeablePay) * contributionRate.Rate).RoundToNearestPenny();
        if (payslip.IsRecordingStepByStepInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(string.Format("{0} @ {1}%", band.GetQuantity(chargeablePay).ToString("N02"), (contributionRate.Rate * 100m).ToString("#0.##")), amount, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
        }

        value += amount;
      }

      value = value.RoundToNearestPenny();

      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total employer PRSI", value, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer())) { IsBold = true });
      }

      payslip.EmployerPrsi = value;
    }

    /// <summary>
    /// Spreads the outstanding annual LPT evenly over the remaining pay periods, capped by the net
    /// pay left after deductions that rank before LPT and by the unpaid balance. Calculate does not
    /// call this method. It reads NetPay and BeforeLptDeductions, which nothing in this class sets,
    /// so the caller must fill them first.
    /// </summary>
    public static void CalculateLpt(IPayslip payslip) {
      // Nothing is deducted in weeks 1–26, fortnights 1–13, four-week periods 1–6 or months 1–6,
      // and no instruction set is added. Other period types go on to the calculation.
      if ((payslip.PayrollPeriodType == PeriodType.Week && payslip.PeriodNumber <= 26) ||
        (payslip.PayrollPeriodType == PeriodType.Fortnight && payslip.PeriodNumber <= 13) ||
        (payslip.PayrollPeriodType == PeriodType.FourWeek && payslip.PeriodNumber <= 6) ||
        (payslip.PayrollPeriodType == PeriodType.Month && payslip.PeriodNumber <= 6)) {
        payslip.Lpt = 0;
        return;
      }

      // A zero AnnualLpt suppresses the recorded section.
      var recordInstructions = payslip.IsRecordingStepByStepInstructions && payslip.AnnualLpt != 0;
      if (recordInstructions) {
        payslip.StepByStepInstructionSets.Add(new StepByStepInstructionSet("Local Property Tax (LPT)"));
      }

      decimal value;
      if (payslip.AnnualLpt <= 0) {
        value = 0;
      } else {
        // Stays 0 for period types not listed below, and is then raised to 1.
        decimal remainingPeriodCount = default;
        int thisPeriodNumber = payslip.PeriodNumber;

        if (payslip.PayrollPeriodType == PeriodType.Week) {
          // Periods left including this one: week 30 gives 52 − 30 + 1 = 23.
          remainingPeriodCount = 52 - thisPeriodNumber + 1;
        } else if (payslip.PayrollPeriodType == PeriodType.Fortnight) {
          remainingPeriodCount = 26 - thisPeriodNumber + 1;
        } else if (payslip.PayrollPeriodType == PeriodType.FourWeek) {
          remainingPeriodCount = 13 - thisPeriodNumber + 1;
        } else if (payslip.PayrollPeriodType == PeriodType.Month) {
          remainingPeriodCount = 12 - thisPeriodNumber + 1;
        }

        // Week 53, or any period past the year's count, gives 0 or less. Forcing 1 avoids dividing
        // by zero and charges the whole outstanding balance.
        if (remainingPeriodCount < 1) {
          remainingPeriodCount = 1;
        }

        // The outstanding balance is divided evenly and rounded down to the penny: 300 owing over
        // 7 months gives 42.857… → 42.85. The balance is recomputed from CumulativeLpt each
        // period, so later periods pick up the shortfall.
        value = ((payslip.AnnualLpt - payslip.CumulativeLpt) / remainingPeriodCount).RoundDownPenny();
        if (recordInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total LPT due in this employment", payslip.AnnualLpt, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false)));
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total LPT paid to date in this employment", payslip.CumulativeLpt, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false)));
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Remaining number of pay periods in tax year", remainingPeriodCount, StepByStepInstructionValueFormat.N, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false)));
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"LPT due this {payslip.PayrollPeriodType.AsString(true)}", value, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:(A–B)/C", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3"))));
        }

        // If the deduction would take net pay, after prior-ranking deductions, below zero, it is
        // cut to whatever remains. Net pay of 500 with prior deductions of 470 and LPT of 42.85
        // gives 30.
        if ((payslip.NetPay - payslip.BeforeLptDeductions - value) < 0) {
          if (recordInstructions) {
            if (payslip.BeforeLptDeductions > 0) {
              payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Net pay (from which LPT can be deducted)"));
              payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Net pay", payslip.NetPay, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1")) { IsIndented = true, IsItalic = true });
              payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total deductions from net pay which rank before LPT", payslip.BeforeLptDeductions, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1")) { IsIndented = true, IsItalic = true });
              payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Remaining net pay", (payslip.NetPay - payslip.BeforeLptDeductions), StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("1", "–"))) { IsIndented = true });
            } else {
              payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Net pay (from which LPT can be deducted)", payslip.NetPay, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2")));
            }
          }

          // If nothing remains, or prior deductions exceed net pay, no LPT is taken.
          if ((payslip.NetPay - payslip.BeforeLptDeductions) > 0) {
            value = payslip.NetPay - payslip.BeforeLptDeductions;
          } else {
            value = 0;
          }

          if (recordInstructions) {
            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("3");
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(string.Format("LPT due this {0} (adjusted for lower net pay)", payslip.PayrollPeriodType.AsString(true)), value, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("2"))));
          }
        }

        // Caps the amount at the unpaid balance, AnnualLpt − CumulativeLpt. If more than the
        // annual amount has already been taken, this makes value negative, which the next check
        // clears.
        if ((payslip.CumulativeLpt + value) > payslip.AnnualLpt) {
          value = payslip.AnnualLpt - payslip.CumulativeLpt;
          if (recordInstructions) {
            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("3");
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(string.Format("LPT due this {0} (adjusted for lower remaining LPT balance)", payslip.PayrollPeriodType.AsString(true)), value, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:A–B", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3"))));
          }
        }

        // A negative amount is never deducted; LPT for the period is then 0.
        if (value < 0) {
          value = 0;
          if (recordInstructions) {
            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("3");
            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(string.Format("LPT due this {0} (adjusted from negative amount)", payslip.PayrollPeriodType.AsString(true)), value, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3")));
          }
        }

        if (recordInstructions) {
          // Marks whichever LPT-due line was added last, original or adjusted, as the final
          // figure.
          payslip.StepByStepInstructionSets.Last().Instructions.Last().IsBold = true;
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Remaining LPT due in this employment", Math.Max(0, payslip.AnnualLpt - payslip.CumulativeLpt - value), StepByStepInstructionValueFormat.Monetary, string.Format("{0}:A–B–{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("3"))));
        }
      }

      payslip.Lpt = value;
    }

    /// <summary>
    /// Computes this period's notional pay for a vehicle. The cash equivalent to date is the
    /// original market value times a rate chosen from annualised mileage, pro-rated by days held
    /// this year. Employee contributions to date and notional pay already counted in earlier
    /// periods are then taken off. Only benefit.NotionalPay is written.
    /// </summary>
    public static void CalculateVehicleBenefit(IPayslip payslip, IVehicleBenefit benefit) {
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Add(new StepByStepInstructionSet($"Vehicle {(!string.IsNullOrEmpty(benefit.Description) ? "(" + benefit.Description + ")" : null)}"));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Original market value", benefit.OriginalMarketValue, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("OMV")));
      }

      // The benefit period is clamped to the payroll year: a missing start date, or one before the
      // calendar start, becomes the calendar start.
      DateTime startDate = benefit.StartDate != null && benefit.StartDate.Value > Constants.StartOfPayrollCalendar ? (DateTime)benefit.StartDate : Constants.StartOfPayrollCalendar;
      // End dates are exclusive, hence the extra day on a given EndDate. A missing end date, or
      // one on or after the year's last day, becomes the start of the following calendar.
      DateTime endDate = benefit.EndDate != null && benefit.EndDate.Value < Constants.StartOfFollowingPayrollCalendar.AddDays(-1) ? ((DateTime)benefit.EndDate).AddDays(1) : Constants.StartOfFollowingPayrollCalendar;
      // The count stops at the end of this pay period, so the result is to date rather than for
      // the whole year.
      if (payslip.PeriodEndDate.AddDays(1) < endDate) {
        endDate = payslip.PeriodEndDate.AddDays(1);
      }
      // Whole days between the clamped dates, floored at 0 so a start after the period gives 0.
      // From the calendar start to a period ending on day 31, it gives 31.
      int taxableDays = Math.Max(0, endDate.Subtract(startDate).Days);

      if (payslip.IsRecordingStepByStepInstructions) {
        if (benefit.StartDate != null)
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Start date", benefit.StartDate.Value, StepByStepInstructionValueFormat.Date));
        if (benefit.EndDate != null)
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("End date", benefit.EndDate.Value, StepByStepInstructionValueFormat.Date));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Days of benefit to date", taxableDays, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("days")));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Days in year", Constants.DaysInPayrollCalendar, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("daysInYear")));
      }

      // Share of the year the benefit was held: 73 days in a 365-day calendar gives 0.2.
      decimal taxableDaysRatio = (decimal)taxableDays / (decimal)Constants.DaysInPayrollCalendar;

      // Mileage to date is annualised to pick the rate band. Zero taxable days gives a ratio of 0,
      // and the annual figure is then taken as 0.
      decimal equivalentAnnualKm = taxableDaysRatio == 0 ? 0 : benefit.CumulativeKilometres / taxableDaysRatio;
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Kilometres to date (this year)", benefit.CumulativeKilometres, StepByStepInstructionValueFormat.N, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Equivalent annual kilometres", equivalentAnnualKm, StepByStepInstructionValueFormat.N, string.Format("{0}:{1}×{2}/{3}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("K"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("daysInYear", true), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("days", true))));
      }

      // Vans use the flat VanRate whatever the mileage. Cars take the value of the first band
      // whose key contains the annualised kilometres, from the reduced table when IsReduction is
      // set, and First throws if no band contains it. For example, 5,000 km at a ratio of 0.2
      // annualises to 25,000 km, and that figure selects the band.
      decimal cashEquivalentRate = !benefit.IsVan ? (!benefit.IsReduction ? Constants.Bik.VehicleCashEquivalentRates.First(e => e.Key.Contains(equivalentAnnualKm)).Value : Constants.Bik.ReducedVehicleCashEquivalentRates.First(e => e.Key.Contains(equivalentAnnualKm)).Value) : Constants.Bik.VanRate;
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Cash equivalent rate", cashEquivalentRate, StepByStepInstructionValueFormat.Percentage, string.Format("{0}:'Based on '{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("K"))));
      }
      // The annual rate is pro-rated to date by the same day ratio: 30% × 0.2 gives 6%.
      cashEquivalentRate *= taxableDaysRatio;
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Cash equivalent rate to date", cashEquivalentRate, StepByStepInstructionValueFormat.Percentage, string.Format("{0}:{1}×{2}/{3}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("OMV"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("days", true), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("daysInYear", true))));
      }

      // Cash equivalent to date, rounded with RoundToNearestPound rather than to the penny: 25,000
      // × 6% = 1,500.
      decimal value = (benefit.OriginalMarketValue * cashEquivalentRate).RoundToNearestPound();
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Cash equivalent to date", value, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("B"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("OMV", "×"))));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Employee contribution to date", benefit.CumulativeEmployeeContribution, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("B")));
      }
      // Employee contributions to date are taken off the cash equivalent; no floor is applied.
      value -= benefit.CumulativeEmployeeContribution;
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Benefit to date", value, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("N"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("B", "–"))));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"Notional pay accounted for in previous {payslip.PayrollPeriodType.AsString(true)}s", benefit.NotionalPayInPastPeriods, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("N")));
      }
      // This period's notional pay is the to-date benefit less the amount earlier periods already
      // counted: 1,500 − 1,200 = 300. It is negative if the to-date figure has fallen.
      benefit.NotionalPay = value - benefit.NotionalPayInPastPeriods;
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"Notional pay this {payslip.PayrollPeriodType.AsString(true)}", benefit.NotionalPay, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("N", "–"))) { IsBold = true });
      }
    }

    /// <summary>
    /// Accommodation notional pay. An annual value is taken from either rent or property value,
    /// plus a fixed-assets value. It is pro-rated by days held to date, then employee contributions
    /// to date and earlier periods' notional pay are taken off. Only benefit.NotionalPay is
    /// written.
    /// </summary>
    public static void CalculateAccommodationBenefit(IPayslip payslip, IAccommodationBenefit benefit) {
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Add(new StepByStepInstructionSet($"Accommodation {(!string.IsNullOrEmpty(benefit.Description) ? "(" + benefit.Description + ")" : null)}"));
      }
      decimal value;
      // Monthly rent is annualised by 12, so 800 a month gives 9,600. Otherwise benefit.Value is
      // treated as the property value and multiplied by AccommodationRate.
      if (benefit.IsBasedOnMonthlyRent) {
        value = benefit.Value * 12;
        if (payslip.IsRecordingStepByStepInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Monthly rent", benefit.Value, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Annual rent", value, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}×12", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer())));
        }
      } else {
        value = benefit.Value * Constants.Bik.AccommodationRate;
        if (payslip.IsRecordingStepByStepInstructions) {
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Value of property", benefit.Value, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Annual benefit", value, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}×{2}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(), Constants.Bik.AccommodationRate.ToString("#0.##%"))));
        }
      }
      // Fixed assets always add their own annual value at FixedAssetsRate, however the
      // accommodation itself was valued.
      decimal assetsValue = benefit.AssetsValue * Constants.Bik.FixedAssetsRate;

      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Value of fixed assets (furniture, etc.)", benefit.AssetsValue, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Annual fixed assets benefit", assetsValue, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}×{2}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(), Constants.Bik.FixedAssetsRate.ToString("#0.##%"))));
      }
      // Rounded to the penny once on the combined annual figure; the pro-rated value below is not
      // rounded again.
      decimal annualValue = (value + assetsValue).RoundToNearestPenny();

      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total annual value", annualValue, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("1"))));
      }

      // Same clamping to the payroll year, and to the day after the period end, as the vehicle
      // benefit.
      DateTime startDate = benefit.StartDate != null && benefit.StartDate.Value > Constants.StartOfPayrollCalendar ? (DateTime)benefit.StartDate : Constants.StartOfPayrollCalendar;
      DateTime endDate = benefit.EndDate != null && benefit.EndDate.Value < Constants.StartOfFollowingPayrollCalendar.AddDays(-1) ? ((DateTime)benefit.EndDate).AddDays(1) : Constants.StartOfFollowingPayrollCalendar;
      if (payslip.PeriodEndDate.AddDays(1) < endDate) {
        endDate = payslip.PeriodEndDate.AddDays(1);
      }
      int taxableDays = endDate.Subtract(startDate).Days;

      if (payslip.IsRecordingStepByStepInstructions) {
        if (benefit.StartDate != null)
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Start date", benefit.StartDate.Value, StepByStepInstructionValueFormat.Date));
        if (benefit.EndDate != null)
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("End date", benefit.EndDate.Value, StepByStepInstructionValueFormat.Date));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Days of benefit to date", taxableDays, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("days")));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Days in year", Constants.DaysInPayrollCalendar, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("daysInYear")));
      }

      decimal taxableDaysRatio = (decimal)taxableDays / (decimal)Constants.DaysInPayrollCalendar;

      // The annual value is pro-rated by days held: 9,600 × 0.2 = 1,920.
      decimal valueToDate = annualValue * taxableDaysRatio;
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Value to date", valueToDate, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}×{2}/{3}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("days", true), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("daysInYear", true))));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Employee contribution to date", benefit.CumulativeEmployeeContribution, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2")));
      }
      // Contributions to date come off the pro-rated value; 1,920 less 400 leaves 1,520.
      valueToDate -= benefit.CumulativeEmployeeContribution;
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Benefit to date", valueToDate, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("2", "–"))));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"Notional pay accounted for in previous {payslip.PayrollPeriodType.AsString(true)}s", benefit.NotionalPayInPastPeriods, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3")));
      }
      // This period's share is the to-date benefit less notional pay already counted in earlier
      // periods.
      benefit.NotionalPay = valueToDate - benefit.NotionalPayInPastPeriods;
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"Notional pay this {payslip.PayrollPeriodType.AsString(true)}", benefit.NotionalPay, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("3", "–"))) { IsBold = true });
      }
    }

    /// <summary>
    /// Loan notional pay. The loan amount is charged at the home or general rate, less interest
    /// actually charged, floored at 0. It is then pro-rated by days to date, and notional pay
    /// already counted is taken off. There is no employee contribution step.
    /// </summary>
    public static void CalculateLoanBenefit(IPayslip payslip, ILoanBenefit benefit) {
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Add(new StepByStepInstructionSet($"Loan {(!string.IsNullOrEmpty(benefit.Description) ? "(" + benefit.Description + ")" : null)}"));
      }

      // Home loans use HomeRate; every other loan uses LoanRate.
      decimal taxableFraction = benefit.IsHomeLoan ? Constants.Bik.HomeRate : Constants.Bik.LoanRate;
      decimal annualValue = benefit.Value * taxableFraction;

      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Loan amount", benefit.Value, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1")));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Annual value", annualValue, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}×{2}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("1", true), taxableFraction.ToString("#0.##%"))));
      }

      // InterestRate holds a percentage figure, so × 0.01 turns 2 into 0.02. A 10,000 loan at 2
      // gives 200 of interest a year.
      decimal annualImputedInterest = benefit.Value * benefit.InterestRate * 0.01m;
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Interest rate", benefit.InterestRate * 0.01m, StepByStepInstructionValueFormat.Percentage, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Annual interest", annualImputedInterest, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}×{2}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("1"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer())));
      }

      // The annual benefit is the specified-rate charge less interest actually charged, never
      // negative. If the rate gives 400 on 10,000 and 200 was charged, the benefit is 200.
      decimal annualValueWithImputedInterest = Math.Max(0, annualValue - annualImputedInterest);
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Annual benefit", annualValueWithImputedInterest, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("2", "–"))));
      }

      // Same clamping of the benefit dates to the payroll year and the period end as the other
      // benefits.
      DateTime startDate = benefit.StartDate != null && benefit.StartDate.Value > Constants.StartOfPayrollCalendar ? (DateTime)benefit.StartDate : Constants.StartOfPayrollCalendar;
      DateTime endDate = benefit.EndDate != null && benefit.EndDate.Value < Constants.StartOfFollowingPayrollCalendar.AddDays(-1) ? ((DateTime)benefit.EndDate).AddDays(1) : Constants.StartOfFollowingPayrollCalendar;
      if (payslip.PeriodEndDate.AddDays(1) < endDate) {
        endDate = payslip.PeriodEndDate.AddDays(1);
      }
      int taxableDays = endDate.Subtract(startDate).Days;

      if (payslip.IsRecordingStepByStepInstructions) {
        if (benefit.StartDate != null)
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Start date", benefit.StartDate.Value, StepByStepInstructionValueFormat.Date));
        if (benefit.EndDate != null)
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("End date", benefit.EndDate.Value, StepByStepInstructionValueFormat.Date));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Days of benefit to date", taxableDays, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("days")));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Days in year", Constants.DaysInPayrollCalendar, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("daysInYear")));
      }

      decimal taxableDaysRatio = (decimal)taxableDays / (decimal)Constants.DaysInPayrollCalendar;

      // Unlike the accommodation and annual benefits, the to-date value is rounded to the penny
      // here.
      decimal valueToDate = (annualValueWithImputedInterest * taxableDaysRatio).RoundToNearestPenny();
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Benefit to date", valueToDate, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}×{2}/{3}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("days", true), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("daysInYear", true))));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"Notional pay accounted for in previous {payslip.PayrollPeriodType.AsString(true)}s", benefit.NotionalPayInPastPeriods, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3")));
      }
      // This period's share is the to-date value less notional pay already counted; it can be
      // negative.
      benefit.NotionalPay = valueToDate - benefit.NotionalPayInPastPeriods;
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"Notional pay this {payslip.PayrollPeriodType.AsString(true)}", benefit.NotionalPay, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("3", "–"))));
      }
    }

    /// <summary>
    /// Annual benefit: a fixed annual value pro-rated by days held to date, less employee
    /// contributions to date and notional pay already counted. The medical insurance flag only
    /// changes the heading.
    /// </summary>
    public static void CalculateAnnualBenefit(IPayslip payslip, IAnnualBenefit benefit) {
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Add(new StepByStepInstructionSet($"{(benefit.IsMedicalInsurance ? "Medical Insurance" : "Benefit")} {(!string.IsNullOrEmpty(benefit.Description) ? "(" + benefit.Description + ")" : null)}"));
      }

      decimal annualValue = benefit.Value;
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Annual value", annualValue, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
      }

      // Same date clamping as the other benefits, ending at the day after this period.
      DateTime startDate = benefit.StartDate != null && benefit.StartDate.Value > Constants.StartOfPayrollCalendar ? (DateTime)benefit.StartDate : Constants.StartOfPayrollCalendar;
      DateTime endDate = benefit.EndDate != null && benefit.EndDate.Value < Constants.StartOfFollowingPayrollCalendar.AddDays(-1) ? ((DateTime)benefit.EndDate).AddDays(1) : Constants.StartOfFollowingPayrollCalendar;
      if (payslip.PeriodEndDate.AddDays(1) < endDate) {
        endDate = payslip.PeriodEndDate.AddDays(1);
      }
      int taxableDays = endDate.Subtract(startDate).Days;

      if (payslip.IsRecordingStepByStepInstructions) {
        if (benefit.StartDate != null)
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Start date", benefit.StartDate.Value, StepByStepInstructionValueFormat.Date));
        if (benefit.EndDate != null)
          payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("End date", benefit.EndDate.Value, StepByStepInstructionValueFormat.Date));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Days of benefit to date", taxableDays, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("days")));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Days in year", Constants.DaysInPayrollCalendar, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("daysInYear")));
      }

      decimal taxableDaysRatio = (decimal)taxableDays / (decimal)Constants.DaysInPayrollCalendar;

      // Not rounded: 1,200 × 0.25 = 300.
      decimal valueToDate = annualValue * taxableDaysRatio;
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Value to date", valueToDate, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}×{2}/{3}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("days", true), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("daysInYear", true))));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Employee contribution to date", benefit.CumulativeEmployeeContribution, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2")));
      }
      // Contributions to date come off the pro-rated value.
      valueToDate -= benefit.CumulativeEmployeeContribution;
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Benefit to date", valueToDate, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("2", "–"))));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"Notional pay accounted for in previous {payslip.PayrollPeriodType.AsString(true)}s", benefit.NotionalPayInPastPeriods, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3")));
      }
      // This period's share is the to-date benefit less what earlier periods already counted.
      benefit.NotionalPay = valueToDate - benefit.NotionalPayInPastPeriods;
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"Notional pay this {payslip.PayrollPeriodType.AsString(true)}", benefit.NotionalPay, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("3", "–"))) { IsBold = true });
      }
    }

    /// <summary>
    /// One-off benefit: the full value less the employee's contribution becomes this period's
    /// notional pay. There is no pro-rating by days and nothing is subtracted for earlier periods;
    /// the flags only change the heading. A value of 500 less 100 gives 400.
    /// </summary>
    public static void CalculateOneOffBenefit(IPayslip payslip, IOneOffBenefit benefit) {
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Add(new StepByStepInstructionSet($"{(benefit.IsShareBasedRemuneration ? "Share based remuneration" : benefit.IsMedicalInsurance ? "Medical Insurance" : "Benefit")} {(!string.IsNullOrEmpty(benefit.Description) ? "(" + benefit.Description + ")" : null)}"));
      }

      decimal annualValue = benefit.Value;
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Value", annualValue, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3")));
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Employee contribution", benefit.EmployeeContribution, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3")));
      }
      annualValue -= benefit.EmployeeContribution;
      benefit.NotionalPay = annualValue;
      if (payslip.IsRecordingStepByStepInstructions) {
        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction($"Notional pay", benefit.NotionalPay, StepByStepInstructionValueFormat.Monetary, string.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("3", "–"))) { IsBold = true });
      }
    }


    /// <summary>
    /// Fraction of the tax year covered by periods 1 to periodNumber: week 13 gives 13/52 = 0.25
    /// and month 6 gives 0.5. Other period types get 1, meaning the full annual figure. Week 53
    /// gives 53/52, slightly over 1; PAYE switches to period-one in that week, USC only above its
    /// threshold, and PRD uses the ratio as it is.
    /// </summary>
    public static decimal GetCumulativeCalculationRatio(PeriodType periodType, int periodNumber) {
      if (periodType == PeriodType.Week) {
        return (decimal)periodNumber / 52m;
      } else if (periodType == PeriodType.Fortnight) {
        return (decimal)periodNumber / 26m;
      } else if (periodType == PeriodType.FourWeek) {
        return (decimal)periodNumber / 13m;
      } else if (periodType == PeriodType.Month) {
        return (decimal)periodNumber / 12m;
      } else {
        return 1;
      }
    }

    /// <summary>
    /// Text form of the same ratio for the instruction formulas, such as "6/12". The empty string
    /// for other types matches their ratio of 1. It must be kept in step with
    /// GetCumulativeCalculationRatio.
    /// </summary>
    private static string GetCumulativeCalculationRatioAsString(PeriodType periodType, int periodNumber) {
      if (periodType == PeriodType.Week) {
        return string.Concat(periodNumber, "/52");
      } else if (periodType == PeriodType.Fortnight) {
        return string.Concat(periodNumber, "/26");
      } else if (periodType == PeriodType.FourWeek) {
        return string.Concat(periodNumber, "/13");
      } else if (periodType == PeriodType.Month) {
        return string.Concat(periodNumber, "/12");
      } else {
        return string.Empty;
      }
    }

    /// <summary>
    /// Multiplier from a per-period figure to this period: fortnight 2, four-week 4, everything
    /// else 1. Only the period-one bases of PAYE and USC use it.
    /// </summary>
    private static decimal GetPeriodLength(PeriodType periodType) {
      if (periodType == PeriodType.Fortnight) {
        return 2;
      } else if (periodType == PeriodType.FourWeek) {
        return 4;
      } else {
        return 1;
      }
    }
  }
}
