using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The share (Weighting) of an Additional Statutory Paternity Pay payment that falls to one department.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "AdditionalStatutoryPaternityPayPaymentDepartmentAssociation")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class AdditionalStatutoryPaternityPayPaymentDepartmentAssociation : EntityObject, IDepartmentAssociation, IEntity
    {
        #region Primitive Properties



        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long AdditionalStatutoryPaternityPayPaymentId
        {
            get
            {
                return _AdditionalStatutoryPaternityPayPaymentId;
            }
            set
            {
                if (_AdditionalStatutoryPaternityPayPaymentId != value)
                {
                    ReportPropertyChanging("AdditionalStatutoryPaternityPayPaymentId");
                    _AdditionalStatutoryPaternityPayPaymentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AdditionalStatutoryPaternityPayPaymentId");
                }
            }
        }
        private long _AdditionalStatutoryPaternityPayPaymentId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long DepartmentId
        {
            get
            {
                return _DepartmentId;
            }
            set
            {
                if (_DepartmentId != value)
                {
                    ReportPropertyChanging("DepartmentId");
                    _DepartmentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DepartmentId");
                }
            }
        }
        private long _DepartmentId;


        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public decimal Weighting
        {
            get
            {
                return _Weighting;
            }
            set
            {
                if (_Weighting != value)
                {
                    ReportPropertyChanging("Weighting");
                    _Weighting = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Weighting");
                }
            }
        }
        private decimal _Weighting;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "AdditionalStatutoryPaternityPayPaymentAdditionalStatutoryPaternityPayPaymentDepartmentAssociation", "AdditionalStatutoryPaternityPayPayment")]
        public AdditionalStatutoryPaternityPayPayment AdditionalStatutoryPaternityPayPayment
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AdditionalStatutoryPaternityPayPayment>("BrightPayModel.AdditionalStatutoryPaternityPayPaymentAdditionalStatutoryPaternityPayPaymentDepartmentAssociation", "AdditionalStatutoryPaternityPayPayment").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AdditionalStatutoryPaternityPayPayment>("BrightPayModel.AdditionalStatutoryPaternityPayPaymentAdditionalStatutoryPaternityPayPaymentDepartmentAssociation", "AdditionalStatutoryPaternityPayPayment").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<AdditionalStatutoryPaternityPayPayment> AdditionalStatutoryPaternityPayPaymentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AdditionalStatutoryPaternityPayPayment>("BrightPayModel.AdditionalStatutoryPaternityPayPaymentAdditionalStatutoryPaternityPayPaymentDepartmentAssociation", "AdditionalStatutoryPaternityPayPayment");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<AdditionalStatutoryPaternityPayPayment>("BrightPayModel.AdditionalStatutoryPaternityPayPaymentAdditionalStatutoryPaternityPayPaymentDepartmentAssociation", "AdditionalStatutoryPaternityPayPayment", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentAdditionalStatutoryPaternityPayPaymentDepartmentAssociation", "Department")]
        public Department Department
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentAdditionalStatutoryPaternityPayPaymentDepartmentAssociation", "Department").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentAdditionalStatutoryPaternityPayPaymentDepartmentAssociation", "Department").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Department> DepartmentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentAdditionalStatutoryPaternityPayPaymentDepartmentAssociation", "Department");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentAdditionalStatutoryPaternityPayPaymentDepartmentAssociation", "Department", value);
                }
            }
        }

        #endregion
    }
}
