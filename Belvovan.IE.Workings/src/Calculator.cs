using System;
using System.Collections.Generic;
using System.Linq;

namespace Belvovan.IE.Workings
{
    /// <summary>
    /// Provides extension methods which facilitate performing various statutory calculations on a payslip object.
    /// Results are either set on the payslip passed in or are returned to the caller as a return value.
    /// 
    /// NOTE: The ordering of the calculations is important since ASC reduces the pay which is subject to PAYE and employer PRSI.
    /// </summary>
    public static class Calculator
    {
        #region Calculate

        /// <summary>
        /// Performs ASC, PAYE, USC and PRSI calculations on the payslip. Sets the result on the payslip object itself.
        /// </summary>
        /// <param name="payslip">An object implementing <e>IPayslip</e>.</param>
        public static void Calculate(this IPayslip payslip)
        {
            // ASC must run first. It lowers PayeablePay and EmployerPrsiablePay, which the PAYE and
            // PRSI steps then read.
            Calculator.CalculateAsc(payslip);
            Calculator.CalculatePaye(payslip);
            // USC reads UscablePay, which ASC does not touch, so its position after PAYE does not
            // change its result.
            Calculator.CalculateUsc(payslip);
            // Employer PRSI uses EmployerPrsiablePay after the ASC reduction. Employee PRSI uses
            // EmployeePrsiablePay, which ASC never changes.
            Calculator.CalculatePrsi(payslip);
        }

        #endregion

        #region CalculateAsc

        /// <summary>
        /// Performs the ASC calculation on the payslip and reduces the pay subject to PAYE and employer PRSI by the ASC due.
        /// </summary>
        /// <param name="payslip">An object implementing <e>IPayslip</e>.</param>
        private static void CalculateAsc(IPayslip payslip)
        {
            AscCalculationMethod method = payslip.PayrollAscCalculationMethod;

            // The ASC instruction set is created only when a method applies, so the later Last()
            // calls inside the applicable branch always find this set.
            bool isRecording = payslip.IsRecordingStepByStepInstructions && method != AscCalculationMethod.NotApplicable;

            if (isRecording)
            {
                payslip.StepByStepInstructionSets.Add
                (
                    new StepByStepInstructionSet("Additional Superannuation Contribution (ASC)")
                );
            }

            decimal asc = 0M;

            if (method != AscCalculationMethod.NotApplicable)
            {
                decimal cumulativeAscablePay = payslip.CumulativeAscablePay;

                if (isRecording)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            string.Format("Gross pay for ASC in {0}", payslip.PeriodType.AsString(true)),
                            payslip.AscablePay,
                            StepByStepInstructionValueFormat.Monetary
                        )
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction("Gross pay for ASC to date")
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "This employment",
                            payslip.CumulativeAscablePayInThisEmployment,
                            StepByStepInstructionValueFormat.Monetary,
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                        )
                        {
                            IsIndented = true,
                            IsItalic = true
                        }
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Previous employment(s)",
                            payslip.CumulativeAscablePay - payslip.CumulativeAscablePayInThisEmployment,
                            StepByStepInstructionValueFormat.Monetary,
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                        )
                        {
                            IsIndented = true,
                            IsItalic = true
                        }
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Total",
                            payslip.CumulativeAscablePay,
                            StepByStepInstructionValueFormat.Monetary,
                            string.Format
                            (
                                "{0}:{1}",
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false),
                                payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()
                            )
                        )
                        {
                            IsIndented = true
                        }
                    );
                }

                // The annual cut-off points are scaled down to the amount due to date, so the bands
                // are applied to pay to date rather than to this period alone. Example: monthly
                // period 3 gives 3/12, so a cut-off point of 34500 becomes 8625.
                decimal ratio = GetCumulativeCalculationRatio(payslip.PeriodType, payslip.PeriodNumber);

                decimal cutOffPoint1 = Constants.Asc.AnnualCutOffPoint1[method] * ratio;
                decimal cutOffPoint2 = Constants.Asc.AnnualCutOffPoint2[method] * ratio;

                if (isRecording)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction("ASC rates")
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Annual ASC cut off point 1",
                            Constants.Asc.AnnualCutOffPoint1[method],
                            StepByStepInstructionValueFormat.Monetary,
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                        )
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "ASC cut off point 1 to date",
                            cutOffPoint1,
                            StepByStepInstructionValueFormat.Monetary,
                            string.Format
                            (
                                "{0}:{1}×{2}",
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false),
                                payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(),
                                GetCumulativeCalculationRatioAsString(payslip.PeriodType, payslip.PeriodNumber)
                            )
                        )
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Annual ASC cut off point 2",
                            Constants.Asc.AnnualCutOffPoint2[method],
                            StepByStepInstructionValueFormat.Monetary,
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                        )
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "ASC cut off point 2 to date",
                            cutOffPoint2,
                            StepByStepInstructionValueFormat.Monetary,
                            string.Format
                            (
                                "{0}:{1}×{2}",
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false),
                                payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(),
                                GetCumulativeCalculationRatioAsString(payslip.PeriodType, payslip.PeriodNumber)
                            )
                        )
                    );
                }

                // Each band takes only the slice between its lower and upper cut-off points; the
                // first band is recorded even at a zero rate, so the output shows where it ends.
                decimal bandAmount = Math.Min(cumulativeAscablePay, cutOffPoint1);
                decimal bandAsc = bandAmount * Constants.Asc.Rate1[method];
                asc += bandAsc;

                if (isRecording)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            string.Format("{0} @ {1}", bandAmount.ToString("N02"), Constants.Asc.Rate1[method].ToString("#0.##%")),
                            bandAsc,
                            StepByStepInstructionValueFormat.Monetary,
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                        )
                        {
                            IsIndented = true,
                            IsItalic = true
                        }
                    );
                }

                if (cumulativeAscablePay > cutOffPoint1)
                {
                    bandAmount = Math.Min(cumulativeAscablePay, cutOffPoint2) - cutOffPoint1;
                    bandAsc = bandAmount * Constants.Asc.Rate2[method];
                    asc += bandAsc;

                    if (isRecording)
                    {
                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                string.Format("{0} @ {1}", bandAmount.ToString("N02"), Constants.Asc.Rate2[method].ToString("#0.##%")),
                                bandAsc,
                                StepByStepInstructionValueFormat.Monetary,
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                            )
                            {
                                IsIndented = true,
                                IsItalic = true
                            }
                        );
                    }
                }

                if (cumulativeAscablePay > cutOffPoint2)
                {
                    // Everything above the second cut-off point is charged at the marginal rate
                    // with no upper limit.
                    bandAmount = cumulativeAscablePay - cutOffPoint2;
                    bandAsc = bandAmount * Constants.Asc.MarginalRate[method];
                    asc += bandAsc;

                    if (isRecording)
                    {
                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                string.Format("{0} @ {1}", bandAmount.ToString("N02"), Constants.Asc.MarginalRate[method].ToString("#0.##%")),
                                bandAsc,
                                StepByStepInstructionValueFormat.Monetary,
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                            )
                            {
                                IsIndented = true,
                                IsItalic = true
                            }
                        );
                    }
                }

                // Rounding is applied once to the sum of the bands, not to each band.
                asc = asc.RoundToNearestPenny();

                if (isRecording)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Total",
                            asc,
                            StepByStepInstructionValueFormat.Monetary,
                            string.Format
                            (
                                "{0}:{1}",
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"),
                                payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()
                            )
                        )
                        {
                            IsIndented = true
                        }
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction("ASC paid to date")
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "This employment",
                            payslip.AscAlreadyPaid - payslip.AscInPreviousEmployment,
                            StepByStepInstructionValueFormat.Monetary,
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                        )
                        {
                            IsIndented = true,
                            IsItalic = true
                        }
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Previous employment(s)",
                            payslip.AscInPreviousEmployment,
                            StepByStepInstructionValueFormat.Monetary,
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                        )
                        {
                            IsIndented = true,
                            IsItalic = true
                        }
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Total",
                            payslip.AscAlreadyPaid,
                            StepByStepInstructionValueFormat.Monetary,
                            string.Format
                            (
                                "{0}:{1}",
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"),
                                payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()
                            )
                        )
                        {
                            IsIndented = true
                        }
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Total ASC due",
                            asc - payslip.AscAlreadyPaid,
                            StepByStepInstructionValueFormat.Monetary,
                            string.Format
                            (
                                "{0}:{1}",
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false),
                                payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("1", "–")
                            )
                        )
                        {
                            IsBold = true
                        }
                    );
                }

                // ASC is worked out on pay to date, so what has already been deducted this year is
                // subtracted to leave this period's amount. The result can be negative, which acts
                // as a refund.
                asc -= payslip.AscAlreadyPaid;
            }

            payslip.Asc = asc;

            // A zero or negative ASC never increases the pay subject to PAYE or employer PRSI.
            // The payslip's cumulative PAYE-able pay follows from its PAYE-able pay, so only the
            // period figure is reduced here.
            if (asc > 0M)
            {
                payslip.PayeablePay = Math.Max(0M, payslip.PayeablePay - asc);
                payslip.EmployerPrsiablePay = Math.Max(0M, payslip.EmployerPrsiablePay - asc);
            }
        }

        #endregion

        #region CalculatePaye

        /// <summary>
        /// Performs the PAYE calculation on the payslip. Sets the result on the payslip object itself.
        /// </summary>
        /// <param name="payslip">An object implementing <e>IPayslip</e>.</param>
        private static void CalculatePaye(IPayslip payslip)
        {
            decimal paye;

            // Week 53 forces a cumulative payroll onto the PeriodOne basis for PAYE. Without this,
            // a 53/52 ratio would give more than a full year's credit and cut-off point.
            CalculationBasis calculationBasis = payslip.CalculationBasis == CalculationBasis.Cumulative && payslip.IsWeek53
                ? CalculationBasis.PeriodOne
                : payslip.CalculationBasis;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Add
                (
                    new StepByStepInstructionSet("Pay As You Earn (PAYE)")
                );

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Calculation basis" + (payslip.CalculationBasis == CalculationBasis.Cumulative && payslip.IsWeek53 ? " (week 53 override)" : null),
                        calculationBasis.AsString(false)
                    )
                );
            }

            // A PAYE exclusion order sets PAYE to zero on every basis except Emergency, which
            // ignores the order.
            if (calculationBasis != CalculationBasis.Emergency && payslip.HasPayeExclusionOrder)
            {
                paye = 0M;

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "PAYE",
                            paye,
                            StepByStepInstructionValueFormat.Monetary,
                            string.Format("{0}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"))
                        )
                    );
                }
            }
            else
            {
                decimal payeablePay = 0M;
                decimal payeCredit = 0M;
                decimal payeCutOffPoint = 0M;

                if (calculationBasis == CalculationBasis.Emergency)
                {
                    payeablePay = payslip.PayeablePay;

                    // Under Emergency basis no credit is given, and the cut-off point only for the
                    // first periods of an employee with a PPS number.
                    payeCutOffPoint = GetEmergencyPeriodPayeCutOffPoint(payslip);

                    if (payslip.IsRecordingStepByStepInstructions)
                    {
                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                "Gross pay for PAYE",
                                payeablePay,
                                StepByStepInstructionValueFormat.Monetary
                            )
                        );

                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                string.Format("{0} PAYE cut off point", payslip.PeriodType.AsString(false)),
                                payeCutOffPoint,
                                StepByStepInstructionValueFormat.Monetary
                            )
                        );
                    }
                }
                else if (calculationBasis == CalculationBasis.PeriodOne)
                {
                    payeablePay = payslip.PayeablePay;
                    // On PeriodOne basis, the period figures are multiplied by the number of weeks
                    // in the period. Example: a weekly cut-off point of 846.15 on a fortnightly
                    // payroll gives 846.15 × 2 = 1692.30.
                    payeCutOffPoint = payslip.PeriodPayeCutOffPoint * GetPeriodLength(payslip.PeriodType);
                    payeCredit = payslip.PeriodPayeCredit * GetPeriodLength(payslip.PeriodType);

                    if (payslip.IsRecordingStepByStepInstructions)
                    {
                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                "Gross pay for PAYE",
                                payeablePay,
                                StepByStepInstructionValueFormat.Monetary
                            )
                        );

                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                string.Format("{0} PAYE cut off point", payslip.PeriodType.AsString(false)),
                                payeCutOffPoint,
                                StepByStepInstructionValueFormat.Monetary
                            )
                        );
                    }
                }
                else if (calculationBasis == CalculationBasis.Cumulative)
                {
                    payeablePay = payslip.CumulativePayeablePay;

                    decimal ratio = GetCumulativeCalculationRatio(payslip.PeriodType, payslip.PeriodNumber);

                    // On cumulative basis, both the cut-off point and the credit are annual
                    // figures scaled to date. They are compared with CumulativePayeablePay, which
                    // has already been reduced by ASC.
                    payeCutOffPoint = payslip.AnnualPayeCutOffPoint * ratio;
                    payeCredit = payslip.AnnualPayeCredit * ratio;

                    if (payslip.IsRecordingStepByStepInstructions)
                    {
                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                string.Format("Gross pay for PAYE in {0}", payslip.PeriodType.AsString(true)),
                                payslip.PayeablePay,
                                StepByStepInstructionValueFormat.Monetary
                            )
                        );

                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction("Gross pay for PAYE to date")
                        );

                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                "This employment",
                                payslip.CumulativePayeablePayInThisEmployment,
                                StepByStepInstructionValueFormat.Monetary,
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                            )
                            {
                                IsIndented = true,
                                IsItalic = true
                            }
                        );

                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                "Previous employment(s)",
                                payslip.CumulativePayeablePay - payslip.CumulativePayeablePayInThisEmployment,
                                StepByStepInstructionValueFormat.Monetary,
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                            )
                            {
                                IsIndented = true,
                                IsItalic = true
                            }
                        );

                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                "Total",
                                payslip.CumulativePayeablePay,
                                StepByStepInstructionValueFormat.Monetary,
                                string.Format
                                (
                                    "{0}:{1}",
                                    payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false),
                                    payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()
                                )
                            )
                            {
                                IsIndented = true
                            }
                        );

                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                "Annual PAYE cut off point",
                                payslip.AnnualPayeCutOffPoint,
                                StepByStepInstructionValueFormat.Monetary,
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                            )
                        );

                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                "PAYE cut off point to date",
                                payeCutOffPoint,
                                StepByStepInstructionValueFormat.Monetary,
                                string.Format
                                (
                                    "{0}:{1}×{2}",
                                    payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false),
                                    payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(),
                                    GetCumulativeCalculationRatioAsString(payslip.PeriodType, payslip.PeriodNumber)
                                )
                            )
                        );
                    }
                }

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction("PAYE rates")
                    );
                }

                // The lower rate applies up to the cut-off point. With a zero cut-off point, for
                // example on Emergency basis without a PPS number, the whole amount moves to the
                // upper rate.
                decimal bandAmount = Math.Min(payeablePay, payeCutOffPoint);
                decimal payeAtLowerRate = bandAmount * Constants.Paye.StandardRate;

                payslip.PayeAtLowerRate = payeAtLowerRate;
                paye = payeAtLowerRate;

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            string.Format("{0} @ {1}", bandAmount.ToString("N02"), Constants.Paye.StandardRate.ToString("#0.##%")),
                            payeAtLowerRate,
                            StepByStepInstructionValueFormat.Monetary,
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                        )
                        {
                            IsIndented = true,
                            IsItalic = true
                        }
                    );
                }

                if (payeablePay > payeCutOffPoint)
                {
                    bandAmount = payeablePay - payeCutOffPoint;

                    // The exemption marginal rate applies only when the employee has marginal rate
                    // relief and the basis is not Emergency. Otherwise the marginal rate applies.
                    decimal upperRate = calculationBasis != CalculationBasis.Emergency && payslip.HasPayeMarginalRateRelief ? Constants.Paye.ExemptionMarginalRate : Constants.Paye.MarginalRate;
                    decimal payeAtUpperRate = bandAmount * upperRate;

                    payslip.PayeAtUpperRate = payeAtUpperRate;
                    paye += payeAtUpperRate;

                    if (payslip.IsRecordingStepByStepInstructions)
                    {
                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                string.Format("{0} @ {1}", bandAmount.ToString("N02"), upperRate.ToString("#0.##%")),
                                payeAtUpperRate,
                                StepByStepInstructionValueFormat.Monetary,
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                            )
                            {
                                IsIndented = true,
                                IsItalic = true
                            }
                        );
                    }
                }
                else
                {
                    // This is reset explicitly so a value left from an earlier run on the same
                    // payslip does not survive when there is no upper band.
                    payslip.PayeAtUpperRate = 0M;
                }

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Total",
                            paye,
                            StepByStepInstructionValueFormat.Monetary,
                            string.Format
                            (
                                "{0}:{1}",
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"),
                                payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()
                            )
                        )
                        {
                            IsIndented = true
                        }
                    );
                }

                // The credit is taken off gross tax, and the result is floored at zero before
                // rounding. Example: gross tax 180 with a credit of 250 gives 0, not -70.
                paye = Math.Max(paye - payeCredit, 0M);
                paye = paye.RoundToNearestPenny();

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    if (calculationBasis == CalculationBasis.Cumulative)
                    {
                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                "Annual PAYE credit",
                                payslip.AnnualPayeCredit,
                                StepByStepInstructionValueFormat.Monetary,
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                            )
                        );

                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                "PAYE credit to date",
                                payeCredit,
                                StepByStepInstructionValueFormat.Monetary,
                                string.Format
                                (
                                    "{0}:{1}×{2}",
                                    payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"),
                                    payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(),
                                    GetCumulativeCalculationRatioAsString(payslip.PeriodType, payslip.PeriodNumber)
                                )
                            )
                        );

                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                "PAYE due to date",
                                paye,
                                StepByStepInstructionValueFormat.Monetary,
                                string.Format
                                (
                                    "{0}:{1}",
                                    payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2"),
                                    payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("1", "–")
                                )
                            )
                        );
                    }
                    else
                    {
                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                string.Format("{0} PAYE credit", payslip.PeriodType.AsString(false)),
                                payeCredit,
                                StepByStepInstructionValueFormat.Monetary,
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1")
                            )
                        );

                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                "Total PAYE due",
                                paye,
                                StepByStepInstructionValueFormat.Monetary,
                                string.Format
                                (
                                    "{0}:{1}",
                                    payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false),
                                    payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("1", "–")
                                )
                            )
                            {
                                IsBold = true
                            }
                        );
                    }
                }
            }

            // Only the cumulative basis subtracts tax already paid, because only its figures cover
            // the year to date. PeriodOne and Emergency figures already cover this period alone.
            if (calculationBasis == CalculationBasis.Cumulative)
            {
                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction("PAYE paid to date")
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "This employment",
                            payslip.PayeAlreadyPaid - payslip.PayeInPreviousEmployment,
                            StepByStepInstructionValueFormat.Monetary,
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                        )
                        {
                            IsIndented = true,
                            IsItalic = true
                        }
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Previous employment(s)",
                            payslip.PayeInPreviousEmployment,
                            StepByStepInstructionValueFormat.Monetary,
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                        )
                        {
                            IsIndented = true,
                            IsItalic = true
                        }
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Total",
                            payslip.PayeAlreadyPaid,
                            StepByStepInstructionValueFormat.Monetary,
                            string.Format
                            (
                                "{0}:{1}",
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2"),
                                payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()
                            )
                        )
                        {
                            IsIndented = true
                        }
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Total PAYE due",
                            paye - payslip.PayeAlreadyPaid,
                            StepByStepInstructionValueFormat.Monetary,
                            string.Format
                            (
                                "{0}:{1}",
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false),
                                payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("2", "–")
                            )
                        )
                        {
                            IsBold = true
                        }
                    );
                }

                // On cumulative basis this can go negative, which produces a PAYE refund.
                paye -= payslip.PayeAlreadyPaid;
            }

            // A refund is suppressed only when this period's pay is exactly zero and the payslip
            // asks for zero-pay refunds to be withheld. Any refund with positive pay is still
            // paid.
            if (payslip.PayeablePay == 0M && paye < 0M && payslip.IsZeroPayTaxRefundWithheld)
            {
                paye = 0M;

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Adjusted PAYE due (zero pay tax refund withheld)",
                            paye,
                            StepByStepInstructionValueFormat.Monetary
                        )
                        {
                            IsBold = true
                        }
                    );
                }
            }

            payslip.Paye = paye;
        }

        #endregion

        #region CalculateUsc

        /// <summary>
        /// Performs the USC calculation on the payslip. Sets the result on the payslip object itself.
        /// </summary>
        /// <param name="payslip">An object implementing <e>IPayslip</e>.</param>
        private static void CalculateUsc(IPayslip payslip)
        {
            decimal usc;

            // For USC, week 53 leaves the cumulative basis only when the employee is excluded from
            // the week 53 concession. Otherwise the cumulative basis is kept even in week 53.
            CalculationBasis calculationBasis = payslip.CalculationBasis == CalculationBasis.Cumulative && payslip.IsWeek53 && payslip.IsExcludedFromUscConcessionInWeek53
                ? CalculationBasis.PeriodOne
                : payslip.CalculationBasis;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Add
                (
                    new StepByStepInstructionSet("Universal Social Charge (USC)")
                );

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Calculation basis" + (calculationBasis != payslip.CalculationBasis ? " (week 53 override)" : null),
                        calculationBasis.AsString(false)
                    )
                );
            }

            // A PAYE exclusion order or a USC exemption removes USC, except on Emergency basis.
            if (calculationBasis != CalculationBasis.Emergency && (payslip.HasPayeExclusionOrder || payslip.IsExemptFromUsc))
            {
                usc = 0M;

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "USC",
                            usc,
                            StepByStepInstructionValueFormat.Monetary,
                            string.Format("{0}", payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"))
                        )
                    );
                }
            }
            else
            {
                decimal uscablePay = 0M;
                decimal uscCutOffPoint1 = 0M;
                // A null second or third cut-off point means fewer bands: pay above the last
                // cut-off point is charged at the next rate, with no higher band.
                decimal? uscCutOffPoint2 = null;
                decimal? uscCutOffPoint3 = null;

                if (calculationBasis == CalculationBasis.PeriodOne)
                {
                    uscablePay = payslip.UscablePay;

                    // In week 53 on PeriodOne basis, every USC cut-off point is zero, so all of
                    // this period's USC-able pay falls in the marginal band.
                    if (payslip.IsWeek53)
                    {
                        uscCutOffPoint1 = 0M;
                        uscCutOffPoint2 = 0M;
                        uscCutOffPoint3 = 0M;
                    }
                    else
                    {
                        uscCutOffPoint1 = payslip.PeriodUscCutOffPoint1 * GetPeriodLength(payslip.PeriodType);
                        uscCutOffPoint2 = payslip.PeriodUscCutOffPoint2 * GetPeriodLength(payslip.PeriodType);
                        uscCutOffPoint3 = payslip.PeriodUscCutOffPoint3 * GetPeriodLength(payslip.PeriodType);
                    }

                    if (payslip.IsRecordingStepByStepInstructions)
                    {
                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                "Gross pay for USC",
                                uscablePay,
                                StepByStepInstructionValueFormat.Monetary
                            )
                        );

                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                string.Format("{0} USC cut off point 1", payslip.PeriodType.AsString(false)),
                                uscCutOffPoint1,
                                StepByStepInstructionValueFormat.Monetary
                            )
                        );

                        if (uscCutOffPoint2.HasValue)
                        {
                            payslip.StepByStepInstructionSets.Last().Instructions.Add
                            (
                                new StepByStepInstruction
                                (
                                    string.Format("{0} USC cut off point 2", payslip.PeriodType.AsString(false)),
                                    uscCutOffPoint2.Value,
                                    StepByStepInstructionValueFormat.Monetary
                                )
                            );
                        }

                        if (uscCutOffPoint3.HasValue)
                        {
                            payslip.StepByStepInstructionSets.Last().Instructions.Add
                            (
                                new StepByStepInstruction
                                (
                                    string.Format("{0} USC cut off point 3", payslip.PeriodType.AsString(false)),
                                    uscCutOffPoint3.Value,
                                    StepByStepInstructionValueFormat.Monetary
                                )
                            );
                        }
                    }
                }
                else if (calculationBasis == CalculationBasis.Cumulative)
                {
                    uscablePay = payslip.CumulativeUscablePay;

                    decimal ratio = GetCumulativeCalculationRatio(payslip.PeriodType, payslip.PeriodNumber);

                    uscCutOffPoint1 = payslip.AnnualUscCutOffPoint1 * ratio;
                    // The second and third annual cut-off points are nullable, so each product
                    // stays null when there is no such cut-off point. That keeps the fewer-band path.
                    uscCutOffPoint2 = payslip.AnnualUscCutOffPoint2 * ratio;
                    uscCutOffPoint3 = payslip.AnnualUscCutOffPoint3 * ratio;

                    if (payslip.IsRecordingStepByStepInstructions)
                    {
                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                string.Format("Gross pay for USC in {0}", payslip.PeriodType.AsString(true)),
                                payslip.UscablePay,
                                StepByStepInstructionValueFormat.Monetary
                            )
                        );

                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction("Gross pay for USC to date")
                        );

                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                "This employment",
                                payslip.CumulativeUscablePayInThisEmployment,
                                StepByStepInstructionValueFormat.Monetary,
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                            )
                            {
                                IsIndented = true,
                                IsItalic = true
                            }
                        );

                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                "Previous employment(s)",
                                payslip.CumulativeUscablePay - payslip.CumulativeUscablePayInThisEmployment,
                                StepByStepInstructionValueFormat.Monetary,
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                            )
                            {
                                IsIndented = true,
                                IsItalic = true
                            }
                        );

                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                "Total",
                                payslip.CumulativeUscablePay,
                                StepByStepInstructionValueFormat.Monetary,
                                string.Format
                                (
                                    "{0}:{1}",
                                    payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false),
                                    payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()
                                )
                            )
                            {
                                IsIndented = true
                            }
                        );

                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                "Annual USC cut off point 1",
                                payslip.AnnualUscCutOffPoint1,
                                StepByStepInstructionValueFormat.Monetary,
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                            )
                        );

                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                "USC cut off point 1 to date",
                                uscCutOffPoint1,
                                StepByStepInstructionValueFormat.Monetary,
                                string.Format
                                (
                                    "{0}:{1}×{2}",
                                    payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false),
                                    payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(),
                                    GetCumulativeCalculationRatioAsString(payslip.PeriodType, payslip.PeriodNumber)
                                )
                            )
                        );

                        if (uscCutOffPoint2.HasValue)
                        {
                            payslip.StepByStepInstructionSets.Last().Instructions.Add
                            (
                                new StepByStepInstruction
                                (
                                    "Annual USC cut off point 2",
                                    payslip.AnnualUscCutOffPoint2.Value,
                                    StepByStepInstructionValueFormat.Monetary,
                                    payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                                )
                            );

                            payslip.StepByStepInstructionSets.Last().Instructions.Add
                            (
                                new StepByStepInstruction
                                (
                                    "USC cut off point 2 to date",
                                    uscCutOffPoint2.Value,
                                    StepByStepInstructionValueFormat.Monetary,
                                    string.Format
                                    (
                                        "{0}:{1}×{2}",
                                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false),
                                        payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(),
                                        GetCumulativeCalculationRatioAsString(payslip.PeriodType, payslip.PeriodNumber)
                                    )
                                )
                            );
                        }

                        if (uscCutOffPoint3.HasValue)
                        {
                            payslip.StepByStepInstructionSets.Last().Instructions.Add
                            (
                                new StepByStepInstruction
                                (
                                    "Annual USC cut off point 3",
                                    payslip.AnnualUscCutOffPoint3.Value,
                                    StepByStepInstructionValueFormat.Monetary,
                                    payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                                )
                            );

                            payslip.StepByStepInstructionSets.Last().Instructions.Add
                            (
                                new StepByStepInstruction
                                (
                                    "USC cut off point 3 to date",
                                    uscCutOffPoint3.Value,
                                    StepByStepInstructionValueFormat.Monetary,
                                    string.Format
                                    (
                                        "{0}:{1}×{2}",
                                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false),
                                        payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(),
                                        GetCumulativeCalculationRatioAsString(payslip.PeriodType, payslip.PeriodNumber)
                                    )
                                )
                            );
                        }
                    }
                }
                else if (calculationBasis == CalculationBasis.Emergency)
                {
                    uscablePay = payslip.UscablePay;
                }

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction("USC rates")
                    );
                }

                if (calculationBasis == CalculationBasis.Emergency)
                {
                    // Emergency USC is a flat rate on this period's pay, with no cut-off points.
                    usc = (uscablePay * Constants.Usc.EmergencyRate).RoundToNearestPenny();

                    if (payslip.IsRecordingStepByStepInstructions)
                    {
                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                string.Format("{0} @ {1}", uscablePay.ToString("N02"), Constants.Usc.EmergencyRate.ToString("#0.##%")),
                                usc,
                                StepByStepInstructionValueFormat.Monetary,
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                            )
                            {
                                IsIndented = true,
                                IsItalic = true
                            }
                        );
                    }
                }
                else
                {
                    // The rates follow the cut-off points in order; pay above the last cut-off
                    // point that is set is charged at the next rate with no upper limit. Example
                    // (annual): 80000 with cut-off points 12012, 28700 and 70044 gives 12012 at
                    // 0.5%, 16688 at 2%, 41344 at 3% and 9956 at 8%.
                    decimal[] rates = { Constants.Usc.Rate1, Constants.Usc.Rate2, Constants.Usc.Rate3, Constants.Usc.MarginalRate };
                    List<decimal> cutOffPoints = new List<decimal> { uscCutOffPoint1 };

                    if (uscCutOffPoint2.HasValue)
                    {
                        cutOffPoints.Add(uscCutOffPoint2.Value);

                        if (uscCutOffPoint3.HasValue)
                        {
                            cutOffPoints.Add(uscCutOffPoint3.Value);
                        }
                    }

                    usc = 0M;

                    for (int index = 0; index <= cutOffPoints.Count; index++)
                    {
                        decimal lowerLimit = index == 0 ? 0M : cutOffPoints[index - 1];

                        // The first band is always recorded, even when empty; a higher band only
                        // when pay reaches into it.
                        if (index > 0 && uscablePay <= lowerLimit)
                        {
                            break;
                        }

                        decimal bandAmount = (index < cutOffPoints.Count ? Math.Min(uscablePay, cutOffPoints[index]) : uscablePay) - lowerLimit;
                        decimal bandUsc = bandAmount * rates[index];
                        usc += bandUsc;

                        if (payslip.IsRecordingStepByStepInstructions)
                        {
                            payslip.StepByStepInstructionSets.Last().Instructions.Add
                            (
                                new StepByStepInstruction
                                (
                                    string.Format("{0} @ {1}", bandAmount.ToString("N02"), rates[index].ToString("#0.##%")),
                                    bandUsc,
                                    StepByStepInstructionValueFormat.Monetary,
                                    payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                                )
                                {
                                    IsIndented = true,
                                    IsItalic = true
                                }
                            );
                        }
                    }

                    // The bands are summed before a single rounding to the cent.
                    usc = usc.RoundToNearestPenny();
                }

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Total",
                            usc,
                            StepByStepInstructionValueFormat.Monetary,
                            string.Format
                            (
                                "{0}:{1}",
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"),
                                payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()
                            )
                        )
                        {
                            IsIndented = true
                        }
                    );
                }
            }

            if (calculationBasis == CalculationBasis.Cumulative)
            {
                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction("USC paid to date")
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "This employment",
                            payslip.UscAlreadyPaid - payslip.UscInPreviousEmployment,
                            StepByStepInstructionValueFormat.Monetary,
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                        )
                        {
                            IsIndented = true,
                            IsItalic = true
                        }
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Previous employment(s)",
                            payslip.UscInPreviousEmployment,
                            StepByStepInstructionValueFormat.Monetary,
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                        )
                        {
                            IsIndented = true,
                            IsItalic = true
                        }
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Total",
                            payslip.UscAlreadyPaid,
                            StepByStepInstructionValueFormat.Monetary,
                            string.Format
                            (
                                "{0}:{1}",
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"),
                                payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()
                            )
                        )
                        {
                            IsIndented = true
                        }
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Total USC due",
                            usc - payslip.UscAlreadyPaid,
                            StepByStepInstructionValueFormat.Monetary,
                            string.Format
                            (
                                "{0}:{1}",
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false),
                                payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("1", "–")
                            )
                        )
                        {
                            IsBold = true
                        }
                    );
                }

                // Like PAYE, cumulative USC subtracts the amount paid to date and can go negative,
                // producing a refund.
                usc -= payslip.UscAlreadyPaid;
            }
            else if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Total USC due",
                        usc,
                        StepByStepInstructionValueFormat.Monetary,
                        string.Format
                        (
                            "{0}:{1}",
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()
                        )
                    )
                    {
                        IsBold = true
                    }
                );
            }

            // The refund is withheld only when this period's USC-able pay is zero and the payslip
            // asks for it. The test uses UscablePay, not PayeablePay.
            if (payslip.UscablePay == 0M && usc < 0M && payslip.IsZeroPayTaxRefundWithheld)
            {
                usc = 0M;

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Adjusted USC due (zero pay tax refund withheld)",
                            usc,
                            StepByStepInstructionValueFormat.Monetary
                        )
                        {
                            IsBold = true
                        }
                    );
                }
            }

            payslip.Usc = usc;
        }

        #endregion

        #region CalculatePrsi

        /// <summary>
        /// Performs employee and employer PRSI calculations on the payslip. Sets the result on the payslip object itself.
        /// </summary>
        /// <param name="payslip">An object implementing <e>IPayslip</e>.</param>
        private static void CalculatePrsi(IPayslip payslip)
        {
            CalculateEmployeePrsi(payslip);
            CalculateEmployerPrsi(payslip);
        }

        private static void CalculateEmployeePrsi(IPayslip payslip)
        {
            // An employee exempt from PRSI, or one who holds an A1 certificate (and so pays social
            // insurance in another state), pays no employee PRSI. Subclass "M" is recorded, and no
            // instruction set is added.
            if (payslip.IsExemptFromPrsi || payslip.HasA1Certificate)
            {
                payslip.EmployeePrsi = 0M;
                payslip.EmployeePrsiSubclassName = "M";
                return;
            }

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Add
                (
                    new StepByStepInstructionSet("Employee Pay Related Social Insurance (PRSI)")
                );
            }

            // Only monthly payrolls can use monthly PRSI bands, and only when the weekly option is
            // off. Fortnightly and four-weekly pay is averaged per insurable week.
            PeriodTypeBasis periodTypeBasis = payslip.PeriodType != PeriodType.Month || payslip.UseWeeklyPrsiCalculationForMonthlyPay
                ? PeriodTypeBasis.Week
                : PeriodTypeBasis.Month;

            // Negative PRSI-able pay is treated as zero, so bands and contributions are never
            // negative.
            decimal prsiablePay = Math.Max(0M, payslip.EmployeePrsiablePay);

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        string.Format("Gross pay for employee PRSI in {0}", payslip.PeriodType.AsString(true)),
                        prsiablePay,
                        StepByStepInstructionValueFormat.Monetary
                    )
                );
            }

            if (payslip.ShareBasedRemuneration > 0M && payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "of which Share Based Remuneration",
                        payslip.ShareBasedRemuneration,
                        StepByStepInstructionValueFormat.Monetary
                    )
                    {
                        IsIndented = true,
                        IsItalic = true
                    }
                );
            }

            if (payslip.DirectorsFees > 0M && payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "of which Directors’ Fees",
                        payslip.DirectorsFees,
                        StepByStepInstructionValueFormat.Monetary
                    )
                    {
                        IsIndented = true,
                        IsItalic = true
                    }
                );
            }

            // With zero insurable weeks, income per week is taken as zero rather than dividing by
            // zero. The subclass is then the one whose band holds zero.
            decimal periodBasisIncome = periodTypeBasis == PeriodTypeBasis.Month
                ? prsiablePay
                : payslip.InsurableWeeks == 0 ? 0M : prsiablePay / payslip.InsurableWeeks;

            if (payslip.IsRecordingStepByStepInstructions && payslip.PeriodType != PeriodType.Week && periodTypeBasis != PeriodTypeBasis.Month)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Weekly income",
                        periodBasisIncome,
                        StepByStepInstructionValueFormat.Monetary
                    )
                );
            }

            // The first subclass of the payroll's PRSI class whose band contains the income is
            // used, from the subclass list in force on the pay date, so the order of the lists in
            // Constants.Prsi decides which band wins at a boundary.
            DateTime payDate = payslip.GetPayDate();

            PrsiSubclass subclass = Constants.Prsi.GetSubclasses(payslip.PayrollPrsiClass, payDate)
                .FirstOrDefault(e => e.GetBand(periodTypeBasis).Contains(periodBasisIncome));

            if (subclass == null)
            {
                // An uncovered income, or a PRSI class with no subclasses, stops the whole
                // calculation, because Calculate has no catch.
                throw new Exception("Could not find an employee PRSI subclass applicable to this payslip.");
            }

            payslip.EmployeePrsiSubclass = subclass;
            payslip.EmployeePrsiSubclassName = subclass.FullName;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "PRSI subclass",
                        payslip.InsurableWeeks == 0 ? "n/a" : subclass.FullName
                    )
                );

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction("PRSI rates")
                );
            }

            // Share-based remuneration and directors' fees are taken out before the subclass bands
            // are applied. They are charged at the flat class S rate below. The subclass itself is
            // still chosen on income that includes them.
            if (payslip.ShareBasedRemuneration > 0M)
            {
                prsiablePay -= payslip.ShareBasedRemuneration;
            }

            if (payslip.DirectorsFees > 0M)
            {
                prsiablePay -= payslip.DirectorsFees;
            }

            decimal employeePrsi = 0M;

            foreach (ContributionRate rate in subclass.EmployeeRates[periodTypeBasis])
            {
                // On the weekly basis, band limits scale by insurable weeks to match pay for the
                // whole period. Example: a weekly band of 352 on a fortnight with 2 insurable
                // weeks becomes 704.
                Band band = rate.Band.MultipliedBy(periodTypeBasis == PeriodTypeBasis.Month ? 1M : payslip.InsurableWeeks);
                // Employee contributions are not rounded one by one; only their total is rounded
                // later. Employer contributions, by contrast, are rounded per rate.
                decimal contribution = band.GetQuantity(prsiablePay) * rate.Rate;

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            string.Format("{0} @ {1}%", band.GetQuantity(prsiablePay).ToString("N02"), (rate.Rate * 100M).ToString("#0.##")),
                            contribution,
                            StepByStepInstructionValueFormat.Monetary,
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                        )
                        {
                            IsIndented = true,
                            IsItalic = true
                        }
                    );
                }

                employeePrsi += contribution;
            }

            // The flat rate is the class S employee rate on the pay date, the same in every band.
            decimal flatRate = Constants.Prsi.GetSubclasses(PrsiClass.S, payDate).First().Rates.First().EmployeeRate;

            if (payslip.ShareBasedRemuneration > 0M)
            {
                // The flat charge on these amounts is rounded on its own before it is added to the
                // band contributions.
                decimal shareBasedRemunerationPrsi = (payslip.ShareBasedRemuneration * flatRate).RoundToNearestPenny();

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction("PRSI on Share Based Remuneration")
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            string.Format("{0} @ {1}%", payslip.ShareBasedRemuneration, (flatRate * 100M).ToString("#0.##")),
                            shareBasedRemunerationPrsi,
                            StepByStepInstructionValueFormat.Monetary,
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                        )
                        {
                            IsIndented = true,
                            IsItalic = true
                        }
                    );
                }

                employeePrsi += shareBasedRemunerationPrsi;
            }

            if (payslip.DirectorsFees > 0M)
            {
                decimal directorsFeesPrsi = (payslip.DirectorsFees * flatRate).RoundToNearestPenny();

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction("PRSI on Directors’ Fees")
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            string.Format("{0} @ {1}%", payslip.DirectorsFees, (flatRate * 100M).ToString("#0.##")),
                            directorsFeesPrsi,
                            StepByStepInstructionValueFormat.Monetary,
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                        )
                        {
                            IsIndented = true,
                            IsItalic = true
                        }
                    );
                }

                employeePrsi += directorsFeesPrsi;
            }

            employeePrsi = employeePrsi.RoundToNearestPenny();

            // Class A and H employees, and class E with its own band and limit, earning just above
            // the lowest band get a PRSI credit: the limit less one sixth of income above the band's
            // lower limit. Example (weekly): 360 gives 12 − (360 − 352.01) / 6 = 10.67.
            Dictionary<PeriodTypeBasis, Band> creditBand = subclass.PrsiClass == PrsiClass.E ? Constants.Prsi.PrsiCreditBand_E : subclass.PrsiClass == PrsiClass.A || subclass.PrsiClass == PrsiClass.H ? Constants.Prsi.PrsiCreditBand : null;

            if (creditBand != null && payslip.InsurableWeeks != 0 && creditBand[periodTypeBasis].Contains(periodBasisIncome))
            {
                decimal creditLimit = subclass.PrsiClass == PrsiClass.E ? Constants.Prsi.PrsiCreditLimit_E[periodTypeBasis] : Constants.Prsi.PrsiCreditLimit[periodTypeBasis];
                decimal credit = Math.Max(0M, creditLimit - ((periodBasisIncome - (creditBand[periodTypeBasis].LowerLimit + 0.01M)) / 6M).RoundToNearestPenny());

                // On the weekly basis the credit is per insurable week. It can never take PRSI
                // below zero.
                credit = Math.Min(employeePrsi, credit * (periodTypeBasis == PeriodTypeBasis.Month ? 1M : payslip.InsurableWeeks));

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "PRSI credit",
                            -credit,
                            StepByStepInstructionValueFormat.Monetary,
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                        )
                        {
                            IsIndented = true,
                            IsItalic = true
                        }
                    );
                }

                employeePrsi -= credit;
            }

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Total employee PRSI",
                        employeePrsi,
                        StepByStepInstructionValueFormat.Monetary,
                        string.Format
                        (
                            "{0}:{1}",
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()
                        )
                    )
                    {
                        IsBold = true
                    }
                );
            }

            payslip.EmployeePrsi = employeePrsi;
        }

        private static void CalculateEmployerPrsi(IPayslip payslip)
        {
            // Employer PRSI follows the same exemption rule as employee PRSI.
            if (payslip.IsExemptFromPrsi || payslip.HasA1Certificate)
            {
                payslip.EmployerPrsi = 0M;
                payslip.EmployerPrsiSubclassName = "M";
                return;
            }

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Add
                (
                    new StepByStepInstructionSet("Employer Pay Related Social Insurance (PRSI)")
                );
            }

            PeriodTypeBasis periodTypeBasis = payslip.PeriodType != PeriodType.Month || payslip.UseWeeklyPrsiCalculationForMonthlyPay
                ? PeriodTypeBasis.Week
                : PeriodTypeBasis.Month;

            // EmployerPrsiablePay has already been reduced by ASC in CalculateAsc, so the
            // employer's subclass and charge use pay after ASC.
            decimal prsiablePay = Math.Max(0M, payslip.EmployerPrsiablePay);

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        string.Format("Gross pay for employer PRSI in {0}", payslip.PeriodType.AsString(true)),
                        prsiablePay,
                        StepByStepInstructionValueFormat.Monetary
                    )
                );
            }

            decimal periodBasisIncome = periodTypeBasis == PeriodTypeBasis.Month
                ? prsiablePay
                : payslip.InsurableWeeks == 0 ? 0M : prsiablePay / payslip.InsurableWeeks;

            if (payslip.IsRecordingStepByStepInstructions && payslip.PeriodType != PeriodType.Week && periodTypeBasis != PeriodTypeBasis.Month)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Weekly income",
                        periodBasisIncome,
                        StepByStepInstructionValueFormat.Monetary
                    )
                );
            }

            PrsiSubclass subclass = Constants.Prsi.GetSubclasses(payslip.PayrollPrsiClass, payslip.GetPayDate())
                .FirstOrDefault(e => e.GetBand(periodTypeBasis).Contains(periodBasisIncome));

            if (subclass == null)
            {
                throw new Exception("Could not find an employer PRSI subclass applicable to this payslip.");
            }

            payslip.EmployerPrsiSubclass = subclass;
            payslip.EmployerPrsiSubclassName = subclass.FullName;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "PRSI subclass",
                        payslip.InsurableWeeks == 0 ? "n/a" : subclass.FullName
                    )
                );

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction("PRSI rates")
                    {
                        IsItalic = true
                    }
                );
            }

            decimal employerPrsi = 0M;

            foreach (ContributionRate rate in subclass.EmployerRates[periodTypeBasis])
            {
                Band band = rate.Band.MultipliedBy(periodTypeBasis == PeriodTypeBasis.Month ? 1M : payslip.InsurableWeeks);
                // Each employer contribution is rounded before summing, so the total can differ by
                // a cent from rounding the sum once.
                decimal contribution = (band.GetQuantity(prsiablePay) * rate.Rate).RoundToNearestPenny();

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            string.Format("{0} @ {1}%", band.GetQuantity(prsiablePay).ToString("N02"), (rate.Rate * 100M).ToString("#0.##")),
                            contribution,
                            StepByStepInstructionValueFormat.Monetary,
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                        )
                        {
                            IsIndented = true,
                            IsItalic = true
                        }
                    );
                }

                employerPrsi += contribution;
            }

            employerPrsi = employerPrsi.RoundToNearestPenny();

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Total employer PRSI",
                        employerPrsi,
                        StepByStepInstructionValueFormat.Monetary,
                        string.Format
                        (
                            "{0}:{1}",
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()
                        )
                    )
                    {
                        IsBold = true
                    }
                );
            }

            payslip.EmployerPrsi = employerPrsi;
        }

        #endregion

        #region CalculateLpt

        /// <summary>
        /// Performs LPT calculations on the payslip. Sets the result on the payslip object itself.
        /// </summary>
        /// <param name="payslip">An object implementing <e>IPayslip</e>.</param>
        public static void CalculateLpt(IPayslip payslip)
        {
            // LPT is explained only when an annual amount is set. For a negative amount the set is
            // skipped, but the result is still zero.
            bool isRecording = payslip.IsRecordingStepByStepInstructions && payslip.AnnualLpt != 0M;

            if (isRecording)
            {
                payslip.StepByStepInstructionSets.Add
                (
                    new StepByStepInstructionSet("Local Property Tax (LPT)")
                );
            }

            decimal lpt;

            if (payslip.AnnualLpt <= 0M)
            {
                lpt = 0M;
            }
            else
            {
                int currentPeriodNumber = payslip.PeriodNumber;
                decimal remainingPayPeriodsInTaxYear = 0M;

                if (payslip.PeriodType == PeriodType.Week)
                {
                    // This counts the periods left including the current one. Example: weekly
                    // period 50 gives 52 − 50 + 1 = 3.
                    remainingPayPeriodsInTaxYear = 52 - currentPeriodNumber + 1;
                }
                else if (payslip.PeriodType == PeriodType.Fortnight)
                {
                    remainingPayPeriodsInTaxYear = 26 - currentPeriodNumber + 1;
                }
                else if (payslip.PeriodType == PeriodType.FourWeek)
                {
                    remainingPayPeriodsInTaxYear = 13 - currentPeriodNumber + 1;
                }
                else if (payslip.PeriodType == PeriodType.Month)
                {
                    remainingPayPeriodsInTaxYear = 12 - currentPeriodNumber + 1;
                }

                // Periods past the year's nominal count, such as week 53, would give zero or fewer
                // remaining periods. The floor of 1 collects the whole balance and avoids dividing
                // by zero.
                if (remainingPayPeriodsInTaxYear < 1)
                {
                    remainingPayPeriodsInTaxYear = 1;
                }

                // NOTE: We always round down for LPT even when Revenue dictates that we should remit whatever cent remains on the last
                // deduction in the year. The application is probably not designed for minimal granularity but rather this is a judgement
                // call where we would prefer to have a last LPT deduction in the year of 85c, say, rather than a deduction of 45c in the 
                // month prior and then a deduction of €1.30 in the last month of the year.
                lpt = Extensions.RoundDownPenny((payslip.AnnualLpt - payslip.PreCumulativeLpt) / remainingPayPeriodsInTaxYear);

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Total LPT due in this employment",
                            payslip.AnnualLpt,
                            StepByStepInstructionValueFormat.Monetary,
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false)
                        )
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Total LPT paid to date in this employment",
                            payslip.PreCumulativeLpt,
                            StepByStepInstructionValueFormat.Monetary,
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false)
                        )
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Remaining number of pay periods in tax year",
                            remainingPayPeriodsInTaxYear,
                            StepByStepInstructionValueFormat.N,
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false)
                        )
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            string.Format("LPT due this {0}", payslip.PeriodType.AsString(true)), 
                            lpt,
                            StepByStepInstructionValueFormat.Monetary,
                            string.Format
                            (
                                "{0}:(A–B)/C",
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3")
                            )
                        )
                    );
                }

                // LPT can take only the net pay left after deductions that rank before it. When
                // that is too little, the deduction is cut back to what remains, or to zero.
                if ((payslip.NetPay - payslip.BeforeLptDeductions - lpt) < 0M)
                {
                    if (payslip.IsRecordingStepByStepInstructions)
                    {
                        if (payslip.BeforeLptDeductions > 0M)
                        {
                            payslip.StepByStepInstructionSets.Last().Instructions.Add
                            (
                                new StepByStepInstruction("Net pay (from which LPT can be deducted)")
                            );

                            payslip.StepByStepInstructionSets.Last().Instructions.Add
                            (
                                new StepByStepInstruction
                                (
                                    "Net pay",
                                    payslip.NetPay,
                                    StepByStepInstructionValueFormat.Monetary,
                                    payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1")
                                )
                                {
                                    IsIndented = true,
                                    IsItalic = true
                                }
                            );

                            payslip.StepByStepInstructionSets.Last().Instructions.Add
                            (
                                new StepByStepInstruction
                                (
                                    "Total deductions from net pay which rank before LPT",
                                    payslip.BeforeLptDeductions,
                                    StepByStepInstructionValueFormat.Monetary,
                                    payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1")
                                )
                                {
                                    IsIndented = true,
                                    IsItalic = true
                                }
                            );

                            payslip.StepByStepInstructionSets.Last().Instructions.Add
                            (
                                new StepByStepInstruction
                                (
                                    "Remaining net pay",
                                    (payslip.NetPay - payslip.BeforeLptDeductions),
                                    StepByStepInstructionValueFormat.Monetary,
                                    string.Format
                                    (
                                        "{0}:{1}",
                                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2"),
                                        payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("1", "–")
                                    )
                                )
                                {
                                    IsIndented = true
                                }
                            );
                        }
                        else
                        {
                            payslip.StepByStepInstructionSets.Last().Instructions.Add
                            (
                                new StepByStepInstruction
                                (
                                    "Net pay (from which LPT can be deducted)",
                                    payslip.NetPay,
                                    StepByStepInstructionValueFormat.Monetary,
                                    payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2")
                                )
                            );
                        }
                    }

                    if ((payslip.NetPay - payslip.BeforeLptDeductions) > 0M)
                    {
                        lpt = payslip.NetPay - payslip.BeforeLptDeductions;
                    }
                    else
                    {
                        lpt = 0M;
                    }

                    if (payslip.IsRecordingStepByStepInstructions)
                    {
                        // This reads the "3" identifiers so that the adjusted line takes over that
                        // label from the line above it.
                        payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("3");

                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                string.Format("LPT due this {0} (adjusted for lower net pay)", payslip.PeriodType.AsString(true)),
                                lpt,
                                StepByStepInstructionValueFormat.Monetary,
                                string.Format
                                (
                                    "{0}:{1}",
                                    payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3"),
                                    payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("2")
                                )
                            )
                        );
                    }
                }

                // The rounded-down share can never take the total paid past the annual amount.
                // Example: annual 300, paid 299.50, share 0.60 is capped to 0.50.
                if ((payslip.PreCumulativeLpt + lpt) > payslip.AnnualLpt)
                {
                    lpt = payslip.AnnualLpt - payslip.PreCumulativeLpt;

                    if (payslip.IsRecordingStepByStepInstructions)
                    {
                        payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("3");

                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                string.Format("LPT due this {0} (adjusted for lower remaining LPT balance)", payslip.PeriodType.AsString(true)),
                                lpt,
                                StepByStepInstructionValueFormat.Monetary,
                                string.Format
                                (
                                    "{0}:A–B",
                                    payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3")
                                )
                            )
                        );
                    }
                }

                // The balance can already be overpaid, for example when CumulativeLpt is larger
                // than AnnualLpt, which makes the figure negative. LPT is never refunded through
                // pay, so it is set to zero.
                if (lpt < 0M)
                {
                    lpt = 0M;

                    if (payslip.IsRecordingStepByStepInstructions)
                    {
                        payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("3");

                        payslip.StepByStepInstructionSets.Last().Instructions.Add
                        (
                            new StepByStepInstruction
                            (
                                string.Format("LPT due this {0} (adjusted from negative amount)", payslip.PeriodType.AsString(true)),
                                lpt,
                                StepByStepInstructionValueFormat.Monetary,
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3")
                            )
                        );
                    }
                }

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    // This bolds whichever "LPT due" line was added last, so the final figure
                    // after any adjustment is the one highlighted.
                    payslip.StepByStepInstructionSets.Last().Instructions.Last().IsBold = true;

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Remaining LPT due in this employment",
                            Math.Max(0M, payslip.AnnualLpt - payslip.PreCumulativeLpt - lpt),
                            StepByStepInstructionValueFormat.Monetary,
                            string.Format
                            (
                                "{0}:A–B–{1}",
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false),
                                payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("3")
                            )
                        )
                    );
                }
            }

            payslip.Lpt = lpt;
        }

        #endregion

        #region CalculateVehicleBenefit

        /// <summary>
        /// Performs P11(D) calculations on the payslip - specifically, it calculates notional pay 
        /// resulting from company-provided vehicle benefit based on the data provided in the <paramref name="benefit"/> parameter.
        /// Pass in the benefit object prior to running this calculation with values pertaining to the current tax year.
        /// Upon completion, the calculation sets the notional pay on the <paramref name="benefit"/> parameter.
        /// </summary>
        /// <param name="payslip">An object implementing <e>IPayslip</e>.</param>
        /// <param name="benefit">An object implementing <e>IVehicleBenefit</e>.</param>
        public static void CalculateVehicleBenefit(IPayslip payslip, IVehicleBenefit benefit)
        {
            #region Prelude

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Add
                (
                    new StepByStepInstructionSet(string.Format("Vehicle {0}", (!string.IsNullOrEmpty(benefit.Description) ? ("(" + benefit.Description + ")") : null)))
                );

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Original market value",
                        benefit.OriginalMarketValue,
                        StepByStepInstructionValueFormat.Monetary,
                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier("OMV")
                    )
                );
            }

            #endregion

            #region Calculate days of benefit to date excluding any days in the future

            // The benefit period is clipped to the employer's calendar year. A missing start means
            // the year start; a missing end, or one on or after the last day, means the start of
            // the next year.
            DateTime effectiveStart = benefit.StartDate == null || benefit.StartDate.Value <= payslip.StartOfEmployerCalendar
                ? payslip.StartOfEmployerCalendar
                : benefit.StartDate.Value;

            DateTime effectiveEnd = benefit.EndDate == null || benefit.EndDate.Value >= payslip.StartOfEmployerCalendar.AddYears(1).AddDays(-1)
                ? payslip.StartOfEmployerCalendar.AddYears(1)
                : benefit.EndDate.Value.AddDays(1);

            // Days after this period's end are not counted, so the result covers benefit to date
            // only.
            if ((payslip.PeriodEndDate.AddDays(1)) < effectiveEnd)
            {
                effectiveEnd = payslip.PeriodEndDate.AddDays(1);
            }

            int daysOfBenefitToDate = effectiveEnd.Subtract(effectiveStart).Days;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                if (benefit.StartDate != null)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Start date",
                            benefit.StartDate.Value,
                            StepByStepInstructionValueFormat.Date
                        )
                    );
                }

                if (benefit.EndDate != null)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "End date",
                            benefit.EndDate.Value,
                            StepByStepInstructionValueFormat.Date
                        )
                    );
                }

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Days of benefit to date",
                        daysOfBenefitToDate,
                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier("days")
                    )
                );

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Days in year",
                        Constants.DaysInPayrollCalendar,
                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier("daysInYear")
                    )
                );
            }

            #endregion

            #region Calculate equivalent annual kilometres

            // This is the fraction of the year elapsed, not kilometres. Zero days would make the
            // next division fail.
            decimal kmForNDays = (decimal)daysOfBenefitToDate / (decimal)Constants.DaysInPayrollCalendar;
            // Kilometres to date are scaled up to a full year before the rate is looked up.
            // Example: 10000 km over 73 of 365 days is 50000 km a year.
            decimal equivalentAnnualKm = benefit.CumulativeKilometres / kmForNDays;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Kilometres to date (this year)",
                        benefit.CumulativeKilometres,
                        StepByStepInstructionValueFormat.N,
                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                    )
                );

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Equivalent annual kilometres",
                        equivalentAnnualKm,
                        StepByStepInstructionValueFormat.N,
                        string.Format
                        (
                            "{0}:{1}×{2}/{3}",
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier("K"),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("daysInYear", true),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("days", true)
                        )
                    )
                );
            }

            #endregion

            #region Calculate cash equivalence % and convert into value to date

            decimal cashEquivalenceRate;

            if (!benefit.IsVan)
            {
                // First throws if no band contains the annual kilometres, so the rate tables must
                // cover every value that can occur. The rate within the band depends on the
                // vehicle's emissions category.
                KeyValuePair<Band, Dictionary<VehicleCategory, decimal>> rate = Constants.Bik.VehicleCashEquivalentRates.First(e => e.Key.Contains(equivalentAnnualKm));
                cashEquivalenceRate = rate.Value[benefit.Category];

                if (benefit.IsReduction)
                {
                    // An employee who qualifies for the reduction has the cash equivalent reduced
                    // by 20%.
                    cashEquivalenceRate *= 0.8M;
                }
            }
            else
            {
                // Vans use a flat rate regardless of kilometres.
                cashEquivalenceRate = Constants.Bik.VanRate;
            }

            decimal annualCashEquivalenceRate = cashEquivalenceRate;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Cash equivalent rate",
                        annualCashEquivalenceRate,
                        StepByStepInstructionValueFormat.Percentage,
                        string.Format
                        (
                            "{0}:'Based on '{1}",
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("K")
                        )
                    )
                );
            }

            // The annual rate is scaled by the fraction of the year elapsed. Example: 30% × 73/365
            // = 6% to date.
            cashEquivalenceRate *= kmForNDays;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Cash equivalent rate to date",
                        cashEquivalenceRate,
                        StepByStepInstructionValueFormat.Percentage,
                        string.Format
                        (
                            "{0}:{1}×{2}/{3}",
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier("OMV"),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("days", true),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("daysInYear", true)
                            
                        )
                    )
                );
            }

            // The cash equivalent is rounded to the nearest whole unit, not to the cent. Example:
            // 25000 × 6% = 1500.
            decimal cashEquivalenceToDate = (benefit.OriginalMarketValue * cashEquivalenceRate).RoundToNearestPound();

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Cash equivalent to date",
                        cashEquivalenceToDate,
                        StepByStepInstructionValueFormat.Monetary,
                        string.Format
                        (
                            "{0}:{1}",
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier("B"),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("OMV", "×")
                        )
                    )
                );

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Employee contribution to date",
                        benefit.CumulativeEmployeeContribution,
                        StepByStepInstructionValueFormat.Monetary,
                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier("B")
                    )
                );
            }

            cashEquivalenceToDate -= benefit.CumulativeEmployeeContribution;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Benefit to date",
                        cashEquivalenceToDate,
                        StepByStepInstructionValueFormat.Monetary,
                        string.Format
                        (
                            "{0}:{1}",
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier("N"),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("B", "–")
                        )
                    )
                );

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        string.Format("Notional pay accounted for in previous {0}s", payslip.PeriodType.AsString(true)),
                        benefit.PreCumulativeNotionalPay,
                        StepByStepInstructionValueFormat.Monetary,
                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier("N")
                    )
                );
            }

            // Notional pay is the benefit to date less what earlier periods already reported, so
            // over-reporting earlier gives a negative figure here.
            benefit.NotionalPay = cashEquivalenceToDate - benefit.PreCumulativeNotionalPay;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        string.Format("Notional pay this {0}", payslip.PeriodType.AsString(true)),
                        benefit.NotionalPay,
                        StepByStepInstructionValueFormat.Monetary,
                        string.Format
                        (
                            "{0}:{1}",
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("N", "–")
                        )
                    )
                    {
                        IsBold = true
                    }
                );
            }

            #endregion
        }

        #endregion
        
        #region CalculateAccommodationBenefit

        /// <summary>
        /// Performs P11(D) calculations on the payslip - specifically, it calculates notional pay 
        /// resulting from company-provided accommodation benefit based on the data provided in the <paramref name="benefit"/> parameter.
        /// Pass in the benefit object prior to running this calculation with values pertaining to the current tax year.
        /// Upon completion, the calculation sets the notional pay on the <paramref name="benefit"/> parameter.
        /// </summary>
        /// <param name="payslip">An object implementing <e>IPayslip</e>.</param>
        /// <param name="benefit">An object implementing <e>IAccommodationBenefit</e>.</param>
        public static void CalculateAccommodationBenefit(IPayslip payslip, IAccommodationBenefit benefit)
        {
            #region Prelude

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Add
                (
                    new StepByStepInstructionSet(string.Format("Accommodation {0}", (!string.IsNullOrEmpty(benefit.Description) ? ("(" + benefit.Description + ")") : null)))
                );
            }

            #endregion
            
            #region Calculate taxable value

            decimal taxableValue;

            if (benefit.IsBasedOnMonthlyRent)
            {
                // Rent-based value is the monthly rent × 12. Otherwise the value is 8% of the
                // property value. Example: 300000 × 8% = 24000.
                taxableValue = benefit.Value * 12;

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Monthly rent",
                            benefit.Value,
                            StepByStepInstructionValueFormat.Monetary,
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                        )
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Annual rent",
                            taxableValue,
                            StepByStepInstructionValueFormat.Monetary,
                            string.Format
                            (
                                "{0}:{1}×12",
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"),
                                payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()
                            )
                        )
                    );
                }
            }
            else
            {
                taxableValue = benefit.Value * Constants.Bik.AccommodationRate;

                if (payslip.IsRecordingStepByStepInstructions)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Value of property",
                            benefit.Value,
                            StepByStepInstructionValueFormat.Monetary,
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                        )
                    );

                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Annual benefit",
                            taxableValue,
                            StepByStepInstructionValueFormat.Monetary,
                            string.Format
                            (
                                "{0}:{1}×{2}",
                                payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"),
                                payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(),
                                Constants.Bik.AccommodationRate.ToString("#0.##%")
                            )
                        )
                    );
                }
            }

            // Furnishings add 5% of their value a year. Example: 10000 gives 500.
            decimal furnitureValue = benefit.AssetsValue * Constants.Bik.FixedAssetsRate;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Value of fixed assets (furniture, etc.)",
                        benefit.AssetsValue,
                        StepByStepInstructionValueFormat.Monetary,
                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                    )
                );

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Annual fixed assets benefit",
                        furnitureValue,
                        StepByStepInstructionValueFormat.Monetary,
                        string.Format
                        (
                            "{0}:{1}×{2}",
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1"),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(),
                            Constants.Bik.FixedAssetsRate.ToString("#0.##%")
                        )
                    )
                );
            }

            decimal annualBenefit = (taxableValue + furnitureValue).RoundToNearestPenny();

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Total annual value",
                        annualBenefit,
                        StepByStepInstructionValueFormat.Monetary,
                        string.Format
                        (
                            "{0}:{1}", 
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("1")
                        )
                    )
                );
            }

            #endregion

            #region Calculate days of benefit to date excluding any days in the future

            DateTime effectiveStart = benefit.StartDate == null || benefit.StartDate.Value <= payslip.StartOfEmployerCalendar 
                ? payslip.StartOfEmployerCalendar 
                : benefit.StartDate.Value;

            DateTime effectiveEnd = benefit.EndDate == null || benefit.EndDate.Value >= payslip.StartOfEmployerCalendar.AddYears(1).AddDays(-1)
                ? payslip.StartOfEmployerCalendar.AddYears(1)
                : benefit.EndDate.Value.AddDays(1);

            if ((payslip.PeriodEndDate.AddDays(1)) < effectiveEnd)
            {
                effectiveEnd = payslip.PeriodEndDate.AddDays(1);
            }

            int daysOfBenefitToDate = effectiveEnd.Subtract(effectiveStart).Days;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                if (benefit.StartDate != null)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Start date",
                            benefit.StartDate.Value,
                            StepByStepInstructionValueFormat.Date
                        )
                    );
                }

                if (benefit.EndDate != null)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "End date",
                            benefit.EndDate.Value,
                            StepByStepInstructionValueFormat.Date
                        )
                    );
                }

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Days of benefit to date",
                        daysOfBenefitToDate,
                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier("days")
                    )
                );

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Days in year",
                        Constants.DaysInPayrollCalendar,
                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier("daysInYear")
                    )
                );
            }

            #endregion

            #region Calculate notional pay to date

            decimal nDaysPercentage = (decimal)daysOfBenefitToDate / (decimal)Constants.DaysInPayrollCalendar;
            // The annual value is pro-rated by days to date and not rounded, unlike the loan
            // benefit.
            decimal valueToDate = annualBenefit * nDaysPercentage;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Value to date",
                        valueToDate,
                        StepByStepInstructionValueFormat.Monetary,
                        string.Format
                        (
                            "{0}:{1}×{2}/{3}",
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2"),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("days", true),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("daysInYear", true)
                        )
                    )
                );

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Employee contribution to date",
                        benefit.CumulativeEmployeeContribution,
                        StepByStepInstructionValueFormat.Monetary,
                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2")
                    )
                );
            }

            valueToDate -= benefit.CumulativeEmployeeContribution;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Benefit to date",
                        valueToDate,
                        StepByStepInstructionValueFormat.Monetary,
                        string.Format
                        (
                            "{0}:{1}",
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3"),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("2", "–")
                        )
                    )
                );

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        string.Format("Notional pay accounted for in previous {0}s", payslip.PeriodType.AsString(true)),
                        benefit.PreCumulativeNotionalPay,
                        StepByStepInstructionValueFormat.Monetary,
                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3")
                    )
                );
            }

            benefit.NotionalPay = valueToDate - benefit.PreCumulativeNotionalPay;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        string.Format("Notional pay this {0}", payslip.PeriodType.AsString(true)),
                        benefit.NotionalPay,
                        StepByStepInstructionValueFormat.Monetary,
                        string.Format
                        (
                            "{0}:{1}",
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("3", "–")
                        )
                    )
                    {
                        IsBold = true
                    }
                );
            }

            #endregion
        }
     
        #endregion

        #region CalculateLoanBenefit

        /// <summary>
        /// Performs P11(D) calculations on the payslip - specifically, it calculates notional pay 
        /// resulting from company-provided loan benefit based on the data provided in the <paramref name="benefit"/> parameter.
        /// Pass in the benefit object prior to running this calculation with values pertaining to the current tax year.
        /// Upon completion, the calculation sets the notional pay on the <paramref name="benefit"/> parameter.
        /// </summary>
        /// <param name="payslip">An object implementing <e>IPayslip</e>.</param>
        /// <param name="benefit">An object implementing <e>ILoanBenefit</e>.</param>
        public static void CalculateLoanBenefit(IPayslip payslip, ILoanBenefit benefit)
        {
            #region Prelude

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Add
                (
                    new StepByStepInstructionSet(string.Format("Loan {0}", (!string.IsNullOrEmpty(benefit.Description) ? ("(" + benefit.Description + ")") : null)))
                );
            }

            #endregion

            #region Calculate annual interest and taxable value

            // The imputed rate is 4% for home loans and 13.5% for other loans. Example: a 10000
            // non-home loan gives 1350 a year.
            decimal equivalentRate = benefit.IsHomeLoan ? Constants.Bik.HomeRate : Constants.Bik.LoanRate;
            decimal equivalentValue = benefit.Value * equivalentRate;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Loan amount",
                        benefit.Value,
                        StepByStepInstructionValueFormat.Monetary,
                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier("1")
                    )
                );

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Annual value",
                        equivalentValue,
                        StepByStepInstructionValueFormat.Monetary,
                        string.Format
                        (
                            "{0}:{1}×{2}",
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2"),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("1", true),
                            equivalentRate.ToString("#0.##%")
                        )
                    )
                );
            }

            // InterestRate is a percentage figure, so 2.5 means 2.5%. Example: 10000 × 2.5 × 0.01
            // = 250.
            decimal annualInterestPayable = benefit.Value * benefit.InterestRate * 0.01M;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Interest rate",
                        benefit.InterestRate * 0.01M,
                        StepByStepInstructionValueFormat.Percentage,
                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                    )
                );

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Annual interest", 
                        annualInterestPayable, 
                        StepByStepInstructionValueFormat.Monetary,
                        string.Format
                        (
                            "{0}:{1}×{2}",
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2"),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("1"),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer()
                        )
                    )
                );
            }

            // The benefit is the imputed interest less interest actually payable, floored at zero
            // when the loan charges more than the imputed rate.
            decimal equivalentValueLessInterestPayable = Math.Max(0M, equivalentValue - annualInterestPayable);

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Annual benefit",
                        equivalentValueLessInterestPayable,
                        StepByStepInstructionValueFormat.Monetary,
                        string.Format
                        (
                            "{0}:{1}",
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("2", "–")
                        )
                    )
                );
            }

            #endregion

            #region Calculate days of benefit to date excluding any days in the future

            DateTime effectiveStart = benefit.StartDate == null || benefit.StartDate.Value <= payslip.StartOfEmployerCalendar 
                ? payslip.StartOfEmployerCalendar 
                : benefit.StartDate.Value;

            DateTime effectiveEnd = benefit.EndDate == null || benefit.EndDate.Value >= payslip.StartOfEmployerCalendar.AddYears(1).AddDays(-1)
                ? payslip.StartOfEmployerCalendar.AddYears(1)
                : benefit.EndDate.Value.AddDays(1);

            if ((payslip.PeriodEndDate.AddDays(1)) < effectiveEnd)
            {
                effectiveEnd = payslip.PeriodEndDate.AddDays(1);
            }

            int daysOfBenefitToDate = effectiveEnd.Subtract(effectiveStart).Days;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                if (benefit.StartDate != null)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Start date",
                            benefit.StartDate.Value,
                            StepByStepInstructionValueFormat.Date
                        )
                    );
                }

                if (benefit.EndDate != null)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "End date", 
                            benefit.EndDate.Value,
                            StepByStepInstructionValueFormat.Date
                        )
                    );
                }

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Days of benefit to date", daysOfBenefitToDate,
                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier("days")
                    )
                );

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Days in year", 
                        Constants.DaysInPayrollCalendar, 
                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier("daysInYear")
                    )
                );
            }

            #endregion

            #region Calculate notional pay to date

            decimal nDaysPercentage = (decimal)daysOfBenefitToDate / (decimal)Constants.DaysInPayrollCalendar;
            decimal valueToDate = equivalentValueLessInterestPayable * nDaysPercentage;

            // The loan value to date is rounded to the cent before the previous notional pay is
            // subtracted, and no employee contribution is deducted.
            valueToDate = valueToDate.RoundToNearestPenny();

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Benefit to date",
                        valueToDate,
                        StepByStepInstructionValueFormat.Monetary,
                        string.Format
                        (
                            "{0}:{1}×{2}/{3}",
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3"),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("days", true),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("daysInYear", true)
                        )
                    )
                );

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        string.Format("Notional pay accounted for in previous {0}s", payslip.PeriodType.AsString(true)),
                        benefit.NotionalPayInPastPeriods,
                        StepByStepInstructionValueFormat.Monetary,
                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3")
                    )
                );
            }

            benefit.NotionalPay = valueToDate - benefit.NotionalPayInPastPeriods;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        string.Format("Notional pay this {0}", payslip.PeriodType.AsString(true)),
                        valueToDate - benefit.NotionalPayInPastPeriods,
                        StepByStepInstructionValueFormat.Monetary,
                        string.Format
                        (
                            "{0}:{1}",
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("3", "–")
                        )
                    )
                );
            }

            #endregion
        }

        #endregion

        #region CalculateAnnualBenefit

        /// <summary>
        /// Performs P11(D) calculations on the payslip - specifically, it calculates notional pay 
        /// resulting from company-provided annual (e.g. medical insurance, shares, virgin media, etc.) benefit based on the data provided in the <paramref name="benefit"/> parameter.
        /// Pass in the benefit object prior to running this calculation with values pertaining to the current tax year.
        /// Upon completion, the calculation sets the notional pay on the <paramref name="benefit"/> parameter.
        /// </summary>
        /// <param name="payslip">An object implementing <e>IPayslip</e>.</param>
        /// <param name="benefit">An object implementing <e>IAnnualBenefit</e>.</param>
        public static void CalculateAnnualBenefit(IPayslip payslip, IAnnualBenefit benefit)
        {
            #region Prelude

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Add
                (
                    new StepByStepInstructionSet(string.Format("{0} {1}", (benefit.IsMedicalInsurance ? "Medical Insurance" : "Benefit"), (!string.IsNullOrEmpty(benefit.Description) ? ("(" + benefit.Description + ")") : null)))
                );
            }

            #endregion

            #region Calculate taxable value

            decimal annualValue = benefit.Value;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Annual value",
                        annualValue,
                        StepByStepInstructionValueFormat.Monetary,
                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier(true)
                    )
                );
            }

            #endregion

            #region Calculate days of benefit to date excluding any days in the future

            DateTime effectiveStart = benefit.StartDate == null || benefit.StartDate.Value <= payslip.StartOfEmployerCalendar 
                ? payslip.StartOfEmployerCalendar 
                : benefit.StartDate.Value;

            DateTime effectiveEnd = benefit.EndDate == null || benefit.EndDate.Value >= payslip.StartOfEmployerCalendar.AddYears(1).AddDays(-1)
                ? payslip.StartOfEmployerCalendar.AddYears(1)
                : benefit.EndDate.Value.AddDays(1);

            if ((payslip.PeriodEndDate.AddDays(1)) < effectiveEnd)
            {
                effectiveEnd = payslip.PeriodEndDate.AddDays(1);
            }

            int daysOfBenefitToDate = (effectiveEnd.Subtract(effectiveStart).Days);

            if (payslip.IsRecordingStepByStepInstructions)
            {
                if (benefit.StartDate != null)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Start date", 
                            benefit.StartDate.Value, 
                            StepByStepInstructionValueFormat.Date
                        )
                    );
                }

                if (benefit.EndDate != null)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "End date", 
                            benefit.EndDate.Value, 
                            StepByStepInstructionValueFormat.Date
                        )
                    );
                }

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Days of benefit to date", 
                        daysOfBenefitToDate, 
                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier("days")
                    )
                );

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Days in year", 
                        Constants.DaysInPayrollCalendar, 
                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier("daysInYear")
                    )
                );
            }

            #endregion

            #region Calculate notional pay to date

            decimal nDaysPercentage = (decimal)daysOfBenefitToDate / (decimal)Constants.DaysInPayrollCalendar;
            // The annual value is pro-rated by days in the employer calendar to date, and then
            // contributions to date are subtracted.
            decimal valueToDate = annualValue * nDaysPercentage;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Value to date",
                        valueToDate,
                        StepByStepInstructionValueFormat.Monetary,
                        string.Format
                        (
                            "{0}:{1}×{2}/{3}",
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2"),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer(),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("days", true),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("daysInYear", true)
                        )
                    )
                );

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Employee contribution to date",
                        benefit.CumulativeEmployeeContribution,
                        StepByStepInstructionValueFormat.Monetary,
                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier("2")
                    )
                );
            }

            valueToDate -= benefit.CumulativeEmployeeContribution;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Benefit to date",
                        valueToDate,
                        StepByStepInstructionValueFormat.Monetary,
                        string.Format
                        (
                            "{0}:{1}",
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3"),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("2", "–")
                        )
                    )
                );

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        string.Format("Notional pay accounted for in previous {0}s", payslip.PeriodType.AsString(true)),
                        benefit.PreCumulativeNotionalPay,
                        StepByStepInstructionValueFormat.Monetary,
                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3")
                    )
                );
            }

            benefit.NotionalPay = valueToDate - benefit.PreCumulativeNotionalPay;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        string.Format("Notional pay this {0}", payslip.PeriodType.AsString(true)),
                        valueToDate - benefit.PreCumulativeNotionalPay,
                        StepByStepInstructionValueFormat.Monetary,
                        string.Format
                        (
                            "{0}:{1}",
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("3", "–")
                        )
                    )
                    {
                        IsBold = true
                    }
                );
            }

            #endregion
        }

        #endregion

        #region CalculateOneOffBenefit

        /// <summary>
        /// Performs P11(D) calculations on the payslip - specifically, it calculates notional pay 
        /// resulting from a company-provided one-off (e.g. medical insurance, shares, virgin media, etc.) benefit based on the data provided in the <paramref name="benefit"/> parameter.
        /// Pass in the benefit object prior to running this calculation.
        /// Upon completion, the calculation sets the notional pay on the <paramref name="benefit"/> parameter.
        /// </summary>
        /// <param name="payslip">An object implementing <e>IPayslip</e>.</param>
        /// <param name="benefit">An object implementing <e>IOneOffBenefit</e>.</param>
        public static void CalculateOneOffBenefit(IPayslip payslip, IOneOffBenefit benefit)
        {
            #region Prelude

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Add
                (
                    new StepByStepInstructionSet(string.Format("{0} {1}", (benefit.IsShareBasedRemuneration ? "Share based remuneration" : (benefit.IsMedicalInsurance ? "Medical Insurance" : "Benefit")), (!string.IsNullOrEmpty(benefit.Description) ? ("(" + benefit.Description + ")") : null)))
                );
            }

            #endregion

            #region Calculate taxable value

            decimal monetaryValue = benefit.NotionalValue;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Notional value",
                        monetaryValue,
                        StepByStepInstructionValueFormat.Monetary,
                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3")
                    )
                );

                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Employee contribution",
                        benefit.EmployeeContribution,
                        StepByStepInstructionValueFormat.Monetary,
                        payslip.StepByStepInstructionSets.Last().GetNextIdentifier("3")
                    )
                );
            }

            // A one-off benefit is taxed once at its full value less the employee's contribution,
            // with no pro-rating by days.
            monetaryValue -= benefit.EmployeeContribution;

            benefit.NotionalPay = monetaryValue;
            // The non-taxable part is carried as it is, with no contribution taken from it.
            benefit.NonTaxableNotionalPay = benefit.NonTaxableNotionalValue;

            if (payslip.IsRecordingStepByStepInstructions)
            {
                payslip.StepByStepInstructionSets.Last().Instructions.Add
                (
                    new StepByStepInstruction
                    (
                        "Notional pay",
                        benefit.NotionalPay,
                        StepByStepInstructionValueFormat.Monetary,
                        string.Format
                        (
                            "{0}:{1}",
                            payslip.StepByStepInstructionSets.Last().GetNextIdentifier(false),
                            payslip.StepByStepInstructionSets.Last().ReadIdentifierBuffer("3", "–")
                        )
                    )
                    {
                        IsBold = true
                    }
                );

                if (benefit.NonTaxableNotionalPay != 0M)
                {
                    payslip.StepByStepInstructionSets.Last().Instructions.Add
                    (
                        new StepByStepInstruction
                        (
                            "Non-taxable notional pay",
                            benefit.NonTaxableNotionalPay,
                            StepByStepInstructionValueFormat.Monetary
                        )
                    );
                }
            }

            #endregion
        }

        #endregion

        #region Period and annual credits and cut-off points

        /// <summary>
        /// Derives the period PAYE credit from the annual one: the annual figure is divided by 12 for
        /// monthly pay and by 52 otherwise (fortnightly and four-weekly figures are weekly ones).
        /// Example: 4000 weekly gives 76.92.
        /// </summary>
        /// <param name="payslipOrEmployee">An object implementing <e>IPayslipOrEmployee</e>.</param>
        public static void CalculatePeriodPayeCredit(IPayslipOrEmployee payslipOrEmployee)
        {
            payslipOrEmployee.PeriodPayeCredit = (payslipOrEmployee.AnnualPayeCredit / payslipOrEmployee.PeriodType.GetBasisNumberInYear()).RoundToNearestPenny();
        }

        /// <summary>
        /// Derives the annual PAYE credit from the period one, the reverse of <e>CalculatePeriodPayeCredit</e>.
        /// </summary>
        public static void CalculateAnnualPayeCredit(IPayslipOrEmployee payslipOrEmployee)
        {
            payslipOrEmployee.AnnualPayeCredit = (payslipOrEmployee.PeriodPayeCredit * payslipOrEmployee.PeriodType.GetBasisNumberInYear()).RoundToNearestPenny();
        }

        public static void CalculatePeriodPayeCutOffPoint(IPayslipOrEmployee payslipOrEmployee)
        {
            payslipOrEmployee.PeriodPayeCutOffPoint = (payslipOrEmployee.AnnualPayeCutOffPoint / payslipOrEmployee.PeriodType.GetBasisNumberInYear()).RoundToNearestPenny();
        }

        public static void CalculateAnnualPayeCutOffPoint(IPayslipOrEmployee payslipOrEmployee)
        {
            payslipOrEmployee.AnnualPayeCutOffPoint = (payslipOrEmployee.PeriodPayeCutOffPoint * payslipOrEmployee.PeriodType.GetBasisNumberInYear()).RoundToNearestPenny();
        }

        public static void CalculatePeriodUscCutOffPoint1(IPayslipOrEmployee payslipOrEmployee)
        {
            payslipOrEmployee.PeriodUscCutOffPoint1 = (payslipOrEmployee.AnnualUscCutOffPoint1 / payslipOrEmployee.PeriodType.GetBasisNumberInYear()).RoundToNearestPenny();
        }

        public static void CalculateAnnualUscCutOffPoint1(IPayslipOrEmployee payslipOrEmployee)
        {
            payslipOrEmployee.AnnualUscCutOffPoint1 = (payslipOrEmployee.PeriodUscCutOffPoint1 * payslipOrEmployee.PeriodType.GetBasisNumberInYear()).RoundToNearestPenny();
        }

        /// <summary>
        /// The second and third cut-off points stay null when the figure they are derived from is
        /// null, which keeps the fewer-band USC.
        /// </summary>
        public static void CalculatePeriodUscCutOffPoint2(IPayslipOrEmployee payslipOrEmployee)
        {
            payslipOrEmployee.PeriodUscCutOffPoint2 = (payslipOrEmployee.AnnualUscCutOffPoint2 / payslipOrEmployee.PeriodType.GetBasisNumberInYear())?.RoundToNearestPenny();
        }

        public static void CalculateAnnualUscCutOffPoint2(IPayslipOrEmployee payslipOrEmployee)
        {
            payslipOrEmployee.AnnualUscCutOffPoint2 = (payslipOrEmployee.PeriodUscCutOffPoint2 * payslipOrEmployee.PeriodType.GetBasisNumberInYear())?.RoundToNearestPenny();
        }

        public static void CalculatePeriodUscCutOffPoint3(IPayslipOrEmployee payslipOrEmployee)
        {
            payslipOrEmployee.PeriodUscCutOffPoint3 = (payslipOrEmployee.AnnualUscCutOffPoint3 / payslipOrEmployee.PeriodType.GetBasisNumberInYear())?.RoundToNearestPenny();
        }

        public static void CalculateAnnualUscCutOffPoint3(IPayslipOrEmployee payslipOrEmployee)
        {
            payslipOrEmployee.AnnualUscCutOffPoint3 = (payslipOrEmployee.PeriodUscCutOffPoint3 * payslipOrEmployee.PeriodType.GetBasisNumberInYear())?.RoundToNearestPenny();
        }

        /// <summary>
        /// Brings the period and annual PAYE credit and cut-off point into step: each period figure
        /// is derived from its annual one, except where only the period figure is set, when the
        /// annual one is derived from it.
        /// </summary>
        public static void FixPayeCreditAndCutOffPoint(IPayslipOrEmployee payslipOrEmployee)
        {
            if (payslipOrEmployee.AnnualPayeCredit == 0M && payslipOrEmployee.PeriodPayeCredit != 0M)
                CalculateAnnualPayeCredit(payslipOrEmployee);
            else
                CalculatePeriodPayeCredit(payslipOrEmployee);

            if (payslipOrEmployee.AnnualPayeCutOffPoint == 0M && payslipOrEmployee.PeriodPayeCutOffPoint != 0M)
                CalculateAnnualPayeCutOffPoint(payslipOrEmployee);
            else
                CalculatePeriodPayeCutOffPoint(payslipOrEmployee);
        }

        /// <summary>
        /// Brings the period and annual USC cut-off points into step in the same way as
        /// <e>FixPayeCreditAndCutOffPoint</e>; a missing second or third annual figure is taken from
        /// its period figure.
        /// </summary>
        public static void FixUscCutOffPoints(IPayslipOrEmployee payslipOrEmployee)
        {
            if (payslipOrEmployee.AnnualUscCutOffPoint1 == 0M && payslipOrEmployee.PeriodUscCutOffPoint1 != 0M)
                CalculateAnnualUscCutOffPoint1(payslipOrEmployee);
            else
                CalculatePeriodUscCutOffPoint1(payslipOrEmployee);

            if (payslipOrEmployee.AnnualUscCutOffPoint2 == null && payslipOrEmployee.PeriodUscCutOffPoint2 != null)
                CalculateAnnualUscCutOffPoint2(payslipOrEmployee);
            else
                CalculatePeriodUscCutOffPoint2(payslipOrEmployee);

            if (payslipOrEmployee.AnnualUscCutOffPoint3 == null && payslipOrEmployee.PeriodUscCutOffPoint3 != null)
                CalculateAnnualUscCutOffPoint3(payslipOrEmployee);
            else
                CalculatePeriodUscCutOffPoint3(payslipOrEmployee);
        }

        /// <summary>
        /// Returns the PAYE cut-off point for this period on Emergency basis. An employee with no
        /// PPS number gets none. Otherwise the emergency cut-off point is given only for the first
        /// periods of the employment (four weeks, two fortnights, one four-week period or one
        /// month), less the emergency weeks already used in a previous employment; after that it is
        /// zero. Example: weekly with 1 week used gives relative periods 1–3.
        /// </summary>
        /// <param name="payslip">An object implementing <e>IPayslip</e>.</param>
        public static decimal GetEmergencyPeriodPayeCutOffPoint(IPayslip payslip)
        {
            if (string.IsNullOrEmpty(payslip.PpsNumber))
            {
                return 0M;
            }

            int periodCount = Constants.Paye.EmergencyPayeCutOffPointPeriodCount[payslip.PeriodType];
            // The allowance covers four weeks whatever the period type, so used weeks turn into
            // used periods in the same proportion: 2 weeks are 2 weekly periods, but no month.
            int usedPeriods = payslip.PreviousEmploymentEmergencyWeeks * periodCount / 4;

            return payslip.RelativePeriodNumber <= periodCount - usedPeriods
                ? Constants.Paye.EmergencyPayeCutOffPoint[payslip.PeriodType]
                : 0M;
        }

        #endregion

        #region ConvertPeriodAmount

        /// <summary>
        /// Converts an amount for one period type into the equivalent amount for another, through
        /// the annual amount. Example: 100 a week is 433.33 a month.
        /// </summary>
        /// <param name="amount">The amount for one period of <paramref name="fromPeriodType"/>.</param>
        /// <param name="fromPeriodType">The period type the amount is given for.</param>
        /// <param name="toPeriodType">The period type to convert the amount to.</param>
        /// <param name="isUnrounded">True to return the exact figure; false to round it to the nearest cent.</param>
        public static decimal ConvertPeriodAmount(decimal amount, PeriodType fromPeriodType, PeriodType toPeriodType, bool isUnrounded)
        {
            if (fromPeriodType == toPeriodType)
            {
                return amount;
            }

            decimal convertedAmount = amount * fromPeriodType.GetNumberInYear() / toPeriodType.GetNumberInYear();

            return isUnrounded ? convertedAmount : convertedAmount.RoundToNearestPenny();
        }

        #endregion

        #region GetCumulativeCalculationRatio (Calculation execution steps 1.1–1.8)

        /// <summary>
        /// Produces a ratio, to be multiplied by an annual credit or band limit, which represents the amount due to date,
        /// given a particular pay period type and period number.
        /// </summary>
        /// <param name="periodType">A member of the <e>PeriodType</e> enumeration.</param>
        /// <param name="periodNumber">The number of the pay period in the tax year. For example, if pay is
        /// monthly, this would be the current month in the tax year; if weekly, the week number; fortnightly, four-weekly, and so on.</param>
        /// <returns>A ratio that is greater than 0 and less than or equal to 1, to be multiplied by an annual credit or band limit, e.g. an ASC
        /// cut-off point applicable for the first week in an ongoing tax year = 34,500 × (1/52).</returns>
        public static decimal GetCumulativeCalculationRatio(PeriodType periodType, int periodNumber)
        {
            // Week 53 gives 53/52, above 1, which is why PAYE and, for employees excluded from the
            // week 53 concession, USC switch to PeriodOne in week 53.
            if (periodType == PeriodType.Week) return (decimal)periodNumber / 52;
            if (periodType == PeriodType.Fortnight) return (decimal)periodNumber / 26;
            if (periodType == PeriodType.FourWeek) return (decimal)periodNumber / 13;
            if (periodType == PeriodType.Month) return (decimal)periodNumber / 12;
            // Period types not listed get a ratio of 1, so annual figures are used in full.
            return 1m;
        }

        /// <summary>
        /// Produces a ratio, as a string, which represents the amount due to date based on a given period type and period number.
        /// </summary>
        /// <param name="periodType">A member of the <paramref name="periodType"/> enumeration.</param>
        /// <param name="periodNumber">The number of the pay period.</param>
        /// <returns>A ratio represented as a string, e.g. '1/52'. </returns>
        private static string GetCumulativeCalculationRatioAsString(PeriodType periodType, int periodNumber)
        {
            if (periodType == PeriodType.Week) return periodNumber + "/52";
            if (periodType == PeriodType.Fortnight) return periodNumber + "/26";
            if (periodType == PeriodType.FourWeek) return periodNumber + "/13";
            if (periodType == PeriodType.Month) return periodNumber + "/12";
            // Unlisted period types show an empty ratio, to match the ratio of 1 above.
            return string.Empty;
        }

        /// <summary>
        /// Returns the amount that one pay period refers to, given a particular pay period type.
        /// </summary>
        /// <param name="periodType">A member of the <paramref name="periodType"/> enumeration.</param>
        /// <returns>The number of weeks each pay period lasts (1, 2 or 4) or the number of months in a pay period (1).</returns>
        private static decimal GetPeriodLength(PeriodType periodType)
        {
            // The length is in weeks for weekly-based periods. A month counts as 1, so monthly
            // period figures are monthly amounts.
            if (periodType == PeriodType.Fortnight) return 2;
            if (periodType == PeriodType.FourWeek) return 4;
            // One week or one calendar month
            return 1;
        }
        #endregion

    }
}
