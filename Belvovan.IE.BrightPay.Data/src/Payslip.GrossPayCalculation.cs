/*
 * Works out a payslip's gross pay and its separate pay bases for PAYE, USC, employee PRSI,
 * employer PRSI and ASC, then counts the period's insurable weeks and sets the AE contribution
 * amounts. The gross-pay method first totals liable additions and before-liability deductions. It
 * then runs each benefit through Calculator, and only after that sums the notional pay that every
 * charge basis includes. Each basis adds only the payment and addition lines flagged for that
 * charge, subtracts the deductions flagged as coming before it, and rounds to the nearest penny.
 * The methods share state only through the payslip's members.
 */
using System;
using System.Linq;
using Belvovan.IE.Workings;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class Payslip
    {
        private void CalculateGrossPay()
        {
            // An addition is counted once here if it is flagged for any of the five charges, even
            // when it is flagged for several.
            SumOfLiableAdditions = Additions.Where(e => e.IsPayeDeducted || e.IsEmployeePrsiDeducted || e.IsEmployerPrsiDeducted || e.IsUscDeducted || e.IsAscDeducted).Sum(e => e.Amount) +
                _sumOfTaxableNonNotionalBenefits  + _savingsSchemeEmployerWithdrawl;

            // Weekly rate times weeks, e.g. 12.50 × 4 = 50. It reduces gross pay and the PAYE
            // basis, but not the USC, PRSI or ASC bases.
            var contributions = CwpsDeductions.Sum(e => e.DeductBeforePayeWeeklyRate * e.NumberOfWeeks);
            var neciDeduction = NeciDeductions.Sum(e => e.DeductBeforePayeAmount);
            // Deductions that come before any of the five charges reduce gross pay once, however
            // many flags they carry.
            SumOfBeforeLiabilityDeductions = Deductions
                .Where(e => e.IsDeductedBeforePaye || e.IsDeductedBeforeEmployeePrsi || e.IsDeductedBeforeEmployerPrsi ||
                    e.IsDeductedBeforeUsc || e.IsDeductedBeforeAsc)
                .Sum(e =>
                    e.Amount) +
                contributions + neciDeduction;

            // Vehicle, accommodation and annual benefits run CalculatePreCumulatives before their
            // Calculator call; loan and one-off kinds have no such step.
            foreach (var benefit in VehicleBenefits)
            {
                benefit.CalculatePreCumulatives();
                Calculator.CalculateVehicleBenefit(this, benefit); 
            }

            foreach (var benefit in LoanBenefits)
                Calculator.CalculateLoanBenefit(this, benefit);

            foreach (var benefit in AccommodationBenefits)
            {
                benefit.CalculatePreCumulatives();
                Calculator.CalculateAccommodationBenefit(this, benefit);
            }

            // Remote working and travel-and-subsistence items go through the same one-off routine
            // as OneOffBenefits.
            foreach (var benefit in RemoteWorkingAllowanceBenefits)
                Calculator.CalculateOneOffBenefit(this, benefit);

            foreach (var benefit in TravelAndSubsistenceExpenseBenefits)
                Calculator.CalculateOneOffBenefit(this, benefit);

            foreach (var benefit in AnnualBenefits)
            {
                benefit.CalculatePreCumulatives();
                Calculator.CalculateAnnualBenefit(this, benefit);
            }

            foreach (var benefit in OneOffBenefits)
                Calculator.CalculateOneOffBenefit(this, benefit);

            // Read only after the Calculator calls above, so each benefit's notional pay is
            // already set. NotionalPay feeds every charge basis below but is not part of GrossPay.
            NotionalPay = Benefits.Sum(e => e.NotionalPay) + NotionalPayAdjustment;
            NonTaxableNotionalPay = Benefits.Sum(e => e.NonTaxableNotionalPay);
            // Subtracted only from the employer PRSI basis.
            ShareBasedRemuneration = OneOffBenefits
                .Where(e => e.BenefitableItem.OneOffBenefitableItemType == OneOffBenefitableItemType.ShareBasedRemuneration)
                .Sum(e => e.NotionalPay);

            // Excludes notional pay and DSP top-ups. Example: payments 1000 + Ssp 0 + liable
            // additions 200 − before-liability deductions 50 = 1150.00.
            GrossPay = (SumOfPayments + Ssp + SumOfLiableAdditions -
                        SumOfBeforeLiabilityDeductions).RoundToNearestPenny();

            SumOfPayeableAdditions = Additions.Where(e => e.IsPayeDeducted).Sum(e => e.Amount) + _sumOfTaxableNonNotionalBenefits + _savingsSchemeEmployerWithdrawl;
            // Only the PAYE basis subtracts pension contributions for schemes deducted before
            // PAYE, along with the CWPS and NECI amounts.
            SumOfBeforePayeDeductions = Deductions.Where(e => e.IsDeductedBeforePaye).Sum(e => e.Amount) +
                  PensionSchemeDeductions.Where(e => e.PensionScheme.IsDeductedBeforePaye)
                      .Sum(e => e.EmployeeContributionAmount + e.EmployeeAdditionalVoluntaryContributionAmount) + contributions + neciDeduction;
            PayeablePay = (PeriodPayments.Where(e => e.IsPayeDeducted).Sum(e => e.Amount) +
                DailyPayments.Where(e => e.IsPayeDeducted).Sum(e => e.Amount) +
                HourlyPayments.Where(e => e.IsPayeDeducted).Sum(e => e.Amount) +
                PiecePayments.Where(e => e.IsPayeDeducted).Sum(e => e.Amount) +
                SumOfDspBenefitPaymentTopUps +
                NotionalPay + Ssp + SumOfPayeableAdditions - SumOfBeforePayeDeductions + _sumOfPaymentsAdjustment).RoundToNearestPenny();

            SumOfUscableAdditions = Additions.Where(e => e.IsUscDeducted).Sum(e => e.Amount) + _sumOfTaxableNonNotionalBenefits 
                + _savingsSchemeEmployerWithdrawl;
            SumOfBeforeUscDeductions = Deductions.Where(e => e.IsDeductedBeforeUsc).Sum(e => e.Amount);
            // Community employment participants get a USC basis of zero whatever their payments
            // are.
            UscablePay = PrsiType == PrsiType.CommunityEmploymentParticipant
                ? 0
                : (PeriodPayments.Where(e => e.IsUscDeducted).Sum(e => e.Amount) +
                DailyPayments.Where(e => e.IsUscDeducted).Sum(e => e.Amount) +
                HourlyPayments.Where(e => e.IsUscDeducted).Sum(e => e.Amount) +
                PiecePayments.Where(e => e.IsUscDeducted).Sum(e => e.Amount) +
                  SumOfDspBenefitPaymentTopUps +
                  NotionalPay + Ssp + SumOfUscableAdditions - SumOfBeforeUscDeductions + _sumOfPaymentsAdjustment).RoundToNearestPenny();

            SumOfEmployeePrsiableAdditions = Additions.Where(e => e.IsEmployeePrsiDeducted).Sum(e => e.Amount) + _sumOfTaxableNonNotionalBenefits
                      + _savingsSchemeEmployerWithdrawl;
            SumOfBeforeEmployeePrsiDeductions = Deductions.Where(e => e.IsDeductedBeforeEmployeePrsi).Sum(e => e.Amount);
            EmployeePrsiablePay = (PeriodPayments.Where(e => e.IsEmployeePrsiDeducted).Sum(e => e.Amount) +
                DailyPayments.Where(e => e.IsEmployeePrsiDeducted).Sum(e => e.Amount) +
                HourlyPayments.Where(e => e.IsEmployeePrsiDeducted).Sum(e => e.Amount) +
                PiecePayments.Where(e => e.IsEmployeePrsiDeducted).Sum(e => e.Amount) +
                SumOfDspBenefitPaymentTopUps +
                        NotionalPay + Ssp + SumOfEmployeePrsiableAdditions
                        - SumOfBeforeEmployeePrsiDeductions + _sumOfPaymentsAdjustment).RoundToNearestPenny();

            SumOfEmployerPrsiableAdditions = Additions.Where(e => e.IsEmployerPrsiDeducted).Sum(e => e.Amount)  + _sumOfTaxableNonNotionalBenefits
                + _savingsSchemeEmployerWithdrawl;
            SumOfBeforeEmployerPrsiDeductions = Deductions.Where(e => e.IsDeductedBeforeEmployerPrsi).Sum(e => e.Amount);
            EmployerPrsiablePay = (
                PeriodPayments.Where(e => e.IsEmployerPrsiDeducted).Sum(e => e.Amount) +
                DailyPayments.Where(e => e.IsEmployerPrsiDeducted).Sum(e => e.Amount) +
                HourlyPayments.Where(e => e.IsEmployerPrsiDeducted).Sum(e => e.Amount) +
                PiecePayments.Where(e => e.IsEmployerPrsiDeducted).Sum(e => e.Amount) +
                SumOfDspBenefitPaymentTopUps +
                NotionalPay + Ssp - ShareBasedRemuneration + SumOfEmployerPrsiableAdditions
                - SumOfBeforeEmployerPrsiDeductions + _sumOfPaymentsAdjustment).RoundToNearestPenny();

            SumOfAscableAdditions = Additions.Where(e => e.IsAscDeducted).Sum(e => e.Amount) + _sumOfTaxableNonNotionalBenefits
                + _savingsSchemeEmployerWithdrawl;
            SumOfBeforeAscDeductions = Deductions.Where(e => e.IsDeductedBeforeAsc).Sum(e => e.Amount);
            // ASC is the only basis that adds SumOfDspBenefitPayments as well as the top-ups.
            AscablePay = (PeriodPayments.Where(e => e.IsAscDeducted).Sum(e => e.Amount) +
                DailyPayments.Where(e => e.IsAscDeducted).Sum(e => e.Amount) +
                HourlyPayments.Where(e => e.IsAscDeducted).Sum(e => e.Amount) +
                PiecePayments.Where(e => e.IsAscDeducted).Sum(e => e.Amount) +
                SumOfDspBenefitPayments +
                SumOfDspBenefitPaymentTopUps + NotionalPay + Ssp + SumOfAscableAdditions
                - SumOfBeforeAscDeductions + _sumOfPaymentsAdjustment).RoundToNearestPenny();
        }

        private void CalculateInsurableWeeks()
        {
            int insurableWeeks = 0;
            var isInsurable = IsInsurable();
            Func<LeaveType?, bool> predicate = e => e == LeaveType.AnnualLeave;
            if (Period.Type.PeriodTypeBasis == PeriodTypeBasis.Weekly)
            {
                // Weekly-basis periods step from StartDate in 7-day blocks. A 14-day period checks
                // two weeks, and each week with a counted working day adds one when insurable.
                // UseWeeklyPrsiCalculationForMonthlyPay is not changed on this path.
                for (var date = Period.StartDate; date < Period.EndDate; date = date.AddDays(7))
                {
                    if (isInsurable && Employee.CountWorkingDaysInRange(date, date.AddDays(6), predicate, false) > 0)
                        insurableWeeks++;
                }
            }
            else
            {
                var weeksInPeriod = 0;

                //skip to the beginning of this period
                var date = PeriodType.StartOfCalendar;
                // Weeks here are aligned to the calendar start, so the first week counted is the
                // first one starting on or after the period start.
                while (date < Period.StartDate)
                    date = date.AddDays(7);

                for (; date <= Period.EndDate; date = date.AddDays(7))
                {
                    // In the last period, a week ending on or after one year past the calendar
                    // start is not counted, and the loop stops there.
                    if (Period.IsLast && date.AddDays(6) >= PeriodType.StartOfCalendar.AddYears(1))
                        break;
                    weeksInPeriod++;
                    if (isInsurable && Employee.CountWorkingDaysInRange(date, date.AddDays(6), predicate, false) > 0)
                        insurableWeeks++;
                }
                // If the last period counted no insured weeks, the week where the loop stopped is
                // checked, and it gives one week if it has working days.
                if (isInsurable && Period.IsLast && insurableWeeks == 0 && Employee.CountWorkingDaysInRange(date, date.AddDays(6), predicate, false) > 0)
                    insurableWeeks = 1;
                // Set when insured weeks plus additional weeks differ from the weeks in the
                // period. Example: a month with 5 weeks, 4 insured and 0 additional gives true.
                UseWeeklyPrsiCalculationForMonthlyPay = insurableWeeks + AdditionalInsurableWeeks != weeksInPeriod;
            }
            // Clamped at zero so a negative AdditionalInsurableWeeks cannot make the count
            // negative.
            InsurableWeeks = Math.Max(0, insurableWeeks + AdditionalInsurableWeeks);
        }


        private void CalculateAeContributions()
        {
            if (AeEnrolmentStatus == AeEnrolmentStatus.Active)
            {
                // Locked amounts are kept exactly as they are, with no recalculation from current
                // pay.
                if (IsAeAmountsLocked)
                    return;
                AeablePay = GrossPayForPsr;
                // Rates are percentages. Example: rate 1.5 on 2000.00 gives 30.00.
                AeEmployeeContribution =
                    (AeEmployeeContributionRate*.01M*AeablePay).RoundToNearestPenny();
                AeEmployerContribution =
                    (AeEmployerContributionRate*.01M*AeablePay).RoundToNearestPenny();
            }
            else
            {
                // Any status other than Active clears all three amounts and removes the lock, so a
                // later return to Active recalculates.
                AeablePay = 0;
                AeEmployeeContribution = 0;
                AeEmployerContribution = 0;
                IsAeAmountsLocked = false;
            }
        }
    }
}
