/*
 * Maps an addition's stored columns and its payslip, subcontractor payslip and department
 * association relationships onto Entity Framework's EntityObject change tracking. Every scalar
 * setter ignores an equal value and otherwise brackets the write with ReportPropertyChanging and
 * ReportPropertyChanged. Several setters then call a hook which, only once the entity is attached
 * to a context, calls OnChanged in Addition.cs so that the owning statement recalculates. Changing
 * CalculationMethod also converts between fixed and percentage amounts and forces the deduction
 * flags for some methods, sharing _previousCalculationMethod and _isChangingCalculationMethod with
 * Addition.cs. The DepartmentAssociations getter reloads its collection from the context once
 * after the collection is flagged invalid.
 */
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Addition : EntityObject, IEntity, IEntityWithAttributes
    {
        // The attributes are those of Belvovan.Utilities.IWithAttributes (Addition.cs).
        System.Collections.Generic.Dictionary<string, object> IEntityWithAttributes.AttributesDictionary { get => ((Belvovan.Utilities.IWithAttributes)this).AttributesDictionary; set => ((Belvovan.Utilities.IWithAttributes)this).AttributesDictionary = value; }

        #region Primitive Properties
    
        /// <summary>
        /// Entity key, never null. Every scalar setter in this class compares first and does
        /// nothing for an equal value, so no change is reported to the state manager and no hook
        /// runs. ReportPropertyChanging must come before the write and ReportPropertyChanged after
        /// it, so the context can record the original value.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
    
        /// <summary>
        /// Foreign key to the owning Payslip. The constructor in Addition.cs attaches a new
        /// addition to only one of Payslip or SubcontractorPayslip and leaves the other of these
        /// two keys unset.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<long> PayslipId
        {
            get
            {
                return _PayslipId;
            }
            set
            {
                // Lifted comparison on Nullable<long>: null against null counts as equal and null
                // against a number as different, so clearing the key still reports a change.
                if (_PayslipId != value)
                {
                    ReportPropertyChanging("PayslipId");
                    _PayslipId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipId");
                }
            }
        }
        private Nullable<long> _PayslipId;
    
        /// <summary>
        /// Foreign key to the owning SubcontractorPayslip. Statement reads Payslip first and falls
        /// back to this relationship only when Payslip is null.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<long> SubcontractorPayslipId
        {
            get
            {
                return _SubcontractorPayslipId;
            }
            set
            {
                if (_SubcontractorPayslipId != value)
                {
                    ReportPropertyChanging("SubcontractorPayslipId");
                    _SubcontractorPayslipId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SubcontractorPayslipId");
                }
            }
        }
        private Nullable<long> _SubcontractorPayslipId;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                if (_Description != value)
                {
                    ReportPropertyChanging("Description");
                    // The second argument lets a null description through, while the non-nullable
                    // columns use the one-argument overload.
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                }
            }
        }
        private string _Description;
    
        /// <summary>
        /// Decides how Amount is obtained. Calculate in Addition.cs recomputes Amount from
        /// PercentageAmount for percentage methods and leaves fixed amounts alone. A change here
        /// also fires OnCalculationMethodChanged, which can rewrite PercentageAmount and the
        /// deduction flags.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public AdditionCalculationMethod CalculationMethod
        {
            get
            {
                return _CalculationMethod;
            }
            set
            {
                if (_CalculationMethod != value)
                {
                    ReportPropertyChanging("CalculationMethod");
                    // The enum passes through SetValidValue as an int and is cast back.
                    _CalculationMethod = (AdditionCalculationMethod)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("CalculationMethod");
                
                    // Runs after ReportPropertyChanged, so the hook already sees the new
                    // CalculationMethod while _previousCalculationMethod still holds the old one.
                    OnCalculationMethodChanged();
                }
            }
        }
        private AdditionCalculationMethod _CalculationMethod;
        /// <summary>
        /// Keeps the dependent settings consistent with the new method. Only an attached addition
        /// has its amounts converted or its flags forced. A detached one, such as during
        /// construction, Clone or the constructor's UseAdditionType call, just has the method
        /// recorded. Observers of IsSettingsImmutable are notified around the whole update because
        /// that property derives from CalculationMethod.
        /// </summary>
        private void OnCalculationMethodChanged()
        {
            OnPropertyChanging("IsSettingsImmutable");

            // Detached entities skip all statement work but still fall through, so
            // _previousCalculationMethod is recorded below.
            if (EntityState != EntityState.Detached)
            {
                if (CalculationMethod.IsPercentage())
                {
                    // Set so that every setter reached below returns from OnChanged without
                    // recalculating the statement. The flag is cleared before the single OnChanged
                    // call at the end, so the statement is recalculated once for the whole switch.
                    _isChangingCalculationMethod = true;

                    // Only a switch away from a fixed amount converts Amount into an equivalent
                    // percentage: Amount 50 with BasicPay 1000 becomes PercentageOfBasicPay 5. A
                    // switch between two percentage methods keeps PercentageAmount unchanged. A
                    // zero base yields 0 rather than a division by zero.
                    if (_previousCalculationMethod.IsFixedAmount())
                    {
                        // Balance out the amounts (percentage/amount) when changing between the two amounts
                        if (CalculationMethod == AdditionCalculationMethod.PercentageOfBasicPay)
                            PercentageAmount = Statement.BasicPay == 0 ? 0 : (Amount / Statement.BasicPay * 100M).RoundToNearestHundredthPenny();
                        else if (CalculationMethod == AdditionCalculationMethod.PercentageOfGrossPay)
                        {
                            // When PAYE or NI is deducted, the addition's own Amount is taken off
                            // GrossPay before dividing. GrossPay 2100 and Amount 100 give a base
                            // of 2000, so the percentage is 5. With neither deducted the base
                            // stays 2100, giving about 4.76 before rounding.
                            var grossForCalculation = IsPayeDeducted || IsNationalInsuranceDeducted ? Statement.GrossPay - Amount : Statement.GrossPay;
                            // A base of zero or below gives 0. The check is <= rather than ==
                            // because subtracting Amount can push the base negative.
                            PercentageAmount = grossForCalculation <= 0 ? 0 : (Amount / grossForCalculation * 100M).RoundToNearestHundredthPenny();
                        }
                        else if (CalculationMethod == AdditionCalculationMethod.PercentageOfNetPay)
                            PercentageAmount = Statement.NetPay == 0 ? 0 : (Amount / Statement.NetPay  * 100M).RoundToNearestHundredthPenny();
                    }

                    // Percentage of net pay cannot be deducted/notional
                    if (CalculationMethod == AdditionCalculationMethod.PercentageOfNetPay)
                    {
                        // A net-pay percentage has every deduction flag and IsNotional cleared. On
                        // this attached entity, clearing IsPayeDeducted also clears
                        // IsContributesToMinimumWageGross through OnIsPayeDeductedChanged.
                        IsPayeDeducted = false;
                        IsNationalInsuranceDeducted = false;
                        IsEmployeePensionDeducted = false;
                        IsEmployerPensionDeducted = false;
                        IsCisDeductionDeducted = false;
                        IsNotional = false;
                    }
                    else if (_previousCalculationMethod == AdditionCalculationMethod.PercentageOfNetPay)
                    {
                        // Leaving PercentageOfNetPay for another percentage method switches all
                        // five deduction flags back on, while IsNotional stays false. A switch
                        // from it to a non-percentage method does not reach this branch, so the
                        // flags stay cleared.
                        IsPayeDeducted = true;
                        IsNationalInsuranceDeducted = true;
                        IsEmployeePensionDeducted = true;
                        IsEmployerPensionDeducted = true;
                        IsCisDeductionDeducted = true;
                    }

                    _isChangingCalculationMethod = false;
                }
                else if (CalculationMethod == AdditionCalculationMethod.TerminationAward || CalculationMethod == AdditionCalculationMethod.SportingTestimonialPayment)
                {
                    // Termination awards and sporting testimonial payments get every flag cleared,
                    // including IsContributesToMinimumWageGross. _isChangingCalculationMethod is
                    // not set on this path, so each flag that actually changes triggers its own
                    // OnChanged, followed by one more call below.
                    IsPayeDeducted = false;
                    IsNationalInsuranceDeducted = false;
                    IsEmployeePensionDeducted = false;
                    IsEmployerPensionDeducted = false;
                    IsCisDeductionDeducted = false;
                    IsNotional = false;
                    IsContributesToMinimumWageGross = false;
                }

                // Recalculates even when no flag changed, so a plain switch such as BasicAmount to
                // PercentageOfBasicPay still refreshes the statement.
                OnChanged();
            }

            // Recorded whether or not the entity is attached, so the next switch compares against
            // the latest method, including the BasicAmount default set in OnConstructed.
            _previousCalculationMethod = CalculationMethod;
            OnPropertyChanged("IsSettingsImmutable");
        }
    
        /// <summary>
        /// Used only by percentage methods. Calculate multiplies the chosen base by
        /// PercentageAmount × 0.01, so a value of 5 means five percent.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal PercentageAmount
        {
            get
            {
                return _PercentageAmount;
            }
            set
            {
                if (_PercentageAmount != value)
                {
                    ReportPropertyChanging("PercentageAmount");
                    _PercentageAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PercentageAmount");
                
                    OnPercentageAmountChanged();
                }
            }
        }
        private decimal _PercentageAmount;
        /// <summary>
        /// For a fixed-amount method the percentage feeds nothing, so no recalculation is started.
        /// Detached entities skip it as well.
        /// </summary>
        private void OnPercentageAmountChanged()
        {
            if (EntityState == EntityState.Detached || CalculationMethod.IsFixedAmount())
                return;

            OnChanged();
        }
    
        /// <summary>
        /// For fixed-amount methods this is the entered value, and for percentage methods Calculate
        /// overwrites it with its rounded result. The liable, taxable, NI, pension and CIS splits
        /// in Addition.cs are all taken from it.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal Amount
        {
            get
            {
                return _Amount;
            }
            set
            {
                if (_Amount != value)
                {
                    ReportPropertyChanging("Amount");
                    _Amount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Amount");
                
                    OnAmountChanged();
                }
            }
        }
        private decimal _Amount;
        /// <summary>
        /// Every change to Amount on an attached entity reaches OnChanged, whichever code makes it.
        /// </summary>
        private void OnAmountChanged()
        {
            if (EntityState == EntityState.Detached)
                return;

            OnChanged();
        }
    
        /// <summary>
        /// Decides whether the addition counts toward PAYE. GetTaxableAmount returns all or nothing
        /// of Amount by this flag, except for termination awards and sporting testimonial payments
        /// on a Payslip. Together with IsNationalInsuranceDeducted it decides the liable split.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsPayeDeducted
        {
            get
            {
                return _IsPayeDeducted;
            }
            set
            {
                if (_IsPayeDeducted != value)
                {
                    ReportPropertyChanging("IsPayeDeducted");
                    _IsPayeDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPayeDeducted");
                
                    OnIsPayeDeductedChanged();
                }
            }
        }
        /// <summary>
        /// Starts true, as do the other deduction flags, so a new Addition is fully deductible
        /// before any constructor code runs.
        /// </summary>
        private bool _IsPayeDeducted = true;
        private void OnIsPayeDeductedChanged()
        {
            if (EntityState == EntityState.Detached)
                return;

            // Switching PAYE off also switches off IsContributesToMinimumWageGross. The return
            // avoids a second recalculation, because that nested setter has already called
            // OnChanged through its own hook. If the minimum wage flag is already false, the
            // normal OnChanged call below runs instead.
            if (!IsPayeDeducted && IsContributesToMinimumWageGross)
            {
                IsContributesToMinimumWageGross = false;
                return;
            }

            OnChanged();
        }
    
        /// <summary>
        /// Drives GetNicableAmount all or nothing. Together with IsPayeDeducted it decides between
        /// GetLiableAmount and GetNonLiableAmount.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsNationalInsuranceDeducted
        {
            get
            {
                return _IsNationalInsuranceDeducted;
            }
            set
            {
                if (_IsNationalInsuranceDeducted != value)
                {
                    ReportPropertyChanging("IsNationalInsuranceDeducted");
                    _IsNationalInsuranceDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsNationalInsuranceDeducted");
                
                    OnIsNationalInsuranceDeductedChanged();
                }
            }
        }
        private bool _IsNationalInsuranceDeducted = true;
        private void OnIsNationalInsuranceDeductedChanged()
        {
            if (EntityState == EntityState.Detached)
                return;

            OnChanged();
        }
    
        /// <summary>
        /// Drives GetEmployeePensionableAmount, which returns Amount when this is true and 0 when
        /// false.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsEmployeePensionDeducted
        {
            get
            {
                return _IsEmployeePensionDeducted;
            }
            set
            {
                if (_IsEmployeePensionDeducted != value)
                {
                    ReportPropertyChanging("IsEmployeePensionDeducted");
                    _IsEmployeePensionDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsEmployeePensionDeducted");
                
                    OnIsEmployeePensionDeductedChanged();
                }
            }
        }
        private bool _IsEmployeePensionDeducted = true;
        private void OnIsEmployeePensionDeductedChanged()
        {
            if (EntityState == EntityState.Detached)
                return;

            OnChanged();
        }
    
        /// <summary>
        /// Drives GetEmployerPensionableAmount, which returns Amount when this is true and 0 when
        /// false.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsEmployerPensionDeducted
        {
            get
            {
                return _IsEmployerPensionDeducted;
            }
            set
            {
                if (_IsEmployerPensionDeducted != value)
                {
                    ReportPropertyChanging("IsEmployerPensionDeducted");
                    _IsEmployerPensionDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsEmployerPensionDeducted");
                
                    OnIsEmployerPensionDeductedChanged();
                }
            }
        }
        private bool _IsEmployerPensionDeducted = true;
        private void OnIsEmployerPensionDeductedChanged()
        {
            if (EntityState == EntityState.Detached)
                return;

            OnChanged();
        }
    
        /// <summary>
        /// Drives GetCisDeductibleAmount, which returns Amount when this is true and 0 when false.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsCisDeductionDeducted
        {
            get
            {
                return _IsCisDeductionDeducted;
            }
            set
            {
                if (_IsCisDeductionDeducted != value)
                {
                    ReportPropertyChanging("IsCisDeductionDeducted");
                    _IsCisDeductionDeducted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsCisDeductionDeducted");
                
                    OnIsCisDeductionDeductedChanged();
                }
            }
        }
        private bool _IsCisDeductionDeducted = true;
        private void OnIsCisDeductionDeductedChanged()
        {
            if (EntityState == EntityState.Detached)
                return;

            OnChanged();
        }
    
        /// <summary>
        /// Display setting. This property and DescriptionOnPayslip have no change hook, so editing
        /// them never recalculates the statement.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsVisibleOnPayslip
        {
            get
            {
                return _IsVisibleOnPayslip;
            }
            set
            {
                if (_IsVisibleOnPayslip != value)
                {
                    ReportPropertyChanging("IsVisibleOnPayslip");
                    _IsVisibleOnPayslip = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsVisibleOnPayslip");
                }
            }
        }
        private bool _IsVisibleOnPayslip = true;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string DescriptionOnPayslip
        {
            get
            {
                return _DescriptionOnPayslip;
            }
            set
            {
                if (_DescriptionOnPayslip != value)
                {
                    ReportPropertyChanging("DescriptionOnPayslip");
                    _DescriptionOnPayslip = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("DescriptionOnPayslip");
                }
            }
        }
        private string _DescriptionOnPayslip;
    
        /// <summary>
        /// Its own hook only recalculates. OnIsPayeDeductedChanged clears it whenever PAYE is
        /// switched off on an attached entity, and OnCalculationMethodChanged clears it for
        /// termination awards and sporting testimonial payments.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsContributesToMinimumWageGross
        {
            get
            {
                return _IsContributesToMinimumWageGross;
            }
            set
            {
                if (_IsContributesToMinimumWageGross != value)
                {
                    ReportPropertyChanging("IsContributesToMinimumWageGross");
                    _IsContributesToMinimumWageGross = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsContributesToMinimumWageGross");
                
                    OnIsContributesToMinimumWageGrossChanged();
                }
            }
        }
        /// <summary>
        /// Defaults to true. The statement-only constructor path in Addition.cs leaves it that way,
        /// while UseAdditionType copies the type's value.
        /// </summary>
        private bool _IsContributesToMinimumWageGross = true;
        private void OnIsContributesToMinimumWageGrossChanged()
        {
            if (EntityState == EntityState.Detached)
                return;

            OnChanged();
        }
    
        /// <summary>
        /// Marks a notional addition. GetLiableAmount and GetNonLiableAmount called with
        /// notionalOnly return 0 unless this is set. It is forced false by PercentageOfNetPay,
        /// TerminationAward and SportingTestimonialPayment.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsNotional
        {
            get
            {
                return _IsNotional;
            }
            set
            {
                if (_IsNotional != value)
                {
                    ReportPropertyChanging("IsNotional");
                    _IsNotional = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsNotional");
                
                    OnIsNotionalChanged();
                }
            }
        }
        private bool _IsNotional;
        private void OnIsNotionalChanged()
        {
            if (EntityState == EntityState.Detached)
                return;

            OnChanged();
        }
    
        /// <summary>
        /// Copied by Clone and from the addition type. None of the repetition settings here has a
        /// change hook.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public RepetitionMethod RepetitionMethod
        {
            get
            {
                return _RepetitionMethod;
            }
            set
            {
                if (_RepetitionMethod != value)
                {
                    ReportPropertyChanging("RepetitionMethod");
                    _RepetitionMethod = (RepetitionMethod)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("RepetitionMethod");
                }
            }
        }
        private RepetitionMethod _RepetitionMethod;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<System.DateTime> RepeatToDate
        {
            get
            {
                return _RepeatToDate;
            }
            set
            {
                if (_RepeatToDate != value)
                {
                    ReportPropertyChanging("RepeatToDate");
                    _RepeatToDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("RepeatToDate");
                }
            }
        }
        private Nullable<System.DateTime> _RepeatToDate;
    
        /// <summary>
        /// When true, Clone copies the addition with PercentageAmount and Amount set to 0 but keeps
        /// this flag, so each later copy is zeroed as well.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsZeroisedWhenRepeated
        {
            get
            {
                return _IsZeroisedWhenRepeated;
            }
            set
            {
                if (_IsZeroisedWhenRepeated != value)
                {
                    ReportPropertyChanging("IsZeroisedWhenRepeated");
                    _IsZeroisedWhenRepeated = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsZeroisedWhenRepeated");
                }
            }
        }
        private bool _IsZeroisedWhenRepeated;
    
        /// <summary>
        /// Any value other than None makes IsAeOptOutRefund true, and with it IsImmutable and
        /// IsSettingsImmutable. Clone does not copy this or the other Ae fields.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public TaxReliefMethod AeRefundTaxReliefMethod
        {
            get
            {
                return _AeRefundTaxReliefMethod;
            }
            set
            {
                if (_AeRefundTaxReliefMethod != value)
                {
                    ReportPropertyChanging("AeRefundTaxReliefMethod");
                    _AeRefundTaxReliefMethod = (TaxReliefMethod)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("AeRefundTaxReliefMethod");
                }
            }
        }
        private TaxReliefMethod _AeRefundTaxReliefMethod;
    
        /// <summary>
        /// A positive value makes GetLiableAmount and GetNonLiableAmount return 0 for every method
        /// except TerminationAward and SportingTestimonialPayment, which are checked first.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal AeEmployerRefundAmount
        {
            get
            {
                return _AeEmployerRefundAmount;
            }
            set
            {
                if (_AeEmployerRefundAmount != value)
                {
                    ReportPropertyChanging("AeEmployerRefundAmount");
                    _AeEmployerRefundAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AeEmployerRefundAmount");
                
                    OnAeEmployerRefundAmountChanged();
                }
            }
        }
        private decimal _AeEmployerRefundAmount;
        private void OnAeEmployerRefundAmountChanged()
        {
            if (EntityState == EntityState.Detached)
                return;

            OnChanged();
        }
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool AeIsAmountOverridden
        {
            get
            {
                return _AeIsAmountOverridden;
            }
            set
            {
                if (_AeIsAmountOverridden != value)
                {
                    ReportPropertyChanging("AeIsAmountOverridden");
                    _AeIsAmountOverridden = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AeIsAmountOverridden");
                }
            }
        }
        private bool _AeIsAmountOverridden;
    
        /// <summary>
        /// Position among the statement's additions. The constructor sets it one past the current
        /// maximum. GetTaxableAmount and GetNonTaxableAmount use it, then Id, to decide which
        /// same-method additions on the payslip come before this one.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int Order
        {
            get
            {
                return _Order;
            }
            set
            {
                if (_Order != value)
                {
                    ReportPropertyChanging("Order");
                    _Order = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Order");
                }
            }
        }
        private int _Order;
    
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string Attributes
        {
            get
            {
                return _Attributes;
            }
            set
            {
                if (_Attributes != value)
                {
                    ReportPropertyChanging("Attributes");
                    _Attributes = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Attributes");
                }
            }
        }
        private string _Attributes;

        #endregion
        #region Navigation Properties

        /// <summary>
        /// When set, the next read of DepartmentAssociations refreshes the collection from the
        /// context and resets the flag.
        /// </summary>
        private bool _isDepartmentAssociationsInvalid;
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "AdditionAdditionDepartmentAssociation", "AdditionDepartmentAssociation")]
        public EntityCollection<AdditionDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                var collection = ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AdditionDepartmentAssociation>("BrightPayModel.AdditionAdditionDepartmentAssociation", "AdditionDepartmentAssociation");

                // While LoadProperty below is running, reads return the collection as it stands,
                // so a read made during the reload cannot start another reload.
                if (_isReloadingEntityCollection)
                    return collection;

                if (_isDepartmentAssociationsInvalid)
                {
                    // Only a loaded collection can hold stale entries, so for one not yet loaded
                    // the flag is simply cleared.
                    if (collection.IsLoaded)
                    {
                        // Takes the context from IEntityWithContext when the entity implements it,
                        // and otherwise from the collection's source query.
                        ObjectContext context = (this is IEntityWithContext) ? ((IEntityWithContext)this).Context : collection.CreateSourceQuery().Context;
                        _isReloadingEntityCollection = true;
                        // MergeOption.OverwriteChanges replaces the in-memory associations with
                        // the stored values, discarding unsaved edits to them.
                        context.LoadProperty(this, e => e.DepartmentAssociations, MergeOption.OverwriteChanges);
                        _isReloadingEntityCollection = false;
                        _isDepartmentAssociationsInvalid = false;
                        // Fetches the collection from the relationship manager again after the
                        // reload instead of returning the earlier reference.
                        return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AdditionDepartmentAssociation>("BrightPayModel.AdditionAdditionDepartmentAssociation", "AdditionDepartmentAssociation");
                    }
                    _isDepartmentAssociationsInvalid = false;
                }

                return collection;
            }
            set
            {
                // A null assignment is ignored. Otherwise the given collection is installed as
                // this entity's related collection through InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AdditionDepartmentAssociation>("BrightPayModel.AdditionAdditionDepartmentAssociation", "AdditionDepartmentAssociation", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "PayslipAddition", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                // Returns the reference's Value, which is null when no payslip is related or it
                // has not been loaded. Assigning here changes the relationship and so raises
                // AssociationChanged.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAddition", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAddition", "Payslip").Value = value;
            }
        }
    
        /// <summary>
        /// Exposes the relationship itself, which InitializeCollectionTracking uses to listen for
        /// changes. A null assignment is ignored.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        public EntityReference<Payslip> PayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAddition", "Payslip");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipAddition", "Payslip", value);
                }
            }
        }
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "SubcontractorPayslipAddition", "SubcontractorPayslip")]
        public SubcontractorPayslip SubcontractorPayslip
        {
            get
            {
                // Follows the same pattern as Payslip for the subcontractor relationship.
                // Statement uses it only when Payslip is null.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipAddition", "SubcontractorPayslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipAddition", "SubcontractorPayslip").Value = value;
            }
        }
    
        [Browsable(false)]
        [DataMember]
        public EntityReference<SubcontractorPayslip> SubcontractorPayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipAddition", "SubcontractorPayslip");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipAddition", "SubcontractorPayslip", value);
                }
            }
        }

        #endregion
        #region Change Tracking
    
        /// <summary>
        /// Called from the parameterless constructor, so every Addition relays relationship changes
        /// as PropertyChanged for Payslip or SubcontractorPayslip. This lets bindings refresh when
        /// the owner is set or removed.
        /// </summary>
        void IHasCollectionTracking.InitializeCollectionTracking()
        {
            PayslipReference.AssociationChanged += delegate { OnPropertyChanged("Payslip"); };
            SubcontractorPayslipReference.AssociationChanged += delegate { OnPropertyChanged("SubcontractorPayslip"); };
        }

        #endregion
        #region IEntity

        /// <summary>
        /// Explicit IEntity member that forwards to EntityObject.EntityState.
        /// </summary>
        EntityState IEntity.EntityState
        {
            get
            {
                return EntityState;
            }
        }

        #endregion
    }
}
