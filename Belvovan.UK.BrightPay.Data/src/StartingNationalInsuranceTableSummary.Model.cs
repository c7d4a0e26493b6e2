using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The employee's earnings and contributions under one National Insurance table letter brought
    /// forward from before the employee's first payslip in the file.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "StartingNationalInsuranceTableSummary")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class StartingNationalInsuranceTableSummary : EntityObject, IEntity, IEmployeeItem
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
        public NationalInsuranceTable NationalInsuranceTable
        {
            get
            {
                return _NationalInsuranceTable;
            }
            set
            {
                if (_NationalInsuranceTable != value)
                {
                    ReportPropertyChanging("NationalInsuranceTable");
                    _NationalInsuranceTable = (NationalInsuranceTable)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("NationalInsuranceTable");
                }
            }
        }
        private NationalInsuranceTable _NationalInsuranceTable;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal NicablePay
        {
            get
            {
                return _NicablePay;
            }
            set
            {
                if (_NicablePay != value)
                {
                    ReportPropertyChanging("NicablePay");
                    _NicablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NicablePay");
                }
            }
        }
        private decimal _NicablePay;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EarningsToLel
        {
            get
            {
                return _EarningsToLel;
            }
            set
            {
                if (_EarningsToLel != value)
                {
                    ReportPropertyChanging("EarningsToLel");
                    _EarningsToLel = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EarningsToLel");
                }
            }
        }
        private decimal _EarningsToLel;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EarningsFromLelToPt
        {
            get
            {
                return _EarningsFromLelToPt;
            }
            set
            {
                if (_EarningsFromLelToPt != value)
                {
                    ReportPropertyChanging("EarningsFromLelToPt");
                    _EarningsFromLelToPt = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EarningsFromLelToPt");
                }
            }
        }
        private decimal _EarningsFromLelToPt;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EarningsFromPtToUel
        {
            get
            {
                return _EarningsFromPtToUel;
            }
            set
            {
                if (_EarningsFromPtToUel != value)
                {
                    ReportPropertyChanging("EarningsFromPtToUel");
                    _EarningsFromPtToUel = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EarningsFromPtToUel");
                }
            }
        }
        private decimal _EarningsFromPtToUel;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EarningsFromLelToSt
        {
            get
            {
                return _EarningsFromLelToSt;
            }
            set
            {
                if (_EarningsFromLelToSt != value)
                {
                    ReportPropertyChanging("EarningsFromLelToSt");
                    _EarningsFromLelToSt = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EarningsFromLelToSt");
                }
            }
        }
        private decimal _EarningsFromLelToSt;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EarningsFromStToUst
        {
            get
            {
                return _EarningsFromStToUst;
            }
            set
            {
                if (_EarningsFromStToUst != value)
                {
                    ReportPropertyChanging("EarningsFromStToUst");
                    _EarningsFromStToUst = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EarningsFromStToUst");
                }
            }
        }
        private decimal _EarningsFromStToUst;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EmployeeNIContribution
        {
            get
            {
                return _EmployeeNIContribution;
            }
            set
            {
                if (_EmployeeNIContribution != value)
                {
                    ReportPropertyChanging("EmployeeNIContribution");
                    _EmployeeNIContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeNIContribution");
                }
            }
        }
        private decimal _EmployeeNIContribution;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal TotalNIContribution
        {
            get
            {
                return _TotalNIContribution;
            }
            set
            {
                if (_TotalNIContribution != value)
                {
                    ReportPropertyChanging("TotalNIContribution");
                    _TotalNIContribution = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TotalNIContribution");
                }
            }
        }
        private decimal _TotalNIContribution;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeStartingNationalInsuranceTableSummary", "Employee")]
        public Employee Employee
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeStartingNationalInsuranceTableSummary", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeStartingNationalInsuranceTableSummary", "Employee").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeStartingNationalInsuranceTableSummary", "Employee");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeStartingNationalInsuranceTableSummary", "Employee", value);
                }
            }
        }

        #endregion
    }
}
