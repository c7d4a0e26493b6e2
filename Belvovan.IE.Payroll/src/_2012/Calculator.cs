/*
 * Works out the deductions on one payslip (PRD, PAYE, USC, and employee and employer PRSI) and the
 * notional pay from benefits in kind. Each method reads its inputs from the IPayslip or benefit
 * object and writes its result back to it. Calculate runs the deductions in a fixed order, because
 * PRD lowers the PAYE and employer PRSI pay that later steps read. Cumulative calculations scale
 * annual cut-off points and credits by the period number over the periods in a year, then subtract
 * what has already been paid, which leaves this period's amount. The benefit methods prorate an
 * annual value by days elapsed and subtract notional pay already counted. When
 * IsRecordingStepByStepInstructions is set, most calculations first add a new
 * StepByStepInstructionSet and then append labelled lines to it through Last().
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belvovan.IE.Payroll._2012
{
    /// <summary>
    /// Holds no fields of its own, so every input and every result lives on the payslip or benefit
    /// passed in; the only shared data are the read-only tables and rates in Constants.
    /// </summary>
    public static class Calculator
    {
        /// <summary>
        /// Calculates PRD, PAYE, USC and PRSI on the payslip.
        /// </summary>
        public static void Calculate(this IPayslip payslip)
        {
            // The order matters: CalculatePrd reduces PayeablePay and EmployerPrsiablePay, and
            // CalculatePaye and CalculateEmployerPrsi read those reduced values. If PRD ran later,
            // PAYE and employer PRSI would be charged on pay before PRD. USC and employee PRSI
            // read UscablePay and EmployeePrsiablePay, which no method here changes.
            CalculatePrd(payslip);
            CalculatePaye(payslip);
            CalculateUsc(payslip);
            CalculatePrsi(payslip);
        }

        /// <summary>
        /// Computes PRD due to date from cumulative PRD pay, using either the banded standard
        /// method or one of three flat percentages. It then subtracts PRD already paid, stores the
        /// result in payslip.Prd, and lowers the PAYE and employer PRSI pay by any positive amount
        /// due.
        /// </summary>
        private static void CalculatePrd(IPayslip payslip)
        {
            // Recording is also turned off when PRD is NotApplicable, because no PRD instruction
            // set is added in that case. Without this, the paid-to-date lines below would call
            // Last() on whatever set came before, or on an empty list, which throws.
            bool isRecordingSbsi = payslip.IsRecordingStepByStepInstructions && payslip.PayrollPrdCalculationMethod != PrdCalculationMethod.NotApplicable;
            if (isRecordingSbsi)
            {
                payslip.StepByStepInstructionSets.Add(new StepByStepInstructionSet("Pensions Related Deduction (PRD)"));
            }

            // Stays zero for NotApplicable, so the paid-to-date subtraction further down still
            // runs against zero.
            decimal prd = 0;
            if (payslip.PayrollPrdCalculationMethod != PrdCalculationMethod.NotApplicable)
            {
                // PRD is always worked on the cumulative figure to date, including previous
                // employments, whatever PayrollCalculationBasis says. This is why the cut-off
                // points below are scaled by the cumulative ratio.
                decimal prdable = payslip.CumulativePrdablePay;

                if (isRecordingSbsi)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Gross pay for PRD to date", prdable, StepByStepInstructionValueFormat.Monetary));

                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Gross pay for PRD to date"));
                    // The previous-employment figure is not read from a field. It is the
                    // cumulative total minus the part earned in this employment, so the two
                    // indented lines always add up to the Total line.
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("This employment", payslip.CumulativePrdablePayInThisEmployment, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Previous employment(s)", payslip.CumulativePrdablePay - payslip.CumulativePrdablePayInThisEmployment, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                    // The identifier label joins the next identifier with the buffered ones by
                    // ':', which makes the Total line show the lines it sums.
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", payslip.CumulativePrdablePay, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false) + ":" + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()) { IsIndented = true });
                }

                {
                    // Fraction of the year elapsed at this period. For example, monthly period 3
                    // gives 3/12 = 0.25, and weekly period 26 gives 0.5.
                    var ratio = GetCumulativeCalculationRatio(payslip.PayrollPeriodType, payslip.PeriodNumber);

                    if (isRecordingSbsi)
                    {
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("PRD rates"));
                    }

                    if (payslip.PayrollPrdCalculationMethod == PrdCalculationMethod.Standard)
                    {
                        // Annual cut-offs are prorated to date. An annual cut-off of 12,000 on
                        // monthly period 3 becomes 12,000 × 0.25 = 3,000. Together with the
                        // cumulative pay, this gives a year-to-date calculation that self-corrects
                        // from period to period.
                        decimal cutOff1 = Constants.Prd.AnnualCutOffPoint1 * ratio;
                        decimal cutOff2 = Constants.Prd.AnnualCutOffPoint2 * ratio;
                        decimal cutOff3 = Constants.Prd.AnnualCutOffPoint3 * ratio;

                        if (isRecordingSbsi)
                        {
                            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Annual PRD cut off point 1", Constants.Prd.AnnualCutOffPoint1, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
                            // The formula label shows the scaled cut-off as the annual identifier
                            // times the ratio string from GetCumulativeCalculationRatioAsString,
                            // for example "×3/12".
                            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("PRD cut off point 1 to date", cutOff1, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false) + ':' + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer() + '×' + GetCumulativeCalculationRatioAsString(payslip.PayrollPeriodType, payslip.PeriodNumber)));
                            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Annual PRD cut off point 2", Constants.Prd.AnnualCutOffPoint2, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
                            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("PRD cut off point 2 to date", cutOff2, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false) + ':' + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer() + '×' + GetCumulativeCalculationRatioAsString(payslip.PayrollPeriodType, payslip.PeriodNumber)));
                            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Annual PRD cut off point 3", Constants.Prd.AnnualCutOffPoint3, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
                            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("PRD cut off point 3 to date", cutOff3, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false) + ':' + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer() + '×' + GetCumulativeCalculationRatioAsString(payslip.PayrollPeriodType, payslip.PeriodNumber)));
                        }

                        // The first band covers pay up to cut-off 1, and never more than the
                        // actual PRD pay.
                        decimal applyTo = Math.Min(prdable, cutOff1);
                        decimal standardPrd = 0;
                        prd += standardPrd;

                        if (isRecordingSbsi)
                        {
                            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(applyTo.ToString("N02") + " @ " + Constants.Prd.Rate1.ToString("#0.##%"), standardPrd, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                        }

                        // Each further band only applies once pay passes the previous cut-off, and
                        // covers the slice between the two cut-offs. For example, with scaled
                        // cut-offs 5,000, 10,000 and 15,000 and PRD pay of 12,000: band 2 takes
                        // 10,000 − 5,000 = 5,000, band 3 takes 12,000 − 10,000 = 2,000, and the
                        // marginal band is skipped.
                        if (prdable > cutOff1)
                        {
                            applyTo = Math.Min(prdable, cutOff2) - cutOff1;
                            standardPrd = applyTo * Constants.Prd.Rate2;
                            prd += standardPrd;
                            if (isRecordingSbsi)
                            {
                                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(applyTo.ToString("N02") + " @ " + Constants.Prd.Rate2.ToString("#0.##%"), standardPrd, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                            }
                        }

                        // Same slicing as band 2. Math.Min caps the slice at cut-off 3 when pay
                        // exceeds it, and any excess is left to the marginal band.
                        if (prdable > cutOff2)
                        {
                            applyTo = Math.Min(prdable, cutOff3) - cutOff2;
                            standardPrd = applyTo * Constants.Prd.Rate3;
                            prd += standardPrd;
                            if (isRecordingSbsi)
                            {
                                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(applyTo.ToString("N02") + " @ " + Constants.Prd.Rate3.ToString("#0.##%"), standardPrd, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                            }
                        }

                        // Everything above cut-off 3 is charged at the marginal rate, with no
                        // upper limit.
                        if (prdable > cutOff3)
                        {
                            applyTo = (prdable - cutOff3);
                            standardPrd = applyTo * Constants.Prd.MarginalRate;
                            prd += standardPrd;
                            if (isRecordingSbsi)
                            {
                                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(applyTo.ToString("N02") + " @ " + Constants.Prd.MarginalRate.ToString("#0.##%"), standardPrd, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                            }
                        }
                        // Rounding happens once on the sum of all bands, not per band, so the
                        // shown band lines may not add to the Total to the penny.
                        prd = prd.RoundToNearestPenny();
                        if (isRecordingSbsi)
                        {
                            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", prd, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1") + ":" + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()) { IsIndented = true });
                        }
                    }
                    else if (payslip.PayrollPrdCalculationMethod == PrdCalculationMethod.FivePercent)
                    {
                        // A flat rate on the whole cumulative PRD pay, with no bands. For example,
                        // 2,000.00 × 0.05 = 100.00.
                        prd = prdable * 0.05m;
                        prd = prd.RoundToNearestPenny();
                        if (isRecordingSbsi)
                        {
                            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(prdable.ToString("N02") + " @ " + 0.05m.ToString("#0.##%"), prd, StepByStepInstructionValueFormat.Monetary) { IsIndented = true, IsItalic = true });
                            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", prd, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1")) { IsIndented = true });
                        }
                    }
                    else if (payslip.PayrollPrdCalculationMethod == PrdCalculationMethod.TenPercent)
                    {
                        // Same flat approach at 10%. For example, 2,000.00 → 200.00.
                        prd = prdable * 0.10m;
                        prd = prd.RoundToNearestPenny();
                        if (isRecordingSbsi)
                        {
                            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(prdable.ToString("N02") + " @ " + 0.10m.ToString("#0.##%"), prd, StepByStepInstructionValueFormat.Monetary) { IsIndented = true, IsItalic = true });
                            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", prd, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1")) { IsIndented = true });
                        }
                    }
                    else if (payslip.PayrollPrdCalculationMethod == PrdCalculationMethod.TenPointFivePercent)
                    {
                        // Same flat approach at 10.5%. For example, 2,000.00 → 210.00.
                        prd = prdable * 0.105m;
                        prd = prd.RoundToNearestPenny();
                        if (isRecordingSbsi)
                        {
                            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(prdable.ToString("N02") + " @ " + 0.105m.ToString("#0.##%"), prd, StepByStepInstructionValueFormat.Monetary) { IsIndented = true, IsItalic = true });
                            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", prd, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1")) { IsIndented = true });
                        }
                    }
                }
            }

            // Runs for every applicable method, so each PRD section ends with the paid-to-date
            // breakdown and the net amount due.
            if (isRecordingSbsi)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("PRD paid to date"));
                // PRD paid in this employment is derived as the total paid minus the
                // previous-employment part, mirroring the pay breakdown above.
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("This employment", payslip.PrdAlreadyPaid - payslip.PrdInPreviousEmployment, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Previous employment(s)", payslip.PrdInPreviousEmployment, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", payslip.PrdAlreadyPaid, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1") + ":" + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()) { IsIndented = true });
                // The bold figure is the same subtraction that is applied to prd just below, so
                // the displayed amount matches the stored one.
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total PRD due", prd - payslip.PrdAlreadyPaid, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false) + ":" + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("1", "–")) { IsBold = true });
            }

            // Turns the cumulative liability into this period's amount. A negative result is a
            // refund. With NotApplicable, prd is 0, so Prd becomes −PrdAlreadyPaid.
            prd -= payslip.PrdAlreadyPaid;

            payslip.Prd = prd;

            // Only a positive PRD reduces the pay bases. A refund (negative prd) leaves
            // PayeablePay and EmployerPrsiablePay unchanged.
            if (prd > 0)
            {
                // Math.Max keeps both bases at zero or above. For example, PayeablePay 80 with prd
                // 100 gives 0, not −20.
                payslip.PayeablePay = Math.Max(0, payslip.PayeablePay - prd);
                payslip.EmployerPrsiablePay = Math.Max(0, payslip.EmployerPrsiablePay - prd);
            }
        }

        /// <summary>
        /// Computes PAYE on the emergency, period-one or cumulative basis. It charges pay up to a
        /// cut-off at the standard rate and the rest at an upper rate, then subtracts the tax
        /// credit. On the cumulative basis it also subtracts PAYE already paid. The result goes to
        /// payslip.Paye.
        /// </summary>
        private static void CalculatePaye(IPayslip payslip)
        {
            // In week 53 a cumulative payroll is worked on the period-one basis instead. Every
            // other combination uses the payroll's own basis.
            CalculationBasis calculationBasis = payslip.PayrollCalculationBasis == CalculationBasis.Cumulative && payslip.IsWeek53 ? CalculationBasis.PeriodOne : payslip.PayrollCalculationBasis;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Add(new StepByStepInstructionSet("Pay As You Earn (PAYE)"));
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Calculation basis", calculationBasis.AsString(false)));
            }

            decimal paye;

            // An exclusion order zeroes PAYE on every basis except emergency. On the cumulative
            // basis the paid-to-date subtraction further down still runs, so Paye becomes
            // −PayeAlreadyPaid.
            if (calculationBasis != CalculationBasis.Emergency && payslip.IsPayeExclusionOrder)
            {
                paye = 0;

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("PAYE", paye.RoundToNearestPenny(), StepByStepInstructionValueFormat.Monetary, String.Format("{0}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"))));
                }
            }
            else
            {
                // These start at zero. An emergency payslip past the credit or cut-off period
                // counts keeps zeros here, which puts all its pay in the upper band with no
                // credit.
                decimal applyToPay = 0;
                decimal period1Credit = 0;
                decimal period1CutOff = 0;

                if (calculationBasis == CalculationBasis.Emergency)
                {
                    // The emergency basis uses only this period's PAYE pay, never the cumulative
                    // figure.
                    applyToPay = payslip.PayeablePay;

                    // The emergency credit applies only while the relative period number is within
                    // the count for this period type. After that, period1Credit stays 0.
                    if (payslip.RelativePeriodNumber <= Constants.Paye.EmergencyPayeCreditPeriodCount[payslip.PayrollPeriodType])
                    {
                        period1Credit = Constants.Paye.EmergencyPayeCredit[payslip.PayrollPeriodType];
                    }

                    // The emergency cut-off has its own period count, so the credit and the
                    // cut-off can stop in different periods.
                    if (payslip.RelativePeriodNumber <= Constants.Paye.EmergencyPayeCutOffPointPeriodCount[payslip.PayrollPeriodType])
                    {
                        period1CutOff = Constants.Paye.EmergencyPayeCutOffPoint[payslip.PayrollPeriodType];
                    }

                    if (payslip.IsRecordingStepByStepInstructions)
                    {
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Gross pay for PAYE", payslip.CumulativePayeablePay, StepByStepInstructionValueFormat.Monetary));
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("{0} PAYE cut off point", payslip.PayrollPeriodType.AsString(false)), period1CutOff, StepByStepInstructionValueFormat.Monetary));
                    }
                }
                else if (calculationBasis == CalculationBasis.PeriodOne)
                {
                    // The period-one basis also uses only this period's pay. Week 53 cumulative
                    // payslips arrive here through the basis switch above.
                    applyToPay = payslip.PayeablePay;
                    // The period credit is multiplied by the period length: ×2 for a fortnight, ×4
                    // for four weeks and ×1 otherwise. For example, 60.00 on a fortnightly payroll
                    // gives 120.00.
                    period1Credit = payslip.PeriodPayeCredit * GetPeriodLength(payslip.PayrollPeriodType);
                    period1CutOff = payslip.PeriodPayeCutOffPoint * GetPeriodLength(payslip.PayrollPeriodType);

                    if (payslip.IsRecordingStepByStepInstructions)
                    {
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Gross pay for PAYE", applyToPay, StepByStepInstructionValueFormat.Monetary));
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("{0} PAYE cut off point", payslip.PayrollPeriodType.AsString(false)), period1CutOff, StepByStepInstructionValueFormat.Monetary));
                    }
                }
                else if (calculationBasis == CalculationBasis.Cumulative)
                {
                    // The cumulative basis taxes all PAYE pay to date, including previous
                    // employments, against credits and cut-offs prorated to date.
                    applyToPay = payslip.CumulativePayeablePay;
                    decimal cumulativeCalculationRatio = GetCumulativeCalculationRatio(payslip.PayrollPeriodType, payslip.PeriodNumber);
                    // For example, an annual credit of 1,650 at weekly period 10 gives 1,650 ×
                    // 10/52 ≈ 317.31, and an annual cut-off of 32,800 gives about 6,307.69.
                    period1Credit = payslip.AnnualPayeCredit * cumulativeCalculationRatio;
                    period1CutOff = payslip.AnnualPayeCutOffPoint * cumulativeCalculationRatio;

                    if (payslip.IsRecordingStepByStepInstructions)
                    {
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Gross pay for PAYE in {0}", payslip.PayrollPeriodType.AsString(true)), payslip.PayeablePay, StepByStepInstructionValueFormat.Monetary));
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Gross pay for PAYE to date"));
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("This employment", payslip.CumulativePayeablePayInThisEmployment, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Previous employment(s)", payslip.CumulativePayeablePay - payslip.CumulativePayeablePayInThisEmployment, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", payslip.CumulativePayeablePay, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false) + ":" + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()) { IsIndented = true });
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Annual PAYE cut off point", payslip.AnnualPayeCutOffPoint, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("PAYE cut off point to date", period1CutOff, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false) + ':' + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer() + '×' + GetCumulativeCalculationRatioAsString(payslip.PayrollPeriodType, payslip.PeriodNumber)));
                    }
                }

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("PAYE rates"));
                }

                {
                    // The standard band is the pay up to the cut-off. For example, with pay 4,000
                    // and cut-off 3,000, 3,000 is charged here.
                    decimal applyTo = Math.Min(applyToPay, period1CutOff);
                    paye = applyTo * Constants.Paye.StandardRate;
                    if (payslip.IsRecordingStepByStepInstructions)
                    {
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(applyTo.ToString("N02") + " @ " + Constants.Paye.StandardRate.ToString("#0.##%"), paye, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                    }

                    // Only pay above the cut-off is charged at the upper rate. In the example
                    // above, 1,000 falls here.
                    if (applyToPay > period1CutOff)
                    {
                        applyTo = (applyToPay - period1CutOff);
                        // The upper-band rate is picked per payslip from two literals. The lower
                        // literal applies only when the basis is not emergency and
                        // IsExemptFromPaye is set.
                        decimal rate = calculationBasis != CalculationBasis.Emergency && payslip.IsExemptFromPaye ? 0.40m : 0.41m;
                        decimal payeAtUpperRate = (applyTo * rate);
                        paye += payeAtUpperRate;
                        if (payslip.IsRecordingStepByStepInstructions)
                        {
                            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(applyTo.ToString("N02") + " @ " + rate.ToString("#0.##%"), payeAtUpperRate, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                        }
                    }

                    if (payslip.IsRecordingStepByStepInstructions)
                    {
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", paye, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1") + ":" + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()) { IsIndented = true });
                    }

                    // The credit is taken from the tax on both bands and floored at zero. For
                    // example, tax 250 with credit 317.31 gives 0, not a negative amount, so a
                    // credit can never create PAYE to pay back within this step.
                    paye = Math.Max(paye - period1Credit, 0);
                    // Rounding comes after the credit is subtracted, so the band figures above are
                    // unrounded.
                    paye = paye.RoundToNearestPenny();

                    if (payslip.IsRecordingStepByStepInstructions)
                    {
                        // The cumulative basis shows the annual credit and its prorated value. The
                        // other bases show the period credit and the period's total due.
                        if (calculationBasis == CalculationBasis.Cumulative)
                        {
                            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Annual PAYE credit", payslip.AnnualPayeCredit, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
                            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("PAYE credit to date", period1Credit, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1") + ':' + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer() + '×' + GetCumulativeCalculationRatioAsString(payslip.PayrollPeriodType, payslip.PeriodNumber)));
                            // On the cumulative basis this figure is still before PAYE already
                            // paid, which the block below subtracts.
                            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("PAYE due to date", paye, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2") + ":" + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("1", "–")));
                        }
                        else
                        {
                            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("{0} PAYE credit", payslip.PayrollPeriodType.AsString(false)), period1Credit, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1")));
                            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total PAYE due", paye, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false) + ":" + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("1", "–")) { IsBold = true });
                        }
                    }
                }
            }

            // Runs on the cumulative basis even when an exclusion order zeroed PAYE above.
            if (calculationBasis == CalculationBasis.Cumulative)
            {
                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("PAYE paid to date"));
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("This employment", payslip.PayeAlreadyPaid - payslip.PayeInPreviousEmployment, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Previous employment(s)", payslip.PayeInPreviousEmployment, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", payslip.PayeAlreadyPaid, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2") + ":" + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()) { IsIndented = true });
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total PAYE due", paye - payslip.PayeAlreadyPaid, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false) + ":" + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("2", "–")) { IsBold = true });
                }

                // Turns the liability to date into this period's PAYE. A negative value is a
                // refund. For example, 1,200 due to date with 1,250 paid gives −50.
                paye -= payslip.PayeAlreadyPaid;
            }

            // A refund is held back only when there is no PAYE pay this period and the payslip
            // asks for it. Positive PAYE is never changed here.
            if (payslip.PayeablePay == 0 && paye < 0 && payslip.IsZeroPayTaxRefundWithheld)
            {
                paye = 0;

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Adjusted PAYE due (zero pay tax refund withheld)", paye, StepByStepInstructionValueFormat.Monetary) { IsBold = true });
                }
            }

            // The stored value is the net amount for this period after every adjustment above.
            payslip.Paye = paye;
        }

        /// <summary>
        /// Computes USC on the emergency, period-one or cumulative basis. It uses up to three
        /// bands, or two when there is no second annual cut-off. On the cumulative basis it
        /// subtracts USC already paid. The result goes to payslip.Usc.
        /// </summary>
        private static void CalculateUsc(IPayslip payslip)
        {
            // Unlike PAYE, week 53 switches a cumulative payroll to period one only when USC pay
            // to date before this period (cumulative minus this period) is above the fixed literal
            // amount. Otherwise the payroll's own basis is kept.
            CalculationBasis calculationBasis = payslip.PayrollCalculationBasis == CalculationBasis.Cumulative && payslip.IsWeek53 && payslip.CumulativeUscablePay - payslip.UscablePay > 16016.00m ? CalculationBasis.PeriodOne : payslip.PayrollCalculationBasis;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Add(new StepByStepInstructionSet("Universal Social Charge (USC)"));
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Calculation basis", calculationBasis.AsString(false)));
            }

            decimal usc;

            // An exclusion order or a USC exemption zeroes USC, except on the emergency basis. The
            // cumulative paid-to-date subtraction below still applies afterwards.
            if (calculationBasis != CalculationBasis.Emergency && (payslip.IsPayeExclusionOrder || payslip.IsExemptFromUsc))
            {
                usc = 0;

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("USC", usc.RoundToNearestPenny(), StepByStepInstructionValueFormat.Monetary, String.Format("{0}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"))));
                }
            }
            else
            {
                // uscCutOffPoint2 stays null when there is no second annual cut-off. The banding
                // below then uses two bands instead of three.
                decimal applyToUsc = 0;
                decimal uscCutOffPoint1 = 0;
                decimal? uscCutOffPoint2 = null;

                if (calculationBasis == CalculationBasis.PeriodOne)
                {
                    // The period-one basis uses only this period's USC pay.
                    applyToUsc = payslip.UscablePay;

                    // In week 53 both cut-offs are zero. Tracing the banding below: band 1 gets
                    // Min(pay, 0) = 0, band 2 gets Min(pay, 0) − 0 = 0, and all the pay falls into
                    // the marginal band.
                    if (payslip.IsWeek53)
                    {
                        uscCutOffPoint1 = 0;
                        uscCutOffPoint2 = 0;
                    }
                    else
                    {
                        // Period cut-offs are multiplied by the period length, like the PAYE
                        // period-one values. For example, a cut-off of 193 on a four-week payroll
                        // gives 772. This path always sets cut-off 2, so it always uses three
                        // bands.
                        uscCutOffPoint1 = payslip.PeriodUscCutOffPoint1 * GetPeriodLength(payslip.PayrollPeriodType);
                        uscCutOffPoint2 = payslip.PeriodUscCutOffPoint2 * GetPeriodLength(payslip.PayrollPeriodType);
                    }

                    if (payslip.IsRecordingStepByStepInstructions)
                    {
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Gross pay for USC", applyToUsc, StepByStepInstructionValueFormat.Monetary));
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("{0} USC cut off point 1", payslip.PayrollPeriodType.AsString(false)), uscCutOffPoint1, StepByStepInstructionValueFormat.Monetary));
                        if (uscCutOffPoint2.HasValue)
                        {
                            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("{0} USC cut off point 2", payslip.PayrollPeriodType.AsString(false)), uscCutOffPoint2, StepByStepInstructionValueFormat.Monetary));
                        }
                    }
                }
                else if (calculationBasis == CalculationBasis.Cumulative)
                {
                    // The cumulative basis uses all USC pay to date, including previous
                    // employments.
                    applyToUsc = payslip.CumulativeUscablePay;
                    decimal cumulativeCalculationRatio = GetCumulativeCalculationRatio(payslip.PayrollPeriodType, payslip.PeriodNumber);
                    uscCutOffPoint1 = payslip.AnnualUscCutOffPoint1 * cumulativeCalculationRatio;
                    // A missing second annual cut-off stays null, so a cumulative payslip can be
                    // worked on two bands.
                    uscCutOffPoint2 = payslip.AnnualUscCutOffPoint2 == null ? null : (payslip.AnnualUscCutOffPoint2 * cumulativeCalculationRatio);

                    if (payslip.IsRecordingStepByStepInstructions)
                    {
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Gross pay for USC in {0}", payslip.PayrollPeriodType.AsString(true)), payslip.UscablePay, StepByStepInstructionValueFormat.Monetary));
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Gross pay for USC to date"));
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("This employment", payslip.CumulativeUscablePayInThisEmployment, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Previous employment(s)", payslip.CumulativeUscablePay - payslip.CumulativeUscablePayInThisEmployment, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", payslip.CumulativeUscablePay, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false) + ":" + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()) { IsIndented = true });
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Annual USC cut off point 1", payslip.AnnualUscCutOffPoint1, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("USC cut off point 1 to date", uscCutOffPoint1, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false) + ':' + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer() + '×' + GetCumulativeCalculationRatioAsString(payslip.PayrollPeriodType, payslip.PeriodNumber)));
                        if (uscCutOffPoint2.HasValue)
                        {
                            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Annual USC cut off point 2", payslip.AnnualUscCutOffPoint2.Value, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
                            payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("USC cut off point 2 to date", uscCutOffPoint2.Value, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false) + ':' + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer() + '×' + GetCumulativeCalculationRatioAsString(payslip.PayrollPeriodType, payslip.PeriodNumber)));
                        }
                    }
                }
                else if (calculationBasis == CalculationBasis.Emergency)
                {
                    // The emergency basis takes this period's pay and leaves both cut-offs unused.
                    // Only the flat emergency rate below applies.
                    applyToUsc = payslip.UscablePay;
                }

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("USC rates"));
                }

                if (calculationBasis == CalculationBasis.Emergency)
                {
                    // The flat emergency rate applies to all pay, with no bands, and is rounded
                    // straight away.
                    usc = (applyToUsc * Constants.Usc.EmergencyRate).RoundToNearestPenny();

                    if (payslip.IsRecordingStepByStepInstructions)
                    {
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(applyToUsc.ToString("N02") + " @ " + Constants.Usc.EmergencyRate.ToString("#0.##%"), usc, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                    }
                }
                else
                {
                    decimal uscAtMiddleRate = 0;
                    decimal? uscAtUpperRate = null;

                    // The lowest band is pay up to cut-off 1, capped at the actual pay.
                    decimal bandAmount = Math.Min(applyToUsc, uscCutOffPoint1);
                    decimal uscAtLowerRate = bandAmount * Constants.Usc.Rate1;
                    if (payslip.IsRecordingStepByStepInstructions)
                    {
                        payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(bandAmount.ToString("N02") + " @ " + Constants.Usc.Rate1.ToString("#0.##%"), uscAtLowerRate, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                    }

                    // Three-band path. Cut-off 2 is present here, so the middle band runs between
                    // the two cut-offs and anything above cut-off 2 goes to the marginal rate.
                    if (uscCutOffPoint2.HasValue)
                    {
                        if (applyToUsc > uscCutOffPoint1)
                        {
                            // For example, with cut-offs 10,036 and 16,016 and pay 20,000, the
                            // middle band is 16,016 − 10,036 = 5,980.
                            bandAmount = Math.Min(applyToUsc, uscCutOffPoint2.Value) - uscCutOffPoint1;
                            uscAtMiddleRate = bandAmount * Constants.Usc.Rate2;
                            if (payslip.IsRecordingStepByStepInstructions)
                            {
                                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(bandAmount.ToString("N02") + " @ " + Constants.Usc.Rate2.ToString("#0.##%"), uscAtMiddleRate, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                            }
                        }

                        var uscCutOffPoint2Value = uscCutOffPoint2.Value;
                        if (applyToUsc > uscCutOffPoint2Value)
                        {
                            // In the same example, 20,000 − 16,016 = 3,984 goes to the marginal
                            // rate.
                            bandAmount = applyToUsc - (uscCutOffPoint2Value);
                            var uscAtUpperRateValue = bandAmount * Constants.Usc.MarginalRate;
                            uscAtUpperRate = uscAtUpperRateValue;
                            if (payslip.IsRecordingStepByStepInstructions)
                            {
                                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(bandAmount.ToString("N02") + " @ " + Constants.Usc.MarginalRate.ToString("#0.##%"), uscAtUpperRateValue, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                            }
                        }
                    }
                    else
                    {
                        // Two-band path. All pay above cut-off 1 is charged at Rate2, with no
                        // upper band.
                        if (applyToUsc > uscCutOffPoint1)
                        {
                            bandAmount = (applyToUsc - (uscCutOffPoint1));
                            uscAtMiddleRate = bandAmount * Constants.Usc.Rate2;
                            if (payslip.IsRecordingStepByStepInstructions)
                            {
                                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(bandAmount.ToString("N02") + " @ " + Constants.Usc.Rate2.ToString("#0.##%"), uscAtMiddleRate, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                            }
                        }
                    }

                    // A missing upper band counts as zero. The three bands are summed and rounded
                    // once.
                    usc = (uscAtLowerRate + uscAtMiddleRate + (uscAtUpperRate ?? 0)).RoundToNearestPenny();
                }

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", usc, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1") + ":" + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()) { IsIndented = true });
                }
            }

            // On the cumulative basis the charge to date is reduced by USC already paid, so the
            // stored USC is this period's amount and can be negative.
            if (calculationBasis == CalculationBasis.Cumulative)
            {
                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("USC paid to date"));
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("This employment", payslip.UscAlreadyPaid - payslip.UscInPreviousEmployment, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Previous employment(s)", payslip.UscInPreviousEmployment, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total", payslip.UscAlreadyPaid, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1") + ":" + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()) { IsIndented = true });
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total USC due", usc - payslip.UscAlreadyPaid, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false) + ":" + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("1", "–")) { IsBold = true });
                }

                usc -= payslip.UscAlreadyPaid;
            }
            else
            {
                // Non-cumulative bases have nothing to reconcile, so the band total is shown
                // directly as the amount due.
                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total USC due", usc, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1") + ":" + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()) { IsBold = true });
                }
            }

            // Like the PAYE rule: a negative USC with no USC pay this period is set to zero when
            // IsZeroPayTaxRefundWithheld is set.
            if (payslip.UscablePay == 0 && usc < 0 && payslip.IsZeroPayTaxRefundWithheld)
            {
                usc = 0;

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Adjusted USC due (zero pay tax refund withheld)", usc, StepByStepInstructionValueFormat.Monetary) { IsBold = true });
                }
            }

            payslip.Usc = usc;
        }

        /// <summary>
        /// Employee and employer PRSI are worked independently. Each picks its own subclass from
        /// its own pay figure.
        /// </summary>
        private static void CalculatePrsi(IPayslip payslip)
        {
            CalculateEmployeePrsi(payslip);
            CalculateEmployerPrsi(payslip);
        }

        /// <summary>
        /// Finds the PRSI subclass whose weekly or monthly income band contains this payslip's
        /// income. It charges each of the subclass's employee rate bands, scaled to the period
        /// length, and adds a separate charge on share-based remuneration and directors' fees.
        /// </summary>
        private static void CalculateEmployeePrsi(IPayslip payslip)
        {
            // With an exclusion order and no E101, employee PRSI is zero with subclass name "M".
            // The method returns before any instruction set is added.
            if (payslip.IsPayeExclusionOrder && !payslip.IsE101)
            {
                payslip.EmployeePrsi = 0;
                payslip.EmployeePrsiSubclassName = "M";
                return;
            }

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Add(new StepByStepInstructionSet("Employee Pay Related Social Insurance"));
            }

            // Monthly payrolls use the subclass's monthly bands. Every other period type is
            // measured against the weekly bands.
            PeriodTypeBasis periodTypeBasis = payslip.PayrollPeriodType == PeriodType.Month ? PeriodTypeBasis.Month : PeriodTypeBasis.Week;

            // Negative PRSI pay is treated as zero before anything is taken out of it.
            decimal prsiablePay = Math.Max(0, payslip.EmployeePrsiablePay);
            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Gross pay for employee PRSI in {0}", payslip.PayrollPeriodType.AsString(true)), prsiablePay, StepByStepInstructionValueFormat.Monetary));
            }

            if (payslip.ShareBasedRemuneration > 0)
            {
                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("of which Share Based Remuneration", payslip.ShareBasedRemuneration, StepByStepInstructionValueFormat.Monetary) { IsIndented = true, IsItalic = true });
                }

                // Share-based remuneration is taken out of the banded pay here and charged on its
                // own at a flat rate further down.
                prsiablePay -= payslip.ShareBasedRemuneration;
            }

            if (payslip.DirectorsFees > 0)
            {
                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("of which Directors’ Fees", payslip.DirectorsFees, StepByStepInstructionValueFormat.Monetary) { IsIndented = true, IsItalic = true });
                }

                // Directors' fees are treated the same way: removed from the banded pay and
                // charged separately below.
                prsiablePay -= payslip.DirectorsFees;
            }

            // Converts the pay to the basis of the bands. Weekly and monthly pay are used as they
            // are, fortnightly pay is halved, and any other period type is divided by 4. For
            // example, 900 fortnightly gives a weekly income of 450.
            decimal periodBasisIncome = (payslip.PayrollPeriodType == PeriodType.Week || payslip.PayrollPeriodType == PeriodType.Month) ? prsiablePay
                    : (payslip.PayrollPeriodType == PeriodType.Fortnight) ? (prsiablePay / 2)
                    : (prsiablePay / 4);

            if (payslip.IsRecordingStepByStepInstructions)
            {
                if (payslip.PayrollPeriodType == PeriodType.Fortnight || payslip.PayrollPeriodType == PeriodType.FourWeek)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Weekly income"), periodBasisIncome, StepByStepInstructionValueFormat.Monetary));
                }
            }

            // The first subclass in Constants order that matches the payroll's PRSI class and
            // whose band contains the income is chosen. If none matches, an exception is thrown
            // rather than charging nothing.
            PrsiSubclass subclass = Constants.Prsi.Subclasses.Where(e => e.PrsiClass == payslip.PayrollPrsiClass).FirstOrDefault(e => e.GetBand(periodTypeBasis).Contains(periodBasisIncome));
            if (subclass == null)
            {
                throw new Exception("Could not find an employee PRSI subclass applicable to this payslip.");
            }

            // Both the subclass and its name are stored, so later code can use either.
            payslip.EmployeePrsiSubclass = subclass;
            payslip.EmployeePrsiSubclassName = subclass.FullName;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("PRSI subclass"), subclass.FullName));
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("PRSI rates")));
            }

            decimal prsi = 0;

            // Each contribution rate of the chosen subclass is charged on the part of the period's
            // pay that falls in its band.
            foreach (ContributionRate rate in subclass.EmployeeRates[periodTypeBasis])
            {
                // Rate bands are per week or per month, so they are multiplied by the period
                // length to cover the whole pay period. A weekly band on a fortnightly payroll is
                // doubled and applied to the full fortnight's pay, not to the weekly income.
                Band totalBand = rate.Band.MultipliedBy(GetPeriodLength(payslip.PayrollPeriodType));
                // Band amounts are not rounded one by one. Only the total is rounded, at the end.
                decimal base1Prsi = totalBand.GetQuantity(prsiablePay) * rate.Rate;
                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("{0} @ {1}%", totalBand.GetQuantity(prsiablePay).ToString("N02"), (rate.Rate * 100m).ToString("#0.##")), base1Prsi, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                }
                prsi += base1Prsi;
            }

            if (payslip.ShareBasedRemuneration > 0)
            {
                // The separate flat charge: 4% of share-based remuneration, rounded on its own.
                // For example, 1,000.00 gives 40.00.
                decimal ups1Prsi = (payslip.ShareBasedRemuneration * 0.04m).RoundToNearestPenny();
                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("PRSI on Share Based Remuneration")));
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("{0} @ {1}%", payslip.ShareBasedRemuneration, 4.00m.ToString("#0.##")), ups1Prsi, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                }
                prsi += ups1Prsi;
            }

            if (payslip.DirectorsFees > 0)
            {
                // Directors' fees get the same 4% flat charge, also rounded on their own before
                // being added.
                decimal ups1Prsi = (payslip.DirectorsFees * 0.04m).RoundToNearestPenny();
                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("PRSI on Directors’ Fees")));
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("{0} @ {1}%", payslip.DirectorsFees, 4.00m.ToString("#0.##")), ups1Prsi, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                }
                prsi += ups1Prsi;
            }

            // A final rounding of the total, after the unrounded band amounts and the rounded flat
            // charges have been added together.
            prsi = prsi.RoundToNearestPenny();
            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total employee PRSI", prsi, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false) + ":" + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()) { IsBold = true });
            }

            payslip.EmployeePrsi = prsi;
        }

        /// <summary>
        /// Works like CalculateEmployeePrsi but uses the employer rate bands and
        /// EmployerPrsiablePay. It has no separate charge for share-based remuneration or
        /// directors' fees.
        /// </summary>
        private static void CalculateEmployerPrsi(IPayslip payslip)
        {
            // Same exclusion-order rule as the employee side: zero PRSI, subclass name "M", and no
            // instruction set.
            if (payslip.IsPayeExclusionOrder && !payslip.IsE101)
            {
                payslip.EmployerPrsi = 0;
                payslip.EmployerPrsiSubclassName = "M";
                return;
            }

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Add(new StepByStepInstructionSet("Employer Pay Related Social Insurance"));
            }

            PeriodTypeBasis periodTypeBasis = payslip.PayrollPeriodType == PeriodType.Month ? PeriodTypeBasis.Month : PeriodTypeBasis.Week;

            // This pay has already been reduced by any positive PRD in CalculatePrd, and negative
            // values are floored at zero.
            decimal prsiablePay = Math.Max(0, payslip.EmployerPrsiablePay);

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Gross pay for employer PRSI in {0}", payslip.PayrollPeriodType.AsString(true)), prsiablePay, StepByStepInstructionValueFormat.Monetary));
            }

            // The same conversion to weekly income as on the employee side, for band matching
            // only.
            decimal periodBasisIncome = (payslip.PayrollPeriodType == PeriodType.Week || payslip.PayrollPeriodType == PeriodType.Month) ? prsiablePay
                    : (payslip.PayrollPeriodType == PeriodType.Fortnight) ? (prsiablePay / 2)
                    : (prsiablePay / 4);

            if (payslip.IsRecordingStepByStepInstructions)
            {
                if (payslip.PayrollPeriodType == PeriodType.Fortnight || payslip.PayrollPeriodType == PeriodType.FourWeek)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Weekly income"), periodBasisIncome, StepByStepInstructionValueFormat.Monetary));
                }
            }

            // The employer subclass is chosen from the employer pay figure. It can differ from the
            // employee subclass when the two pay figures differ.
            PrsiSubclass subclass = Constants.Prsi.Subclasses.Where(e => e.PrsiClass == payslip.PayrollPrsiClass).FirstOrDefault(e => e.GetBand(periodTypeBasis).Contains(periodBasisIncome));
            if (subclass == null)
            {
                throw new Exception("Could not find an employer PRSI subclass applicable to this payslip.");
            }

            payslip.EmployerPrsiSubclass = subclass;
            payslip.EmployerPrsiSubclassName = subclass.FullName;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("PRSI subclass"), subclass.FullName));
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("PRSI rates")) { IsItalic = true });
            }

            decimal prsi = 0;

            foreach (ContributionRate rate in subclass.EmployerRates[periodTypeBasis])
            {
                Band totalBand = rate.Band.MultipliedBy(GetPeriodLength(payslip.PayrollPeriodType));
                // Unlike the employee side, each band amount is rounded to the penny before it is
                // added.
                decimal base1Prsi = (totalBand.GetQuantity(prsiablePay) * rate.Rate).RoundToNearestPenny();
                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("{0} @ {1}%", totalBand.GetQuantity(prsiablePay).ToString("N02"), (rate.Rate * 100m).ToString("#0.##")), base1Prsi, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)) { IsIndented = true, IsItalic = true });
                }
                prsi += base1Prsi;
            }

            // The total of already-rounded band amounts is rounded again. This keeps the total
            // consistent with the rounding used elsewhere.
            prsi = prsi.RoundToNearestPenny();
            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction("Total employer PRSI", prsi, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false) + ":" + payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()) { IsBold = true });
            }

            payslip.EmployerPrsi = prsi;
        }

        /// <summary>
        /// Computes this period's notional pay for a car or van. It prorates the benefit to date by
        /// days in the payroll year, picks a cash equivalent rate (for cars, from the annualised
        /// kilometres), applies it to the original market value, subtracts employee contributions,
        /// and subtracts notional pay already counted in past periods.
        /// </summary>
        public static void CalculateVehicleBenefit(IPayslip payslip, IVehicleBenefit benefit)
        {
            if (payslip.IsRecordingStepByStepInstructions)
            {
                // The set title adds the description in brackets only when one is given.
                payslip.StepByStepInstructionSets.Add(new StepByStepInstructionSet(String.Format("Vehicle {0}", !String.IsNullOrEmpty(benefit.Description) ? "(" + benefit.Description + ")" : null)));
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Original market value"), benefit.OriginalMarketValue, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("OMV")));
            }

            // A start date before the payroll year, or a missing one, counts from the start of the
            // payroll calendar.
            DateTime start = benefit.StartDate != null && benefit.StartDate > Constants.StartOfPayrollCalendar ? benefit.StartDate.Value : Constants.StartOfPayrollCalendar;
            // The end is exclusive. An end date before the last day of the year becomes the
            // following day, and otherwise the start of the next payroll year is used.
            DateTime end = benefit.EndDate != null && benefit.EndDate < Constants.StartOfFollowingPayrollCalendar.AddDays(-1) ? benefit.EndDate.Value.AddDays(1) : Constants.StartOfFollowingPayrollCalendar;
            // Days are counted only up to the end of this pay period, so the benefit builds up
            // period by period.
            if (payslip.PeriodEndDate.AddDays(1) < end)
            {
                end = payslip.PeriodEndDate.AddDays(1);
            }
            // Floored at zero, so a benefit that starts after this period's end gives 0 days. For
            // example, the full first 31 days of the year give 31.
            int daysToDate = Math.Max(0, end.Subtract(start).Days);
            if (payslip.IsRecordingStepByStepInstructions)
            {
                if (benefit.StartDate != null)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Start date"), benefit.StartDate.Value, StepByStepInstructionValueFormat.Date));
                }

                if (benefit.EndDate != null)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("End date"), benefit.EndDate.Value, StepByStepInstructionValueFormat.Date));
                }

                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Days of benefit to date"), daysToDate, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("days")));
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Days in year"), Constants.DaysInPayrollCalendar, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("daysInYear")));
            }

            // The fraction of the payroll year covered so far. If no days have passed this is
            // zero, and the annual kilometres below are then taken as zero.
            decimal daysFraction = (decimal)daysToDate / (decimal)Constants.DaysInPayrollCalendar;

            // For example, 5,000 km over 73 days of a 365-day year is a fraction of 0.2, which
            // gives 25,000 equivalent annual kilometres.
            decimal equivalentAnnualKm = daysFraction > 0 ? benefit.CumulativeKilometres / daysFraction : 0;
            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Kilometres to date (this year)"), benefit.CumulativeKilometres, StepByStepInstructionValueFormat.N, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Equivalent annual kilometres"), equivalentAnnualKm, StepByStepInstructionValueFormat.N, String.Format("{0}:{1}×{2}/{3}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("K"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("daysInYear", true), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("days", true))));
            }

            decimal cashEquivalentRateAnnual;
            // Cars take their rate from a kilometre band table. Vans use one flat rate whatever
            // the mileage.
            if (!benefit.IsVan)
            {
                if (!benefit.IsReduction)
                {
                    // The first band containing the equivalent annual kilometres gives the rate.
                    // First throws if no band contains the figure.
                    KeyValuePair<Band, decimal> cashEquivalentRate = Constants.Bik.VehicleCashEquivalentRates.First(e => e.Key.Contains(equivalentAnnualKm));
                    cashEquivalentRateAnnual = cashEquivalentRate.Value;
                }
                else
                {
                    cashEquivalentRateAnnual = Constants.Bik.ReducedVehicleCashEquivalentRates.First(e => e.Key.Contains(equivalentAnnualKm)).Value;
                }
            }
            else
            {
                cashEquivalentRateAnnual = Constants.Bik.VanRate;
            }

            // This is still the annual rate. It is prorated to date just below.
            decimal cashEquivalentRateToDate = cashEquivalentRateAnnual;
            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Cash equivalent rate"), cashEquivalentRateToDate, StepByStepInstructionValueFormat.Percentage, String.Format("{0}:'Based on '{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("K"))));
            }
            // For example, an annual rate of 0.30 with a days fraction of 0.2 gives 0.06.
            cashEquivalentRateToDate *= daysFraction;
            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Cash equivalent rate to date"), cashEquivalentRateToDate, StepByStepInstructionValueFormat.Percentage, String.Format("{0}:{1}×{2}/{3}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("OMV"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("days", true), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("daysInYear", true))));
            }

            // Continuing the example, an original market value of 25,000 × 0.06 = 1,500. The
            // result is rounded to the nearest pound, not the penny.
            decimal cashEquivalent = (benefit.OriginalMarketValue * cashEquivalentRateToDate).RoundToNearestPound();
            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Cash equivalent to date"), cashEquivalent, StepByStepInstructionValueFormat.Monetary, String.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("B"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("OMV", "×"))));
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Employee contribution to date"), benefit.CumulativeEmployeeContribution, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("B")));
            }

            // Contributions to date reduce the benefit to date and can take it below zero.
            cashEquivalent -= benefit.CumulativeEmployeeContribution;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Benefit to date"), cashEquivalent, StepByStepInstructionValueFormat.Monetary, String.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("N"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("B", "–"))));
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Notional pay accounted for in previous {0}s", payslip.PayrollPeriodType.AsString(true)), benefit.NotionalPayInPastPeriods, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("N")));
            }

            // The notional pay for this period is the benefit to date minus what earlier periods
            // already counted. For example, 1,500 to date with 1,200 counted before gives 300.
            benefit.NotionalPay = cashEquivalent - benefit.NotionalPayInPastPeriods;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Notional pay this {0}", payslip.PayrollPeriodType.AsString(true)), benefit.NotionalPay, StepByStepInstructionValueFormat.Monetary, String.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("N", "–"))) { IsBold = true });
            }
        }

        /// <summary>
        /// Computes this period's notional pay for accommodation. It builds an annual value from
        /// rent or property value plus fixed assets, prorates it to date by days, subtracts
        /// employee contributions, and subtracts notional pay already counted.
        /// </summary>
        public static void CalculateAccommodationBenefit(IPayslip payslip, IAccommodationBenefit benefit)
        {
            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Add(new StepByStepInstructionSet(String.Format("Accommodation {0}", !String.IsNullOrEmpty(benefit.Description) ? "(" + benefit.Description + ")" : null)));
            }

            decimal benefitOnValue;
            if (benefit.IsBasedOnMonthlyRent)
            {
                // Monthly rent is annualised by multiplying by 12. For example, 800 a month gives
                // 9,600.
                benefitOnValue = benefit.Value * 12;
                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Monthly rent"), benefit.Value, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Annual rent"), benefitOnValue, StepByStepInstructionValueFormat.Monetary, String.Format("{0}:{1}×12", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer())));
                }
            }
            else
            {
                // Otherwise the value is a property value, and the annual benefit is that value
                // times the accommodation rate.
                benefitOnValue = benefit.Value * Constants.Bik.AccommodationRate;
                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Value of property"), benefit.Value, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Annual benefit"), benefitOnValue, StepByStepInstructionValueFormat.Monetary, String.Format("{0}:{1}×{2}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(), Constants.Bik.AccommodationRate.ToString("#0.##%"))));
                }
            }

            // Fixed assets add their own annual benefit at a separate rate, on both paths.
            decimal benefitOnFixedAssets = benefit.AssetsValue * Constants.Bik.FixedAssetsRate;
            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Value of fixed assets (furniture, etc.)"), benefit.AssetsValue, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Annual fixed assets benefit"), benefitOnFixedAssets, StepByStepInstructionValueFormat.Monetary, String.Format("{0}:{1}×{2}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(), Constants.Bik.FixedAssetsRate.ToString("#0.##%"))));
            }

            // Both annual parts are added and rounded to the penny before proration.
            decimal annualValue = (benefitOnValue + benefitOnFixedAssets).RoundToNearestPenny();
            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Total annual value"), annualValue, StepByStepInstructionValueFormat.Monetary, String.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("1"))));
            }

            DateTime start = benefit.StartDate != null && benefit.StartDate > Constants.StartOfPayrollCalendar ? benefit.StartDate.Value : Constants.StartOfPayrollCalendar;
            DateTime end = benefit.EndDate != null && benefit.EndDate < Constants.StartOfFollowingPayrollCalendar.AddDays(-1) ? benefit.EndDate.Value.AddDays(1) : Constants.StartOfFollowingPayrollCalendar;
            if (payslip.PeriodEndDate.AddDays(1) < end)
            {
                end = payslip.PeriodEndDate.AddDays(1);
            }
            // Same window rules as CalculateVehicleBenefit (start clamped, end exclusive, capped
            // at the period end), but without the Math.Max floor.
            int daysToDate = end.Subtract(start).Days;
            if (payslip.IsRecordingStepByStepInstructions)
            {
                if (benefit.StartDate != null)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Start date"), benefit.StartDate.Value, StepByStepInstructionValueFormat.Date));
                }

                if (benefit.EndDate != null)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("End date"), benefit.EndDate.Value, StepByStepInstructionValueFormat.Date));
                }

                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Days of benefit to date"), daysToDate, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("days")));
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Days in year"), Constants.DaysInPayrollCalendar, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("daysInYear")));
            }

            decimal daysFraction = (decimal)daysToDate / (decimal)Constants.DaysInPayrollCalendar;

            // The prorated value is not rounded here. For example, 10,000 × 0.2 = 2,000.
            decimal cashEquivalent = annualValue * daysFraction;
            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Value to date"), cashEquivalent, StepByStepInstructionValueFormat.Monetary, String.Format("{0}:{1}×{2}/{3}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("days", true), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("daysInYear", true))));
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Employee contribution to date"), benefit.CumulativeEmployeeContribution, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2")));
            }

            // Contributions to date reduce the prorated value, as in the vehicle calculation.
            cashEquivalent -= benefit.CumulativeEmployeeContribution;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Benefit to date"), cashEquivalent, StepByStepInstructionValueFormat.Monetary, String.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("2", "–"))));
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Notional pay accounted for in previous {0}s", payslip.PayrollPeriodType.AsString(true)), benefit.NotionalPayInPastPeriods, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3")));
            }

            // As for vehicles, only the increase over notional pay already counted belongs to this
            // period.
            benefit.NotionalPay = cashEquivalent - benefit.NotionalPayInPastPeriods;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Notional pay this {0}", payslip.PayrollPeriodType.AsString(true)), benefit.NotionalPay, StepByStepInstructionValueFormat.Monetary, String.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("3", "–"))) { IsBold = true });
            }
        }

        /// <summary>
        /// Computes this period's notional pay for a preferential loan. The annual benefit is
        /// interest at the benefit rate minus interest actually charged, floored at zero. It is
        /// prorated by days, and notional pay already counted is subtracted.
        /// </summary>
        public static void CalculateLoanBenefit(IPayslip payslip, ILoanBenefit benefit)
        {
            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Add(new StepByStepInstructionSet(String.Format("Loan {0}", !String.IsNullOrEmpty(benefit.Description) ? "(" + benefit.Description + ")" : null)));
            }

            // Home loans and other loans use different benefit rates from Constants.
            decimal interestBenefitRate = benefit.IsHomeLoan ? Constants.Bik.HomeRate : Constants.Bik.LoanRate;
            decimal interestBenefit = benefit.Value * interestBenefitRate;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Loan amount"), benefit.Value, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1")));
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Annual value"), interestBenefit, StepByStepInstructionValueFormat.Monetary, String.Format("{0}:{1}×{2}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("1", true), interestBenefitRate.ToString("#0.##%"))));
            }

            // InterestRate is held as a percentage number, hence the × 0.01. For example, a loan
            // of 10,000 at 3 gives 300 of interest.
            decimal interestToPay = (benefit.Value * benefit.InterestRate * 0.01m);

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Interest rate"), (benefit.InterestRate * 0.01m), StepByStepInstructionValueFormat.Percentage, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Annual interest"), interestToPay, StepByStepInstructionValueFormat.Monetary, String.Format("{0}:{1}×{2}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("1"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer())));
            }

            // If the interest actually charged is at least the benefit-rate interest, the annual
            // benefit is zero, never negative.
            decimal annualValue = Math.Max(0, interestBenefit - interestToPay);

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Annual benefit"), annualValue, StepByStepInstructionValueFormat.Monetary, String.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("2", "–"))));
            }

            DateTime start = benefit.StartDate != null && benefit.StartDate > Constants.StartOfPayrollCalendar ? benefit.StartDate.Value : Constants.StartOfPayrollCalendar;
            DateTime end = benefit.EndDate != null && benefit.EndDate < Constants.StartOfFollowingPayrollCalendar.AddDays(-1) ? benefit.EndDate.Value.AddDays(1) : Constants.StartOfFollowingPayrollCalendar;
            if (payslip.PeriodEndDate.AddDays(1) < end)
            {
                end = payslip.PeriodEndDate.AddDays(1);
            }
            // The day window follows the same rules as the other benefits, again without a floor.
            int daysToDate = end.Subtract(start).Days;
            if (payslip.IsRecordingStepByStepInstructions)
            {
                if (benefit.StartDate != null)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Start date"), benefit.StartDate.Value, StepByStepInstructionValueFormat.Date));
                }

                if (benefit.EndDate != null)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("End date"), benefit.EndDate.Value, StepByStepInstructionValueFormat.Date));
                }

                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Days of benefit to date"), daysToDate, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("days")));
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Days in year"), Constants.DaysInPayrollCalendar, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("daysInYear")));
            }

            decimal daysFraction = (decimal)daysToDate / (decimal)Constants.DaysInPayrollCalendar;

            // Unlike accommodation, the prorated loan benefit is rounded to the penny right away.
            decimal cashEquivalent = (annualValue * daysFraction).RoundToNearestPenny();

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Benefit to date"), cashEquivalent, StepByStepInstructionValueFormat.Monetary, String.Format("{0}:{1}×{2}/{3}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("days", true), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("daysInYear", true))));
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Notional pay accounted for in previous {0}s", payslip.PayrollPeriodType.AsString(true)), benefit.NotionalPayInPastPeriods, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3")));
            }

            // No employee contribution step is applied for loans. Only notional pay from past
            // periods is subtracted.
            benefit.NotionalPay = cashEquivalent - benefit.NotionalPayInPastPeriods;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Notional pay this {0}", payslip.PayrollPeriodType.AsString(true)), benefit.NotionalPay, StepByStepInstructionValueFormat.Monetary, String.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("3", "–"))));
            }
        }

        /// <summary>
        /// Computes this period's notional pay for a benefit with a fixed annual value, such as
        /// medical insurance. It prorates by days, subtracts employee contributions to date, and
        /// subtracts notional pay already counted.
        /// </summary>
        public static void CalculateAnnualBenefit(IPayslip payslip, IAnnualBenefit benefit)
        {
            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Add(new StepByStepInstructionSet(String.Format("{0} {1}", benefit.IsMedicalInsurance ? "Medical Insurance" : "Benefit", !String.IsNullOrEmpty(benefit.Description) ? "(" + benefit.Description + ")" : null)));
            }

            decimal benefitAmount = benefit.Value;
            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Annual value"), benefitAmount, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)));
            }

            DateTime start = benefit.StartDate != null && benefit.StartDate > Constants.StartOfPayrollCalendar ? benefit.StartDate.Value : Constants.StartOfPayrollCalendar;
            DateTime end = benefit.EndDate != null && benefit.EndDate < Constants.StartOfFollowingPayrollCalendar.AddDays(-1) ? benefit.EndDate.Value.AddDays(1) : Constants.StartOfFollowingPayrollCalendar;
            if (payslip.PeriodEndDate.AddDays(1) < end)
            {
                end = payslip.PeriodEndDate.AddDays(1);
            }
            int daysToDate = end.Subtract(start).Days;
            if (payslip.IsRecordingStepByStepInstructions)
            {
                if (benefit.StartDate != null)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Start date"), benefit.StartDate.Value, StepByStepInstructionValueFormat.Date));
                }

                if (benefit.EndDate != null)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("End date"), benefit.EndDate.Value, StepByStepInstructionValueFormat.Date));
                }

                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Days of benefit to date"), daysToDate, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("days")));
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Days in year"), Constants.DaysInPayrollCalendar, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("daysInYear")));
            }

            decimal daysFraction = (decimal)daysToDate / (decimal)Constants.DaysInPayrollCalendar;

            // The annual value is prorated by the same day fraction as the other benefits and is
            // not rounded.
            decimal cashEquivalent = benefitAmount * daysFraction;
            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Value to date"), cashEquivalent, StepByStepInstructionValueFormat.Monetary, String.Format("{0}:{1}×{2}/{3}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("days", true), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("daysInYear", true))));
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Employee contribution to date"), benefit.CumulativeEmployeeContribution, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2")));
            }

            // Contributions to date come off the prorated value before past notional pay is
            // subtracted.
            cashEquivalent -= benefit.CumulativeEmployeeContribution;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Benefit to date"), cashEquivalent, StepByStepInstructionValueFormat.Monetary, String.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3"), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("2", "–"))));
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Notional pay accounted for in previous {0}s", payslip.PayrollPeriodType.AsString(true)), benefit.NotionalPayInPastPeriods, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3")));
            }

            // Only the increase since earlier periods is notional pay for this period.
            benefit.NotionalPay = cashEquivalent - benefit.NotionalPayInPastPeriods;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Notional pay this {0}", payslip.PayrollPeriodType.AsString(true)), benefit.NotionalPay, StepByStepInstructionValueFormat.Monetary, String.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("3", "–"))) { IsBold = true });
            }
        }

        /// <summary>
        /// Computes notional pay for a one-off benefit: its value minus the employee contribution,
        /// with no proration by days and no subtraction of past periods.
        /// </summary>
        public static void CalculateOneOffBenefit(IPayslip payslip, IOneOffBenefit benefit)
        {
            if (payslip.IsRecordingStepByStepInstructions)
            {
                // The title is chosen in priority order: share-based remuneration first, then
                // medical insurance, otherwise "Benefit".
                payslip.StepByStepInstructionSets.Add(new StepByStepInstructionSet(String.Format("{0} {1}", benefit.IsShareBasedRemuneration ? "Share based remuneration" : benefit.IsMedicalInsurance ? "Medical Insurance" : "Benefit", !String.IsNullOrEmpty(benefit.Description) ? "(" + benefit.Description + ")" : null)));
            }

            decimal benefitAmount = benefit.Value;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Value"), benefitAmount, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3")));
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Employee contribution"), benefit.EmployeeContribution, StepByStepInstructionValueFormat.Monetary, payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3")));
            }

            // A contribution larger than the value gives negative notional pay.
            benefitAmount -= benefit.EmployeeContribution;

            benefit.NotionalPay = benefitAmount;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add(new StepByStepInstruction(String.Format("Notional pay"), benefit.NotionalPay, StepByStepInstructionValueFormat.Monetary, String.Format("{0}:{1}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false), payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("3", "–"))) { IsBold = true });
            }
        }

        /// <summary>
        /// Returns the fraction of the payroll year reached at this period: the period number over
        /// 52, 26, 13 or 12 periods. For example, fortnight 13 gives 0.5. Any other period type
        /// gives 1, which means full annual amounts. Callers multiply annual credits and cut-off
        /// points by this value.
        /// </summary>
        public static decimal GetCumulativeCalculationRatio(PeriodType periodType, int periodNumber)
        {
            if (periodType == PeriodType.Week)
                return (decimal)periodNumber / 52;
            else if (periodType == PeriodType.Fortnight)
                return (decimal)periodNumber / 26;
            else if (periodType == PeriodType.FourWeek)
                return (decimal)periodNumber / 13;
            else if (periodType == PeriodType.Month)
                return (decimal)periodNumber / 12;
            else
                return 1;
        }

        /// <summary>
        /// Gives the display form of the same ratio, for example "13/26", for instruction labels.
        /// Any other period type gives an empty string, matching the ratio of 1 above.
        /// </summary>
        private static String GetCumulativeCalculationRatioAsString(PeriodType periodType, int periodNumber)
        {
            if (periodType == PeriodType.Week)
                return periodNumber + "/52";
            else if (periodType == PeriodType.Fortnight)
                return periodNumber + "/26";
            else if (periodType == PeriodType.FourWeek)
                return periodNumber + "/13";
            else if (periodType == PeriodType.Month)
                return periodNumber + "/12";
            else
                return String.Empty;
        }

        /// <summary>
        /// The number of weeks in a pay period, used to scale per-week credits, cut-off points and
        /// PRSI bands. Fortnight gives 2 and four-week gives 4.
        /// </summary>
        private static decimal GetPeriodLength(PeriodType periodType)
        {
            if (periodType == PeriodType.Fortnight) return 2;
            else if (periodType == PeriodType.FourWeek) return 4;
            // Week, month and any other period type use a multiplier of 1, so monthly values are
            // used as they are.
            return 1;
        }
    }
}
