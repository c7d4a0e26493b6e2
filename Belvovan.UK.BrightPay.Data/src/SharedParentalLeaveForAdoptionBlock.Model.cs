using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A block of shared parental leave for adoption, taken by the employee or by the partner.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "SharedParentalLeaveForAdoptionBlock")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class SharedParentalLeaveForAdoptionBlock : EntityObject, IEntity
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
        public long SharedParentalLeaveForAdoptionId
        {
            get
            {
                return _SharedParentalLeaveForAdoptionId;
            }
            set
            {
                if (_SharedParentalLeaveForAdoptionId != value)
                {
                    ReportPropertyChanging("SharedParentalLeaveForAdoptionId");
                    _SharedParentalLeaveForAdoptionId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SharedParentalLeaveForAdoptionId");
                }
            }
        }
        private long _SharedParentalLeaveForAdoptionId;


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
        public bool IsPartner
        {
            get
            {
                return _IsPartner;
            }
            set
            {
                if (_IsPartner != value)
                {
                    ReportPropertyChanging("IsPartner");
                    _IsPartner = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsPartner");
                }
            }
        }
        private bool _IsPartner;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SharedParentalLeaveForAdoptionSharedParentalLeaveForAdoptionBlock", "SharedParentalLeaveForAdoption")]
        public SharedParentalLeaveForAdoption SharedParentalLeaveForAdoption
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SharedParentalLeaveForAdoption>("BrightPayModel.SharedParentalLeaveForAdoptionSharedParentalLeaveForAdoptionBlock", "SharedParentalLeaveForAdoption").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SharedParentalLeaveForAdoption>("BrightPayModel.SharedParentalLeaveForAdoptionSharedParentalLeaveForAdoptionBlock", "SharedParentalLeaveForAdoption").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<SharedParentalLeaveForAdoption> SharedParentalLeaveForAdoptionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SharedParentalLeaveForAdoption>("BrightPayModel.SharedParentalLeaveForAdoptionSharedParentalLeaveForAdoptionBlock", "SharedParentalLeaveForAdoption");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<SharedParentalLeaveForAdoption>("BrightPayModel.SharedParentalLeaveForAdoptionSharedParentalLeaveForAdoptionBlock", "SharedParentalLeaveForAdoption", value);
                }
            }
        }

        #endregion
    }
}
