using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Neonatal care leave of an employee for a child in neonatal care: its dates, the qualifying week, the earnings its pay is worked from, and its blocks (NeonatalCareLeaveBlock), each paid as Statutory Neonatal Care Pay.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "NeonatalCareLeave")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class NeonatalCareLeave : EntityObject, IEntity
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
        public bool IsUsingCalculatedAverageWeeklyEarnings
        {
            get
            {
                return _IsUsingCalculatedAverageWeeklyEarnings;
            }
            set
            {
                if (_IsUsingCalculatedAverageWeeklyEarnings != value)
                {
                    ReportPropertyChanging("IsUsingCalculatedAverageWeeklyEarnings");
                    _IsUsingCalculatedAverageWeeklyEarnings = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsUsingCalculatedAverageWeeklyEarnings");
                }
            }
        }
        private bool _IsUsingCalculatedAverageWeeklyEarnings;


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


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal OverridingAverageWeeklyEarnings
        {
            get
            {
                return _OverridingAverageWeeklyEarnings;
            }
            set
            {
                if (_OverridingAverageWeeklyEarnings != value)
                {
                    ReportPropertyChanging("OverridingAverageWeeklyEarnings");
                    _OverridingAverageWeeklyEarnings = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("OverridingAverageWeeklyEarnings");
                }
            }
        }
        private decimal _OverridingAverageWeeklyEarnings;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeNeonatalCareLeave", "Employee")]
        public Employee Employee
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeNeonatalCareLeave", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeNeonatalCareLeave", "Employee").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeNeonatalCareLeave", "Employee");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeNeonatalCareLeave", "Employee", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "NeonatalCareLeaveNeonatalCareLeaveBlock", "NeonatalCareLeaveBlock")]
        public EntityCollection<NeonatalCareLeaveBlock> Blocks
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<NeonatalCareLeaveBlock>("BrightPayModel.NeonatalCareLeaveNeonatalCareLeaveBlock", "NeonatalCareLeaveBlock");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<NeonatalCareLeaveBlock>("BrightPayModel.NeonatalCareLeaveNeonatalCareLeaveBlock", "NeonatalCareLeaveBlock", value);
                }
            }
        }

        #endregion
    }
}
