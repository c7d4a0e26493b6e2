using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A daily rate of pay. A standard rate belongs to the employer (no employee or subcontractor)
    /// and can be chosen on any payslip; a custom rate belongs to one employee or subcontractor.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "DailyRate")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class DailyRate : EntityObject, IEntityWithGuid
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
        public string Guid
        {
            get
            {
                return _Guid;
            }
            set
            {
                if (_Guid != value)
                {
                    ReportPropertyChanging("Guid");
                    _Guid = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Guid");
                }
            }
        }
        private string _Guid;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? ImportedId
        {
            get
            {
                return _ImportedId;
            }
            set
            {
                if (_ImportedId != value)
                {
                    ReportPropertyChanging("ImportedId");
                    _ImportedId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ImportedId");
                }
            }
        }
        private long? _ImportedId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? EmployeeId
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
        private long? _EmployeeId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? SubcontractorId
        {
            get
            {
                return _SubcontractorId;
            }
            set
            {
                if (_SubcontractorId != value)
                {
                    ReportPropertyChanging("SubcontractorId");
                    _SubcontractorId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SubcontractorId");
                }
            }
        }
        private long? _SubcontractorId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal Rate
        {
            get
            {
                return _Rate;
            }
            set
            {
                if (_Rate != value)
                {
                    ReportPropertyChanging("Rate");
                    _Rate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Rate");
                }
            }
        }
        private decimal _Rate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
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
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                }
            }
        }
        private string _Description;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsOvertime
        {
            get
            {
                return _IsOvertime;
            }
            set
            {
                if (_IsOvertime != value)
                {
                    ReportPropertyChanging("IsOvertime");
                    _IsOvertime = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsOvertime");
                }
            }
        }
        private bool _IsOvertime;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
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
                }
            }
        }
        private bool _IsPayeDeducted;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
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
                }
            }
        }
        private bool _IsNationalInsuranceDeducted;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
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
                }
            }
        }
        private bool _IsEmployeePensionDeducted;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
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
                }
            }
        }
        private bool _IsEmployerPensionDeducted;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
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
                }
            }
        }
        private bool _IsCisDeductionDeducted;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsAccrueAnnualLeave
        {
            get
            {
                return _IsAccrueAnnualLeave;
            }
            set
            {
                if (_IsAccrueAnnualLeave != value)
                {
                    ReportPropertyChanging("IsAccrueAnnualLeave");
                    _IsAccrueAnnualLeave = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAccrueAnnualLeave");
                }
            }
        }
        private bool _IsAccrueAnnualLeave;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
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
                }
            }
        }
        private bool _IsContributesToMinimumWageGross;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsAvailableToEmployees
        {
            get
            {
                return _IsAvailableToEmployees;
            }
            set
            {
                if (_IsAvailableToEmployees != value)
                {
                    ReportPropertyChanging("IsAvailableToEmployees");
                    _IsAvailableToEmployees = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAvailableToEmployees");
                }
            }
        }
        private bool _IsAvailableToEmployees;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsAvailableToSubcontractors
        {
            get
            {
                return _IsAvailableToSubcontractors;
            }
            set
            {
                if (_IsAvailableToSubcontractors != value)
                {
                    ReportPropertyChanging("IsAvailableToSubcontractors");
                    _IsAvailableToSubcontractors = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAvailableToSubcontractors");
                }
            }
        }
        private bool _IsAvailableToSubcontractors;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeDailyRate", "Employee")]
        public Employee Employee
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeDailyRate", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeDailyRate", "Employee").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeDailyRate", "Employee");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeDailyRate", "Employee", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SubcontractorDailyRate", "Subcontractor")]
        public Subcontractor Subcontractor
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Subcontractor>("BrightPayModel.SubcontractorDailyRate", "Subcontractor").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Subcontractor>("BrightPayModel.SubcontractorDailyRate", "Subcontractor").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Subcontractor> SubcontractorReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Subcontractor>("BrightPayModel.SubcontractorDailyRate", "Subcontractor");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Subcontractor>("BrightPayModel.SubcontractorDailyRate", "Subcontractor", value);
                }
            }
        }

        #endregion
    }
}
