using System;
using System.Data.Entity.Core.Metadata.Edm;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

[assembly: EdmRelationship("BrightPayModel", "HourlyRateHourlyPayment", "HourlyRate", RelationshipMultiplicity.ZeroOrOne, typeof(Belvovan.UK.BrightPay.Data.HourlyRate), "HourlyPayment", RelationshipMultiplicity.Many, typeof(Belvovan.UK.BrightPay.Data.HourlyPayment), true)]
[assembly: EdmRelationship("BrightPayModel", "SubcontractorPayslipHourlyPayment", "SubcontractorPayslip", RelationshipMultiplicity.ZeroOrOne, typeof(Belvovan.UK.BrightPay.Data.SubcontractorPayslip), "HourlyPayment", RelationshipMultiplicity.Many, typeof(Belvovan.UK.BrightPay.Data.HourlyPayment), true)]
[assembly: EdmRelationship("BrightPayModel", "HourlyPaymentHourlyPaymentDepartmentAssociation", "HourlyPayment", RelationshipMultiplicity.One, typeof(Belvovan.UK.BrightPay.Data.HourlyPayment), "HourlyPaymentDepartmentAssociation", RelationshipMultiplicity.Many, typeof(Belvovan.UK.BrightPay.Data.HourlyPaymentDepartmentAssociation), true)]
[assembly: EdmRelationship("BrightPayModel", "DepartmentHourlyPaymentDepartmentAssociation", "Department", RelationshipMultiplicity.One, typeof(Belvovan.UK.BrightPay.Data.Department), "HourlyPaymentDepartmentAssociation", RelationshipMultiplicity.Many, typeof(Belvovan.UK.BrightPay.Data.HourlyPaymentDepartmentAssociation), true)]

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The rate model of an hourly payment: it is paid at the statement's standard hourly rate times a
    /// multiplier, at an HourlyRate of the file, or at a custom rate of its own; it sits on a payslip or on a
    /// subcontractor's payslip, and its amount is split between departments.
    /// </summary>
    public partial class HourlyPayment : IPayslipItem, ISubcontractorPayslipItem, IEntityWithDepartmentAssociations
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? HourlyRateId
        {
            get
            {
                return _HourlyRateId;
            }
            set
            {
                if (_HourlyRateId != value)
                {
                    ReportPropertyChanging("HourlyRateId");
                    _HourlyRateId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HourlyRateId");
                }
            }
        }
        private long? _HourlyRateId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? SubcontractorPayslipId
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
        private long? _SubcontractorPayslipId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsUsingStandardRate
        {
            get
            {
                return _IsUsingStandardRate;
            }
            set
            {
                if (_IsUsingStandardRate != value)
                {
                    ReportPropertyChanging("IsUsingStandardRate");
                    _IsUsingStandardRate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUsingStandardRate");
                    OnValueChanged();
                }
            }
        }
        private bool _IsUsingStandardRate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal Multiplier
        {
            get
            {
                return _Multiplier;
            }
            set
            {
                if (_Multiplier != value)
                {
                    ReportPropertyChanging("Multiplier");
                    _Multiplier = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Multiplier");
                    OnValueChanged();
                }
            }
        }
        private decimal _Multiplier = 1m;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public decimal? CustomRate
        {
            get
            {
                return _CustomRate;
            }
            set
            {
                if (_CustomRate != value)
                {
                    ReportPropertyChanging("CustomRate");
                    _CustomRate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CustomRate");
                    OnValueChanged();
                }
            }
        }
        private decimal? _CustomRate;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string CustomDescription
        {
            get
            {
                return _CustomDescription;
            }
            set
            {
                if (_CustomDescription != value)
                {
                    ReportPropertyChanging("CustomDescription");
                    _CustomDescription = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CustomDescription");
                }
            }
        }
        private string _CustomDescription;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public bool? CustomIsOvertime
        {
            get
            {
                return _CustomIsOvertime;
            }
            set
            {
                if (_CustomIsOvertime != value)
                {
                    ReportPropertyChanging("CustomIsOvertime");
                    _CustomIsOvertime = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CustomIsOvertime");
                }
            }
        }
        private bool? _CustomIsOvertime;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "HourlyRateHourlyPayment", "HourlyRate")]
        public HourlyRate HourlyRate
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HourlyRate>("BrightPayModel.HourlyRateHourlyPayment", "HourlyRate").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HourlyRate>("BrightPayModel.HourlyRateHourlyPayment", "HourlyRate").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<HourlyRate> HourlyRateReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HourlyRate>("BrightPayModel.HourlyRateHourlyPayment", "HourlyRate");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<HourlyRate>("BrightPayModel.HourlyRateHourlyPayment", "HourlyRate", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SubcontractorPayslipHourlyPayment", "SubcontractorPayslip")]
        public SubcontractorPayslip SubcontractorPayslip
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipHourlyPayment", "SubcontractorPayslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipHourlyPayment", "SubcontractorPayslip").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<SubcontractorPayslip> SubcontractorPayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipHourlyPayment", "SubcontractorPayslip");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipHourlyPayment", "SubcontractorPayslip", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "HourlyPaymentHourlyPaymentDepartmentAssociation", "HourlyPaymentDepartmentAssociation")]
        public EntityCollection<HourlyPaymentDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<HourlyPaymentDepartmentAssociation>("BrightPayModel.HourlyPaymentHourlyPaymentDepartmentAssociation", "HourlyPaymentDepartmentAssociation");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<HourlyPaymentDepartmentAssociation>("BrightPayModel.HourlyPaymentHourlyPaymentDepartmentAssociation", "HourlyPaymentDepartmentAssociation", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// A new payment on a payslip or subcontractor payslip, after its other hourly payments, paid at
        /// the statement's standard rate and liable to PAYE and National Insurance.
        /// </summary>
        public HourlyPayment(IStatement statement) : this()
        {
            IsUsingStandardRate = true;
            IsPayeDeducted = true;
            IsNationalInsuranceDeducted = true;
            Order = statement.GetItemsMaxOrder(GetType()) + 1;
            if (statement is Payslip payslip)
            {
                Payslip = payslip;
            }
            else if (statement is SubcontractorPayslip subcontractorPayslip)
            {
                SubcontractorPayslip = subcontractorPayslip;
            }
        }

        public HourlyPayment()
        {
        }

        /// <summary>
        /// The payslip or subcontractor payslip the payment is on.
        /// </summary>
        public IStatement Statement => (IStatement)Payslip ?? SubcontractorPayslip;

        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations => DepartmentAssociations;

        /// <summary>
        /// Set while several values are changed together, so the amount is worked out once at the
        /// end by Calculate.
        /// </summary>
        [XmlIgnore]
        public bool DisableCalculation { get; set; }

        /// <summary>
        /// The statement's standard hourly rate (the payslip's or the subcontractor payslip's).
        /// </summary>
        public decimal StandardRate => Payslip?.HourlyRate ?? SubcontractorPayslip?.HourlyRate ?? 0m;

        /// <summary>
        /// The rate paid: the standard rate, else the custom rate, else the chosen HourlyRate's rate, times
        /// the multiplier.
        /// </summary>
        public decimal GetRate()
        {
            return (IsUsingStandardRate ? StandardRate : CustomRate ?? HourlyRate?.Rate ?? 0m) * Multiplier;
        }

        public string Description => IsUsingStandardRate ? null : CustomDescription ?? HourlyRate?.Description;

        /// <summary>
        /// Overtime is the standard rate at a multiplier above one, or a rate marked as overtime.
        /// </summary>
        public bool IsOvertime => (IsUsingStandardRate && Multiplier > 1m) || CustomIsOvertime == true || HourlyRate?.IsOvertime == true;

        /// <summary>
        /// Takes the deduction settings of the chosen rate.
        /// </summary>
        public void UseRateSettings(HourlyRate rate)
        {
            IsPayeDeducted = rate.IsPayeDeducted;
            IsNationalInsuranceDeducted = rate.IsNationalInsuranceDeducted;
        }

        /// <summary>
        /// Works out the rate and the amount (Hours at the rate, to the penny), then the statement.
        /// </summary>
        public void Calculate()
        {
            if (DisableCalculation)
            {
                return;
            }

            Rate = GetRate();
            Amount = Math.Round(Hours * Rate, 2, MidpointRounding.AwayFromZero);
            OnChanged();
        }

        private void OnValueChanged()
        {
            if (EntityState != EntityState.Detached && !DisableCalculation)
            {
                Calculate();
            }
        }

        public bool IsChanged()
        {
            return EntityState != EntityState.Unchanged;
        }

        /// <summary>
        /// Recalculates the statement the payment is on, if it is in a file.
        /// </summary>
        public void OnChanged()
        {
            if (EntityState != EntityState.Detached)
            {
                Statement?.Calculate();
            }
        }
    }

    /// <summary>
    /// The share (Weighting) of a hourly payment that falls to one department.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "HourlyPaymentDepartmentAssociation")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class HourlyPaymentDepartmentAssociation : EntityObject, IDepartmentAssociation, IEntity
    {

        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long HourlyPaymentId
        {
            get
            {
                return _HourlyPaymentId;
            }
            set
            {
                if (_HourlyPaymentId != value)
                {
                    ReportPropertyChanging("HourlyPaymentId");
                    _HourlyPaymentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("HourlyPaymentId");
                }
            }
        }
        private long _HourlyPaymentId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long DepartmentId
        {
            get
            {
                return _DepartmentId;
            }
            set
            {
                if (_DepartmentId != value)
                {
                    ReportPropertyChanging("DepartmentId");
                    _DepartmentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DepartmentId");
                }
            }
        }
        private long _DepartmentId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal Weighting
        {
            get
            {
                return _Weighting;
            }
            set
            {
                if (_Weighting != value)
                {
                    ReportPropertyChanging("Weighting");
                    _Weighting = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Weighting");
                }
            }
        }
        private decimal _Weighting;

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "HourlyPaymentHourlyPaymentDepartmentAssociation", "HourlyPayment")]
        public HourlyPayment HourlyPayment
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HourlyPayment>("BrightPayModel.HourlyPaymentHourlyPaymentDepartmentAssociation", "HourlyPayment").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HourlyPayment>("BrightPayModel.HourlyPaymentHourlyPaymentDepartmentAssociation", "HourlyPayment").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<HourlyPayment> HourlyPaymentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HourlyPayment>("BrightPayModel.HourlyPaymentHourlyPaymentDepartmentAssociation", "HourlyPayment");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<HourlyPayment>("BrightPayModel.HourlyPaymentHourlyPaymentDepartmentAssociation", "HourlyPayment", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentHourlyPaymentDepartmentAssociation", "Department")]
        public Department Department
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentHourlyPaymentDepartmentAssociation", "Department").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentHourlyPaymentDepartmentAssociation", "Department").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Department> DepartmentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentHourlyPaymentDepartmentAssociation", "Department");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentHourlyPaymentDepartmentAssociation", "Department", value);
                }
            }
        }

        public IEntityWithDepartmentAssociations Entity => HourlyPayment;

        [XmlIgnore]
        public bool IsUpdating { get; set; }
    }
}
