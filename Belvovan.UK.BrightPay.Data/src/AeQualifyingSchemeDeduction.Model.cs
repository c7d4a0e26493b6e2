using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The contributions deducted on a payslip for a qualifying (auto enrolment) pension scheme.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "AeQualifyingSchemeDeduction")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class AeQualifyingSchemeDeduction : EntityObject, IEntity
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


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? PayslipId
        {
            get
            {
                return _PayslipId;
            }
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
        private long? _PayslipId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public long AeQualifyingSchemeId
        {
            get
            {
                return _AeQualifyingSchemeId;
            }
            set
            {
                if (_AeQualifyingSchemeId != value)
                {
                    ReportPropertyChanging("AeQualifyingSchemeId");
                    _AeQualifyingSchemeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AeQualifyingSchemeId");
                }
            }
        }
        private long _AeQualifyingSchemeId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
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


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal QualifyingEarnings
        {
            get
            {
                return _QualifyingEarnings;
            }
            set
            {
                if (_QualifyingEarnings != value)
                {
                    ReportPropertyChanging("QualifyingEarnings");
                    _QualifyingEarnings = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("QualifyingEarnings");
                }
            }
        }
        private decimal _QualifyingEarnings;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EmployerQualifyingEarnings
        {
            get
            {
                return _EmployerQualifyingEarnings;
            }
            set
            {
                if (_EmployerQualifyingEarnings != value)
                {
                    ReportPropertyChanging("EmployerQualifyingEarnings");
                    _EmployerQualifyingEarnings = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerQualifyingEarnings");
                }
            }
        }
        private decimal _EmployerQualifyingEarnings;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public ContributionType EmployeeContributionType
        {
            get
            {
                return _EmployeeContributionType;
            }
            set
            {
                if (_EmployeeContributionType != value)
                {
                    ReportPropertyChanging("EmployeeContributionType");
                    _EmployeeContributionType = value;
                    ReportPropertyChanged("EmployeeContributionType");
                }
            }
        }
        private ContributionType _EmployeeContributionType;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EmployeeContribution
        {
            get
            {
                return _EmployeeContribution;
            }
            set
            {
                if (_EmployeeContribution != value)
                {
                    ReportPropertyChanging("EmployeeContribution");
                    _EmployeeContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeContribution");
                }
            }
        }
        private decimal _EmployeeContribution;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EmployeeContributionAmount
        {
            get
            {
                return _EmployeeContributionAmount;
            }
            set
            {
                if (_EmployeeContributionAmount != value)
                {
                    ReportPropertyChanging("EmployeeContributionAmount");
                    _EmployeeContributionAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeContributionAmount");
                }
            }
        }
        private decimal _EmployeeContributionAmount;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public ContributionType EmployerContributionType
        {
            get
            {
                return _EmployerContributionType;
            }
            set
            {
                if (_EmployerContributionType != value)
                {
                    ReportPropertyChanging("EmployerContributionType");
                    _EmployerContributionType = value;
                    ReportPropertyChanged("EmployerContributionType");
                }
            }
        }
        private ContributionType _EmployerContributionType;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EmployerContribution
        {
            get
            {
                return _EmployerContribution;
            }
            set
            {
                if (_EmployerContribution != value)
                {
                    ReportPropertyChanging("EmployerContribution");
                    _EmployerContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerContribution");
                }
            }
        }
        private decimal _EmployerContribution;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EmployerContributionAmount
        {
            get
            {
                return _EmployerContributionAmount;
            }
            set
            {
                if (_EmployerContributionAmount != value)
                {
                    ReportPropertyChanging("EmployerContributionAmount");
                    _EmployerContributionAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerContributionAmount");
                }
            }
        }
        private decimal _EmployerContributionAmount;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsAdditionalVoluntaryContributionEnabled
        {
            get
            {
                return _IsAdditionalVoluntaryContributionEnabled;
            }
            set
            {
                if (_IsAdditionalVoluntaryContributionEnabled != value)
                {
                    ReportPropertyChanging("IsAdditionalVoluntaryContributionEnabled");
                    _IsAdditionalVoluntaryContributionEnabled = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAdditionalVoluntaryContributionEnabled");
                }
            }
        }
        private bool _IsAdditionalVoluntaryContributionEnabled;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsAdditionalVoluntaryContributionRepeated
        {
            get
            {
                return _IsAdditionalVoluntaryContributionRepeated;
            }
            set
            {
                if (_IsAdditionalVoluntaryContributionRepeated != value)
                {
                    ReportPropertyChanging("IsAdditionalVoluntaryContributionRepeated");
                    _IsAdditionalVoluntaryContributionRepeated = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAdditionalVoluntaryContributionRepeated");
                }
            }
        }
        private bool _IsAdditionalVoluntaryContributionRepeated;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public ContributionType EmployeeAdditionalVoluntaryContributionType
        {
            get
            {
                return _EmployeeAdditionalVoluntaryContributionType;
            }
            set
            {
                if (_EmployeeAdditionalVoluntaryContributionType != value)
                {
                    ReportPropertyChanging("EmployeeAdditionalVoluntaryContributionType");
                    _EmployeeAdditionalVoluntaryContributionType = value;
                    ReportPropertyChanged("EmployeeAdditionalVoluntaryContributionType");
                }
            }
        }
        private ContributionType _EmployeeAdditionalVoluntaryContributionType;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EmployeeAdditionalVoluntaryContribution
        {
            get
            {
                return _EmployeeAdditionalVoluntaryContribution;
            }
            set
            {
                if (_EmployeeAdditionalVoluntaryContribution != value)
                {
                    ReportPropertyChanging("EmployeeAdditionalVoluntaryContribution");
                    _EmployeeAdditionalVoluntaryContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeAdditionalVoluntaryContribution");
                }
            }
        }
        private decimal _EmployeeAdditionalVoluntaryContribution;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EmployeeAdditionalVoluntaryContributionAmount
        {
            get
            {
                return _EmployeeAdditionalVoluntaryContributionAmount;
            }
            set
            {
                if (_EmployeeAdditionalVoluntaryContributionAmount != value)
                {
                    ReportPropertyChanging("EmployeeAdditionalVoluntaryContributionAmount");
                    _EmployeeAdditionalVoluntaryContributionAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeAdditionalVoluntaryContributionAmount");
                }
            }
        }
        private decimal _EmployeeAdditionalVoluntaryContributionAmount;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public ContributionType EmployerAdditionalVoluntaryContributionType
        {
            get
            {
                return _EmployerAdditionalVoluntaryContributionType;
            }
            set
            {
                if (_EmployerAdditionalVoluntaryContributionType != value)
                {
                    ReportPropertyChanging("EmployerAdditionalVoluntaryContributionType");
                    _EmployerAdditionalVoluntaryContributionType = value;
                    ReportPropertyChanged("EmployerAdditionalVoluntaryContributionType");
                }
            }
        }
        private ContributionType _EmployerAdditionalVoluntaryContributionType;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EmployerAdditionalVoluntaryContribution
        {
            get
            {
                return _EmployerAdditionalVoluntaryContribution;
            }
            set
            {
                if (_EmployerAdditionalVoluntaryContribution != value)
                {
                    ReportPropertyChanging("EmployerAdditionalVoluntaryContribution");
                    _EmployerAdditionalVoluntaryContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerAdditionalVoluntaryContribution");
                }
            }
        }
        private decimal _EmployerAdditionalVoluntaryContribution;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EmployerAdditionalVoluntaryContributionAmount
        {
            get
            {
                return _EmployerAdditionalVoluntaryContributionAmount;
            }
            set
            {
                if (_EmployerAdditionalVoluntaryContributionAmount != value)
                {
                    ReportPropertyChanging("EmployerAdditionalVoluntaryContributionAmount");
                    _EmployerAdditionalVoluntaryContributionAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerAdditionalVoluntaryContributionAmount");
                }
            }
        }
        private decimal _EmployerAdditionalVoluntaryContributionAmount;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public TaxReliefMethod TaxReliefMethod
        {
            get
            {
                return _TaxReliefMethod;
            }
            set
            {
                if (_TaxReliefMethod != value)
                {
                    ReportPropertyChanging("TaxReliefMethod");
                    _TaxReliefMethod = value;
                    ReportPropertyChanged("TaxReliefMethod");
                }
            }
        }
        private TaxReliefMethod _TaxReliefMethod;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipAeQualifyingSchemeDeduction", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAeQualifyingSchemeDeduction", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAeQualifyingSchemeDeduction", "Payslip").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Payslip> PayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipAeQualifyingSchemeDeduction", "Payslip");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipAeQualifyingSchemeDeduction", "Payslip", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AeQualifyingSchemeAeQualifyingSchemeDeduction", "AeQualifyingScheme")]
        public AeQualifyingScheme Scheme
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeQualifyingScheme>("BrightPayModel.AeQualifyingSchemeAeQualifyingSchemeDeduction", "AeQualifyingScheme").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeQualifyingScheme>("BrightPayModel.AeQualifyingSchemeAeQualifyingSchemeDeduction", "AeQualifyingScheme").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<AeQualifyingScheme> SchemeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeQualifyingScheme>("BrightPayModel.AeQualifyingSchemeAeQualifyingSchemeDeduction", "AeQualifyingScheme");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<AeQualifyingScheme>("BrightPayModel.AeQualifyingSchemeAeQualifyingSchemeDeduction", "AeQualifyingScheme", value);
                }
            }
        }

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AeQualifyingSchemeDeductionAeQualifyingSchemeDeductionDepartmentAssociation", "AeQualifyingSchemeDeductionDepartmentAssociation")]
        public EntityCollection<AeQualifyingSchemeDeductionDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AeQualifyingSchemeDeductionDepartmentAssociation>("BrightPayModel.AeQualifyingSchemeDeductionAeQualifyingSchemeDeductionDepartmentAssociation", "AeQualifyingSchemeDeductionDepartmentAssociation");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AeQualifyingSchemeDeductionDepartmentAssociation>("BrightPayModel.AeQualifyingSchemeDeductionAeQualifyingSchemeDeductionDepartmentAssociation", "AeQualifyingSchemeDeductionDepartmentAssociation", value);
                }
            }
        }

        #endregion
    }
}
