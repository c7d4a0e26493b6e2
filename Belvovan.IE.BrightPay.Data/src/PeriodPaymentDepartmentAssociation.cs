/*
 * Entity Framework entity that links a period payment to a department and carries a decimal
 * weighting for that pair. Each scalar setter runs its partial changing hook, reports the change
 * to the object context, stores the value and then runs its changed hook. Changing Weighting on an
 * attached entity whose PeriodPayment is set calls UpdateOtherWeightings, unless IsUpdating is
 * true. Navigation properties resolve through the relationship manager by association name and
 * role.
 */
using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.IE.BrightPay.Data
{
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PeriodPaymentDepartmentAssociation")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class PeriodPaymentDepartmentAssociation : EntityObject, IDepartmentAssociation
    {
        #region Primitive Properties

        /// <summary>
        /// PeriodPaymentId and DepartmentId together form the entity key, so a context tracks at
        /// most one association for each payment and department pair.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long PeriodPaymentId
        {
            get
            {
                return _PeriodPaymentId;
            }
            set
            {
                // Assigning the current value returns early, so no hooks run and the context does
                // not see a change for this property.
                if (_PeriodPaymentId != value)
                {
                    OnPeriodPaymentIdChanging(value);
                    ReportPropertyChanging("PeriodPaymentId");
                    _PeriodPaymentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodPaymentId");
                    OnPeriodPaymentIdChanged();
                }
            }
        }
        private long _PeriodPaymentId;
        partial void OnPeriodPaymentIdChanging(long value);
        partial void OnPeriodPaymentIdChanged();

        /// <summary>
        /// Second part of the composite key; a department can appear once for a given period
        /// payment.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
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
                    OnDepartmentIdChanging(value);
                    ReportPropertyChanging("DepartmentId");
                    _DepartmentId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("DepartmentId");
                    OnDepartmentIdChanged();
                }
            }
        }
        private long _DepartmentId;
        partial void OnDepartmentIdChanging(long value);
        partial void OnDepartmentIdChanged();

        /// <summary>
        /// Not part of the key; no range check is made here, so zero or negative weightings pass
        /// through the setter unchanged.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                    OnWeightingChanging(value);
                    ReportPropertyChanging("Weighting");
                    _Weighting = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Weighting");
                    OnWeightingChanged();
                }
            }
        }
        private decimal _Weighting;
        partial void OnWeightingChanging(decimal value);
        /// <summary>
        /// Takes the place of the usual partial changed hook, so the Weighting setter always calls
        /// this method after storing the new value.
        /// </summary>
        private void OnWeightingChanged()
        {
            // The call is skipped while IsUpdating is set, while the entity is not attached to a
            // context, and while no PeriodPayment is linked, because Entity is then null.
            if (this.IsUpdating || this.EntityState == System.Data.Entity.EntityState.Detached || this.Entity == null) return;
            this.UpdateOtherWeightings(null);
        }

        #endregion


        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentPeriodPaymentDepartmentAssociation", "Department")]
        public Department Department
        {
            get
            {
                // Returns the related Department, or null when the reference is not set or has not
                // been loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentPeriodPaymentDepartmentAssociation", "Department").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentPeriodPaymentDepartmentAssociation", "Department").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Department> DepartmentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentPeriodPaymentDepartmentAssociation", "Department");
            }
            set
            {
                // A null assignment is ignored, so the existing reference object stays in place; a
                // non-null reference is attached through InitializeRelatedReference.
                if ((object)value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentPeriodPaymentDepartmentAssociation", "Department", value);
                }
            }
        }

        /// <summary>
        /// Like Department, this navigation property is left out of XML and SOAP serialization but
        /// is kept in the data contract.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PeriodPaymentPeriodPaymentDepartmentAssociation", "PeriodPayment")]
        public PeriodPayment PeriodPayment
        {
            get
            {
                // Null when no PeriodPayment is linked or loaded, which in turn makes Entity null.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PeriodPayment>("BrightPayModel.PeriodPaymentPeriodPaymentDepartmentAssociation", "PeriodPayment").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PeriodPayment>("BrightPayModel.PeriodPaymentPeriodPaymentDepartmentAssociation", "PeriodPayment").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<PeriodPayment> PeriodPaymentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<PeriodPayment>("BrightPayModel.PeriodPaymentPeriodPaymentDepartmentAssociation", "PeriodPayment");
            }
            set
            {
                if ((object)value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<PeriodPayment>("BrightPayModel.PeriodPaymentPeriodPaymentDepartmentAssociation", "PeriodPayment", value);
                }
            }
        }

        /// <summary>
        /// Exposes the owning PeriodPayment through the IEntityWithDepartmentAssociations
        /// interface; the Weighting guard relies on it being non-null.
        /// </summary>
        public IEntityWithDepartmentAssociations Entity => this.PeriodPayment;

        /// <summary>
        /// While this is true, changes to Weighting do not call UpdateOtherWeightings; it has no
        /// other effect in this class.
        /// </summary>
        public bool IsUpdating { get; set; }

        #endregion

    }
}
