using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A benefit in kind given to an employee: its type, how its tax is accounted for, and its details as named values (BenefitProperty), read and written through the wrappers in Belvovan.UK.BrightPay.Data.Benefits.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "Benefit")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class Benefit : EntityObject, IEntity
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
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


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public long EmployeeId
        {
            get
            {
                return _EmployeeId;
            }
            set
            {
                if (_EmployeeId != value)
                {
                    ReportPropertyChanging("EmployeeId");
                    _EmployeeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeId");
                }
            }
        }
        private long _EmployeeId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public BenefitType Type
        {
            get
            {
                return _Type;
            }
            set
            {
                if (_Type != value)
                {
                    ReportPropertyChanging("Type");
                    _Type = value;
                    ReportPropertyChanged("Type");
                }
            }
        }
        private BenefitType _Type;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public PayItemRepetition Repetition
        {
            get
            {
                return _Repetition;
            }
            set
            {
                if (_Repetition != value)
                {
                    ReportPropertyChanging("Repetition");
                    _Repetition = value;
                    ReportPropertyChanged("Repetition");
                }
            }
        }
        private PayItemRepetition _Repetition;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public BenefitTaxAccountingMethod TaxAccountingMethod
        {
            get
            {
                return _TaxAccountingMethod;
            }
            set
            {
                if (_TaxAccountingMethod != value)
                {
                    ReportPropertyChanging("TaxAccountingMethod");
                    _TaxAccountingMethod = value;
                    ReportPropertyChanged("TaxAccountingMethod");
                }
            }
        }
        private BenefitTaxAccountingMethod _TaxAccountingMethod;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? DateUpdated
        {
            get
            {
                return _DateUpdated;
            }
            set
            {
                if (_DateUpdated != value)
                {
                    ReportPropertyChanging("DateUpdated");
                    _DateUpdated = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateUpdated");
                }
            }
        }
        private DateTime? _DateUpdated;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? DateSubmitted
        {
            get
            {
                return _DateSubmitted;
            }
            set
            {
                if (_DateSubmitted != value)
                {
                    ReportPropertyChanging("DateSubmitted");
                    _DateSubmitted = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DateSubmitted");
                }
            }
        }
        private DateTime? _DateSubmitted;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsAmended
        {
            get
            {
                return _IsAmended;
            }
            set
            {
                if (_IsAmended != value)
                {
                    ReportPropertyChanging("IsAmended");
                    _IsAmended = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAmended");
                }
            }
        }
        private bool _IsAmended;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeBenefit", "Employee")]
        public Employee Employee
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeBenefit", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeBenefit", "Employee").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeBenefit", "Employee");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeBenefit", "Employee", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "BenefitBenefitProperty", "BenefitProperty")]
        public EntityCollection<BenefitProperty> Properties
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<BenefitProperty>("BrightPayModel.BenefitBenefitProperty", "BenefitProperty");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<BenefitProperty>("BrightPayModel.BenefitBenefitProperty", "BenefitProperty", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "BenefitBenefitPayment", "BenefitPayment")]
        public EntityCollection<BenefitPayment> Payments
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<BenefitPayment>("BrightPayModel.BenefitBenefitPayment", "BenefitPayment");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<BenefitPayment>("BrightPayModel.BenefitBenefitPayment", "BenefitPayment", value);
                }
            }
        }

        #endregion
    }
}
