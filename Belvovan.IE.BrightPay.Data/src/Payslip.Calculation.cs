/*
 * Recalculates a payslip as a fixed chain of steps, where each step writes totals or private
 * fields that later steps read. Benefit top-ups feed SumOfPayments, which feeds savings
 * transactions and pensionable pay. The pension results then go through gross pay,
 * pre-cumulatives, Calculator, net pay and pay. Non-simulated runs raise change notifications
 * afterwards. Each run then triggers the employee's next later open payslip, so one change carries
 * forward through later periods.
 */
using System;
using System.Linq;
using System.Data.Entity.Core.Objects.DataClasses;
using Belvovan.IE.Workings;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class Payslip : EntityObject, IPayslip
    {
        #region Calculation

        /// <summary>
        /// Steps must stay in this order because each one reads values that earlier steps wrote,
        /// such as SumOfDspBenefitPaymentTopUps and _savingsSchemeEmployerWithdrawl.
        /// </summary>
        public void Calculate(bool isForced = false, bool isSimulated = false, bool isUpgradeToVersion14Fix = false)
        {
            // Without isForced, only a payslip that is open, not scheduled and not
            // calculation-disabled is recalculated; isForced skips all three checks.
            if (!isForced && (!IsOpen || IsScheduled || IsCalculationDisabled))
            {
                return;
            }
            // Runs first because its top-up totals are added into SumOfPayments and PensionablePay
            // below.
            CalculateDspBenefitPayments();

            CalculatePayments();
            CalculateSavingsSchemeTransactions();
            CalculatePensions();
            CalculateGrossPay();
            CalculateInsurableWeeks();
            CalculateAeContributions();
            CalculatePreCumulatives();
            Calculator.Calculate(this);
            CalculateNetPay();
            Calculator.CalculateLpt(this);
            CalculatePay();
            NotifyCumulativesChanged();
            DetectSingleLumpSum();
            
            // A simulated run still updates every total but raises no Calculated event, period
            // invalidation or property notifications.
            if (!isSimulated)
            {
                Calculated?.Invoke(this, EventArgs.Empty);
                Period?.OnTotalsInvalidated();
                OnPropertyChanging("TotalHoursWorked");
                OnPropertyChanged("TotalHoursWorked");
                OnPropertyChanging("TotalDaysWorked");
                OnPropertyChanged("TotalDaysWorked");
                OnPropertyChanging("TotalPrsi");
                OnPropertyChanged("TotalPrsi");
                OnPropertyChanging("TotalEmployeePension");
                OnPropertyChanged("TotalEmployeePension");
                OnPropertyChanging("EmployerPension");
                OnPropertyChanged("EmployerPension");
                OnPropertyChanging("TotalPension");
                OnPropertyChanged("TotalPension");

                // Only payment lines flagged IsTargetAmountPersistent are revalidated.
                if (PeriodPayments.Count > 0)
                {
                    foreach (var paymentLine in from e in PeriodPayments
                                                where e.IsTargetAmountPersistent
                                                select e)
                    {
                        paymentLine.ValidateIsTargetAmountPersistent();
                    }
                }
            }

            // Picks the earliest open, unscheduled payslip of the same employee that ends after
            // this period. With open periods ending in weeks 1, 2 and 3, calculating week 1
            // recalculates week 2, which then recalculates week 3. The chain stops early if a
            // later payslip's guard returns, for example because its calculation is disabled.
            var nextSequence = Employee.Payslips
                .Where(e => e.IsOpen && !e.IsScheduled && e.Period.EndDate > Period.EndDate)
                .OrderBy(e => e.Period.EndDate)
                .FirstOrDefault();
            nextSequence?.Calculate(isForced, isSimulated);
        }
        #endregion

        #region SplitCalculation

        private void CalculateDspBenefitPayments()
        {
            MaternityBenefit = MaternityLeavePayments.Sum(e => e.BenefitAmount);
            PaternityBenefit = PaternityLeavePayments.Sum(e => e.BenefitAmount);
            AdoptionBenefit = AdoptionLeavePayments.Sum(e => e.BenefitAmount);
            ParentsBenefit = ParentsLeavePayments.Sum(e => e.BenefitAmount);
            SumOfDspBenefitPayments = MaternityBenefit + PaternityBenefit + AdoptionBenefit + ParentsBenefit;

            // This base total leaves out top-ups, unlike SumOfPayments, because top-ups are being
            // computed from it; each leave line gets this base and the combined benefit total.
            var sumOfPayments = PeriodPayments.Sum(e => e.Amount) + DailyPayments.Sum(e => e.Amount)
                                + HourlyPayments.Sum(e => e.Amount) + PiecePayments.Sum(e => e.Amount)
                                + _sumOfPaymentsAdjustment;

            foreach (var payment in MaternityLeavePayments)
            {
                payment.CalculateTopUpAmount(sumOfPayments, SumOfDspBenefitPayments, false);
            }

            foreach (var payment in PaternityLeavePayments)
            {
                payment.CalculateTopUpAmount(sumOfPayments, SumOfDspBenefitPayments, false);
            }

            foreach (var payment in AdoptionLeavePayments)
            {
                payment.CalculateTopUpAmount(sumOfPayments, SumOfDspBenefitPayments, false);
            }

            foreach (var payment in ParentsLeavePayments)
            {
                payment.CalculateTopUpAmount(sumOfPayments, SumOfDspBenefitPayments, false);
            }

            // Top-ups are summed only after every leave line has computed its own.
            MaternityBenefitTopUp = MaternityLeavePayments.Sum(e => e.TopUpAmount);
            PaternityBenefitTopUp = PaternityLeavePayments.Sum(e => e.TopUpAmount);
            AdoptionBenefitTopUp = AdoptionLeavePayments.Sum(e => e.TopUpAmount);
            ParentsBenefitTopUp = ParentsLeavePayments.Sum(e => e.TopUpAmount);
            SumOfDspBenefitPaymentTopUps = MaternityBenefitTopUp + PaternityBenefitTopUp + AdoptionBenefitTopUp + ParentsBenefitTopUp;
        }

        private void CalculatePayments()
        {
            // Unlike the base in CalculateDspBenefitPayments, this total includes the benefit
            // top-ups.
            SumOfPayments = PeriodPayments.Sum(e => e.Amount) + DailyPayments.Sum(e => e.Amount)
                                 + HourlyPayments.Sum(e => e.Amount) + PiecePayments.Sum(e => e.Amount)
                                 + SumOfDspBenefitPaymentTopUps + _sumOfPaymentsAdjustment;

            // Kept in a field so that CalculatePensions can add it to pensionable additions.
            _sumOfTaxableNonNotionalBenefits = IOneOffBenefits.Sum(e => e.TaxableValue);
        }

        private void CalculateSavingsSchemeTransactions()
        {
            foreach (var transaction in SavingsSchemeTransactions)
            {
                // Each transaction is computed from SumOfPayments, so this step must follow
                // CalculatePayments.
                transaction.Calculate(SumOfPayments);
            }

            _savingsSchemeEmployerWithdrawl = SavingsSchemeTransactions.Sum(e => e.EmployerWithdrawl);
        }

        private void CalculatePensions()
        {
            // Adds values from earlier steps: taxable one-off benefits and the savings-scheme
            // employer withdrawal.
            SumOfPensionableAdditions = Additions.Where(e => e.IsPensionDeducted).Sum(e => e.Amount)
                                        + _sumOfTaxableNonNotionalBenefits + _savingsSchemeEmployerWithdrawl;

            SumOfBeforePensionDeductions = Deductions.Where(e => e.IsDeductedBeforePension).Sum(e => e.Amount);

            // Worked example: pension-deducted payments of 1000, top-ups of 200, pensionable
            // additions of 50, before-pension deductions of 100 and no adjustment give 1150,
            // rounded to the nearest penny.
            PensionablePay = (PeriodPayments.Where(e => e.IsPensionDeducted).Sum(e => e.Amount)
                              + DailyPayments.Where(e => e.IsPensionDeducted).Sum(e => e.Amount)
                              + HourlyPayments.Where(e => e.IsPensionDeducted).Sum(e => e.Amount)
                              + PiecePayments.Where(e => e.IsPensionDeducted).Sum(e => e.Amount)
                              + SumOfDspBenefitPaymentTopUps
                              + SumOfPensionableAdditions - SumOfBeforePensionDeductions + _sumOfPaymentsAdjustment).RoundToNearestPenny();

            // Scheme and NECI lines are recomputed from PensionablePay; CWPS lines are only summed
            // below, not recalculated here.
            foreach (var max in PensionSchemeDeductions)
            {
                max.Calculate(PensionablePay);
            }

            foreach (var nl in NeciDeductions)
            {
                nl.Calculate(PensionablePay);
            }

            EmployeePension = PensionSchemeDeductions.Sum(e => e.EmployeeContributionAmount);
            EmployeeAdditionalVoluntaryPension = PensionSchemeDeductions.Sum(e => e.EmployeeAdditionalVoluntaryContributionAmount);
            EmployerPension = PensionSchemeDeductions.Sum(e => e.EmployerContributionAmount);

            EmployeeCwps = CwpsDeductions.Sum(e => e.EmployeeAmount);
            EmployerCwps = CwpsDeductions.Sum(e => e.EmployerAmount);

            EmployeeNeci = NeciDeductions.Sum(e => e.EmployeeAmount);
            EmployerNeci = NeciDeductions.Sum(e => e.EmployerAmount);
        }
        #endregion
    }
}
