using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Shared parental leave of a mother or the mother's partner, taken in the blocks it holds.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "SharedParentalLeave")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class SharedParentalLeave : EntityObject, IEntity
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
        public bool IsMother
        {
            get
            {
                return _IsMother;
            }
            set
            {
                if (_IsMother != value)
                {
                    ReportPropertyChanging("IsMother");
                    _IsMother = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsMother");
                }
            }
        }
        private bool _IsMother;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsBindingNoticeHeld
        {
            get
            {
                return _IsBindingNoticeHeld;
            }
            set
            {
                if (_IsBindingNoticeHeld != value)
                {
                    ReportPropertyChanging("IsBindingNoticeHeld");
                    _IsBindingNoticeHeld = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsBindingNoticeHeld");
                }
            }
        }
        private bool _IsBindingNoticeHeld;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime ExpectedBirthDate
        {
            get
            {
                return _ExpectedBirthDate;
            }
            set
            {
                if (_ExpectedBirthDate != value)
                {
                    ReportPropertyChanging("ExpectedBirthDate");
                    _ExpectedBirthDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ExpectedBirthDate");
                }
            }
        }
        private DateTime _ExpectedBirthDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime ExpectedWeekOfChildbirth
        {
            get
            {
                return _ExpectedWeekOfChildbirth;
            }
            set
            {
                if (_ExpectedWeekOfChildbirth != value)
                {
                    ReportPropertyChanging("ExpectedWeekOfChildbirth");
                    _ExpectedWeekOfChildbirth = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ExpectedWeekOfChildbirth");
                }
            }
        }
        private DateTime _ExpectedWeekOfChildbirth;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? ActualBirthDate
        {
            get
            {
                return _ActualBirthDate;
            }
            set
            {
                if (_ActualBirthDate != value)
                {
                    ReportPropertyChanging("ActualBirthDate");
                    _ActualBirthDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ActualBirthDate");
                }
            }
        }
        private DateTime? _ActualBirthDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? StatutoryMaternityPayStartDate
        {
            get
            {
                return _StatutoryMaternityPayStartDate;
            }
            set
            {
                if (_StatutoryMaternityPayStartDate != value)
                {
                    ReportPropertyChanging("StatutoryMaternityPayStartDate");
                    _StatutoryMaternityPayStartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StatutoryMaternityPayStartDate");
                }
            }
        }
        private DateTime? _StatutoryMaternityPayStartDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? StatutoryMaternityPayEndDate
        {
            get
            {
                return _StatutoryMaternityPayEndDate;
            }
            set
            {
                if (_StatutoryMaternityPayEndDate != value)
                {
                    ReportPropertyChanging("StatutoryMaternityPayEndDate");
                    _StatutoryMaternityPayEndDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StatutoryMaternityPayEndDate");
                }
            }
        }
        private DateTime? _StatutoryMaternityPayEndDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? MotherReturnToWorkDate
        {
            get
            {
                return _MotherReturnToWorkDate;
            }
            set
            {
                if (_MotherReturnToWorkDate != value)
                {
                    ReportPropertyChanging("MotherReturnToWorkDate");
                    _MotherReturnToWorkDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MotherReturnToWorkDate");
                }
            }
        }
        private DateTime? _MotherReturnToWorkDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? MotherDeathDate
        {
            get
            {
                return _MotherDeathDate;
            }
            set
            {
                if (_MotherDeathDate != value)
                {
                    ReportPropertyChanging("MotherDeathDate");
                    _MotherDeathDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MotherDeathDate");
                }
            }
        }
        private DateTime? _MotherDeathDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PartnerNationalInsuranceNumber
        {
            get
            {
                return _PartnerNationalInsuranceNumber;
            }
            set
            {
                if (_PartnerNationalInsuranceNumber != value)
                {
                    ReportPropertyChanging("PartnerNationalInsuranceNumber");
                    _PartnerNationalInsuranceNumber = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PartnerNationalInsuranceNumber");
                }
            }
        }
        private string _PartnerNationalInsuranceNumber;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PartnerName
        {
            get
            {
                return _PartnerName;
            }
            set
            {
                if (_PartnerName != value)
                {
                    ReportPropertyChanging("PartnerName");
                    _PartnerName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PartnerName");
                }
            }
        }
        private string _PartnerName;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PartnerMiddleName
        {
            get
            {
                return _PartnerMiddleName;
            }
            set
            {
                if (_PartnerMiddleName != value)
                {
                    ReportPropertyChanging("PartnerMiddleName");
                    _PartnerMiddleName = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PartnerMiddleName");
                }
            }
        }
        private string _PartnerMiddleName;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PartnerSurname
        {
            get
            {
                return _PartnerSurname;
            }
            set
            {
                if (_PartnerSurname != value)
                {
                    ReportPropertyChanging("PartnerSurname");
                    _PartnerSurname = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("PartnerSurname");
                }
            }
        }
        private string _PartnerSurname;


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


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public decimal? OverridingAverageWeeklyEarnings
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
        private decimal? _OverridingAverageWeeklyEarnings;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeSharedParentalLeave", "Employee")]
        public Employee Employee
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeSharedParentalLeave", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeSharedParentalLeave", "Employee").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeSharedParentalLeave", "Employee");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeSharedParentalLeave", "Employee", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SharedParentalLeaveSharedParentalLeaveBlock", "SharedParentalLeaveBlock")]
        public EntityCollection<SharedParentalLeaveBlock> Blocks
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<SharedParentalLeaveBlock>("BrightPayModel.SharedParentalLeaveSharedParentalLeaveBlock", "SharedParentalLeaveBlock");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<SharedParentalLeaveBlock>("BrightPayModel.SharedParentalLeaveSharedParentalLeaveBlock", "SharedParentalLeaveBlock", value);
                }
            }
        }

        #endregion
    }
}
