using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A day of the employee's calendar: what the employee did or was owed on it (annual leave, sickness,
    /// keep-in-touch days during a parenting leave), as the cloud's leave requests set it (IDay).
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "Day")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class Day : EntityObject, IEntity, Belvovan.BrightPay.Cloud.Data.IDay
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
        public DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                if (_Date != value)
                {
                    ReportPropertyChanging("Date");
                    _Date = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Date");
                }
            }
        }
        private DateTime _Date;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsKeepInTouchDay
        {
            get
            {
                return _IsKeepInTouchDay;
            }
            set
            {
                if (_IsKeepInTouchDay != value)
                {
                    ReportPropertyChanging("IsKeepInTouchDay");
                    _IsKeepInTouchDay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsKeepInTouchDay");
                }
            }
        }
        private bool _IsKeepInTouchDay;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsSspPayDay
        {
            get
            {
                return _IsSspPayDay;
            }
            set
            {
                if (_IsSspPayDay != value)
                {
                    ReportPropertyChanging("IsSspPayDay");
                    _IsSspPayDay = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsSspPayDay");
                }
            }
        }
        private bool _IsSspPayDay;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsParentingLeave
        {
            get
            {
                return _IsParentingLeave;
            }
            set
            {
                if (_IsParentingLeave != value)
                {
                    ReportPropertyChanging("IsParentingLeave");
                    _IsParentingLeave = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsParentingLeave");
                }
            }
        }
        private bool _IsParentingLeave;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsHolidayLeave
        {
            get
            {
                return _IsHolidayLeave;
            }
            set
            {
                if (_IsHolidayLeave != value)
                {
                    ReportPropertyChanging("IsHolidayLeave");
                    _IsHolidayLeave = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsHolidayLeave");
                }
            }
        }
        private bool _IsHolidayLeave;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsUnpaidLeave
        {
            get
            {
                return _IsUnpaidLeave;
            }
            set
            {
                if (_IsUnpaidLeave != value)
                {
                    ReportPropertyChanging("IsUnpaidLeave");
                    _IsUnpaidLeave = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUnpaidLeave");
                }
            }
        }
        private bool _IsUnpaidLeave;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsSick
        {
            get
            {
                return _IsSick;
            }
            set
            {
                if (_IsSick != value)
                {
                    ReportPropertyChanging("IsSick");
                    _IsSick = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsSick");
                }
            }
        }
        private bool _IsSick;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal NumberOfDays
        {
            get
            {
                return _NumberOfDays;
            }
            set
            {
                if (_NumberOfDays != value)
                {
                    ReportPropertyChanging("NumberOfDays");
                    _NumberOfDays = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfDays");
                }
            }
        }
        private decimal _NumberOfDays;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string Notes
        {
            get
            {
                return _Notes;
            }
            set
            {
                if (_Notes != value)
                {
                    ReportPropertyChanging("Notes");
                    _Notes = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Notes");
                }
            }
        }
        private string _Notes;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeDay", "Employee")]
        public Employee Employee
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeDay", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeDay", "Employee").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeDay", "Employee");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeDay", "Employee", value);
                }
            }
        }

        #endregion
    }
}
