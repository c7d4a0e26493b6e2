using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// One block of parental bereavement leave (one week or two in a row), paid on the payslips its weeks end in.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "ParentalBereavementLeaveBlock")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class ParentalBereavementLeaveBlock : EntityObject, IEntity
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
        public long ParentalBereavementLeaveId
        {
            get
            {
                return _ParentalBereavementLeaveId;
            }
            set
            {
                if (_ParentalBereavementLeaveId != value)
                {
                    ReportPropertyChanging("ParentalBereavementLeaveId");
                    _ParentalBereavementLeaveId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ParentalBereavementLeaveId");
                }
            }
        }
        private long _ParentalBereavementLeaveId;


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

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "ParentalBereavementLeaveParentalBereavementLeaveBlock", "ParentalBereavementLeave")]
        public ParentalBereavementLeave ParentalBereavementLeave
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ParentalBereavementLeave>("BrightPayModel.ParentalBereavementLeaveParentalBereavementLeaveBlock", "ParentalBereavementLeave").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ParentalBereavementLeave>("BrightPayModel.ParentalBereavementLeaveParentalBereavementLeaveBlock", "ParentalBereavementLeave").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<ParentalBereavementLeave> ParentalBereavementLeaveReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ParentalBereavementLeave>("BrightPayModel.ParentalBereavementLeaveParentalBereavementLeaveBlock", "ParentalBereavementLeave");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ParentalBereavementLeave>("BrightPayModel.ParentalBereavementLeaveParentalBereavementLeaveBlock", "ParentalBereavementLeave", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "ParentalBereavementLeaveBlockStatutoryParentalBereavementPayPayment", "StatutoryParentalBereavementPayPayment")]
        public EntityCollection<StatutoryParentalBereavementPayPayment> Payments
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<StatutoryParentalBereavementPayPayment>("BrightPayModel.ParentalBereavementLeaveBlockStatutoryParentalBereavementPayPayment", "StatutoryParentalBereavementPayPayment");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<StatutoryParentalBereavementPayPayment>("BrightPayModel.ParentalBereavementLeaveBlockStatutoryParentalBereavementPayPayment", "StatutoryParentalBereavementPayPayment", value);
                }
            }
        }

        #endregion
    }
}
