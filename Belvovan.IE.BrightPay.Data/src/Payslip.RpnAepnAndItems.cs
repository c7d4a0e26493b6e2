/*
 * Compares an open payslip with the Rpn and Aepn notifications stored for its employee and builds
 * per-field update previews, then uses those previews to set the payslip's RpnStatus and
 * AepnStatus. The Check methods call GetRpn or GetAepn to judge whether the notification arrived
 * in time for this payslip, then enumerate the matching preview method: Pending if it yields any
 * difference, Matched if it yields none. Both preview methods are lazy iterators, so they do no
 * work until enumerated, and Any() stops at the first difference. The file also exposes typed,
 * lazily concatenated views over the payslip's item collections, and pass-through employee name
 * properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.IE.BrightPay.Data.Naersa;
using Belvovan.IE.BrightPay.Data.Ros;
using Belvovan.IE.Workings;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class Payslip : EntityObject, Belvovan.IE.Workings.IPayslip, Belvovan.IE.Workings.IPayslipOrEmployee, IPayslipOrEmployee, IEntityWithContext, IEntityWithDepartmentAssociations, IEntity, IEntityWithHourlyRate, IEntityWithDailyRate, IReportRecordSource, IOnSaving, IHasCollectionTracking, ICloudPayslip, INotifyPropertyChanging, INotifyPropertyChanged, IBankPayment
    {
        /// <summary>
        /// Yields one preview per field whose payslip value differs from the Rpn result, each
        /// carrying the current and the notified value. Nothing is yielded for a closed or
        /// scheduled payslip, or when there is no Rpn or no result. Because this is an iterator,
        /// these checks run only when the sequence is enumerated, and again on every enumeration.
        /// </summary>
        internal IEnumerable<RpnUpdateFieldActionPreview> GetRpnActionPreviews()
        {
            if (!IsOpen || IsScheduled)
                yield break;

            Rpn rpn = GetRpn();
            if (rpn == null)
                yield break;

            // A "no Rpn" notification has no result to compare against, so the only possible
            // preview moves the calculation basis to Emergency. Every other field check is
            // skipped.
            if (rpn.IsNoRpn)
            {
                if (CalculationBasis != CalculationBasis.Emergency)
                    yield return new RpnUpdateFieldActionPreview(rpn, this, RpnField.CalculationBasis, CalculationBasis, CalculationBasis.Emergency);
                yield break;
            }

            RpnResult rpnResult = rpn.RpnResult;
            if (rpnResult == null)
                yield break;

            // A PPS change is proposed only when the result shows a renumbering. For example, if
            // the employee holds A and the result's current number is B with previous number A,
            // the preview is A to B. If the previous number is empty, or matches nothing, no PPS
            // preview is produced. The comparisons ignore case.
            if (!string.Equals(Employee.PpsNumber, rpnResult.EmployeeId.PpsNumber, StringComparison.OrdinalIgnoreCase) &&
                !string.IsNullOrEmpty(rpnResult.PreviousPpsNumber) &&
                string.Equals(Employee.PpsNumber, rpnResult.PreviousPpsNumber, StringComparison.OrdinalIgnoreCase))
            {
                yield return new RpnUpdateFieldActionPreview(rpn, this, RpnField.PpsNumber, Employee.PpsNumber, rpnResult.EmployeeId.PpsNumber);
            }

            // The employment ID is compared only when the employee's PPS number matches the
            // result's current or previous number. A null employment ID in the result never
            // produces a preview. Unlike the PPS checks, this string comparison is case-sensitive.
            if (string.Equals(Employee.PpsNumber, rpnResult.EmployeeId.PpsNumber, StringComparison.OrdinalIgnoreCase) ||
                (!string.IsNullOrEmpty(rpnResult.PreviousPpsNumber) &&
                string.Equals(Employee.PpsNumber, rpnResult.PreviousPpsNumber, StringComparison.OrdinalIgnoreCase)))
            {
                if (rpnResult.EmployeeId.EmploymentId != null &&
                    !string.Equals(Employee.EmploymentId, rpnResult.EmployeeId.EmploymentId))
                {
                    yield return new RpnUpdateFieldActionPreview(rpn, this, RpnField.EmploymentID, Employee.EmploymentId, rpnResult.EmployeeId.EmploymentId);
                }
            }
            
            if (CalculationBasis != rpnResult.CalculationBasis)
                yield return new RpnUpdateFieldActionPreview(rpn, this, RpnField.CalculationBasis, CalculationBasis, rpnResult.CalculationBasis);

            if (HasPayeExclusionOrder != rpnResult.HasExclusionOrder)
                yield return new RpnUpdateFieldActionPreview(rpn, this, RpnField.HasPayeExclusionOrder, HasPayeExclusionOrder, rpnResult.HasExclusionOrder);

            if (AnnualPayeCredit != rpnResult.AnnualTaxCredits)
                yield return new RpnUpdateFieldActionPreview(rpn, this, RpnField.AnnualPayeCredit, AnnualPayeCredit, rpnResult.AnnualTaxCredits);

            // The PAYE cut-off comes from the first tax rate only. When the result has no tax
            // rates, the check is skipped rather than failing on the index.
            if (rpnResult.TaxRates.Count > 0 && AnnualPayeCutOffPoint != rpnResult.TaxRates[0].AnnualCutOff)
                yield return new RpnUpdateFieldActionPreview(rpn, this, RpnField.AnnualPayeCutOffPoint, AnnualPayeCutOffPoint, rpnResult.TaxRates[0].AnnualCutOff);

            if (IsExemptFromUsc != rpnResult.IsExemptFromUsc)
                yield return new RpnUpdateFieldActionPreview(rpn, this, RpnField.IsExemptFromUsc, IsExemptFromUsc, rpnResult.IsExemptFromUsc);

            // These locals share the property names, so this-qualified names refer to the
            // payslip's own values and unqualified names refer to the values derived from the
            // result.
            decimal AnnualUscCutOffPoint1 = rpnResult.GetUscCutOffPoint1();
            if (this.AnnualUscCutOffPoint1 != AnnualUscCutOffPoint1)
                yield return new RpnUpdateFieldActionPreview(rpn, this, RpnField.AnnualUscCutOffPoint1, this.AnnualUscCutOffPoint1, AnnualUscCutOffPoint1);

            // Points 2 and 3 are nullable, so a null on one side and a value on the other counts
            // as a difference and yields a preview.
            decimal? AnnualUscCutOffPoint2 = rpnResult.GetUscCutOffPoint2();
            if (this.AnnualUscCutOffPoint2 != AnnualUscCutOffPoint2)
                yield return new RpnUpdateFieldActionPreview(rpn, this, RpnField.AnnualUscCutOffPoint2, this.AnnualUscCutOffPoint2, AnnualUscCutOffPoint2);

            decimal? AnnualUscCutOffPoint3 = rpnResult.GetUscCutOffPoint3();
            if (this.AnnualUscCutOffPoint3 != AnnualUscCutOffPoint3)
                yield return new RpnUpdateFieldActionPreview(rpn, this, RpnField.AnnualUscCutOffPoint3, this.AnnualUscCutOffPoint3, AnnualUscCutOffPoint3);

            if (AnnualLpt != rpnResult.LptToDeduct)
                yield return new RpnUpdateFieldActionPreview(rpn, this, RpnField.AnnualLpt, AnnualLpt, rpnResult.LptToDeduct);

            if (IsExemptFromPrsi != rpnResult.IsPrsiExempt)
                yield return new RpnUpdateFieldActionPreview(rpn, this, RpnField.IsExemptFromPrsi, IsExemptFromPrsi, rpnResult.IsPrsiExempt);

            // Early state pension is read from the Employee, not the payslip, so this preview
            // concerns an employee-level setting.
            if (Employee.IsEarlyStatePension != rpnResult.IsEarlyStatePension)
                yield return new RpnUpdateFieldActionPreview(rpn, this, RpnField.IsEarlyStatePension, Employee.IsEarlyStatePension, rpnResult.IsEarlyStatePension);

            if (PreviousEmploymentPayeablePay != rpnResult.PreviousEmploymentPayeablePay)
                yield return new RpnUpdateFieldActionPreview(rpn, this, RpnField.PreviousEmploymentPayeablePay, PreviousEmploymentPayeablePay, rpnResult.PreviousEmploymentPayeablePay);

            if (PreviousEmploymentPaye != rpnResult.PreviousEmploymentPaye)
                yield return new RpnUpdateFieldActionPreview(rpn, this, RpnField.PreviousEmploymentPaye, PreviousEmploymentPaye, rpnResult.PreviousEmploymentPaye);

            if (PreviousEmploymentUscablePay != rpnResult.PreviousEmploymentUscablePay)
                yield return new RpnUpdateFieldActionPreview(rpn, this, RpnField.PreviousEmploymentUscablePay, PreviousEmploymentUscablePay, rpnResult.PreviousEmploymentUscablePay);

            if (PreviousEmploymentUsc != rpnResult.PreviousEmploymentUsc)
                yield return new RpnUpdateFieldActionPreview(rpn, this, RpnField.PreviousEmploymentUsc, PreviousEmploymentUsc, rpnResult.PreviousEmploymentUsc);
        }

        /// <summary>
        /// The non-forced form leaves the status unchanged when it is NotSet or Ignored.
        /// </summary>
        internal void CheckRpnRetrievedOrMatchedStatus() { CheckRpnRetrievedOrMatchedStatus(false); }

        /// <summary>
        /// Recomputes RpnStatus from the current Rpn. Detached entities are left untouched. With
        /// isForced set, NotSet and Ignored statuses are re-evaluated too.
        /// </summary>
        internal void CheckRpnRetrievedOrMatchedStatus(bool isForced)
        {
            if (EntityState == EntityState.Detached)
                return;

            if (!isForced && (RpnStatus == RpnStatus.NotSet || RpnStatus == RpnStatus.Ignored))
                return;

            Rpn rpn = GetRpn();
            // A missing Rpn, or one without a response time, means nothing has been retrieved yet.
            if (rpn?.ResponseDateTime == null)
            {
                RpnStatus = RpnStatus.NotRetrieved;
            }
            else
            {
                // For a pre-paying payslip, the reference is the payslip before its pre-paying
                // payslip, not this payslip's own predecessor. If that lookup returns null, the
                // no-predecessor branch below applies.
                Payslip previousPayslipPayslip = !PrePayingPeriodNumber.HasValue ? PreviousPayslip : GetPrePayingPayslip()?.PreviousPayslip;
                if (previousPayslipPayslip != null)
                {
                    DateTime rpnResponseDate = rpn.ResponseDateTime.Value.Date;
                    // An open predecessor, or one without a pay date, is dated by its period end.
                    // Otherwise its actual pay date is used.
                    DateTime? previousPayslipDate = previousPayslipPayslip.IsOpen || !previousPayslipPayslip.PayDate.HasValue
                        ? previousPayslipPayslip.Period.EndDate
                        : previousPayslipPayslip.PayDate;

                    // A response dated on or before the predecessor's date is treated as already
                    // covered by that payslip, unless a later-issued Rpn exists. For example, a
                    // response on 3rd with the predecessor paid on 5th gives NotRetrieved. If the
                    // predecessor date is null, the lifted comparison is false and the preview
                    // check decides.
                    if (rpnResponseDate <= previousPayslipDate && !Employee.Rpns.Any(e => e.IssueDate > rpn.IssueDate))
                        RpnStatus = RpnStatus.NotRetrieved;
                    else
                        RpnStatus = GetRpnActionPreviews().Any()
                            ? RpnStatus.Pending
                            : RpnStatus.Matched;
                }
                else
                {
                    // With no predecessor, timing is not checked: any pending difference gives
                    // Pending, otherwise Matched.
                    RpnStatus = GetRpnActionPreviews().Any()
                        ? RpnStatus.Pending
                        : RpnStatus.Matched;
                }
            }
        }

        /// <summary>
        /// Picks the Aepn that applies to this period. Only Aepns with a result are considered.
        /// Returns null when the employee has no Aepns or no PPS number, or when none has a result.
        /// </summary>
        public Aepn GetAepn()
        {
            if (Employee.Aepns.Count == 0)
                return null;

            if (string.IsNullOrEmpty(Employee.PpsNumber))
                return null;

            List<Aepn> aepns = Employee.Aepns.Where(e => e.AepnResult != null).ToList();
            // The cut-off date is the later of the estimated pay date and the period end, so
            // notifications issued up to either date count.
            DateTime date = DateTimeUtilities.Max(Period.GetEstimatedPayDate(), Period.EndDate);
            
            // Among those issued by the cut-off, the highest Order wins. If none qualifies, the
            // lowest Order is used. For example, with Order 1 issued before the period and Order 2
            // issued after it, Order 1 is chosen. If both were issued after the period, the
            // fallback also gives Order 1.
            Aepn aepn = aepns.Where(e => e.IssueDate <= date).OrderByDescending(e => e.Order).FirstOrDefault();
            if (aepn == null)
                aepn = aepns.OrderBy(e => e.Order).FirstOrDefault();

            return aepn;
        }

        /// <summary>
        /// Follows the same pattern as the Rpn previews: no results for closed or scheduled
        /// payslips or a missing Aepn result, otherwise one preview for each of the four enrolment
        /// fields that differs.
        /// </summary>
        internal IEnumerable<AepnUpdateFieldActionPreview> GetAepnActionPreviews()
        {
            if (!IsOpen || IsScheduled)
                yield break;

            Aepn aepn = GetAepn();
            if (aepn == null)
                yield break;

            AepnResultData aepnResult = aepn.AepnResult;
            if (aepnResult == null)
                yield break;

            if (AeEnrolmentStatus != aepnResult.EnrolmentStatus)
                yield return new AepnUpdateFieldActionPreview(aepn, this, AepnField.EnrolmentStatus, AeEnrolmentStatus, aepnResult.EnrolmentStatus);

            if (AeEnrolmentDate != aepnResult.EnrolmentDate)
                yield return new AepnUpdateFieldActionPreview(aepn, this, AepnField.EnrolmentDate, AeEnrolmentDate, aepnResult.EnrolmentDate);

            if (AeEmployerContributionRate != aepnResult.EmployerContributionRate)
                yield return new AepnUpdateFieldActionPreview(aepn, this, AepnField.EmployerContributionRate, AeEmployerContributionRate, aepnResult.EmployerContributionRate);

            if (AeEmployeeContributionRate != aepnResult.EmployeeContributionRate)
                yield return new AepnUpdateFieldActionPreview(aepn, this, AepnField.EmployeeContributionRate, AeEmployeeContributionRate, aepnResult.EmployeeContributionRate);
        }

        /// <summary>
        /// Recomputes AepnStatus. evaluateIfPendingOrIgnored lets NotSet and Ignored statuses be
        /// re-evaluated. evaluateAsExcludedIfNoAepn decides what a missing Aepn means.
        /// </summary>
        internal void CheckAepnRetrievedOrMatchedStatus(bool evaluateIfPendingOrIgnored, bool evaluateAsExcludedIfNoAepn)
        {
            if (EntityState == EntityState.Detached)
                return;

            if (!evaluateIfPendingOrIgnored && (AepnStatus == AepnStatus.NotSet || AepnStatus == AepnStatus.Ignored))
                return;

            Aepn aepn = GetAepn();
            if (aepn?.ResponseDateTime == null)
            {
                // Without a responded Aepn, the status becomes Excluded when requested, and an
                // Excluded status stays Excluded. Otherwise it becomes NotRetrieved.
                AepnStatus = (evaluateAsExcludedIfNoAepn || AepnStatus == AepnStatus.Excluded) ? AepnStatus.Excluded : AepnStatus.NotRetrieved;
            }
            else
            {
                Payslip previousPayslipPayslip = !PrePayingPeriodNumber.HasValue ? PreviousPayslip : GetPrePayingPayslip()?.PreviousPayslip;
                if (previousPayslipPayslip != null)
                {
                    DateTime responseDate = aepn.ResponseDateTime.Value.Date;
                    DateTime? previousPayslipDate = previousPayslipPayslip.IsOpen || !previousPayslipPayslip.PayDate.HasValue
                        ? previousPayslipPayslip.Period.EndDate
                        : previousPayslipPayslip.PayDate;

                    // The same timing rule as for Rpns: a response on or before the predecessor's
                    // date, with no later-issued Aepn, counts as not retrieved for this payslip.
                    if (responseDate <= previousPayslipDate && !Employee.Aepns.Any(e => e.IssueDate > aepn.IssueDate))
                        AepnStatus = AepnStatus.NotRetrieved;
                    else
                        AepnStatus = GetAepnActionPreviews().Any() ? AepnStatus.Pending : AepnStatus.Matched;
                }
                else
                {
                    AepnStatus = GetAepnActionPreviews().Any() ? AepnStatus.Pending : AepnStatus.Matched;
                }
            }
        }

        /// <summary>
        /// Each access builds a new lazy chain over the current collections, so it reflects later
        /// additions. This covers every item collection except Notes, in the order shown.
        /// </summary>
        public IEnumerable<IPayslipItemWithDepartmentAssociations> IPayslipItemsWithDepartmentAssociations =>
            PeriodPayments.Cast<IPayslipItemWithDepartmentAssociations>()
                .Concat(DailyPayments)
                .Concat(HourlyPayments)
                .Concat(PiecePayments)
                .Concat(VehicleBenefits)
                .Concat(LoanBenefits)
                .Concat(AccommodationBenefits)
                .Concat(RemoteWorkingAllowanceBenefits)
                .Concat(TravelAndSubsistenceExpenseBenefits)
                .Concat(AnnualBenefits)
                .Concat(OneOffBenefits)
                .Concat(MaternityLeavePayments)
                .Concat(PaternityLeavePayments)
                .Concat(AdoptionLeavePayments)
                .Concat(ParentsLeavePayments)
                .Concat(Additions)
                .Concat(Deductions)
                .Concat(PensionSchemeDeductions)
                .Concat(CwpsDeductions)
                .Concat(NeciDeductions)
                .Concat(SavingsSchemeTransactions);

        /// <summary>
        /// Holds the same sequence as the department-association view, with Notes appended at the
        /// end.
        /// </summary>
        public IEnumerable<IPayslipItem> IPayslipItems =>
            PeriodPayments.Cast<IPayslipItem>()
                .Concat(DailyPayments)
                .Concat(HourlyPayments)
                .Concat(PiecePayments)
                .Concat(VehicleBenefits)
                .Concat(LoanBenefits)
                .Concat(AccommodationBenefits)
                .Concat(RemoteWorkingAllowanceBenefits)
                .Concat(TravelAndSubsistenceExpenseBenefits)
                .Concat(AnnualBenefits)
                .Concat(OneOffBenefits)
                .Concat(MaternityLeavePayments)
                .Concat(PaternityLeavePayments)
                .Concat(AdoptionLeavePayments)
                .Concat(ParentsLeavePayments)
                .Concat(Additions)
                .Concat(Deductions)
                .Concat(PensionSchemeDeductions)
                .Concat(CwpsDeductions)
                .Concat(NeciDeductions)
                .Concat(SavingsSchemeTransactions)
                .Concat(Notes);

        /// <summary>
        /// Lists the four payment kinds: period, daily, hourly and piece.
        /// </summary>
        public IEnumerable<IPayslipItem> Payments =>
            PeriodPayments.Cast<IPayslipItem>()
                .Concat(DailyPayments)
                .Concat(HourlyPayments)
                .Concat(PiecePayments);

        /// <summary>
        /// Lists all seven benefit collections, with vehicle benefits first.
        /// </summary>
        public IEnumerable<IBenefit> Benefits =>
            VehicleBenefits.Cast<IBenefit>()
                .Concat(LoanBenefits)
                .Concat(AccommodationBenefits)
                .Concat(RemoteWorkingAllowanceBenefits)
                .Concat(TravelAndSubsistenceExpenseBenefits)
                .Concat(AnnualBenefits)
                .Concat(OneOffBenefits);

        /// <summary>
        /// A subset of the benefit collections, typed for one-off handling. Vehicle, loan,
        /// accommodation and annual benefits are not included.
        /// </summary>
        public IEnumerable<IOneOffBenefit> IOneOffBenefits =>
            RemoteWorkingAllowanceBenefits.Cast<IOneOffBenefit>()
                .Concat(TravelAndSubsistenceExpenseBenefits)
                .Concat(OneOffBenefits);

        /// <summary>
        /// The four leave payment collections, typed as DSP benefit payments. The parenting view
        /// below lists the same collections in the same order.
        /// </summary>
        public IEnumerable<IDspBenefitPayment> IDspBenefitPayments =>
            MaternityLeavePayments.Cast<IDspBenefitPayment>()
                .Concat(PaternityLeavePayments)
                .Concat(AdoptionLeavePayments)
                .Concat(ParentsLeavePayments);

        /// <summary>
        /// Includes savings scheme transactions along with additions and all deduction kinds.
        /// </summary>
        public IEnumerable<IPayslipItem> AdditionsAndDeductions =>
            Additions.Cast<IPayslipItem>()
                .Concat(Deductions)
                .Concat(PensionSchemeDeductions)
                .Concat(CwpsDeductions)
                .Concat(NeciDeductions)
                .Concat(SavingsSchemeTransactions);

        /// <summary>
        /// Contains the payments, additions, deductions and pension scheme deductions. CWPS, NECI
        /// and savings items are not included.
        /// </summary>
        public IEnumerable<ISchedulablePayslipItem> ISchedulablePayslipItems =>
            PeriodPayments.Cast<ISchedulablePayslipItem>()
                .Concat(DailyPayments)
                .Concat(HourlyPayments)
                .Concat(PiecePayments)
                .Concat(Additions)
                .Concat(Deductions)
                .Concat(PensionSchemeDeductions);

        /// <summary>
        /// Includes Notes but not savings scheme transactions or any payments.
        /// </summary>
        public IEnumerable<IRepeatablePayslipItem> IRepeatablePayslipItems =>
            Additions.Cast<IRepeatablePayslipItem>()
                .Concat(Deductions)
                .Concat(PensionSchemeDeductions)
                .Concat(CwpsDeductions)
                .Concat(NeciDeductions)
                .Concat(Notes);

        public IEnumerable<IParentingLeavePayment> IParentingPayPayments =>
            MaternityLeavePayments.Cast<IParentingLeavePayment>()
                .Concat(PaternityLeavePayments)
                .Concat(AdoptionLeavePayments)
                .Concat(ParentsLeavePayments);

        /// <summary>
        /// These pass-throughs return null when no Employee is attached.
        /// </summary>
        public string Name => Employee?.Name;

        string IPayslipOrEmployee.MiddleName => Employee?.MiddleName;

        public string Surname => Employee?.Surname;

        string IPayslipOrEmployee.Title => Employee?.Title;

        string IPayslipOrEmployee.WorksNumber => Employee?.WorksNumber;

        /// <summary>
        /// Unlike its neighbours, this property dereferences Employee directly, so Employee must be
        /// set.
        /// </summary>
        public string SortableWorksNumber => Employee.SortableWorksNumber;

        public string PpsNumber => Employee?.PpsNumber;
    }
}
