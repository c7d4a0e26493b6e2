using System;
using System.Data.Entity.Core.Metadata.Edm;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

[assembly: EdmRelationship("BrightPayModel", "DailyRateDailyPayment", "DailyRate", RelationshipMultiplicity.ZeroOrOne, typeof(Belvovan.UK.BrightPay.Data.DailyRate), "DailyPayment", RelationshipMultiplicity.Many, typeof(Belvovan.UK.BrightPay.Data.DailyPayment), true)]
[assembly: EdmRelationship("BrightPayModel", "SubcontractorPayslipDailyPayment", "SubcontractorPayslip", RelationshipMultiplicity.ZeroOrOne, typeof(Belvovan.UK.BrightPay.Data.SubcontractorPayslip), "DailyPayment", RelationshipMultiplicity.Many, typeof(Belvovan.UK.BrightPay.Data.DailyPayment), true)]
[assembly: EdmRelationship("BrightPayModel", "DailyPaymentDailyPaymentDepartmentAssociation", "DailyPayment", RelationshipMultiplicity.One, typeof(Belvovan.UK.BrightPay.Data.DailyPayment), "DailyPaymentDepartmentAssociation", RelationshipMultiplicity.Many, typeof(Belvovan.UK.BrightPay.Data.DailyPaymentDepartmentAssociation), true)]
[assembly: EdmRelationship("BrightPayModel", "DepartmentDailyPaymentDepartmentAssociation", "Department", RelationshipMultiplicity.One, typeof(Belvovan.UK.BrightPay.Data.Department), "DailyPaymentDepartmentAssociation", RelationshipMultiplicity.Many, typeof(Belvovan.UK.BrightPay.Data.DailyPaymentDepartmentAssociation), true)]

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The rate model of a daily payment: it is paid at the statement's standard daily rate times a
    /// multiplier, at a DailyRate of the file, or at a custom rate of its own; it sits on a payslip or on a
    /// subcontractor's payslip, and its amount is split between departments.
    /// </summary>
    public partial class DailyPayment : IPayslipItem, ISubcontractorPayslipItem, IEntityWithDepartmentAssociations
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? DailyRateId
        {
            get
            {
                return _DailyRateId;
            }
            set
            {
                if (_DailyRateId != value)
                {
                    ReportPropertyChanging("DailyRateId");
                    _DailyRateId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DailyRateId");
                }
            }
        }
        private long? _DailyRateId;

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
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DailyRateDailyPayment", "DailyRate")]
        public DailyRate DailyRate
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DailyRate>("BrightPayModel.DailyRateDailyPayment", "DailyRate").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DailyRate>("BrightPayModel.DailyRateDailyPayment", "DailyRate").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<DailyRate> DailyRateReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DailyRate>("BrightPayModel.DailyRateDailyPayment", "DailyRate");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DailyRate>("BrightPayModel.DailyRateDailyPayment", "DailyRate", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SubcontractorPayslipDailyPayment", "SubcontractorPayslip")]
        public SubcontractorPayslip SubcontractorPayslip
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipDailyPayment", "SubcontractorPayslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipDailyPayment", "SubcontractorPayslip").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<SubcontractorPayslip> SubcontractorPayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipDailyPayment", "SubcontractorPayslip");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipDailyPayment", "SubcontractorPayslip", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DailyPaymentDailyPaymentDepartmentAssociation", "DailyPaymentDepartmentAssociation")]
        public EntityCollection<DailyPaymentDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DailyPaymentDepartmentAssociation>("BrightPayModel.DailyPaymentDailyPaymentDepartmentAssociation", "DailyPaymentDepartmentAssociation");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DailyPaymentDepartmentAssociation>("BrightPayModel.DailyPaymentDailyPaymentDepartmentAssociation", "DailyPaymentDepartmentAssociation", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// A new payment on a payslip or subcontractor payslip, after its other daily payments, paid at
        /// the statement's standard rate and liable to PAYE and National Insurance.
        /// </summary>
        public DailyPayment(IStatement statement) : this()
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

        public DailyPayment()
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
        /// The statement's standard daily rate (the payslip's or the subcontractor payslip's).
        /// </summary>
        public decimal StandardRate => Payslip?.DailyRate ?? SubcontractorPayslip?.DailyRate ?? 0m;

        /// <summary>
        /// The rate paid: the standard rate, else the custom rate, else the chosen DailyRate's rate, times
        /// the multiplier.
        /// </summary>
        public decimal GetRate()
        {
            return (IsUsingStandardRate ? StandardRate : CustomRate ?? DailyRate?.Rate ?? 0m) * Multiplier;
        }

        public string Description => IsUsingStandardRate ? null : CustomDescription ?? DailyRate?.Description;

        /// <summary>
        /// Overtime is the standard rate at a multiplier above one, or a rate marked as overtime.
        /// </summary>
        public bool IsOvertime => (IsUsingStandardRate && Multiplier > 1m) || CustomIsOvertime == true || DailyRate?.IsOvertime == true;

        /// <summary>
        /// Takes the deduction settings of the chosen rate.
        /// </summary>
        public void UseRateSettings(DailyRate rate)
        {
            IsPayeDeducted = rate.IsPayeDeducted;
            IsNationalInsuranceDeducted = rate.IsNationalInsuranceDeducted;
        }

        /// <summary>
        /// Works out the rate and the amount (Days at the rate, to the penny), then the statement.
        /// </summary>
        public void Calculate()
        {
            if (DisableCalculation)
            {
                return;
            }

            Rate = GetRate();
            Amount = Math.Round(Days * Rate, 2, MidpointRounding.AwayFromZero);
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
    /// The share (Weighting) of a daily payment that falls to one department.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "DailyPaymentDepartmentAssociation")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class DailyPaymentDepartmentAssociation : EntityObject, IDepartmentAssociation, IEntity
    {

        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long DailyPaymentId
        {
            get
            {
                return _DailyPaymentId;
            }
            set
            {
                if (_DailyPaymentId != value)
                {
                    ReportPropertyChanging("DailyPaymentId");
                    _DailyPaymentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DailyPaymentId");
                }
            }
        }
        private long _DailyPaymentId;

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
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DailyPaymentDailyPaymentDepartmentAssociation", "DailyPayment")]
        public DailyPayment DailyPayment
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DailyPayment>("BrightPayModel.DailyPaymentDailyPaymentDepartmentAssociation", "DailyPayment").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DailyPayment>("BrightPayModel.DailyPaymentDailyPaymentDepartmentAssociation", "DailyPayment").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<DailyPayment> DailyPaymentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DailyPayment>("BrightPayModel.DailyPaymentDailyPaymentDepartmentAssociation", "DailyPayment");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<DailyPayment>("BrightPayModel.DailyPaymentDailyPaymentDepartmentAssociation", "DailyPayment", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentDailyPaymentDepartmentAssociation", "Department")]
        public Department Department
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentDailyPaymentDepartmentAssociation", "Department").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentDailyPaymentDepartmentAssociation", "Department").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Department> DepartmentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentDailyPaymentDepartmentAssociation", "Department");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentDailyPaymentDepartmentAssociation", "Department", value);
                }
            }
        }

        public IEntityWithDepartmentAssociations Entity => DailyPayment;

        [XmlIgnore]
        public bool IsUpdating { get; set; }
    }
}
