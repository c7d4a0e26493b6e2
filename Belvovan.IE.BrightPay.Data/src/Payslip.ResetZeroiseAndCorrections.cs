/*
 * Resets scheduled payslips, checks whether earlier accepted PSR and AECS submissions still match
 * the payslip's figures, reacts when those submissions are accepted or undone, and zeroises or
 * removes pay items. The two correction checks work the same way. Each takes the most recent
 * sent-and-accepted association, deserialises its stored request JSON and finds the line with the
 * association's LineItemId. It then compares that line with totals summed over this payslip and
 * those from GetThisAndPrePaidPayslips, and sets the status to Accepted or CorrectionNotSent.
 * Zeroise turns calculation off while it edits items, then calls Calculate once if anything was
 * touched.
 */
#region

using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using Newtonsoft.Json;
using Belvovan.IE.BrightPay.Data.Naersa;
using Belvovan.IE.BrightPay.Data.Ros;
using Belvovan.IE.Workings;

#endregion

namespace Belvovan.IE.BrightPay.Data
{
    public partial class Payslip : EntityObject,
        IPayslip
    {
        #region Reset

        /// <summary>
        /// Only scheduled payslips are affected. This clears every settings-persistence flag,
        /// unfreezes pre-cumulatives, clears PrePayingPeriodNumber and returns both statuses to
        /// Pending. It then deletes department associations and payslip items and clears the dates.
        /// </summary>
        internal void Reset()
        {
            if(!IsScheduled)
            {
                return;
            }
            IsPayeSettingsPersistent = IsUscSettingsPersistent = IsPrsiSettingsPersistent = IsLptSettingsPersistent = IsAscSettingsPersistent = IsSspSettingsPersistent = IsZeroPaySettingsPersistent = IsDailyRatePersistent = IsHourlyRatePersistent = IsDepartmentAssociationsPersistent = IsPreviousEmploymentPersistent = IsCsoSettingsPersistent = IsAeSettingsPersistent = false;
            IsPreCumulativesFrozen = false;
            PrePayingPeriodNumber = null;
            RpnStatus = RpnStatus.Pending;
            AepnStatus = AepnStatus.Pending;
            // ToList builds a list first, so deleting through the context does not alter the
            // collection being enumerated; the same pattern is used in every deletion loop below.
            foreach(var item in DepartmentAssociations.ToList())
            {
                Context.DeleteObject(item);
            }
            // Each item's department associations are removed before the items themselves are
            // deleted in the next loop.
            foreach(var item in IPayslipItemsWithDepartmentAssociations.ToList())
            {
                item.DeleteDepartmentAssociations(Context);
            }
            foreach(var item in IPayslipItems.ToList())
            {
                Context.DeleteObject(item);
            }
            PayDate = CloudAvailabilityDate = null;
        }

        #endregion

        #region PreDamp

        /// <summary>
        /// Returns true only when the payslip is open, not scheduled and has
        /// PreviouslyFinalisedToDate. The employee must also have a scheduled payslip whose period
        /// ends exactly on that date, in a different period. Example: PreviouslyFinalisedToDate is
        /// the end of week 5 and a scheduled week 5 payslip exists, so an open week 7 payslip gives
        /// true; if that scheduled payslip were in this payslip's own period, the result is false.
        /// </summary>
        public bool IsFastForwardable()
        {
            if(!IsOpen || IsScheduled || !PreviouslyFinalisedToDate.HasValue)
            {
                return false;
            }
            // If several scheduled payslips end on that date, the first found is used.
            var olderPayslip = Employee.Payslips.FirstOrDefault(e => e.IsScheduled && e.Period.EndDate == PreviouslyFinalisedToDate.Value);
            if(olderPayslip == null)
            {
                return false;
            }
            return Period != olderPayslip.Period;
        }

        #region IsCustomisingPsr

        public bool IsCustomisingPsr
        {
            get => _isCustomisingPsr;
            // The setter raises the change notification on every assignment, even when the value
            // is unchanged.
            set
            {
                _isCustomisingPsr = value;
                OnPropertyChanged("IsCustomisingPsr");
            }
        }

        #endregion IsCustomisingPsr

        /// <summary>
        /// Runs only for payslips that are not open and whose status is Accepted or
        /// CorrectionNotSent. Its result can move the status in either direction, so a later edit
        /// that restores the submitted figures returns it to Accepted.
        /// </summary>
        internal void CheckIfPsrCorrectionIsDue()
        {
            if(IsOpen || (PsrStatus != PsrStatus.Accepted && PsrStatus != PsrStatus.CorrectionNotSent))
            {
                return;
            }
            // The latest by DateSent among associations that have both a sent and an accepted
            // date; manual submissions are left untouched.
            PsrPayslipAssociation lastAcceptedPsrAssociation = PsrAssociations.Where(e => e.DateSent.HasValue && e.DateAccepted.HasValue).OrderByDescending(e => e.DateSent).FirstOrDefault();
            if(lastAcceptedPsrAssociation == null || lastAcceptedPsrAssociation.Psr.IsManual)
            {
                return;
            }
            // If the JSON deserialises to null, or no line carries the association's LineItemId
            // (exact, case-sensitive match), the status stays as it is.
            PsrRequest psrJson = JsonConvert.DeserializeObject<PsrRequest>(lastAcceptedPsrAssociation.Psr.RequestJson);
            PsrPayslipRequest prevPayslip = psrJson?.Payslips.FirstOrDefault(e => string.Equals(e.LineItemId, lastAcceptedPsrAssociation.LineItemId, StringComparison.Ordinal));
            if(prevPayslip == null)
            {
                return;
            }
            // A deletion request in this period, made strictly after the accepted submission was
            // sent and listing its line item, means that submission no longer stands. The status
            // becomes NotSent and no figures are compared.
            if(Period.Psrs.Any(e => e.IsDeletion && e.RequestDateTime != null && e.RequestDateTime.Value > lastAcceptedPsrAssociation.DateSent && e.GetLineItemIdsToDelete().Contains(prevPayslip.LineItemId)))
            {
                PsrStatus = PsrStatus.NotSent;
                return;
            }

            // The single submitted line is compared with sums over every payslip in this list.
            // Example: gross figures of 500 and 300 match a submitted 800.
            List<Payslip> thisAndPrePaidPayslips = GetThisAndPrePaidPayslips().ToList();
            // Gross for this comparison adds before-liability deductions and notional pay to
            // GrossPay.
            bool isGrossPayMatch = thisAndPrePaidPayslips.Sum(e => e.GrossPay + e.SumOfBeforeLiabilityDeductions + e.NotionalPay) == prevPayslip.GrossPay;
            bool isIncomeTaxMatch = thisAndPrePaidPayslips.Sum(e => e.Paye) == prevPayslip.Tax;
            // A missing figure in the request counts as zero through GetValueOrDefault.
            bool isEmployeePrsiMatch = thisAndPrePaidPayslips.Sum(e => e.EmployeePrsi) == prevPayslip.EmployeePrsi.GetValueOrDefault();
            bool isEmployerPrsiMatch = thisAndPrePaidPayslips.Sum(e => e.EmployerPrsi) == prevPayslip.EmployerPrsi.GetValueOrDefault();
            // Insurable weeks are summed over the request's PRSI class entries, with null weeks
            // counted as 0; with no class entries the expected value is 0.
            bool isInsurableWeeksMatch = thisAndPrePaidPayslips.Sum(e => e.InsurableWeeks) == (prevPayslip.PrsiClasses.Any() ? prevPayslip.PrsiClasses.Sum(e => (decimal?)e.InsurableWeeks.GetValueOrDefault()).GetValueOrDefault() : 0);
            bool isUscMatch = thisAndPrePaidPayslips.Sum(e => e.Usc) == prevPayslip.Usc.GetValueOrDefault();
            bool isLptMatch = thisAndPrePaidPayslips.Sum(e => e.Lpt) == prevPayslip.Lpt.GetValueOrDefault();

            // The payslips' TotalPensionForPsr is compared with the sum of the eight employee and
            // employer pension fields in the request.
            bool isPensionMatch = thisAndPrePaidPayslips.Sum(e => e.TotalPensionForPsr) == prevPayslip.EmployeePrsa.GetValueOrDefault()
                                  + prevPayslip.EmployerPrsa.GetValueOrDefault()
                                  + prevPayslip.EmployeeRbs.GetValueOrDefault()
                                  + prevPayslip.EmployerRbs.GetValueOrDefault()
                                  + prevPayslip.EmployeeRac.GetValueOrDefault()
                                  + prevPayslip.EmployeeAvc.GetValueOrDefault()
                                  + prevPayslip.EmployeePepp.GetValueOrDefault()
                                  + prevPayslip.EmployerPepp.GetValueOrDefault();
            // A mismatch occurs when the starter flag disagrees with whether the request had a
            // StartDate, or when both dates exist and differ. If the employee has no StartDate
            // while the request has one, no mismatch is raised.
            bool isStartMismatch = IsStarter && prevPayslip.StartDate == null
                                || !IsStarter && prevPayslip.StartDate != null
                                || IsStarter && Employee.StartDate != null && prevPayslip.StartDate != null && Employee.StartDate.Value != prevPayslip.StartDate.Value;
            bool isLeaveMismatch = IsLeaver && prevPayslip.LeaveDate == null
                                || !IsLeaver && prevPayslip.LeaveDate != null
                                || IsLeaver && Employee.LeaveDate != null && prevPayslip.LeaveDate != null && Employee.LeaveDate.Value != prevPayslip.LeaveDate.Value;

            // All comparisons use exact decimal equality, so tax of 100.00 against a submitted
            // 100.01 already gives CorrectionNotSent.
            PsrStatus = !(isIncomeTaxMatch && isEmployeePrsiMatch
                          && isEmployerPrsiMatch && isInsurableWeeksMatch
                          && isUscMatch && isLptMatch
                          && isPensionMatch
                          && !isStartMismatch
                          && !isLeaveMismatch
                          && isGrossPayMatch) ? PsrStatus.CorrectionNotSent : PsrStatus.Accepted;
        }

        /// <summary>
        /// Pre-cumulatives are frozen only when the status is Accepted and a previous payslip
        /// exists.
        /// </summary>
        internal void OnPsrAccepted()
        {
            if(PsrStatus != PsrStatus.Accepted)
            {
                return;
            }
            if(PreviousPayslip != null)
            {
                IsPreCumulativesFrozen = true;
            }
        }

        /// <summary>
        /// Does nothing while the status is still Accepted. Otherwise it unfreezes pre-cumulatives
        /// and recalculates; after a deletion it also sets IsForceUniqueLineItemIdOnPsr.
        /// </summary>
        internal void OnPsrUndone(bool isDeletion)
        {
            if(PsrStatus == PsrStatus.Accepted)
            {
                return;
            }
            IsPreCumulativesFrozen = false;
            if(isDeletion)
            {
                IsForceUniqueLineItemIdOnPsr = true;
            }
            Calculate();
        }

        #region IsCustomisingAecs

        public bool IsCustomisingAecs
        {
            get => _isCustomisingAecs;
            // The setter raises the change notification on every assignment.
            set
            {
                _isCustomisingAecs = value;
                OnPropertyChanged("IsCustomisingAecs");
            }
        }

        #endregion IsCustomisingAecs

        /// <summary>
        /// Same flow as the PSR check, but only employee and employer contributions are compared.
        /// </summary>
        internal void CheckIfAecsCorrectionIsDue()
        {
            if(IsOpen || AecsStatus != AecsStatus.Accepted && AecsStatus != AecsStatus.CorrectionNotSent)
            {
                return;
            }
            AecsPayslipAssociation lastAcceptedAecsAssociation = AecsAssociations.Where(e => e.DateSent.HasValue && e.DateAccepted.HasValue).OrderByDescending(e => e.DateSent).FirstOrDefault();
            if(lastAcceptedAecsAssociation == null || lastAcceptedAecsAssociation.Aecs.IsManual)
            {
                return;
            }
            // Any missing level of the deserialised request gives null, which leaves the status
            // unchanged.
            UploadAecsRequestData.ContributionDataItem contribution = JsonConvert.DeserializeObject<UploadAecsRequestData>(lastAcceptedAecsAssociation.Aecs.RequestJson)?.Data?.ContributionRequestBody?.ContributionDataset?.FirstOrDefault(e => string.Equals(e.LineItemId, lastAcceptedAecsAssociation.LineItemId, StringComparison.Ordinal));
            if(contribution == null)
            {
                return;
            }
            // A later deletion request that covers this contribution's line item sets NotSent and
            // skips the comparison.
            if(Period.Aecss.Any(e => e.IsDeletion && e.RequestDateTime != null && e.RequestDateTime.Value > lastAcceptedAecsAssociation.DateSent && e.GetLineItemIdsToDelete().Contains(contribution.LineItemId)))
            {
                AecsStatus = AecsStatus.NotSent;
                return;
            }

            List<Payslip> thisAndPrePaidPayslips = GetThisAndPrePaidPayslips().ToList();
            // Both summed contributions must equal the submitted values exactly; otherwise a
            // correction is due.
            AecsStatus = thisAndPrePaidPayslips.Sum(e => e.AeEmployeeContribution) == contribution.EmployeeContribution && thisAndPrePaidPayslips.Sum(e => e.AeEmployerContribution) == contribution.EmployerContribution ? AecsStatus.Accepted : AecsStatus.CorrectionNotSent;
        }

        /// <summary>
        /// Locks AE amounts whatever the current status is, with no status check before it.
        /// </summary>
        internal void OnAecsAccepted()
        {
            LockAeAmounts();
        }

        /// <summary>
        /// Does nothing while the status is still Accepted. After a deletion it forces a unique
        /// line item id and leaves AE amounts locked. Otherwise it unlocks them, which already runs
        /// Calculate before the Calculate call below.
        /// </summary>
        internal void OnAecsUndone(bool isDeletion)
        {
            if(AecsStatus == AecsStatus.Accepted)
            {
                return;
            }
            if(isDeletion)
            {
                IsForceUniqueLineItemIdOnAecs = true;
            }
            else
            {
                UnlockAeAmounts();
            }
            Calculate();
        }

        public void LockAeAmounts()
        {
            IsAeAmountsLocked = true;
        }

        /// <summary>
        /// Unlocking recalculates immediately, while locking does not.
        /// </summary>
        public void UnlockAeAmounts()
        {
            IsAeAmountsLocked = false;
            Calculate();
        }

        /// <summary>
        /// True only when AE enrolment is Active and the amounts are currently locked.
        /// </summary>
        public bool IsAeUnlockable()
        {
            return AeEnrolmentStatus == AeEnrolmentStatus.Active && IsAeAmountsLocked;
        }

        #endregion

        #region Other

        /// <summary>
        /// For each category selected in settings, either deletes the items along with their
        /// department associations, or keeps them with their quantities or amounts set to zero.
        /// Calculation stays disabled during these edits and runs once at the end if any category
        /// with items was processed.
        /// </summary>
        internal void Zeroise(ZeroisePayslipSettings settings)
        {
            bool isCalculationRequired = false;
            IsCalculationDisabled = true;
            // A Removed flag matters only when the matching Zeroised flag is set. For example,
            // IsPeriodPayRemoved alone changes nothing.
            if(settings.IsPeriodPayZeroised && PeriodPayments.Any())
            {
                foreach(var item in PeriodPayments.ToList())
                {
                    if(settings.IsPeriodPayRemoved)
                    {
                        item.DeleteDepartmentAssociations(Context);
                        Context.DeleteObject(item);
                    }
                    else
                    {
                        item.Amount = decimal.Zero;
                    }
                }
                isCalculationRequired = true;
            }
            if(settings.IsRegularDailyPayZeroised)
            {
                // Daily and hourly payments are split into regular and overtime by IsOvertime, and
                // each group has its own settings.
                if(DailyPayments.Any(e => !e.IsOvertime))
                {
                    foreach(var item in DailyPayments.Where(e => !e.IsOvertime).ToList())
                    {
                        if(settings.IsRegularDailyPayRemoved)
                        {
                            item.DeleteDepartmentAssociations(Context);
                            Context.DeleteObject(item);
                        }
                        else
                        {
                            // Zeroed daily items also have IsUsingWorkingDays cleared, while
                            // zeroed hourly items only have Hours reset.
                            item.IsUsingWorkingDays = false;
                            item.Days = decimal.Zero;
                        }
                    }
                    isCalculationRequired = true;
                }
            }
            if(settings.IsOvertimeDailyPayZeroised)
            {
                if(DailyPayments.Any(e => e.IsOvertime))
                {
                    foreach(var item in DailyPayments.Where(e => e.IsOvertime).ToList())
                    {
                        if(settings.IsOvertimeDailyPayRemoved)
                        {
                            item.DeleteDepartmentAssociations(Context);
                            Context.DeleteObject(item);
                        }
                        else
                        {
                            item.IsUsingWorkingDays = false;
                            item.Days = decimal.Zero;
                        }
                    }
                    isCalculationRequired = true;
                }
            }
            if(settings.IsRegularHourlyPayZeroised)
            {
                if(HourlyPayments.Any(e => !e.IsOvertime))
                {
                    foreach(var item in HourlyPayments.Where(e => !e.IsOvertime).ToList())
                    {
                        if(settings.IsRegularHourlyPayRemoved)
                        {
                            item.DeleteDepartmentAssociations(Context);
                            Context.DeleteObject(item);
                        }
                        else
                        {
                            item.Hours = decimal.Zero;
                        }
                    }
                    isCalculationRequired = true;
                }
            }
            if(settings.IsOvertimeHourlyPayZeroised)
            {
                if(HourlyPayments.Any(e => e.IsOvertime))
                {
                    foreach(var item in HourlyPayments.Where(e => e.IsOvertime).ToList())
                    {
                        if(settings.IsOvertimeHourlyPayRemoved)
                        {
                            item.DeleteDepartmentAssociations(Context);
                            Context.DeleteObject(item);
                        }
                        else
                        {
                            item.Hours = decimal.Zero;
                        }
                    }
                    isCalculationRequired = true;
                }
            }
            if(settings.IsPiecePayZeroised && PiecePayments.Any())
            {
                foreach(var item in PiecePayments.ToList())
                {
                    if(settings.IsPiecePayRemoved)
                    {
                        item.DeleteDepartmentAssociations(Context);
                        Context.DeleteObject(item);
                    }
                    else
                    {
                        item.Units = decimal.Zero;
                    }
                }
                isCalculationRequired = true;
            }
            // Unlike the other categories, there is no Any() check here, so selecting additions
            // forces a recalculation even when there are none.
            if(settings.IsAdditionsZeroised)
            {
                foreach(var item in Additions.ToList())
                {
                    if(settings.IsAdditionsRemoved)
                    {
                        item.DeleteDepartmentAssociations(Context);
                        Context.DeleteObject(item);
                    }
                    else
                    {
                        item.Amount = decimal.Zero;
                    }
                }
                isCalculationRequired = true;
            }
            if(settings.IsDeductionsZeroised && Deductions.Any())
            {
                foreach(var item in Deductions.ToList())
                {
                    if(settings.IsDeductionsRemoved)
                    {
                        item.DeleteDepartmentAssociations(Context);
                        Context.DeleteObject(item);
                    }
                    else
                    {
                        item.Amount = decimal.Zero;
                    }
                }
                isCalculationRequired = true;
            }
            if(settings.IsPensionSchemeDeductionsZeroised && PensionSchemeDeductions.Any())
            {
                foreach(var item in PensionSchemeDeductions.ToList())
                {
                    if(settings.IsPensionSchemeDeductionsRemoved)
                    {
                        item.DeleteDepartmentAssociations(Context);
                        Context.DeleteObject(item);
                    }
                    else
                    {
                        // All three pension contribution fields are zeroed, including the
                        // additional voluntary contribution.
                        item.EmployeeContribution = item.EmployeeAdditionalVoluntaryContribution = item.EmployerContribution = decimal.Zero;
                    }
                }
                isCalculationRequired = true;
            }
            if(settings.IsSavingsSchemeTransactionsZeroised && SavingsSchemeTransactions.Any())
            {
                foreach(var item in SavingsSchemeTransactions.ToList())
                {
                    if(settings.IsSavingsSchemeTransactionsRemoved)
                    {
                        item.DeleteDepartmentAssociations(Context);
                        Context.DeleteObject(item);
                    }
                    else
                    {
                        // Both contributions and both withdrawals are zeroed for employee and
                        // employer.
                        item.EmployeeContribution = item.EmployeeWithdrawl = item.EmployerContribution = item.EmployerWithdrawl = decimal.Zero;
                    }
                }
                isCalculationRequired = true;
            }
            // Calculation is re-enabled before the single Calculate call that follows.
            IsCalculationDisabled = false;
            if(isCalculationRequired)
            {
                Calculate();
            }
        }

        #endregion
    }
}
