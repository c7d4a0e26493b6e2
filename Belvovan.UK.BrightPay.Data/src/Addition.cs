/*
 * Gives an addition its payroll behaviour: building it for a statement, optionally from an
 * addition type, and splitting Amount into liable, taxable, NI, pension and CIS parts. It also
 * recomputes Amount for percentage methods, manages department associations and clones the
 * addition for a later period. Property hooks in Addition.Model.cs call OnChanged here, which
 * recalculates the statement unless a calculation-method switch is under way. The statement is
 * found lazily through Payslip or SubcontractorPayslip and then cached. Termination awards and
 * sporting testimonial payments are split using a running total: the previous payslip's cumulative
 * figure plus earlier additions of the same method on the payslip.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Xml.Serialization;
using Belvovan.UK.Workings;
using System.Runtime.Serialization;
using Belvovan.Utilities;
using Belvovan.Utilities.Importing;

namespace Belvovan.UK.BrightPay.Data
{
    [DataContract(IsReference = true), Serializable, EdmEntityType(NamespaceName = "BrightPayModel", Name = "Addition")]
    public partial class Addition : EntityObject, IRepeatablePayslipItem, ISchedulablePayslipItem, IPayslipItem, IStatementItem, IEntity, IImportablePayslipItem, IPostProcessImport, ISubcontractorPayslipItem, IImportableSubcontractorPayslipItem, IStatementItemWithDepartmentAssociations, IEntityWithDepartmentAssociations, IWithAttributes, IHasCollectionTracking
    {
        /// <summary>
        /// Cache behind Statement. It is filled on the first read that finds Payslip or
        /// SubcontractorPayslip set and is not refreshed afterwards.
        /// </summary>
        private IStatement _statement;
        /// <summary>
        /// True only inside the percentage branch of OnCalculationMethodChanged. OnChanged returns
        /// early while it is set.
        /// </summary>
        private bool _isChangingCalculationMethod;
        /// <summary>
        /// The method in force before the latest change. It is updated at the end of every
        /// OnCalculationMethodChanged call, so the next change can tell which method it came from.
        /// </summary>
        private AdditionCalculationMethod _previousCalculationMethod;
        /// <summary>
        /// Guards the DepartmentAssociations getter against starting a reload while one is already
        /// running.
        /// </summary>
        private bool _isReloadingEntityCollection;

        public Addition()
        {
            // Runs before collection tracking is set up and while the entity is still detached, so
            // the defaults cause no recalculation.
            OnConstructed();
            ((IHasCollectionTracking)this).InitializeCollectionTracking();
        }

        private void OnConstructed()
        {
            // _previousCalculationMethod ends up matching BasicAmount whether or not BasicAmount
            // equals the field's default. Either the setter is skipped and both fields keep the
            // same default, or the hook records the new value.
            CalculationMethod = AdditionCalculationMethod.BasicAmount;
            RepetitionMethod = RepetitionMethod.ThisPeriodOnly;
            AeRefundTaxReliefMethod = TaxReliefMethod.None;
        }

        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations
        {
            get
            {
                return DepartmentAssociations;
            }
        }

        /// <summary>
        /// The statement the addition belongs to, preferring Payslip over SubcontractorPayslip. It
        /// is null while neither is set, and then OnChanged and Calculate do nothing.
        /// </summary>
        public IStatement Statement
        {
            get
            {
                if (_statement == null)
                    _statement = (IStatement)Payslip ?? SubcontractorPayslip;
                return _statement;
            }
        }

        public bool IsAeOptOutRefund
        {
            get
            {
                return AeRefundTaxReliefMethod != TaxReliefMethod.None;
            }
        }

        public bool IsImmutable
        {
            get
            {
                return IsAeOptOutRefund;
            }
        }

        /// <summary>
        /// True for AE opt-out refunds and for the three methods whose deduction flags
        /// OnCalculationMethodChanged forces. OnCalculationMethodChanged raises the change
        /// notifications for it.
        /// </summary>
        public bool IsSettingsImmutable
        {
            get
            {
                return IsImmutable ||
                    CalculationMethod == AdditionCalculationMethod.PercentageOfNetPay ||
                    CalculationMethod == AdditionCalculationMethod.TerminationAward ||
                    CalculationMethod == AdditionCalculationMethod.SportingTestimonialPayment;
            }
        }

        public string AdditionalInformation
        {
            get
            {
                // Always null, although UpdateAdditionalInformation still raises notifications for
                // it.
                return null;
            }
        }

        /// <summary>
        /// Storage for IWithAttributes. IEntityWithAttributes.AttributesDictionary in
        /// Addition.Model.cs reads and writes through it.
        /// </summary>
        Dictionary<string, object> IWithAttributes.AttributesDictionary { get; set; }

        /// <summary>
        /// statement must not be null, because its GetItemsMaxOrder is called. Everything before
        /// attaching runs on a detached entity, so no setter triggers a recalculation until Payslip
        /// or SubcontractorPayslip is set at the end.
        /// </summary>
        public Addition(IStatement statement, AdditionType additionType = null, decimal? overridingAmount = null)
            : this()
        {
            if (additionType != null)
            {
                UseAdditionType(additionType, overridingAmount);
            }
            else
            {
                // Sensible defaults for a new addition

                IsPayeDeducted = true;
                // Like IsPayeDeducted above, these flags already start true from their field
                // initializers, so on a fresh instance the assignments report no change.
                IsNationalInsuranceDeducted = true;
                IsEmployeePensionDeducted = true;
                IsEmployerPensionDeducted = true;
                IsCisDeductionDeducted = true;
            }

            // Places the new addition after the existing ones: a statement whose highest Order is
            // 3 gives this addition 4.
            Order = statement.GetItemsMaxOrder(GetType()) + 1;

            // A statement of any other type leaves the addition unattached, so Statement stays
            // null.
            if (statement is Payslip)
                Payslip = (Payslip)statement;
            else if (statement is SubcontractorPayslip)
                SubcontractorPayslip = (SubcontractorPayslip)statement;
        }

        /// <summary>
        /// Copies an addition type's settings. The flags are set before CalculationMethod, so on an
        /// attached entity OnCalculationMethodChanged can still override them. For example, a
        /// PercentageOfNetPay type ends with every deduction flag false whatever the type says.
        /// PercentageAmount and Amount are set last, replacing any value the method switch derived.
        /// </summary>
        internal void UseAdditionType(AdditionType additionType, decimal? overridingAmount = null)
        {
            Description = additionType.Name;
            IsPayeDeducted = additionType.IsPayeDeducted;
            IsNationalInsuranceDeducted = additionType.IsNationalInsuranceDeducted;
            IsEmployeePensionDeducted = additionType.IsEmployeePensionDeducted;
            IsEmployerPensionDeducted = additionType.IsEmployerPensionDeducted;
            IsCisDeductionDeducted = additionType.IsCisDeductionDeducted;
            IsContributesToMinimumWageGross = additionType.IsContributesToMinimumWageGross;
            IsNotional = additionType.IsNotional;
            CalculationMethod = additionType.CalculationMethod;
            // When given, overridingAmount replaces additionType.Amount for whichever field the
            // method uses, and the other field is 0. A percentage type with Amount 5 and no
            // override gives PercentageAmount 5 and Amount 0. A method that satisfies neither
            // check gets 0 in both fields.
            PercentageAmount = additionType.CalculationMethod.IsPercentage() ? overridingAmount ?? additionType.Amount : 0;
            Amount = additionType.CalculationMethod.IsFixedAmount() ? overridingAmount ?? additionType.Amount : 0;
            RepetitionMethod = additionType.RepetitionMethod;
        }

        /// <summary>
        /// The part of Amount liable to PAYE or NI. With notionalOnly, a non-notional addition
        /// gives 0. Termination awards and sporting testimonial payments use the taxable share.
        /// Otherwise a positive AeEmployerRefundAmount gives 0, and the whole Amount counts if
        /// either PAYE or NI is deducted. Outside the AE refund and notionalOnly cases, this and
        /// GetNonLiableAmount add up to Amount.
        /// </summary>
        internal decimal GetLiableAmount(bool notionalOnly = false)
        {
            if (notionalOnly && !IsNotional)
                return 0; // Not notional, return no amount

            if (CalculationMethod == AdditionCalculationMethod.TerminationAward || CalculationMethod == AdditionCalculationMethod.SportingTestimonialPayment)
                return GetTaxableAmount();

            if (AeEmployerRefundAmount > 0)
                return 0; // Employer AE refund amounts are always subtracted from the gross and do not apply here

            if (!IsPayeDeducted && !IsNationalInsuranceDeducted)
                return 0; // Not liable for either PAYE or NI, return no amount

            return Amount; // Either PAYE or NI is deducted, so the entire amount is liable
        }
        /// <summary>
        /// Complement of GetLiableAmount with the same early exits. For termination awards and
        /// sporting testimonial payments it returns the non-taxable share.
        /// </summary>
        internal decimal GetNonLiableAmount(bool notionalOnly = false)
        {
            if (notionalOnly && !IsNotional)
                return 0; // Not notional, return no amount

            if (CalculationMethod == AdditionCalculationMethod.TerminationAward || CalculationMethod == AdditionCalculationMethod.SportingTestimonialPayment)
                return GetNonTaxableAmount();

            if (AeEmployerRefundAmount > 0)
                return 0; // Employer AE refund amounts are always subtracted from the gross and do not apply here

            if (IsPayeDeducted || IsNationalInsuranceDeducted)
                return 0; // Either PAYE or NI is deducted, so the whole amount is liable

            return Amount; // Not liable for either PAYE or NI, the entire amount is non-liable
        }
        /// <summary>
        /// Taxable part of Amount. For a termination award on a Payslip, a running total of what
        /// came before this addition is built. Above 30000 the whole Amount is taxable, otherwise
        /// only the part beyond 30000. For example, a previous cumulative 25000 plus an earlier
        /// award of 3000 on this payslip gives 28000. An Amount of 5000 then yields 3000 taxable
        /// here and 2000 non-taxable in GetNonTaxableAmount.
        /// </summary>
        internal decimal GetTaxableAmount()
        {
            if (Payslip != null && CalculationMethod == AdditionCalculationMethod.TerminationAward)
            {
                // The previous payslip's cumulative total, or the employee's starting total when
                // there is no previous payslip, plus awards on this payslip ordered by Order then
                // Id, up to but not including this one. If this addition is not in
                // Payslip.Additions, every award there is summed.
                var cumulativeTerminationAwards = (Payslip.PreviousPayslip?.CumulativeTerminationAwards ?? Payslip.Employee.StartingCumulativeTerminationAwards) +
                    Payslip.Additions
                        .Where(e => e.CalculationMethod == AdditionCalculationMethod.TerminationAward)
                        .OrderBy(e => e.Order).ThenBy(e => e.Id)
                        .TakeWhile(e => e != this)
                        .Sum(e => e.Amount);
                // A running total of exactly 30000 takes the second branch and gives Max(0,
                // Amount), which is the full Amount for a non-negative Amount.
                return cumulativeTerminationAwards > 30000M
                    ? Amount : Math.Max(0, cumulativeTerminationAwards + Amount - 30000M);
            }

            // Same scheme for sporting testimonial payments, with a threshold of 100000.
            if (Payslip != null && CalculationMethod == AdditionCalculationMethod.SportingTestimonialPayment)
            {
                var cumulativeSportingTestimonialPayments = (Payslip.PreviousPayslip?.CumulativeSportingTestimonialPayments ?? Payslip.Employee.StartingCumulativeSportingTestimonialPayments) +
                    Payslip.Additions
                        .Where(e => e.CalculationMethod == AdditionCalculationMethod.SportingTestimonialPayment)
                        .OrderBy(e => e.Order).ThenBy(e => e.Id)
                        .TakeWhile(e => e != this)
                        .Sum(e => e.Amount);
                return cumulativeSportingTestimonialPayments > 100000M
                    ? Amount : Math.Max(0, cumulativeSportingTestimonialPayments + Amount - 100000M);
            }

            // Every other case is all or nothing by IsPayeDeducted. This includes these two
            // methods on a subcontractor payslip, where Payslip is null.
            return IsPayeDeducted
                ? Amount /* Fully taxable */
                : 0 /* Fully non-taxable */;
        }
        /// <summary>
        /// Complement of GetTaxableAmount built from the same running total, so the two always add
        /// up to Amount. With a total of 28000 and Amount 5000, Min(5000, 2000) gives 2000.
        /// </summary>
        internal decimal GetNonTaxableAmount()
        {
            if (Payslip!=null && CalculationMethod==AdditionCalculationMethod.TerminationAward)
            {
                var cumulativeTerminationAwards = (Payslip.PreviousPayslip?.CumulativeTerminationAwards ?? Payslip.Employee.StartingCumulativeTerminationAwards) +
                    Payslip.Additions
                        .Where(e => e.CalculationMethod == AdditionCalculationMethod.TerminationAward)
                        .OrderBy(e => e.Order).ThenBy(e => e.Id)
                        .TakeWhile(e => e != this)
                        .Sum(e => e.Amount);
                return cumulativeTerminationAwards > 30000M
                    ? 0 : Math.Min(Amount, 30000M - cumulativeTerminationAwards);
            }

            if (Payslip != null && CalculationMethod == AdditionCalculationMethod.SportingTestimonialPayment)
            {
                var cumulativeSportingTestimonialPayments = (Payslip.PreviousPayslip?.CumulativeSportingTestimonialPayments ?? Payslip.Employee.StartingCumulativeSportingTestimonialPayments) +
                    Payslip.Additions
                        .Where(e => e.CalculationMethod == AdditionCalculationMethod.SportingTestimonialPayment)
                        .OrderBy(e => e.Order).ThenBy(e => e.Id)
                        .TakeWhile(e => e != this)
                        .Sum(e => e.Amount);
                return cumulativeSportingTestimonialPayments > 100000M
                    ? 0 : Math.Min(Amount, 100000M - cumulativeSportingTestimonialPayments);
            }

            return IsPayeDeducted
                ? 0 /* Fully taxable */
                : Amount /* Fully non-taxable */;
        }

        /// <summary>
        /// All-or-nothing bases. Each of these returns the full Amount when its flag is set and 0
        /// otherwise, with no special case for any calculation method.
        /// </summary>
        internal decimal GetNicableAmount()
        {
            return IsNationalInsuranceDeducted
                ? Amount /* Fully NI'able */
                : 0 /* Fully non-NI'able */;
        }

        internal decimal GetEmployeePensionableAmount()
        {
            return IsEmployeePensionDeducted
                ? Amount /* Fully pensionable */
                : 0 /* Fully non-pensionable */;
        }

        internal decimal GetEmployerPensionableAmount()
        {
            return IsEmployerPensionDeducted
                ? Amount /* Fully pensionable */
                : 0 /* Fully non-pensionable */;
        }

        internal decimal GetCisDeductibleAmount()
        {
            return IsCisDeductionDeducted
                ? Amount /* Fully deductible */
                : 0 /* Fully non-deductible */;
        }

        /// <summary>
        /// Recomputes Amount for percentage methods from the statement's figures. BasicPay 1234.56
        /// at PercentageAmount 2.5 gives 30.864 before RoundToNearestPenny. The gross case uses
        /// GrossPayForPercentageAdditions, whereas the conversion in OnCalculationMethodChanged
        /// derives its base from GrossPay. Without a statement, or for fixed amounts, nothing
        /// changes.
        /// </summary>
        internal void Calculate()
        {
            if (Statement == null || CalculationMethod.IsFixedAmount())
                return;

            if (CalculationMethod == AdditionCalculationMethod.PercentageOfBasicPay)
                Amount = (Statement.BasicPay * PercentageAmount * 0.01M).RoundToNearestPenny();
            else if (CalculationMethod == AdditionCalculationMethod.PercentageOfGrossPay)
                Amount = (Statement.GrossPayForPercentageAdditions * PercentageAmount * 0.01M).RoundToNearestPenny();
            else if (CalculationMethod == AdditionCalculationMethod.PercentageOfNetPay)
                Amount = (Statement.NetPay * PercentageAmount * 0.01M).RoundToNearestPenny();
        }

        ///<summary>
        /// When an addition changes, the statement is recalculated.
        /// </summary>
        public void OnChanged()
        {
            // Suppressed while OnCalculationMethodChanged is switching settings, which calls this
            // once itself when done. Statement is null-checked because an unattached addition has
            // none.
            if (_isChangingCalculationMethod)
                return;

            Statement?.Calculate();
        }

        /// <summary>
        /// Any state other than Unchanged counts as changed, including Added, Modified, Deleted and
        /// Detached.
        /// </summary>
        public bool IsChanged()
        {
            return EntityState != EntityState.Unchanged;
        }

        /// <summary>
        /// Replaces this addition's department associations with copies of the statement's, taking
        /// Department and Weighting only. The old associations are first deleted through the
        /// statement's context. Statement must be non-null.
        /// </summary>
        public void CopyStatementDepartmentAssociations()
        {
            DeleteDepartmentAssociations(Statement.Context);
            foreach (IDepartmentAssociation departmentAssociation in Statement.DepartmentAssociations)
                DepartmentAssociations.Add(new AdditionDepartmentAssociation { Department = departmentAssociation.Department, Weighting = departmentAssociation.Weighting });
        }
        /// <summary>
        /// Same as CopyStatementDepartmentAssociations, but with an explicit context and source
        /// entity.
        /// </summary>
        internal void CopyDepartmentAssociations(Entities context, IEntityWithDepartmentAssociations entity)
        {
            DeleteDepartmentAssociations(context);
            foreach (IDepartmentAssociation departmentAssociation in entity.DepartmentAssociations)
                DepartmentAssociations.Add(new AdditionDepartmentAssociation { Department = departmentAssociation.Department, Weighting = departmentAssociation.Weighting });
        }
        /// <summary>
        /// Iterates a snapshot taken with ToList, because deleting an association can remove it
        /// from the live collection during enumeration.
        /// </summary>
        public void DeleteDepartmentAssociations(Entities context)
        {
            foreach (var departmentAssociation in DepartmentAssociations.ToList())
                context.DeleteObject(departmentAssociation);
        }

        /// <summary>
        /// Raises changing and changed with no value change, so bindings read AdditionalInformation
        /// again.
        /// </summary>
        internal void UpdateAdditionalInformation()
        {
            OnPropertyChanging("AdditionalInformation");
            OnPropertyChanged("AdditionalInformation");
        }

        /// <summary>
        /// Builds the copy for a repeated period. The copy is new and detached, so its setters
        /// cause no recalculation. Id, the owner, department associations and the Ae fields are not
        /// copied. CalculationMethod is assigned before the amounts, and on a detached entity its
        /// hook only records the method, so the amounts keep the values given here.
        /// </summary>
        public IRepeatablePayslipItem Clone()
        {
            var result = new Addition
            {
                Description = Description,
                IsPayeDeducted = IsPayeDeducted,
                IsNationalInsuranceDeducted = IsNationalInsuranceDeducted,
                IsEmployeePensionDeducted = IsEmployeePensionDeducted,
                IsEmployerPensionDeducted = IsEmployerPensionDeducted,
                IsCisDeductionDeducted = IsCisDeductionDeducted,
                IsNotional = IsNotional,
                CalculationMethod = CalculationMethod,
                PercentageAmount = IsZeroisedWhenRepeated ? 0 : PercentageAmount,
                Amount = IsZeroisedWhenRepeated ? 0 : Amount,
                Order = Order,
                RepetitionMethod = RepetitionMethod,
                RepeatToDate = RepeatToDate,
                IsZeroisedWhenRepeated = IsZeroisedWhenRepeated,
                IsVisibleOnPayslip = IsVisibleOnPayslip,
                DescriptionOnPayslip = DescriptionOnPayslip,
                IsContributesToMinimumWageGross = IsContributesToMinimumWageGross,
                Attributes = Attributes
            };

            return result;
        }

        /// <summary>
        /// Set through the import interfaces; nothing in this class reads these two properties.
        /// </summary>
        long IPostProcessImport.ImportLineNumber { get; set; }
        public Dictionary<string, object> ImportValues { get; set; }
    }
}
