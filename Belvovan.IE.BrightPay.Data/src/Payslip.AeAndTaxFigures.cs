/*
 * Defines stored payslip figures as Entity Framework scalar properties: enrolment status and date,
 * contribution rates and amounts, benefit and top-up amounts, and pay, deduction and tax totals.
 * Every property follows one pattern. The getter returns a backing field. The setter, only when
 * the new value differs, calls ReportPropertyChanging, stores the value through
 * StructuralObject.SetValidValue, then calls ReportPropertyChanged, so EntityObject change
 * tracking and INotifyPropertyChanging/INotifyPropertyChanged listeners see each real change. No
 * property computes, rounds or checks its value against another, so any arithmetic link between
 * totals and their parts must be kept by the code that assigns them.
 */
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.IE.Workings;
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
namespace Belvovan.IE.BrightPay.Data
{
    public partial class Payslip : EntityObject, Belvovan.IE.Workings.IPayslip, Belvovan.IE.Workings.IPayslipOrEmployee, Belvovan.IE.BrightPay.Data.IPayslipOrEmployee, Belvovan.IE.BrightPay.Data.IEntityWithContext, Belvovan.IE.BrightPay.Data.IEntityWithDepartmentAssociations, Belvovan.IE.BrightPay.Data.IEntity, Belvovan.IE.BrightPay.Data.IEntityWithHourlyRate, Belvovan.IE.BrightPay.Data.IEntityWithDailyRate, Belvovan.IE.BrightPay.Data.IReportRecordSource, Belvovan.IE.BrightPay.Data.IOnSaving, Belvovan.IE.BrightPay.Data.IHasCollectionTracking, Belvovan.BrightPay.Cloud.Data.ICloudPayslip, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged, Belvovan.IE.BrightPay.Data.IBankPayment
    {
        #region Primitive Properties

        /// <summary>
        /// EdmScalarPropertyAttribute maps this property by name to a non-key, non-nullable scalar
        /// in the conceptual model, and DataMemberAttribute puts the same name into the data
        /// contract. Renaming the property therefore changes both the model mapping and the
        /// serialized member name, and also needs the string passed to ReportPropertyChanging and
        /// ReportPropertyChanged below.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool CsoIsExcluded
        {
            get
            {
                return _CsoIsExcluded;
            }
            set
            {
                // This guard means assigning the current value is a no-op: no events are raised
                // and the entity is not marked modified. Without it, every assignment, even of the
                // same bool, would notify bound listeners and could lead to a needless update.
                if (_CsoIsExcluded != value)
                {
                    // This must run before the field is overwritten, so handlers and the tracker
                    // still see the old value. The name string must match the property exactly and
                    // be paired with ReportPropertyChanged for the same name.
                    ReportPropertyChanging("CsoIsExcluded");
                    // For a non-nullable value type SetValidValue returns the value it is given,
                    // so this is effectively a plain assignment.
                    _CsoIsExcluded = StructuralObject.SetValidValue(value);
                    // This is raised only after the field holds the new value, so a
                    // PropertyChanged handler that reads CsoIsExcluded gets the updated value.
                    ReportPropertyChanged("CsoIsExcluded");
                }
            }
        }

        /// <summary>
        /// This flag is stored independently of CsoIsExcluded. Neither setter reads or changes the
        /// other, so any rule tying the two together lives in the code that assigns them.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsCsoSettingsPersistent
        {
            get
            {
                return _IsCsoSettingsPersistent;
            }
            set
            {
                if (_IsCsoSettingsPersistent != value)
                {
                    ReportPropertyChanging("IsCsoSettingsPersistent");
                    _IsCsoSettingsPersistent = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsCsoSettingsPersistent");
                }
            }
        }
    
        /// <summary>
        /// The enum is persisted through its int value.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::Belvovan.IE.BrightPay.Data.AeEnrolmentStatus AeEnrolmentStatus
        {
            get
            {
                return _AeEnrolmentStatus;
            }
            set
            {
                if (_AeEnrolmentStatus != value)
                {
                    ReportPropertyChanging("AeEnrolmentStatus");
                    // The value passes through SetValidValue as an int and is cast back. Any int
                    // is therefore stored as it is, including one that is not a named
                    // AeEnrolmentStatus member; for example, (AeEnrolmentStatus)99 is kept as 99.
                    _AeEnrolmentStatus = (global::Belvovan.IE.BrightPay.Data.AeEnrolmentStatus)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("AeEnrolmentStatus");
                }
            }
        }
    
        /// <summary>
        /// This is the only property in this file declared with IsNullable=true, so null is a legal
        /// stored value here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> AeEnrolmentDate
        {
            get
            {
                return _AeEnrolmentDate;
            }
            set
            {
                // The lifted != on Nullable<DateTime> treats two nulls as equal and treats null
                // versus any date as different. Clearing an already empty date raises nothing,
                // while setting null over a date raises both events. DateTime equality compares
                // ticks only, so a value with the same ticks but a different Kind counts as equal
                // and is not stored.
                if (_AeEnrolmentDate != value)
                {
                    ReportPropertyChanging("AeEnrolmentDate");
                    _AeEnrolmentDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AeEnrolmentDate");
                }
            }
        }
    
        /// <summary>
        /// This is a stored amount that the setter takes as given, with no rounding and no sign or
        /// range check; a negative value is accepted.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal AeablePay
        {
            get
            {
                return _AeablePay;
            }
            set
            {
                // Decimal equality compares numeric value, not scale. If 100.0m is stored,
                // assigning 100.00m counts as equal, so nothing is reported and the field keeps
                // 100.0m with one decimal place.
                if (_AeablePay != value)
                {
                    ReportPropertyChanging("AeablePay");
                    _AeablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AeablePay");
                }
            }
        }
    
        /// <summary>
        /// The rate is stored apart from AeEmployeeContribution. Changing it does not recompute the
        /// amount, and nothing here limits its range.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal AeEmployeeContributionRate
        {
            get
            {
                return _AeEmployeeContributionRate;
            }
            set
            {
                if (_AeEmployeeContributionRate != value)
                {
                    ReportPropertyChanging("AeEmployeeContributionRate");
                    _AeEmployeeContributionRate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AeEmployeeContributionRate");
                }
            }
        }
    
        /// <summary>
        /// This rate is independent of AeEmployeeContributionRate; neither setter reads the other.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal AeEmployerContributionRate
        {
            get
            {
                return _AeEmployerContributionRate;
            }
            set
            {
                if (_AeEmployerContributionRate != value)
                {
                    ReportPropertyChanging("AeEmployerContributionRate");
                    _AeEmployerContributionRate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AeEmployerContributionRate");
                }
            }
        }
    
        /// <summary>
        /// The amount is not derived here from AeablePay and AeEmployerContributionRate. For
        /// example, setting AeablePay to 500 leaves this at whatever it held until code assigns it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal AeEmployerContribution
        {
            get
            {
                return _AeEmployerContribution;
            }
            set
            {
                if (_AeEmployerContribution != value)
                {
                    ReportPropertyChanging("AeEmployerContribution");
                    _AeEmployerContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AeEmployerContribution");
                }
            }
        }
    
        /// <summary>
        /// Only this setter raises PropertyChanged for this name. A listener watching it gets no
        /// event when AeablePay or either rate changes, because no setter in this class touches
        /// another property.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal AeEmployeeContribution
        {
            get
            {
                return _AeEmployeeContribution;
            }
            set
            {
                if (_AeEmployeeContribution != value)
                {
                    ReportPropertyChanging("AeEmployeeContribution");
                    _AeEmployeeContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AeEmployeeContribution");
                }
            }
        }
    
        /// <summary>
        /// This is a plain stored flag. The contribution setters above do not read it, so setting
        /// it to true does not by itself block writes to those amounts.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsAeAmountsLocked
        {
            get
            {
                return _IsAeAmountsLocked;
            }
            set
            {
                if (_IsAeAmountsLocked != value)
                {
                    ReportPropertyChanging("IsAeAmountsLocked");
                    _IsAeAmountsLocked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAeAmountsLocked");
                }
            }
        }
    
        /// <summary>
        /// This is the same shape as IsCsoSettingsPersistent but stored and reported separately;
        /// changing one raises no event for the other.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsAeSettingsPersistent
        {
            get
            {
                return _IsAeSettingsPersistent;
            }
            set
            {
                if (_IsAeSettingsPersistent != value)
                {
                    ReportPropertyChanging("IsAeSettingsPersistent");
                    _IsAeSettingsPersistent = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAeSettingsPersistent");
                }
            }
        }

        /// <summary>
        /// Any decimal is accepted, including negatives. Nothing in this class adds it into
        /// NotionalPay or NonTaxableNotionalPay.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal NotionalPayAdjustment
        {
            get
            {
                return _NotionalPayAdjustment;
            }
            set
            {
                if (_NotionalPayAdjustment != value)
                {
                    ReportPropertyChanging("NotionalPayAdjustment");
                    _NotionalPayAdjustment = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NotionalPayAdjustment");
                }
            }
        }
    
        /// <summary>
        /// This is stored as assigned, with no calculation from NotionalPayAdjustment in this
        /// class.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal NotionalPay
        {
            get
            {
                return _NotionalPay;
            }
            set
            {
                if (_NotionalPay != value)
                {
                    ReportPropertyChanging("NotionalPay");
                    _NotionalPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NotionalPay");
                }
            }
        }
    
        /// <summary>
        /// This is kept apart from NotionalPay; no setter here keeps the two consistent.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal NonTaxableNotionalPay
        {
            get
            {
                return _NonTaxableNotionalPay;
            }
            set
            {
                if (_NonTaxableNotionalPay != value)
                {
                    ReportPropertyChanging("NonTaxableNotionalPay");
                    _NonTaxableNotionalPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NonTaxableNotionalPay");
                }
            }
        }
    
        /// <summary>
        /// Each benefit amount in this group has a TopUp counterpart in its own column, and writing
        /// one never changes the other.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal MaternityBenefit
        {
            get
            {
                return _MaternityBenefit;
            }
            set
            {
                if (_MaternityBenefit != value)
                {
                    ReportPropertyChanging("MaternityBenefit");
                    _MaternityBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MaternityBenefit");
                }
            }
        }
    
        /// <summary>
        /// This is independent of MaternityBenefit. Setting MaternityBenefit to 0 leaves any top-up
        /// value in place.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal MaternityBenefitTopUp
        {
            get
            {
                return _MaternityBenefitTopUp;
            }
            set
            {
                if (_MaternityBenefitTopUp != value)
                {
                    ReportPropertyChanging("MaternityBenefitTopUp");
                    _MaternityBenefitTopUp = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MaternityBenefitTopUp");
                }
            }
        }
    
        /// <summary>
        /// This follows the same pattern as MaternityBenefit and is stored independently of
        /// PaternityBenefitTopUp.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal PaternityBenefit
        {
            get
            {
                return _PaternityBenefit;
            }
            set
            {
                if (_PaternityBenefit != value)
                {
                    ReportPropertyChanging("PaternityBenefit");
                    _PaternityBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PaternityBenefit");
                }
            }
        }
    
        /// <summary>
        /// A top-up is stored on its own, so clearing PaternityBenefit does not clear it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal PaternityBenefitTopUp
        {
            get
            {
                return _PaternityBenefitTopUp;
            }
            set
            {
                if (_PaternityBenefitTopUp != value)
                {
                    ReportPropertyChanging("PaternityBenefitTopUp");
                    _PaternityBenefitTopUp = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PaternityBenefitTopUp");
                }
            }
        }
    
        /// <summary>
        /// This is stored as assigned; no range or sign check is applied.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal AdoptionBenefit
        {
            get
            {
                return _AdoptionBenefit;
            }
            set
            {
                if (_AdoptionBenefit != value)
                {
                    ReportPropertyChanging("AdoptionBenefit");
                    _AdoptionBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AdoptionBenefit");
                }
            }
        }
    
        /// <summary>
        /// This is independent of AdoptionBenefit; neither setter reads the other.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal AdoptionBenefitTopUp
        {
            get
            {
                return _AdoptionBenefitTopUp;
            }
            set
            {
                if (_AdoptionBenefitTopUp != value)
                {
                    ReportPropertyChanging("AdoptionBenefitTopUp");
                    _AdoptionBenefitTopUp = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AdoptionBenefitTopUp");
                }
            }
        }
    
        /// <summary>
        /// This follows the same pattern as the other benefit amounts, with its top-up kept in
        /// ParentsBenefitTopUp.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal ParentsBenefit
        {
            get
            {
                return _ParentsBenefit;
            }
            set
            {
                if (_ParentsBenefit != value)
                {
                    ReportPropertyChanging("ParentsBenefit");
                    _ParentsBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ParentsBenefit");
                }
            }
        }
    
        /// <summary>
        /// Decimal equality ignores trailing zeros here too, so 25.0m over 25.00m is not written.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal ParentsBenefitTopUp
        {
            get
            {
                return _ParentsBenefitTopUp;
            }
            set
            {
                if (_ParentsBenefitTopUp != value)
                {
                    ReportPropertyChanging("ParentsBenefitTopUp");
                    _ParentsBenefitTopUp = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ParentsBenefitTopUp");
                }
            }
        }
    
        /// <summary>
        /// This total is stored, not computed from the benefit properties above. If
        /// MaternityBenefit changes from 100 to 150, this stays unchanged until code assigns a new
        /// sum.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal SumOfDspBenefitPayments
        {
            get
            {
                return _SumOfDspBenefitPayments;
            }
            set
            {
                if (_SumOfDspBenefitPayments != value)
                {
                    ReportPropertyChanging("SumOfDspBenefitPayments");
                    _SumOfDspBenefitPayments = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SumOfDspBenefitPayments");
                }
            }
        }
    
        /// <summary>
        /// This total is likewise not recalculated from the individual TopUp properties; it only
        /// changes when assigned.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal SumOfDspBenefitPaymentTopUps
        {
            get
            {
                return _SumOfDspBenefitPaymentTopUps;
            }
            set
            {
                if (_SumOfDspBenefitPaymentTopUps != value)
                {
                    ReportPropertyChanging("SumOfDspBenefitPaymentTopUps");
                    _SumOfDspBenefitPaymentTopUps = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SumOfDspBenefitPaymentTopUps");
                }
            }
        }
    
        /// <summary>
        /// This is stored as given, with no link in this class to any other total.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal SumOfPayments
        {
            get
            {
                return _SumOfPayments;
            }
            set
            {
                if (_SumOfPayments != value)
                {
                    ReportPropertyChanging("SumOfPayments");
                    _SumOfPayments = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SumOfPayments");
                }
            }
        }
    
        /// <summary>
        /// This is kept separately from SumOfPayments; nothing here adds the two.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal SumOfLiableAdditions
        {
            get
            {
                return _SumOfLiableAdditions;
            }
            set
            {
                if (_SumOfLiableAdditions != value)
                {
                    ReportPropertyChanging("SumOfLiableAdditions");
                    _SumOfLiableAdditions = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SumOfLiableAdditions");
                }
            }
        }
    
        /// <summary>
        /// Any decimal is accepted. Whether it is subtracted from anything happens outside these
        /// setters.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal SumOfBeforeLiabilityDeductions
        {
            get
            {
                return _SumOfBeforeLiabilityDeductions;
            }
            set
            {
                if (_SumOfBeforeLiabilityDeductions != value)
                {
                    ReportPropertyChanging("SumOfBeforeLiabilityDeductions");
                    _SumOfBeforeLiabilityDeductions = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SumOfBeforeLiabilityDeductions");
                }
            }
        }
    
        /// <summary>
        /// GrossPay is a stored figure, not a computed property. Changing SumOfPayments or any
        /// addition or deduction sum leaves it as it was.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal GrossPay
        {
            get
            {
                return _GrossPay;
            }
            set
            {
                if (_GrossPay != value)
                {
                    ReportPropertyChanging("GrossPay");
                    _GrossPay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("GrossPay");
                }
            }
        }
    
        /// <summary>
        /// This is stored independently of SumOfLiableAdditions, even when both might hold the same
        /// amount.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal SumOfPayeableAdditions
        {
            get
            {
                return _SumOfPayeableAdditions;
            }
            set
            {
                if (_SumOfPayeableAdditions != value)
                {
                    ReportPropertyChanging("SumOfPayeableAdditions");
                    _SumOfPayeableAdditions = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SumOfPayeableAdditions");
                }
            }
        }
    
        /// <summary>
        /// This follows the same pattern as SumOfBeforeLiabilityDeductions but is a separate column
        /// with its own change events.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal SumOfBeforePayeDeductions
        {
            get
            {
                return _SumOfBeforePayeDeductions;
            }
            set
            {
                if (_SumOfBeforePayeDeductions != value)
                {
                    ReportPropertyChanging("SumOfBeforePayeDeductions");
                    _SumOfBeforePayeDeductions = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SumOfBeforePayeDeductions");
                }
            }
        }
    
        /// <summary>
        /// This is not derived here from GrossPay, SumOfPayeableAdditions or
        /// SumOfBeforePayeDeductions; assigning those raises no event for PayeablePay.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal PayeablePay
        {
            get
            {
                return _PayeablePay;
            }
            set
            {
                if (_PayeablePay != value)
                {
                    ReportPropertyChanging("PayeablePay");
                    _PayeablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayeablePay");
                }
            }
        }
    
        /// <summary>
        /// This class does not enforce that Paye equals PayeAtLowerRate plus PayeAtUpperRate. For
        /// example, 100, 40 and 50 can all be stored together.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal Paye
        {
            get
            {
                return _Paye;
            }
            set
            {
                if (_Paye != value)
                {
                    ReportPropertyChanging("Paye");
                    _Paye = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Paye");
                }
            }
        }
    
        /// <summary>
        /// This is stored as given, with no rate applied or checked here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal PayeAtLowerRate
        {
            get
            {
                return _PayeAtLowerRate;
            }
            set
            {
                if (_PayeAtLowerRate != value)
                {
                    ReportPropertyChanging("PayeAtLowerRate");
                    _PayeAtLowerRate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayeAtLowerRate");
                }
            }
        }
    
        /// <summary>
        /// This is independent of PayeAtLowerRate; either can change without the other being
        /// reported.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal PayeAtUpperRate
        {
            get
            {
                return _PayeAtUpperRate;
            }
            set
            {
                if (_PayeAtUpperRate != value)
                {
                    ReportPropertyChanging("PayeAtUpperRate");
                    _PayeAtUpperRate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayeAtUpperRate");
                }
            }
        }
    
        /// <summary>
        /// This follows the same pattern as the other addition sums and is not summed from any
        /// other property here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal SumOfUscableAdditions
        {
            get
            {
                return _SumOfUscableAdditions;
            }
            set
            {
                if (_SumOfUscableAdditions != value)
                {
                    ReportPropertyChanging("SumOfUscableAdditions");
                    _SumOfUscableAdditions = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SumOfUscableAdditions");
                }
            }
        }
    
        /// <summary>
        /// Any decimal is accepted, and nothing here subtracts it from UscablePay.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal SumOfBeforeUscDeductions
        {
            get
            {
                return _SumOfBeforeUscDeductions;
            }
            set
            {
                if (_SumOfBeforeUscDeductions != value)
                {
                    ReportPropertyChanging("SumOfBeforeUscDeductions");
                    _SumOfBeforeUscDeductions = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SumOfBeforeUscDeductions");
                }
            }
        }
    
        /// <summary>
        /// This is not recalculated from SumOfUscableAdditions or SumOfBeforeUscDeductions when
        /// they change.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal UscablePay
        {
            get
            {
                return _UscablePay;
            }
            set
            {
                if (_UscablePay != value)
                {
                    ReportPropertyChanging("UscablePay");
                    _UscablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UscablePay");
                }
            }
        }
    
        /// <summary>
        /// This is stored as assigned, with no rounding. A write of the same numeric value with a
        /// different scale, such as 12.5m over 12.50m, is ignored.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal Usc
        {
            get
            {
                return _Usc;
            }
            set
            {
                if (_Usc != value)
                {
                    ReportPropertyChanging("Usc");
                    _Usc = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Usc");
                }
            }
        }
    
        /// <summary>
        /// This is the last stored sum here. Like the others, it changes only when assigned
        /// directly, and it raises its own change events under its exact property name.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public decimal SumOfEmployeePrsiableAdditions
        {
            get
            {
                return _SumOfEmployeePrsiableAdditions;
            }
            set
            {
                if (_SumOfEmployeePrsiableAdditions != value)
                {
                    ReportPropertyChanging("SumOfEmployeePrsiableAdditions");
                    _SumOfEmployeePrsiableAdditions = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SumOfEmployeePrsiableAdditions");
                }
            }
        }
        #endregion
    }
}
