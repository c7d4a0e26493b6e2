using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.IE.BrightPay.Data
{
    [Serializable]
    [EdmEntityType(NamespaceName = "BrightPayModel", Name = "MaternityLeavePayment")]
    [DataContract(IsReference = true)]
    public partial class MaternityLeavePayment : EntityObject
    {
        private long _Id;
        private long _MaternityLeaveId;
        private long? _PayslipId;
        private DateTime _StartDate;
        private DateTime _EndDate;
        private bool _IsEmployerPayingBenefit;
        private decimal _BenefitAmount;
        private string _BenefitDescription;
        private TopUpMethod _TopUpMethod;
        private decimal _TopUp;
        private decimal _TopUpAmount;
        private string _TopUpDescription;
        private int _Order;

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public long MaternityLeaveId
        {
            get { return _MaternityLeaveId; }
            set
            {
                if (_MaternityLeaveId != value)
                {
                    ReportPropertyChanging("MaternityLeaveId");
                    _MaternityLeaveId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MaternityLeaveId");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public long? PayslipId
        {
            get { return _PayslipId; }
            set
            {
                if (_PayslipId != value)
                {
                    ReportPropertyChanging("PayslipId");
                    _PayslipId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayslipId");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime StartDate
        {
            get { return _StartDate; }
            set
            {
                if (_StartDate != value)
                {
                    ReportPropertyChanging("StartDate");
                    _StartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StartDate");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime EndDate
        {
            get { return _EndDate; }
            set
            {
                if (_EndDate != value)
                {
                    ReportPropertyChanging("EndDate");
                    _EndDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EndDate");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public bool IsEmployerPayingBenefit
        {
            get { return _IsEmployerPayingBenefit; }
            set
            {
                if (_IsEmployerPayingBenefit != value)
                {
                    ReportPropertyChanging("IsEmployerPayingBenefit");
                    _IsEmployerPayingBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsEmployerPayingBenefit");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal BenefitAmount
        {
            get { return _BenefitAmount; }
            set
            {
                if (_BenefitAmount != value)
                {
                    ReportPropertyChanging("BenefitAmount");
                    _BenefitAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BenefitAmount");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string BenefitDescription
        {
            get { return _BenefitDescription; }
            set
            {
                if (_BenefitDescription != value)
                {
                    ReportPropertyChanging("BenefitDescription");
                    _BenefitDescription = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("BenefitDescription");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public TopUpMethod TopUpMethod
        {
            get { return _TopUpMethod; }
            set
            {
                if (_TopUpMethod != value)
                {
                    ReportPropertyChanging("TopUpMethod");
                    _TopUpMethod = (TopUpMethod)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("TopUpMethod");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal TopUp
        {
            get { return _TopUp; }
            set
            {
                if (_TopUp != value)
                {
                    ReportPropertyChanging("TopUp");
                    _TopUp = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TopUp");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal TopUpAmount
        {
            get { return _TopUpAmount; }
            set
            {
                if (_TopUpAmount != value)
                {
                    ReportPropertyChanging("TopUpAmount");
                    _TopUpAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TopUpAmount");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string TopUpDescription
        {
            get { return _TopUpDescription; }
            set
            {
                if (_TopUpDescription != value)
                {
                    ReportPropertyChanging("TopUpDescription");
                    _TopUpDescription = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("TopUpDescription");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int Order
        {
            get { return _Order; }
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

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "MaternityLeavePaymentMaternityLeavePaymentDepartmentAssociation", "MaternityLeavePaymentDepartmentAssociation")]
        public EntityCollection<MaternityLeavePaymentDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<MaternityLeavePaymentDepartmentAssociation>("BrightPayModel.MaternityLeavePaymentMaternityLeavePaymentDepartmentAssociation", "MaternityLeavePaymentDepartmentAssociation");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<MaternityLeavePaymentDepartmentAssociation>("BrightPayModel.MaternityLeavePaymentMaternityLeavePaymentDepartmentAssociation", "MaternityLeavePaymentDepartmentAssociation", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "MaternityLeaveMaternityLeavePayment", "MaternityLeave")]
        public MaternityLeave MaternityLeave
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<MaternityLeave>("BrightPayModel.MaternityLeaveMaternityLeavePayment", "MaternityLeave").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<MaternityLeave>("BrightPayModel.MaternityLeaveMaternityLeavePayment", "MaternityLeave").Value = value;
            }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<MaternityLeave> MaternityLeaveReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<MaternityLeave>("BrightPayModel.MaternityLeaveMaternityLeavePayment", "MaternityLeave");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<MaternityLeave>("BrightPayModel.MaternityLeaveMaternityLeavePayment", "MaternityLeave", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "PayslipMaternityLeavePayment", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipMaternityLeavePayment", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipMaternityLeavePayment", "Payslip").Value = value;
            }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Payslip> PayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipMaternityLeavePayment", "Payslip");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipMaternityLeavePayment", "Payslip", value);
                }
            }
        }
    }

    [Serializable]
    [EdmEntityType(NamespaceName = "BrightPayModel", Name = "MaternityLeavePaymentDepartmentAssociation")]
    [DataContract(IsReference = true)]
    public partial class MaternityLeavePaymentDepartmentAssociation : EntityObject
    {
        private long _MaternityLeavePaymentId;
        private long _DepartmentId;
        private decimal _Weighting;

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long MaternityLeavePaymentId
        {
            get { return _MaternityLeavePaymentId; }
            set
            {
                if (_MaternityLeavePaymentId != value)
                {
                    ReportPropertyChanging("MaternityLeavePaymentId");
                    _MaternityLeavePaymentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MaternityLeavePaymentId");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long DepartmentId
        {
            get { return _DepartmentId; }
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

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal Weighting
        {
            get { return _Weighting; }
            set
            {
                if (_Weighting != value)
                {
                    ReportPropertyChanging("Weighting");
                    _Weighting = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Weighting");
                    OnWeightingChanged();
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "DepartmentMaternityLeavePaymentDepartmentAssociation", "Department")]
        public Department Department
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentMaternityLeavePaymentDepartmentAssociation", "Department").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentMaternityLeavePaymentDepartmentAssociation", "Department").Value = value;
            }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Department> DepartmentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentMaternityLeavePaymentDepartmentAssociation", "Department");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentMaternityLeavePaymentDepartmentAssociation", "Department", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "MaternityLeavePaymentMaternityLeavePaymentDepartmentAssociation", "MaternityLeavePayment")]
        public MaternityLeavePayment MaternityLeavePayment
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<MaternityLeavePayment>("BrightPayModel.MaternityLeavePaymentMaternityLeavePaymentDepartmentAssociation", "MaternityLeavePayment").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<MaternityLeavePayment>("BrightPayModel.MaternityLeavePaymentMaternityLeavePaymentDepartmentAssociation", "MaternityLeavePayment").Value = value;
            }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<MaternityLeavePayment> MaternityLeavePaymentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<MaternityLeavePayment>("BrightPayModel.MaternityLeavePaymentMaternityLeavePaymentDepartmentAssociation", "MaternityLeavePayment");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<MaternityLeavePayment>("BrightPayModel.MaternityLeavePaymentMaternityLeavePaymentDepartmentAssociation", "MaternityLeavePayment", value);
                }
            }
        }
    }
}
