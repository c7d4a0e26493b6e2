using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Parental bereavement leave of an employee after the death of a child: its dates, the qualifying week, the earnings its pay is worked from, and its blocks (ParentalBereavementLeaveBlock), each paid as Statutory Parental Bereavement Pay.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "ParentalBereavementLeave")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class ParentalBereavementLeave : EntityObject, IEntity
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
        public DateTime StartDate
        {
            get
            {
                return _StartDate;
            }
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
        private DateTime _StartDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime EndDate
        {
            get
            {
                return _EndDate;
            }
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
        private DateTime _EndDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime QualifyingWeek
        {
            get
            {
                return _QualifyingWeek;
            }
            set
            {
                if (_QualifyingWeek != value)
                {
                    ReportPropertyChanging("QualifyingWeek");
                    _QualifyingWeek = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("QualifyingWeek");
                }
            }
        }
        private DateTime _QualifyingWeek;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public long StatutoryPaymentMethodId
        {
            get
            {
                return _StatutoryPaymentMethodId;
            }
            set
            {
                if (_StatutoryPaymentMethodId != value)
                {
                    ReportPropertyChanging("StatutoryPaymentMethodId");
                    _StatutoryPaymentMethodId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StatutoryPaymentMethodId");
                }
            }
        }
        private long _StatutoryPaymentMethodId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal AverageWeeklyEarnings
        {
            get
            {
                return _AverageWeeklyEarnings;
            }
            set
            {
                if (_AverageWeeklyEarnings != value)
                {
                    ReportPropertyChanging("AverageWeeklyEarnings");
                    _AverageWeeklyEarnings = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AverageWeeklyEarnings");
                }
            }
        }
        private decimal _AverageWeeklyEarnings;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeParentalBereavementLeave", "Employee")]
        public Employee Employee
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeParentalBereavementLeave", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeParentalBereavementLeave", "Employee").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeParentalBereavementLeave", "Employee");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeParentalBereavementLeave", "Employee", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "ParentalBereavementLeaveParentalBereavementLeaveBlock", "ParentalBereavementLeaveBlock")]
        public EntityCollection<ParentalBereavementLeaveBlock> Blocks
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ParentalBereavementLeaveBlock>("BrightPayModel.ParentalBereavementLeaveParentalBereavementLeaveBlock", "ParentalBereavementLeaveBlock");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ParentalBereavementLeaveBlock>("BrightPayModel.ParentalBereavementLeaveParentalBereavementLeaveBlock", "ParentalBereavementLeaveBlock", value);
                }
            }
        }

        #endregion
    }
}
