using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A block of shared parental leave, taken by the employee or by the partner.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "SharedParentalLeaveBlock")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class SharedParentalLeaveBlock : EntityObject, IEntity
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
        public long SharedParentalLeaveId
        {
            get
            {
                return _SharedParentalLeaveId;
            }
            set
            {
                if (_SharedParentalLeaveId != value)
                {
                    ReportPropertyChanging("SharedParentalLeaveId");
                    _SharedParentalLeaveId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SharedParentalLeaveId");
                }
            }
        }
        private long _SharedParentalLeaveId;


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
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SharedParentalLeaveSharedParentalLeaveBlock", "SharedParentalLeave")]
        public SharedParentalLeave SharedParentalLeave
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SharedParentalLeave>("BrightPayModel.SharedParentalLeaveSharedParentalLeaveBlock", "SharedParentalLeave").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SharedParentalLeave>("BrightPayModel.SharedParentalLeaveSharedParentalLeaveBlock", "SharedParentalLeave").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<SharedParentalLeave> SharedParentalLeaveReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SharedParentalLeave>("BrightPayModel.SharedParentalLeaveSharedParentalLeaveBlock", "SharedParentalLeave");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<SharedParentalLeave>("BrightPayModel.SharedParentalLeaveSharedParentalLeaveBlock", "SharedParentalLeave", value);
                }
            }
        }

        #endregion
    }
}
