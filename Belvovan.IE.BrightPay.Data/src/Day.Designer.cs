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
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="Day")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Day : EntityObject, Belvovan.BrightPay.Cloud.Data.IDay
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
        public global::System.DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                if (_Date != value)
                {
                    OnDateChanging(value);
                    ReportPropertyChanging("Date");
                    _Date = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Date");
                    OnDateChanged();
                }
            }
        }
        private global::System.DateTime _Date;
        partial void OnDateChanging(global::System.DateTime value);
        partial void OnDateChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsWorkingDay
        {
            get
            {
                return _IsWorkingDay;
            }
            set
            {
                if (_IsWorkingDay != value)
                {
                    OnIsWorkingDayChanging(value);
                    ReportPropertyChanging("IsWorkingDay");
                    _IsWorkingDay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsWorkingDay");
                    OnIsWorkingDayChanged();
                }
            }
        }
        private global::System.Boolean _IsWorkingDay;
        partial void OnIsWorkingDayChanging(global::System.Boolean value);
        partial void OnIsWorkingDayChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsHolidayLeave
        {
            get
            {
                return _IsHolidayLeave;
            }
            set
            {
                if (_IsHolidayLeave != value)
                {
                    OnIsHolidayLeaveChanging(value);
                    ReportPropertyChanging("IsHolidayLeave");
                    _IsHolidayLeave = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsHolidayLeave");
                    OnIsHolidayLeaveChanged();
                }
            }
        }
        private global::System.Boolean _IsHolidayLeave;
        partial void OnIsHolidayLeaveChanging(global::System.Boolean value);
        partial void OnIsHolidayLeaveChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsUnpaidLeave
        {
            get
            {
                return _IsUnpaidLeave;
            }
            set
            {
                if (_IsUnpaidLeave != value)
                {
                    OnIsUnpaidLeaveChanging(value);
                    ReportPropertyChanging("IsUnpaidLeave");
                    _IsUnpaidLeave = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUnpaidLeave");
                    OnIsUnpaidLeaveChanged();
                }
            }
        }
        private global::System.Boolean _IsUnpaidLeave;
        partial void OnIsUnpaidLeaveChanging(global::System.Boolean value);
        partial void OnIsUnpaidLeaveChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsAbsent
        {
            get
            {
                return _IsAbsent;
            }
            set
            {
                if (_IsAbsent != value)
                {
                    OnIsAbsentChanging(value);
                    ReportPropertyChanging("IsAbsent");
                    _IsAbsent = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAbsent");
                    OnIsAbsentChanged();
                }
            }
        }
        private global::System.Boolean _IsAbsent;
        partial void OnIsAbsentChanging(global::System.Boolean value);
        partial void OnIsAbsentChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsStrike
        {
            get
            {
                return _IsStrike;
            }
            set
            {
                if (_IsStrike != value)
                {
                    OnIsStrikeChanging(value);
                    ReportPropertyChanging("IsStrike");
                    _IsStrike = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsStrike");
                    OnIsStrikeChanged();
                }
            }
        }
        private global::System.Boolean _IsStrike;
        partial void OnIsStrikeChanging(global::System.Boolean value);
        partial void OnIsStrikeChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsUserDefinedLeave1
        {
            get
            {
                return _IsUserDefinedLeave1;
            }
            set
            {
                if (_IsUserDefinedLeave1 != value)
                {
                    OnIsUserDefinedLeave1Changing(value);
                    ReportPropertyChanging("IsUserDefinedLeave1");
                    _IsUserDefinedLeave1 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUserDefinedLeave1");
                    OnIsUserDefinedLeave1Changed();
                }
            }
        }
        private global::System.Boolean _IsUserDefinedLeave1;
        partial void OnIsUserDefinedLeave1Changing(global::System.Boolean value);
        partial void OnIsUserDefinedLeave1Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsUserDefinedLeave2
        {
            get
            {
                return _IsUserDefinedLeave2;
            }
            set
            {
                if (_IsUserDefinedLeave2 != value)
                {
                    OnIsUserDefinedLeave2Changing(value);
                    ReportPropertyChanging("IsUserDefinedLeave2");
                    _IsUserDefinedLeave2 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUserDefinedLeave2");
                    OnIsUserDefinedLeave2Changed();
                }
            }
        }
        private global::System.Boolean _IsUserDefinedLeave2;
        partial void OnIsUserDefinedLeave2Changing(global::System.Boolean value);
        partial void OnIsUserDefinedLeave2Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsUserDefinedLeave3
        {
            get
            {
                return _IsUserDefinedLeave3;
            }
            set
            {
                if (_IsUserDefinedLeave3 != value)
                {
                    OnIsUserDefinedLeave3Changing(value);
                    ReportPropertyChanging("IsUserDefinedLeave3");
                    _IsUserDefinedLeave3 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUserDefinedLeave3");
                    OnIsUserDefinedLeave3Changed();
                }
            }
        }
        private global::System.Boolean _IsUserDefinedLeave3;
        partial void OnIsUserDefinedLeave3Changing(global::System.Boolean value);
        partial void OnIsUserDefinedLeave3Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsUserDefinedLeave4
        {
            get
            {
                return _IsUserDefinedLeave4;
            }
            set
            {
                if (_IsUserDefinedLeave4 != value)
                {
                    OnIsUserDefinedLeave4Changing(value);
                    ReportPropertyChanging("IsUserDefinedLeave4");
                    _IsUserDefinedLeave4 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUserDefinedLeave4");
                    OnIsUserDefinedLeave4Changed();
                }
            }
        }
        private global::System.Boolean _IsUserDefinedLeave4;
        partial void OnIsUserDefinedLeave4Changing(global::System.Boolean value);
        partial void OnIsUserDefinedLeave4Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsUserDefinedLeave5
        {
            get
            {
                return _IsUserDefinedLeave5;
            }
            set
            {
                if (_IsUserDefinedLeave5 != value)
                {
                    OnIsUserDefinedLeave5Changing(value);
                    ReportPropertyChanging("IsUserDefinedLeave5");
                    _IsUserDefinedLeave5 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUserDefinedLeave5");
                    OnIsUserDefinedLeave5Changed();
                }
            }
        }
        private global::System.Boolean _IsUserDefinedLeave5;
        partial void OnIsUserDefinedLeave5Changing(global::System.Boolean value);
        partial void OnIsUserDefinedLeave5Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsUserDefinedLeave6
        {
            get
            {
                return _IsUserDefinedLeave6;
            }
            set
            {
                if (_IsUserDefinedLeave6 != value)
                {
                    OnIsUserDefinedLeave6Changing(value);
                    ReportPropertyChanging("IsUserDefinedLeave6");
                    _IsUserDefinedLeave6 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUserDefinedLeave6");
                    OnIsUserDefinedLeave6Changed();
                }
            }
        }
        private global::System.Boolean _IsUserDefinedLeave6;
        partial void OnIsUserDefinedLeave6Changing(global::System.Boolean value);
        partial void OnIsUserDefinedLeave6Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsUserDefinedLeave7
        {
            get
            {
                return _IsUserDefinedLeave7;
            }
            set
            {
                if (_IsUserDefinedLeave7 != value)
                {
                    OnIsUserDefinedLeave7Changing(value);
                    ReportPropertyChanging("IsUserDefinedLeave7");
                    _IsUserDefinedLeave7 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUserDefinedLeave7");
                    OnIsUserDefinedLeave7Changed();
                }
            }
        }
        private global::System.Boolean _IsUserDefinedLeave7;
        partial void OnIsUserDefinedLeave7Changing(global::System.Boolean value);
        partial void OnIsUserDefinedLeave7Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsUserDefinedLeave8
        {
            get
            {
                return _IsUserDefinedLeave8;
            }
            set
            {
                if (_IsUserDefinedLeave8 != value)
                {
                    OnIsUserDefinedLeave8Changing(value);
                    ReportPropertyChanging("IsUserDefinedLeave8");
                    _IsUserDefinedLeave8 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUserDefinedLeave8");
                    OnIsUserDefinedLeave8Changed();
                }
            }
        }
        private global::System.Boolean _IsUserDefinedLeave8;
        partial void OnIsUserDefinedLeave8Changing(global::System.Boolean value);
        partial void OnIsUserDefinedLeave8Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsUserDefinedLeave9
        {
            get
            {
                return _IsUserDefinedLeave9;
            }
            set
            {
                if (_IsUserDefinedLeave9 != value)
                {
                    OnIsUserDefinedLeave9Changing(value);
                    ReportPropertyChanging("IsUserDefinedLeave9");
                    _IsUserDefinedLeave9 = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUserDefinedLeave9");
                    OnIsUserDefinedLeave9Changed();
                }
            }
        }
        private global::System.Boolean _IsUserDefinedLeave9;
        partial void OnIsUserDefinedLeave9Changing(global::System.Boolean value);
        partial void OnIsUserDefinedLeave9Changed();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal NumberOfHours
        {
            get
            {
                return _NumberOfHours;
            }
            set
            {
                if (_NumberOfHours != value)
                {
                    OnNumberOfHoursChanging(value);
                    ReportPropertyChanging("NumberOfHours");
                    _NumberOfHours = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfHours");
                    OnNumberOfHoursChanged();
                }
            }
        }
        private global::System.Decimal _NumberOfHours;
        partial void OnNumberOfHoursChanging(global::System.Decimal value);
        partial void OnNumberOfHoursChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsSick
        {
            get
            {
                return _IsSick;
            }
            set
            {
                if (_IsSick != value)
                {
                    OnIsSickChanging(value);
                    ReportPropertyChanging("IsSick");
                    _IsSick = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsSick");
                    OnIsSickChanged();
                }
            }
        }
        private global::System.Boolean _IsSick;
        partial void OnIsSickChanging(global::System.Boolean value);
        partial void OnIsSickChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsCertified
        {
            get
            {
                return _IsCertified;
            }
            set
            {
                if (_IsCertified != value)
                {
                    OnIsCertifiedChanging(value);
                    ReportPropertyChanging("IsCertified");
                    _IsCertified = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsCertified");
                    OnIsCertifiedChanged();
                }
            }
        }
        private global::System.Boolean _IsCertified;
        partial void OnIsCertifiedChanging(global::System.Boolean value);
        partial void OnIsCertifiedChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsIllnessBenefit
        {
            get
            {
                return _IsIllnessBenefit;
            }
            set
            {
                if (_IsIllnessBenefit != value)
                {
                    OnIsIllnessBenefitChanging(value);
                    ReportPropertyChanging("IsIllnessBenefit");
                    _IsIllnessBenefit = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsIllnessBenefit");
                    OnIsIllnessBenefitChanged();
                }
            }
        }
        private global::System.Boolean _IsIllnessBenefit;
        partial void OnIsIllnessBenefitChanging(global::System.Boolean value);
        partial void OnIsIllnessBenefitChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsParentingLeave
        {
            get
            {
                return _IsParentingLeave;
            }
            set
            {
                if (_IsParentingLeave != value)
                {
                    OnIsParentingLeaveChanging(value);
                    ReportPropertyChanging("IsParentingLeave");
                    _IsParentingLeave = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsParentingLeave");
                    OnIsParentingLeaveChanged();
                }
            }
        }
        private global::System.Boolean _IsParentingLeave;
        partial void OnIsParentingLeaveChanging(global::System.Boolean value);
        partial void OnIsParentingLeaveChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal NumberOfDays
        {
            get
            {
                return _NumberOfDays;
            }
            set
            {
                if (_NumberOfDays != value)
                {
                    OnNumberOfDaysChanging(value);
                    ReportPropertyChanging("NumberOfDays");
                    _NumberOfDays = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfDays");
                    OnNumberOfDaysChanged();
                }
            }
        }
        private global::System.Decimal _NumberOfDays;
        partial void OnNumberOfDaysChanging(global::System.Decimal value);
        partial void OnNumberOfDaysChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Notes
        {
            get
            {
                return _Notes;
            }
            set
            {
                if (_Notes != value)
                {
                    OnNotesChanging(value);
                    ReportPropertyChanging("Notes");
                    _Notes = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Notes");
                    OnNotesChanged();
                }
            }
        }
        private global::System.String _Notes;
        partial void OnNotesChanging(global::System.String value);
        partial void OnNotesChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeesDays", "Employees")]
        public Employee Employee
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeesDays", "Employees").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeesDays", "Employees").Value = value;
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
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeesDays", "Employees");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeesDays", "Employees", value);
                }
            }
        }

        #endregion
    }
}
