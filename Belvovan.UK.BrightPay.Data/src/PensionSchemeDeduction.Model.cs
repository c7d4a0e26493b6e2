using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The contributions deducted on a payslip for a pension scheme.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "PensionSchemeDeduction")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class PensionSchemeDeduction : EntityObject, IEntity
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
                }
            }
        }
        private decimal _Amount;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public int? EmployeeContributionTypeId
        {
            get
            {
                return _EmployeeContributionTypeId;
            }
            set
            {
                if (_EmployeeContributionTypeId != value)
                {
                    ReportPropertyChanging("EmployeeContributionTypeId");
                    _EmployeeContributionTypeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeContributionTypeId");
                }
            }
        }
        private int? _EmployeeContributionTypeId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public int? EmployeeAdditionalVoluntaryContributionTypeId
        {
            get
            {
                return _EmployeeAdditionalVoluntaryContributionTypeId;
            }
            set
            {
                if (_EmployeeAdditionalVoluntaryContributionTypeId != value)
                {
                    ReportPropertyChanging("EmployeeAdditionalVoluntaryContributionTypeId");
                    _EmployeeAdditionalVoluntaryContributionTypeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeAdditionalVoluntaryContributionTypeId");
                }
            }
        }
        private int? _EmployeeAdditionalVoluntaryContributionTypeId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public int? EmployerContributionTypeId
        {
            get
            {
                return _EmployerContributionTypeId;
            }
            set
            {
                if (_EmployerContributionTypeId != value)
                {
                    ReportPropertyChanging("EmployerContributionTypeId");
                    _EmployerContributionTypeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerContributionTypeId");
                }
            }
        }
        private int? _EmployerContributionTypeId;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipPensionSchemeDeduction", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPensionSchemeDeduction", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPensionSchemeDeduction", "Payslip").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Payslip> PayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipPensionSchemeDeduction", "Payslip");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipPensionSchemeDeduction", "Payslip", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PensionSchemeDeductionPensionSchemeDeductionDepartmentAssociation", "PensionSchemeDeductionDepartmentAssociation")]
        public EntityCollection<PensionSchemeDeductionDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PensionSchemeDeductionDepartmentAssociation>("BrightPayModel.PensionSchemeDeductionPensionSchemeDeductionDepartmentAssociation", "PensionSchemeDeductionDepartmentAssociation");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PensionSchemeDeductionDepartmentAssociation>("BrightPayModel.PensionSchemeDeductionPensionSchemeDeductionDepartmentAssociation", "PensionSchemeDeductionDepartmentAssociation", value);
                }
            }
        }

        #endregion
    }
}
