using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The share of a Statutory Parental Bereavement Pay payment charged to a department.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "StatutoryParentalBereavementPayPaymentDepartmentAssociation")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class StatutoryParentalBereavementPayPaymentDepartmentAssociation : EntityObject, IDepartmentAssociation, IEntity
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long StatutoryParentalBereavementPayPaymentId
        {
            get
            {
                return _StatutoryParentalBereavementPayPaymentId;
            }
            set
            {
                if (_StatutoryParentalBereavementPayPaymentId != value)
                {
                    ReportPropertyChanging("StatutoryParentalBereavementPayPaymentId");
                    _StatutoryParentalBereavementPayPaymentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("StatutoryParentalBereavementPayPaymentId");
                }
            }
        }
        private long _StatutoryParentalBereavementPayPaymentId;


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
                    if (!IsUpdating && EntityState != System.Data.Entity.EntityState.Detached && Entity != null)
                    {
                        this.UpdateOtherWeightings();
                    }
                }
            }
        }
        private decimal _Weighting;

        #endregion

        public IEntityWithDepartmentAssociations Entity => StatutoryParentalBereavementPayPayment;

        public bool IsUpdating { get; set; }

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentStatutoryParentalBereavementPayPaymentDepartmentAssociation", "Department")]
        public Department Department
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentStatutoryParentalBereavementPayPaymentDepartmentAssociation", "Department").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentStatutoryParentalBereavementPayPaymentDepartmentAssociation", "Department").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Department> DepartmentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentStatutoryParentalBereavementPayPaymentDepartmentAssociation", "Department");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentStatutoryParentalBereavementPayPaymentDepartmentAssociation", "Department", value);
                }
            }
        }


        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "StatutoryParentalBereavementPayPaymentStatutoryParentalBereavementPayPaymentDepartmentAssociation", "StatutoryParentalBereavementPayPayment")]
        public StatutoryParentalBereavementPayPayment StatutoryParentalBereavementPayPayment
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<StatutoryParentalBereavementPayPayment>("BrightPayModel.StatutoryParentalBereavementPayPaymentStatutoryParentalBereavementPayPaymentDepartmentAssociation", "StatutoryParentalBereavementPayPayment").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<StatutoryParentalBereavementPayPayment>("BrightPayModel.StatutoryParentalBereavementPayPaymentStatutoryParentalBereavementPayPaymentDepartmentAssociation", "StatutoryParentalBereavementPayPayment").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<StatutoryParentalBereavementPayPayment> StatutoryParentalBereavementPayPaymentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<StatutoryParentalBereavementPayPayment>("BrightPayModel.StatutoryParentalBereavementPayPaymentStatutoryParentalBereavementPayPaymentDepartmentAssociation", "StatutoryParentalBereavementPayPayment");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<StatutoryParentalBereavementPayPayment>("BrightPayModel.StatutoryParentalBereavementPayPaymentStatutoryParentalBereavementPayPaymentDepartmentAssociation", "StatutoryParentalBereavementPayPayment", value);
                }
            }
        }

        #endregion
    }
}
