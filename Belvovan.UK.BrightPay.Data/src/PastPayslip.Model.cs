using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A payslip of the employee from before the payroll year, kept for average earnings.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "PastPayslip")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class PastPayslip : EntityObject, IEntity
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
        public DateTime PayDate
        {
            get
            {
                return _PayDate;
            }
            set
            {
                if (_PayDate != value)
                {
                    ReportPropertyChanging("PayDate");
                    _PayDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayDate");
                }
            }
        }
        private DateTime _PayDate;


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
        public decimal EmployeePensionablePay
        {
            get
            {
                return _EmployeePensionablePay;
            }
            set
            {
                if (_EmployeePensionablePay != value)
                {
                    ReportPropertyChanging("EmployeePensionablePay");
                    _EmployeePensionablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeePensionablePay");
                }
            }
        }
        private decimal _EmployeePensionablePay;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal EmployerPensionablePay
        {
            get
            {
                return _EmployerPensionablePay;
            }
            set
            {
                if (_EmployerPensionablePay != value)
                {
                    ReportPropertyChanging("EmployerPensionablePay");
                    _EmployerPensionablePay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployerPensionablePay");
                }
            }
        }
        private decimal _EmployerPensionablePay;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal NumberOfHoursWorked
        {
            get
            {
                return _NumberOfHoursWorked;
            }
            set
            {
                if (_NumberOfHoursWorked != value)
                {
                    ReportPropertyChanging("NumberOfHoursWorked");
                    _NumberOfHoursWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfHoursWorked");
                }
            }
        }
        private decimal _NumberOfHoursWorked;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal NumberOfOvertimeHoursWorked
        {
            get
            {
                return _NumberOfOvertimeHoursWorked;
            }
            set
            {
                if (_NumberOfOvertimeHoursWorked != value)
                {
                    ReportPropertyChanging("NumberOfOvertimeHoursWorked");
                    _NumberOfOvertimeHoursWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfOvertimeHoursWorked");
                }
            }
        }
        private decimal _NumberOfOvertimeHoursWorked;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public PastPayslipPeriodType PeriodType
        {
            get
            {
                return _PeriodType;
            }
            set
            {
                if (_PeriodType != value)
                {
                    ReportPropertyChanging("PeriodType");
                    _PeriodType = value;
                    ReportPropertyChanged("PeriodType");
                }
            }
        }
        private PastPayslipPeriodType _PeriodType;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime PeriodStartDate
        {
            get
            {
                return _PeriodStartDate;
            }
            set
            {
                if (_PeriodStartDate != value)
                {
                    ReportPropertyChanging("PeriodStartDate");
                    _PeriodStartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodStartDate");
                }
            }
        }
        private DateTime _PeriodStartDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime PeriodEndDate
        {
            get
            {
                return _PeriodEndDate;
            }
            set
            {
                if (_PeriodEndDate != value)
                {
                    ReportPropertyChanging("PeriodEndDate");
                    _PeriodEndDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodEndDate");
                }
            }
        }
        private DateTime _PeriodEndDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public AeStatus AeStatus
        {
            get
            {
                return _AeStatus;
            }
            set
            {
                if (_AeStatus != value)
                {
                    ReportPropertyChanging("AeStatus");
                    _AeStatus = value;
                    ReportPropertyChanged("AeStatus");
                }
            }
        }
        private AeStatus _AeStatus;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public AeWorkerCategory AeWorkerCategory
        {
            get
            {
                return _AeWorkerCategory;
            }
            set
            {
                if (_AeWorkerCategory != value)
                {
                    ReportPropertyChanging("AeWorkerCategory");
                    _AeWorkerCategory = value;
                    ReportPropertyChanged("AeWorkerCategory");
                }
            }
        }
        private AeWorkerCategory _AeWorkerCategory;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? AeDeferralDate
        {
            get
            {
                return _AeDeferralDate;
            }
            set
            {
                if (_AeDeferralDate != value)
                {
                    ReportPropertyChanging("AeDeferralDate");
                    _AeDeferralDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AeDeferralDate");
                }
            }
        }
        private DateTime? _AeDeferralDate;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeePastPayslip", "Employee")]
        public Employee Employee
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeePastPayslip", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeePastPayslip", "Employee").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeePastPayslip", "Employee");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeePastPayslip", "Employee", value);
                }
            }
        }

        #endregion
    }
}
