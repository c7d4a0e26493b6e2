using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Shared parental leave of an adopter or the adopter's partner, taken in the blocks it holds.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "SharedParentalLeaveForAdoption")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class SharedParentalLeaveForAdoption : EntityObject, IEntity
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
        public bool IsAdopter
        {
            get
            {
                return _IsAdopter;
            }
            set
            {
                if (_IsAdopter != value)
                {
                    ReportPropertyChanging("IsAdopter");
                    _IsAdopter = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsAdopter");
                }
            }
        }
        private bool _IsAdopter;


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
        public DateTime MatchingDate
        {
            get
            {
                return _MatchingDate;
            }
            set
            {
                if (_MatchingDate != value)
                {
                    ReportPropertyChanging("MatchingDate");
                    _MatchingDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MatchingDate");
                }
            }
        }
        private DateTime _MatchingDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime MatchingWeek
        {
            get
            {
                return _MatchingWeek;
            }
            set
            {
                if (_MatchingWeek != value)
                {
                    ReportPropertyChanging("MatchingWeek");
                    _MatchingWeek = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("MatchingWeek");
                }
            }
        }
        private DateTime _MatchingWeek;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? PlacementDate
        {
            get
            {
                return _PlacementDate;
            }
            set
            {
                if (_PlacementDate != value)
                {
                    ReportPropertyChanging("PlacementDate");
                    _PlacementDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PlacementDate");
                }
            }
        }
        private DateTime? _PlacementDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? StatutoryAdoptionPayStartDate
        {
            get
            {
                return _StatutoryAdoptionPayStartDate;
            }
            set
            {
                if (_StatutoryAdoptionPayStartDate != value)
                {
                    ReportPropertyChanging("StatutoryAdoptionPayStartDate");
                    _StatutoryAdoptionPayStartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StatutoryAdoptionPayStartDate");
                }
            }
        }
        private DateTime? _StatutoryAdoptionPayStartDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? StatutoryAdoptionPayEndDate
        {
            get
            {
                return _StatutoryAdoptionPayEndDate;
            }
            set
            {
                if (_StatutoryAdoptionPayEndDate != value)
                {
                    ReportPropertyChanging("StatutoryAdoptionPayEndDate");
                    _StatutoryAdoptionPayEndDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StatutoryAdoptionPayEndDate");
                }
            }
        }
        private DateTime? _StatutoryAdoptionPayEndDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? AdopterReturnToWorkDate
        {
            get
            {
                return _AdopterReturnToWorkDate;
            }
            set
            {
                if (_AdopterReturnToWorkDate != value)
                {
                    ReportPropertyChanging("AdopterReturnToWorkDate");
                    _AdopterReturnToWorkDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AdopterReturnToWorkDate");
                }
            }
        }
        private DateTime? _AdopterReturnToWorkDate;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public DateTime? AdopterDeathDate
        {
            get
            {
                return _AdopterDeathDate;
            }
            set
            {
                if (_AdopterDeathDate != value)
                {
                    ReportPropertyChanging("AdopterDeathDate");
                    _AdopterDeathDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AdopterDeathDate");
                }
            }
        }
        private DateTime? _AdopterDeathDate;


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
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeSharedParentalLeaveForAdoption", "Employee")]
        public Employee Employee
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeSharedParentalLeaveForAdoption", "Employee").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeSharedParentalLeaveForAdoption", "Employee").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Employee> EmployeeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeSharedParentalLeaveForAdoption", "Employee");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeSharedParentalLeaveForAdoption", "Employee", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SharedParentalLeaveForAdoptionSharedParentalLeaveForAdoptionBlock", "SharedParentalLeaveForAdoptionBlock")]
        public EntityCollection<SharedParentalLeaveForAdoptionBlock> Blocks
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<SharedParentalLeaveForAdoptionBlock>("BrightPayModel.SharedParentalLeaveForAdoptionSharedParentalLeaveForAdoptionBlock", "SharedParentalLeaveForAdoptionBlock");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<SharedParentalLeaveForAdoptionBlock>("BrightPayModel.SharedParentalLeaveForAdoptionSharedParentalLeaveForAdoptionBlock", "SharedParentalLeaveForAdoptionBlock", value);
                }
            }
        }

        #endregion
    }
}
