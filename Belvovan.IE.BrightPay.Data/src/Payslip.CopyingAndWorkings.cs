/*
 * Copies payments and tax settings into this payslip, either from another payslip or from its
 * payroll employee, and exposes the payslip's figures to the workings calculator through the
 * IPayslip and IPayslipOrEmployee interfaces. CopyPayments rebuilds each period, daily, hourly and
 * piece payment of a source payslip as a new item on this one, placing it after the existing
 * items. It clears amounts flagged to be zeroised, can rescale period payments between period
 * types, and recalculates once at the end. CopySettings and CopyEmployeeSettings apply each
 * settings group to this payslip and to its pre-paid payslips, skipping a group whose persistence
 * flag on this payslip is set unless the override is passed. Department associations are replaced
 * as a whole, after which every payment item re-copies its payslip-level associations. The
 * interface members map data-model enums to workings enums and derive values from Period,
 * Employee, Additions and Deductions.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.SqlTypes;
using System.Linq;
using static System.Linq.Queryable;
using System.Xml.Serialization;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.IE.Workings;
using static Belvovan.IE.Workings.Extensions;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// Payslip EntityType
    /// </summary>
    public partial class Payslip : EntityObject, IPayslip, Belvovan.IE.Workings.IPayslipOrEmployee, ICloudPayslip, IBankPayment
    {
        /// <summary>
        /// Loads all relevant payments from another payslip.
        /// </summary>
        /// <param name="payslip">The payslip containing the payments which will be copied</param>
        /// <param name="allowTargetNetPayPersistence">If true, makes target net pay payments persistent if they are persistent in the copied payslip. This should only be enabled when setting up a new open period.</param>
		public void CopyPayments(Payslip payslip, bool allowTargetNetPayPersistence = false, bool autoProportionPeriodPayments = false)
        {
            // Copied items get Order = maxOrder + source order, so they sort after whatever is
            // already on this payslip. For example, existing orders 1 to 3 give maxOrder 3, and a
            // source item with order 2 becomes 5. With no existing payments, maxOrder is 0 and the
            // source orders are kept.
            int maxOrder = Payments.Any() ? Payments.Max(e => e.Order) : 0;
            // Snapshot of the departments this payslip belongs to, taken once before copying. A
            // source payment's own department overrides are copied only when every department they
            // name is in this list.
            var departmentIds = DepartmentAssociations.Select(e => e.DepartmentId).ToList();
            // Period payments are the only kind that can be proportioned between period types; the
            // other kinds copy or zeroise their quantities directly.
            foreach (var paymentToCopy in payslip.PeriodPayments)
            {
                // IsTargetAmountPersistent is true only when the caller allows it and the source
                // payment has it, so an ordinary copy always clears the persistence of a
                // reverse-calculation target.
                var payment = new PeriodPayment
                {
                    IsPayeDeducted = paymentToCopy.IsPayeDeducted,
                    IsUscDeducted = paymentToCopy.IsUscDeducted,
                    IsEmployeePrsiDeducted = paymentToCopy.IsEmployeePrsiDeducted,
                    IsEmployerPrsiDeducted = paymentToCopy.IsEmployerPrsiDeducted,
                    IsAscDeducted = paymentToCopy.IsAscDeducted,
                    IsPensionDeducted = paymentToCopy.IsPensionDeducted,
                    IsVisibleOnPayslip = paymentToCopy.IsVisibleOnPayslip,
                    DescriptionOnPayslip = paymentToCopy.DescriptionOnPayslip,
                    ReverseCalculationTarget = paymentToCopy.ReverseCalculationTarget,
                    TargetAmount = paymentToCopy.TargetAmount,
                    IsTargetAmountPersistent = allowTargetNetPayPersistence && paymentToCopy.IsTargetAmountPersistent,
                    IsZeroisedWhenRepeated = paymentToCopy.IsZeroisedWhenRepeated,
                    Order = maxOrder + paymentToCopy.Order
                };
                // Three cases, checked in order. A zeroised payment starts at 0 even when
                // proportioning is requested. A payment moving between different period types is
                // rescaled when proportioning is on. Anything else keeps the source amount
                // unchanged.
                if (paymentToCopy.IsZeroisedWhenRepeated)
                {
                    // Since this payment is recalculated for the new period, we cannot carry over the previous amount.
                    payment.Amount = decimal.Zero;
                }
                else if (autoProportionPeriodPayments && payslip.Period.PeriodTypeId != Period.PeriodTypeId)
                {
                    // Auto proportion the base pay between different period types
                    decimal proportionedAmount = Math.Round(paymentToCopy.Amount * (decimal)payslip.Period.Type.PeriodTypeBasis.GetNumberInYear() / payslip.Period.Type.Length);
                    // The source amount is annualised as amount × source periods in year ÷ source
                    // Length and rounded to a whole unit by Math.Round (banker's rounding on
                    // midpoints). It is then scaled to the target as annual ÷ target periods in
                    // year × target Length and rounded to the penny. For example, with 52 periods
                    // and Length 1 for the source, 100 gives 5200; with 12 periods and Length 1
                    // for the target, this becomes 433.333…, which rounds to 433.33.
                    payment.Amount = Belvovan.IE.Workings.Extensions.RoundToNearestPenny(proportionedAmount / (decimal)Period.Type.PeriodTypeBasis.GetNumberInYear() * Period.Type.Length);
                }
                else
                {
                    // Carry over the previous amount as the period payment is persistent across period types
                    payment.Amount = paymentToCopy.Amount;
                }
                // The test reads as "no source association names a department outside
                // departmentIds". A source payment with no associations also passes, because Any
                // over an empty set is false.
                if (!paymentToCopy.DepartmentAssociations.Any(e => !departmentIds.Contains(e.DepartmentId)))
                {
                    payment.CopyDepartmentAssociations(Context, paymentToCopy);
                }
                // Setting the navigation property attaches the new payment to this payslip through
                // Entity Framework relationship fixup. Without it the constructed object would not
                // appear on the payslip at all.
                payment.Payslip = this;
            }
            foreach (var paymentToCopy in payslip.DailyPayments)
            {
                // Days are capped at the target period's length in days, so a copy from a longer
                // period cannot exceed it. For example, 10 source days copied into a 7-day period
                // become 7. A zeroised payment gets 0 days and a 0 amount, while its rate settings
                // are still carried over.
                var payment = new DailyPayment
                {
                    IsUsingWorkingDays = paymentToCopy.IsUsingWorkingDays,
                    Days = paymentToCopy.IsZeroisedWhenRepeated ? decimal.Zero : Math.Min(Period.Type.LengthInDays, paymentToCopy.Days),
                    IsUsingStandardRate = paymentToCopy.IsUsingStandardRate,
                    DailyRateId = paymentToCopy.DailyRateId,
                    CustomRate = paymentToCopy.CustomRate,
                    CustomDescription = paymentToCopy.CustomDescription,
                    CustomIsOvertime = paymentToCopy.CustomIsOvertime,
                    Multiplier = paymentToCopy.Multiplier,
                    Amount = paymentToCopy.IsZeroisedWhenRepeated ? decimal.Zero : paymentToCopy.Amount,
                    IsPayeDeducted = paymentToCopy.IsPayeDeducted,
                    IsUscDeducted = paymentToCopy.IsUscDeducted,
                    IsEmployeePrsiDeducted = paymentToCopy.IsEmployeePrsiDeducted,
                    IsEmployerPrsiDeducted = paymentToCopy.IsEmployerPrsiDeducted,
                    IsAscDeducted = paymentToCopy.IsAscDeducted,
                    IsPensionDeducted = paymentToCopy.IsPensionDeducted,
                    IsVisibleOnPayslip = paymentToCopy.IsVisibleOnPayslip,
                    DescriptionOnPayslip = paymentToCopy.DescriptionOnPayslip,
                    IsZeroisedWhenRepeated = paymentToCopy.IsZeroisedWhenRepeated,
                    Order = maxOrder + paymentToCopy.Order
                };
                if (!paymentToCopy.DepartmentAssociations.Any(e => !departmentIds.Contains(e.DepartmentId)))
                {
                    payment.CopyDepartmentAssociations(Context, paymentToCopy);
                }
                payment.Payslip = this;
                // Only daily payments get this check, and it runs after the payment has been
                // attached to this payslip.
                payment.CheckWorkingDays();
            }
            // Hourly payments zero both Hours and Amount when flagged, and otherwise copy them as
            // they are, without proportioning. IsAccrueAnnualLeave is carried over only for this
            // kind.
            foreach (var paymentToCopy in payslip.HourlyPayments)
            {
                var payment = new HourlyPayment
                {
                    Hours = paymentToCopy.IsZeroisedWhenRepeated ? decimal.Zero : paymentToCopy.Hours,
                    IsUsingStandardRate = paymentToCopy.IsUsingStandardRate,
                    HourlyRateId = paymentToCopy.HourlyRateId,
                    CustomRate = paymentToCopy.CustomRate,
                    CustomDescription = paymentToCopy.CustomDescription,
                    CustomIsOvertime = paymentToCopy.CustomIsOvertime,
                    Multiplier = paymentToCopy.Multiplier,
                    Amount = paymentToCopy.IsZeroisedWhenRepeated ? decimal.Zero : paymentToCopy.Amount,
                    IsPayeDeducted = paymentToCopy.IsPayeDeducted,
                    IsUscDeducted = paymentToCopy.IsUscDeducted,
                    IsEmployeePrsiDeducted = paymentToCopy.IsEmployeePrsiDeducted,
                    IsEmployerPrsiDeducted = paymentToCopy.IsEmployerPrsiDeducted,
                    IsAscDeducted = paymentToCopy.IsAscDeducted,
                    IsPensionDeducted = paymentToCopy.IsPensionDeducted,
                    IsAccrueAnnualLeave = paymentToCopy.IsAccrueAnnualLeave,
                    IsVisibleOnPayslip = paymentToCopy.IsVisibleOnPayslip,
                    DescriptionOnPayslip = paymentToCopy.DescriptionOnPayslip,
                    IsZeroisedWhenRepeated = paymentToCopy.IsZeroisedWhenRepeated,
                    Order = maxOrder + paymentToCopy.Order
                };
                if (!paymentToCopy.DepartmentAssociations.Any(e => !departmentIds.Contains(e.DepartmentId)))
                {
                    payment.CopyDepartmentAssociations(Context, paymentToCopy);
                }
                payment.Payslip = this;
            }
            foreach (var paymentToCopy in payslip.PiecePayments)
            {
                // For piece payments the Rate is always copied, while Units and Amount are
                // zeroised together when the payment is flagged.
                var payment = new PiecePayment
                {
                    PieceRateId = paymentToCopy.PieceRateId,
                    Units = paymentToCopy.IsZeroisedWhenRepeated ? decimal.Zero : paymentToCopy.Units,
                    Rate = paymentToCopy.Rate,
                    Amount = paymentToCopy.IsZeroisedWhenRepeated ? decimal.Zero : paymentToCopy.Amount,
                    IsPayeDeducted = paymentToCopy.IsPayeDeducted,
                    IsUscDeducted = paymentToCopy.IsUscDeducted,
                    IsEmployeePrsiDeducted = paymentToCopy.IsEmployeePrsiDeducted,
                    IsEmployerPrsiDeducted = paymentToCopy.IsEmployerPrsiDeducted,
                    IsAscDeducted = paymentToCopy.IsAscDeducted,
                    IsPensionDeducted = paymentToCopy.IsPensionDeducted,
                    IsVisibleOnPayslip = paymentToCopy.IsVisibleOnPayslip,
                    DescriptionOnPayslip = paymentToCopy.DescriptionOnPayslip,
                    IsZeroisedWhenRepeated = paymentToCopy.IsZeroisedWhenRepeated,
                    Order = maxOrder + paymentToCopy.Order
                };
                if (!paymentToCopy.DepartmentAssociations.Any(e => !departmentIds.Contains(e.DepartmentId)))
                {
                    payment.CopyDepartmentAssociations(Context, paymentToCopy);
                }
                payment.Payslip = this;
            }
            // Recalculation runs once, after all four kinds of payment have been attached, so the
            // payslip's totals include every copied item.
            Calculate(false, false, false);
        }

        /// <summary>
        /// Copies all tax settings from another payslip.
        /// </summary>
        /// <param name="fromPayslip">The payslip to copy settings from</param>
        /// <param name="overridePersistentSettings">If false, doesn't copy tax settings from employee that are persistent.</param>
        public void CopySettings(Payslip fromPayslip, bool overridePersistentSettings = false)
        {
            // Every settings group is written to this payslip and to each pre-paid payslip. The
            // persistence flags that decide whether a group is written are read from this payslip
            // only.
            var payslips = new Payslip[] { this }.Concat(GetPrePaidPayslips()).ToList();

            // This pattern repeats for each group. The group is copied when the caller forces an
            // override or when this payslip does not mark the group as persistent.
            if (overridePersistentSettings || !IsPayeSettingsPersistent)
            {
                foreach (var payslip in payslips)
                {
                    payslip.CalculationBasis = fromPayslip.CalculationBasis;
                    payslip.PayeStatus = fromPayslip.PayeStatus;
                    payslip.HasPayeMarginalRateRelief = fromPayslip.HasPayeMarginalRateRelief;
                    payslip.AnnualPayeCredit = fromPayslip.AnnualPayeCredit;
                    // The period credit is recomputed straight after the annual credit is
                    // assigned, because it is derived from the annual value. The same pairing
                    // applies to the cut-off point below.
                    Calculator.CalculatePeriodPayeCredit(payslip);
                    payslip.AnnualPayeCutOffPoint = fromPayslip.AnnualPayeCutOffPoint;
                    Calculator.CalculatePeriodPayeCutOffPoint(payslip);
                }
            }
            if (overridePersistentSettings || !IsUscSettingsPersistent)
            {
                foreach (var payslip in payslips)
                {
                    payslip.UscStatus = fromPayslip.UscStatus;
                    payslip.AnnualUscCutOffPoint1 = fromPayslip.AnnualUscCutOffPoint1;
                    // Each of the three USC cut-off points is assigned and then converted to its
                    // period value before the next one is handled.
                    Calculator.CalculatePeriodUscCutOffPoint1(payslip);
                    payslip.AnnualUscCutOffPoint2 = fromPayslip.AnnualUscCutOffPoint2;
                    Calculator.CalculatePeriodUscCutOffPoint2(payslip);
                    payslip.AnnualUscCutOffPoint3 = fromPayslip.AnnualUscCutOffPoint3;
                    Calculator.CalculatePeriodUscCutOffPoint3(payslip);
                }
            }
            if (overridePersistentSettings || !IsPrsiSettingsPersistent)
            {
                foreach (var payslip in payslips)
                {
                    payslip.PrsiStatus = fromPayslip.PrsiStatus;
                    payslip.PrsiType = fromPayslip.PrsiType;
                }
            }
            if (overridePersistentSettings || !IsLptSettingsPersistent)
            {
                foreach (var payslip in payslips)
                {
                    payslip.AnnualLpt = fromPayslip.AnnualLpt;
                }
            }
            if (overridePersistentSettings || !IsAscSettingsPersistent)
            {
                foreach (var payslip in payslips)
                {
                    payslip.AscCalculationMethod = fromPayslip.AscCalculationMethod;
                }
            }
            if (overridePersistentSettings || !IsSspSettingsPersistent)
            {
                foreach (var payslip in payslips)
                {
                    payslip.SspIsEligible = fromPayslip.SspIsEligible;
                    payslip.SspTypicalWeeklyPay = fromPayslip.SspTypicalWeeklyPay;
                    payslip.SspTypicalWorkingDaysPerWeek = fromPayslip.SspTypicalWorkingDaysPerWeek;
                }

            }
            if (overridePersistentSettings || !IsZeroPaySettingsPersistent)
            {
                foreach (var payslip in payslips)
                {
                    payslip.IsZeroPayTaxRefundWithheld = fromPayslip.IsZeroPayTaxRefundWithheld;
                }

            }
            if (overridePersistentSettings || !IsDailyRatePersistent)
            {
                foreach (var payslip in payslips)
                {
                    payslip.DailyRate = fromPayslip.DailyRate;
                }

            }
            if (overridePersistentSettings || !IsHourlyRatePersistent)
            {
                foreach (var payslip in payslips)
                {
                    payslip.HourlyRate = fromPayslip.HourlyRate;
                }

            }
            if (overridePersistentSettings || !IsDepartmentAssociationsPersistent)
            {
                foreach (var payslip in payslips)
                {
                    // Each target payslip discards its own associations and rebuilds them from
                    // fromPayslip.
                    payslip.CopyDepartmentAssociations(fromPayslip);
                }

            }
            if (overridePersistentSettings || !IsPreviousEmploymentPersistent)
            {
                foreach (var payslip in payslips)
                {
                    payslip.PreviousEmploymentPayeablePay = fromPayslip.PreviousEmploymentPayeablePay;
                    payslip.PreviousEmploymentPaye = fromPayslip.PreviousEmploymentPaye;
                    payslip.PreviousEmploymentUscablePay = fromPayslip.PreviousEmploymentUscablePay;
                    payslip.PreviousEmploymentUsc = fromPayslip.PreviousEmploymentUsc;
                    payslip.PreviousEmploymentAscablePay = fromPayslip.PreviousEmploymentAscablePay;
                    payslip.PreviousEmploymentAsc = fromPayslip.PreviousEmploymentAsc;
                    payslip.PreviousEmploymentEmergencyWeeks = fromPayslip.PreviousEmploymentEmergencyWeeks;
                    payslip.PreviousEmploymentSspAllowedDays = fromPayslip.PreviousEmploymentSspAllowedDays;
                }

            }
            if (overridePersistentSettings || !IsCsoSettingsPersistent)
            {
                foreach (var payslip in payslips)
                {
                    payslip.CsoJobType = fromPayslip.CsoJobType;
                    payslip.CsoRole = fromPayslip.CsoRole;
                    payslip.CsoHoursPerWeek = fromPayslip.CsoHoursPerWeek;
                    payslip.CsoIsMinimumWage = fromPayslip.CsoIsMinimumWage;
                    payslip.CsoIsExcluded = fromPayslip.CsoIsExcluded;
                }

            }
            if (overridePersistentSettings || !IsAeSettingsPersistent)
            {
                foreach (var payslip in payslips)
                {
                    payslip.AeEnrolmentStatus = fromPayslip.AeEnrolmentStatus;
                    payslip.AeEnrolmentDate = fromPayslip.AeEnrolmentDate;
                    payslip.AeEmployerContributionRate = fromPayslip.AeEmployerContributionRate;
                    payslip.AeEmployeeContributionRate = fromPayslip.AeEmployeeContributionRate;
                }
            }
        }

        /// <summary>
        /// Copies all department associations from another payslip.
        /// </summary>
        private void CopyDepartmentAssociations(Payslip payslip)
        {
            // ToList takes a snapshot because DeleteObject removes the entity from the live
            // collection. Removing items from a collection while it is being enumerated would
            // throw.
            foreach (var existingDepartmentAssociation in DepartmentAssociations.ToList())
            {
                Context.DeleteObject(existingDepartmentAssociation);
            }
            foreach (var departmentAssociationToCopy in payslip.DepartmentAssociations)
            {
                // The new association joins this payslip by setting Payslip = this, so the local
                // variable is never used afterwards. IsUpdating = false keeps each addition from
                // pushing department IDs to payments one at a time.
                var departmentAssociation = new PayslipDepartmentAssociation(true)
                {
                    Department = departmentAssociationToCopy.Department,
                    IsPrimary = departmentAssociationToCopy.IsPrimary,
                    Weighting = departmentAssociationToCopy.Weighting,
                    Payslip = this,
                    // Don't update the payment's department association IDs because this copy is part of a whole
                    IsUpdating = false
                };
            }
            // Once the full set has been rebuilt, each item with department associations re-copies
            // them from the payslip in a single pass.
            foreach (var paymentToCopyTo in IPayslipItemsWithDepartmentAssociations)
            {
                // Copy overridden department associations for all payments that have them.
                paymentToCopyTo.CopyPayslipDepartmentAssociations();
            }
        }

        /// <summary>
        /// Copies all tax settings from the payroll employee.
        /// </summary>
        /// <param name="overridePersistentSettings">If false, doesn't copy tax settings from employee that are persistent.</param>
        public void CopyEmployeeSettings(bool overridePersistentSettings = false)
        {
            // This follows the same group-by-group rule as CopySettings, but the source is the
            // employee record. This method has no SSP or AE groups, and the zero-pay setting is
            // taken from the employer.
            var payslips = new Payslip[] { this }.Concat(GetPrePaidPayslips()).ToList();
            if (overridePersistentSettings || !IsPayeSettingsPersistent)
            {
                foreach (var payslip in payslips)
                {
                    payslip.CalculationBasis = Employee.CalculationBasis;
                    payslip.PayeStatus = Employee.PayeStatus;
                    payslip.HasPayeMarginalRateRelief = Employee.HasPayeMarginalRateRelief;
                    payslip.AnnualPayeCredit = Employee.AnnualPayeCredit;
                    Calculator.CalculatePeriodPayeCredit(payslip);
                    payslip.AnnualPayeCutOffPoint = Employee.AnnualPayeCutOffPoint;
                    Calculator.CalculatePeriodPayeCutOffPoint(payslip);
                }
            }
            if (overridePersistentSettings || !IsUscSettingsPersistent)
            {
                foreach (var payslip in payslips)
                {
                    payslip.UscStatus = Employee.UscStatus;
                    payslip.AnnualUscCutOffPoint1 = Employee.AnnualUscCutOffPoint1;
                    Calculator.CalculatePeriodUscCutOffPoint1(payslip);
                    payslip.AnnualUscCutOffPoint2 = Employee.AnnualUscCutOffPoint2;
                    Calculator.CalculatePeriodUscCutOffPoint2(payslip);
                    payslip.AnnualUscCutOffPoint3 = Employee.AnnualUscCutOffPoint3;
                    Calculator.CalculatePeriodUscCutOffPoint3(payslip);
                }
            }
            if (overridePersistentSettings || !IsPrsiSettingsPersistent)
            {
                foreach (var payslip in payslips)
                {
                    payslip.PrsiStatus = Employee.PrsiStatus;
                    payslip.PrsiType = Employee.PrsiType;
                }
            }
            if (overridePersistentSettings || !IsLptSettingsPersistent)
            {
                foreach (var payslip in payslips)
                {
                    payslip.AnnualLpt = Employee.AnnualLpt;
                }
            }
            if (overridePersistentSettings || !IsAscSettingsPersistent)
            {
                foreach (var payslip in payslips)
                {
                    payslip.AscCalculationMethod = Employee.AscCalculationMethod;
                }
            }
            if (overridePersistentSettings || !IsZeroPaySettingsPersistent)
            {
                foreach (var payslip in payslips)
                {
                    // The zero-pay setting is read from Context.Employer, not from Employee.
                    payslip.IsZeroPayTaxRefundWithheld = Context.Employer.IsZeroPayTaxRefundWithheld;
                }
            }
            if (overridePersistentSettings || !IsDailyRatePersistent)
            {
                foreach (var payslip in payslips)
                {
                    payslip.DailyRate = Employee.DailyRate;
                }

            }
            if (overridePersistentSettings || !IsHourlyRatePersistent)
            {
                foreach (var payslip in payslips)
                {
                    payslip.HourlyRate = Employee.HourlyRate;
                }

            }
            if (overridePersistentSettings || !IsDepartmentAssociationsPersistent)
            {
                foreach (var payslip in payslips)
                {
                    // Each payslip rebuilds its associations from its own Employee, not from this
                    // payslip's employee.
                    payslip.CopyEmployeeDepartmentAssociations();
                }

            }
            if (overridePersistentSettings || !IsPreviousEmploymentPersistent)
            {
                foreach (var payslip in payslips)
                {
                    payslip.PreviousEmploymentPayeablePay = Employee.PreviousEmploymentPayeablePay;
                    payslip.PreviousEmploymentPaye = Employee.PreviousEmploymentPaye;
                    payslip.PreviousEmploymentUscablePay = Employee.PreviousEmploymentUscablePay;
                    payslip.PreviousEmploymentUsc = Employee.PreviousEmploymentUsc;
                    payslip.PreviousEmploymentAscablePay = Employee.PreviousEmploymentAscablePay;
                    payslip.PreviousEmploymentAsc = Employee.PreviousEmploymentAsc;
                    payslip.PreviousEmploymentEmergencyWeeks = Employee.PreviousEmploymentEmergencyWeeks;
                    payslip.PreviousEmploymentSspAllowedDays = Employee.PreviousEmploymentSspAllowedDays;
                }
            }
            if (overridePersistentSettings || !IsCsoSettingsPersistent)
            {
                foreach (var payslip in payslips)
                {
                    payslip.CsoJobType = Employee.CsoJobType;
                    payslip.CsoRole = Employee.CsoRole;
                    payslip.CsoHoursPerWeek = Employee.CsoHoursPerWeek;
                    payslip.CsoIsMinimumWage = Employee.CsoIsMinimumWage;
                    payslip.CsoIsExcluded = Employee.CsoIsExcluded;
                }

            }
        }

        /// <summary>
        /// Copies all department associations from the payroll employee.
        /// </summary>
        public void CopyEmployeeDepartmentAssociations()
        {
            // The snapshot is taken for the same reason as in CopyDepartmentAssociations: deleting
            // entities changes the live collection being iterated.
            foreach (var existingDepartmentAssociation in DepartmentAssociations.ToList())
            {
                Context.DeleteObject(existingDepartmentAssociation);
            }
            foreach (var departmentAssociationToCopy in Employee.DepartmentAssociations)
            {
                var departmentAssociation = new PayslipDepartmentAssociation(true)
                {
                    Department = departmentAssociationToCopy.Department,
                    IsPrimary = departmentAssociationToCopy.IsPrimary,
                    Weighting = departmentAssociationToCopy.Weighting,
                    Payslip = this,
                    // Don't update the payment's department association IDs because this copy is part of a whole
                    IsUpdating = false
                };
            }
            foreach (var paymentToCopyTo in IPayslipItemsWithDepartmentAssociations)
            {
                // Copy overridden department associations for all payments that have them.
                paymentToCopyTo.CopyPayslipDepartmentAssociations();
            }
        }

        public bool IsCalculationDisabled { get; set; }

        #region IPayslip interface

        /// <summary>
        /// The calendar start is taken from the period's type rather than from the employer record.
        /// </summary>
        public System.DateTime StartOfEmployerCalendar
        {
            get
            {
                return PeriodType.StartOfCalendar;
            }
        }

        /// <summary>
        /// These explicit IPayslip members expose the previous-employment figures and the
        /// PreCumulative totals under the interface's names. They can only be reached through an
        /// IPayslip reference.
        /// </summary>
        decimal IPayslip.PayeInPreviousEmployment
        {
            get
            {
                return PreviousEmploymentPaye;
            }
        }

        decimal IPayslip.PayeAlreadyPaid
        {
            get
            {
                return PreCumulativePaye;
            }
        }

        decimal IPayslip.UscInPreviousEmployment
        {
            get
            {
                return PreviousEmploymentUsc;
            }
        }

        decimal IPayslip.UscAlreadyPaid
        {
            get
            {
                return PreCumulativeUsc;
            }
        }

        decimal IPayslip.AscInPreviousEmployment
        {
            get
            {
                return PreviousEmploymentAsc;
            }
        }

        decimal IPayslip.AscAlreadyPaid
        {
            get
            {
                return PreCumulativeAsc;
            }
        }

        /// <summary>
        /// Gets the type of the period in which this payslip is calculated.
        /// </summary>
        public PeriodType PeriodType
        {
            get { return Period.Type; }
        }

        /// <summary>
        /// Gets the start date of the period.
        /// </summary>
        public System.DateTime PeriodStartDate
        {
            get { return Period.StartDate; }
        }

        /// <summary>
        /// Gets the end date of the period.
        /// </summary>
        public System.DateTime PeriodEndDate
        {
            get { return Period.EndDate; }
        }

        /// <summary>
        /// Gets the number of the period in the year (starts at 0).
        /// </summary>
        public int PeriodNumber
        {
            get { return Period.Number; }
        }

        /// <summary>
        /// Gets the number of the period (starts at 1).
        /// </summary>
        public int RelativePeriodNumber
        {
            get
            {
                // Converts the zero-based period number into a count relative to the employee's
                // start period. For example, Period.Number 5 and a start period number of 3 give
                // (5 + 1) − 3 = 3.
                return (Period.Number + 1) - Employee.GetStartPeriodNumber();
            }
        }

        /// <summary>
        /// Returns true iff this is the last period of the year and the period is a workly period.
        /// </summary>
        public bool IsWeek53
        {
            get { return Period.IsWeek53(); }
        }

        /// <summary>
        /// Returns a leaver payslip only when this payslip falls after the employee left and the
        /// most recently closed leaver payslip ends strictly before this period does. An equal end
        /// date or a missing leaver payslip yields null.
        /// </summary>
        IPayslip IPayslip.GetPreviousLeaverPayslip()
        {
            if (!IsAfterLeaving)
            {
                return null;
            }
            var leaverPayslip = Employee.GetMostRecentlyClosedLeaverPayslip();
            if (leaverPayslip == null || leaverPayslip.Period.EndDate >= Period.EndDate)
            {
                return null;
            }
            return leaverPayslip;
        }

        System.DateTime IPayslip.GetPayDate()
        {
            // The workings calculator receives the estimated pay date, not a stored date.
            return GetEstimatedPayDate();
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public decimal ShareBasedRemuneration { get; private set; }

        /// <summary>
        /// Gets the amount of the directors' fees included in this payslip.
        /// </summary>
        decimal IPayslip.DirectorsFees
        {
            get
            {
                // Only directors' fee additions that also have employee PRSI deducted are counted.
                // With no such additions, Sum returns 0.
                return Additions.Where(e => e.SpecialType == AdditionSpecialType.DirectorsFees && e.IsEmployeePrsiDeducted).Sum(e => e.Amount);
            }
        }

        #endregion

        #region IPayslipOrEmployee interface

        Belvovan.IE.Workings.PeriodType Belvovan.IE.Workings.IPayslipOrEmployee.PeriodType
        {
            get
            {
                return Period.PayrollPeriodType;
            }
        }

        Belvovan.IE.Workings.CalculationBasis Belvovan.IE.Workings.IPayslipOrEmployee.CalculationBasis
        {
            get
            {
                // Any basis other than WeekOne or Cumulative maps to Emergency.
                if (CalculationBasis == BrightPay.Data.CalculationBasis.WeekOne)
                {
                    // The data model's WeekOne basis is passed to the workings as PeriodOne; the
                    // period type is not checked.
                    return Belvovan.IE.Workings.CalculationBasis.PeriodOne;
                }
                else if (CalculationBasis == BrightPay.Data.CalculationBasis.Cumulative)
                {
                    return Belvovan.IE.Workings.CalculationBasis.Cumulative;
                }
                return Belvovan.IE.Workings.CalculationBasis.Emergency;
            }
        }

        public bool HasPayeExclusionOrder
        {
            get
            {
                // Both exclusion-order statuses count here, so a payslip with an A1 certificate
                // also reports an exclusion order.
                return PayeStatus == PayeStatus.ExclusionOrder || PayeStatus == PayeStatus.ExclusionOrderWithA1;
            }
        }

        public bool HasA1Certificate
        {
            get
            {
                return PayeStatus == PayeStatus.ExclusionOrderWithA1;
            }
        }

        public bool IsExemptFromUsc
        {
            get
            {
                return UscStatus == UscStatus.Exempt;
            }
        }

        public bool IsExemptFromPrsi
        {
            get
            {
                // Any PRSI status other than Ordinary is treated as exempt.
                return PrsiStatus != PrsiStatus.Ordinary;
            }
        }

        public PrsiClass PayrollPrsiClass
        {
            get
            {
                return PrsiType.ToPrsiClass();
            }
        }

        public PrsiSubclass EmployeePrsiSubclass
        {
            internal get
            {
                // The subclass is resolved from its name and the estimated pay date on first read,
                // then cached in _employeePrsiSubclass. Later reads return the cached value even
                // if the name or pay date changes, until the setter replaces it. Assigning null
                // makes the next read resolve it again.
                return _employeePrsiSubclass ?? (_employeePrsiSubclass = Constants.Prsi.GetSubclass(EmployeePrsiSubclassName, GetEstimatedPayDate()));
            }
            set
            {
                _employeePrsiSubclass = value;
            }
        }

        /// <summary>
        /// This property is public to set but readable only inside this class.
        /// </summary>
        public PrsiSubclass EmployerPrsiSubclass
        {
            private get;
            set;
        }

        /// <summary>
        /// NotApplicable and the two pre-2013 schemes map one-to-one. Every other value falls
        /// through to PostJuly2013Scheme.
        /// </summary>
        public Belvovan.IE.Workings.AscCalculationMethod PayrollAscCalculationMethod
        {
            get
            {
                if (AscCalculationMethod == BrightPay.Data.AscCalculationMethod.NotApplicable)
                {
                    return Belvovan.IE.Workings.AscCalculationMethod.NotApplicable;
                }
                else if (AscCalculationMethod == BrightPay.Data.AscCalculationMethod.Pre2013SatScheme)
                {
                    return Belvovan.IE.Workings.AscCalculationMethod.Pre2013SatScheme;
                }
                else if (AscCalculationMethod == BrightPay.Data.AscCalculationMethod.Pre2013FatScheme)
                {
                    return Belvovan.IE.Workings.AscCalculationMethod.Pre2013FatScheme;
                }
                return Belvovan.IE.Workings.AscCalculationMethod.PostJuly2013Scheme;
            }
        }

        public decimal BeforeLptDeductions
        {
            get
            {
                // Counts only deductions taken before LPT and before none of the earlier charges.
                // For example, a deduction flagged before both PAYE and LPT is excluded, while one
                // flagged only before LPT is summed.
                return Deductions.Where(e => !e.IsDeductedBeforePaye && !e.IsDeductedBeforeEmployeePrsi && !e.IsDeductedBeforeEmployerPrsi &&
                    !e.IsDeductedBeforeUsc && !e.IsDeductedBeforeAsc && e.IsDeductedBeforeLpt).Sum(e => e.Amount);
            }
        }

        public bool IsRecordingStepByStepInstructions { get; set; }
        public List<StepByStepInstructionSet> StepByStepInstructionSets { get; set; }

        #endregion
    }
}
