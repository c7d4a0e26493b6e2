namespace Belvovan.IE.BrightPay.Data
{
    using System;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PastPayslip")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class PastPayslip : EntityObject, IEntity
    {
        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int64 _Id;
        partial void OnIdChanging(global::System.Int64 value);
        partial void OnIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int64 EmployeeId
        {
            get
            {
                return _EmployeeId;
            }
            set
            {
                if (_EmployeeId != value)
                {
                    OnEmployeeIdChanging(value);
                    ReportPropertyChanging("EmployeeId");
                    _EmployeeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("EmployeeId");
                    OnEmployeeIdChanged();
                }
            }
        }
        private global::System.Int64 _EmployeeId;
        partial void OnEmployeeIdChanging(global::System.Int64 value);
        partial void OnEmployeeIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public PeriodTypeBasis PeriodType
        {
            get
            {
                return _PeriodType;
            }
            set
            {
                if (_PeriodType != value)
                {
                    OnPeriodTypeChanging(value);
                    ReportPropertyChanging("PeriodType");
                    _PeriodType = (PeriodTypeBasis)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("PeriodType");
                    OnPeriodTypeChanged();
                }
            }
        }
        private PeriodTypeBasis _PeriodType;
        partial void OnPeriodTypeChanging(PeriodTypeBasis value);
        partial void OnPeriodTypeChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime PeriodStartDate
        {
            get
            {
                return _PeriodStartDate;
            }
            set
            {
                if (_PeriodStartDate != value)
                {
                    OnPeriodStartDateChanging(value);
                    ReportPropertyChanging("PeriodStartDate");
                    _PeriodStartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodStartDate");
                    OnPeriodStartDateChanged();
                }
            }
        }
        private global::System.DateTime _PeriodStartDate;
        partial void OnPeriodStartDateChanging(global::System.DateTime value);
        partial void OnPeriodStartDateChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime PeriodEndDate
        {
            get
            {
                return _PeriodEndDate;
            }
            set
            {
                if (_PeriodEndDate != value)
                {
                    OnPeriodEndDateChanging(value);
                    ReportPropertyChanging("PeriodEndDate");
                    _PeriodEndDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodEndDate");
                    OnPeriodEndDateChanged();
                }
            }
        }
        private global::System.DateTime _PeriodEndDate;
        partial void OnPeriodEndDateChanging(global::System.DateTime value);
        partial void OnPeriodEndDateChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime PayDate
        {
            get
            {
                return _PayDate;
            }
            set
            {
                if (_PayDate != value)
                {
                    OnPayDateChanging(value);
                    ReportPropertyChanging("PayDate");
                    _PayDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PayDate");
                    OnPayDateChanged();
                }
            }
        }
        private global::System.DateTime _PayDate;
        partial void OnPayDateChanging(global::System.DateTime value);
        partial void OnPayDateChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal NumberOfHoursWorked
        {
            get
            {
                return _NumberOfHoursWorked;
            }
            set
            {
                if (_NumberOfHoursWorked != value)
                {
                    OnNumberOfHoursWorkedChanging(value);
                    ReportPropertyChanging("NumberOfHoursWorked");
                    _NumberOfHoursWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfHoursWorked");
                    OnNumberOfHoursWorkedChanged();
                }
            }
        }
        private global::System.Decimal _NumberOfHoursWorked;
        partial void OnNumberOfHoursWorkedChanging(global::System.Decimal value);
        partial void OnNumberOfHoursWorkedChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal NumberOfAccrueAnnualLeaveHoursWorked
        {
            get
            {
                return _NumberOfAccrueAnnualLeaveHoursWorked;
            }
            set
            {
                if (_NumberOfAccrueAnnualLeaveHoursWorked != value)
                {
                    OnNumberOfAccrueAnnualLeaveHoursWorkedChanging(value);
                    ReportPropertyChanging("NumberOfAccrueAnnualLeaveHoursWorked");
                    _NumberOfAccrueAnnualLeaveHoursWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfAccrueAnnualLeaveHoursWorked");
                    OnNumberOfAccrueAnnualLeaveHoursWorkedChanged();
                }
            }
        }
        private global::System.Decimal _NumberOfAccrueAnnualLeaveHoursWorked;
        partial void OnNumberOfAccrueAnnualLeaveHoursWorkedChanging(global::System.Decimal value);
        partial void OnNumberOfAccrueAnnualLeaveHoursWorkedChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal NumberOfOvertimeHoursWorked
        {
            get
            {
                return _NumberOfOvertimeHoursWorked;
            }
            set
            {
                if (_NumberOfOvertimeHoursWorked != value)
                {
                    OnNumberOfOvertimeHoursWorkedChanging(value);
                    ReportPropertyChanging("NumberOfOvertimeHoursWorked");
                    _NumberOfOvertimeHoursWorked = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfOvertimeHoursWorked");
                    OnNumberOfOvertimeHoursWorkedChanged();
                }
            }
        }
        private global::System.Decimal _NumberOfOvertimeHoursWorked;
        partial void OnNumberOfOvertimeHoursWorkedChanging(global::System.Decimal value);
        partial void OnNumberOfOvertimeHoursWorkedChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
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
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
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
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeePastPayslip", "Employee", value);
                }
            }
        }

        #endregion
    }
}
