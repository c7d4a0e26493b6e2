/*
 * Entity Framework entity linking an ordinary statutory paternity pay payment to a department,
 * keyed on both ids together and carrying a decimal weighting. Each scalar setter reports
 * change-tracking notifications only when the value actually differs. Navigation properties read
 * and write through the RelationshipManager under the named model associations. A changed
 * Weighting on an attached entity with a parent payment is handed to
 * IDepartmentAssociationExtensions.UpdateOtherWeightings, unless IsUpdating is set.
 */
using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data {

	[Serializable]
	[DataContract(IsReference = true)]
	[EdmEntityType(NamespaceName = "BrightPayModel", Name = "OrdinaryStatutoryPaternityPayPaymentDepartmentAssociation")]
	public class OrdinaryStatutoryPaternityPayPaymentDepartmentAssociation : EntityObject, IDepartmentAssociation {
		/// <summary>
		/// One half of the composite entity key; DepartmentId is the other half, so a payment can
		/// be associated with a given department at most once.
		/// </summary>
		private long _OrdinaryStatutoryPaternityPayPaymentId;
		[DataMember]
		[EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
		public long OrdinaryStatutoryPaternityPayPaymentId {
			get { return _OrdinaryStatutoryPaternityPayPaymentId; }
			set {
				// Skipping equal values means assigning the same id raises no change notifications
				// and does not mark the entity modified.
				if (_OrdinaryStatutoryPaternityPayPaymentId != value)
					{
						// Changing must be reported before the field is written and Changed after,
						// so the change tracker sees both the old and the new value.
						this.ReportPropertyChanging("OrdinaryStatutoryPaternityPayPaymentId");
						this._OrdinaryStatutoryPaternityPayPaymentId = StructuralObject.SetValidValue(value);
						this.ReportPropertyChanged("OrdinaryStatutoryPaternityPayPaymentId");
					}
			}
		}

		private long _DepartmentId;
		[DataMember]
		[EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
		public long DepartmentId {
			get { return _DepartmentId; }
			set {
				if (_DepartmentId != value)
					{
						this.ReportPropertyChanging("DepartmentId");
						this._DepartmentId = StructuralObject.SetValidValue(value);
						this.ReportPropertyChanged("DepartmentId");
					}
			}
		}

		/// <summary>
		/// Non-key share given to this department; it is not nullable, so a new object starts at 0
		/// until set.
		/// </summary>
		private decimal _Weighting;
		[DataMember]
		[EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
		public decimal Weighting {
			get { return _Weighting; }
			set {
				if (_Weighting != value)
					{
						this.ReportPropertyChanging("Weighting");
						this._Weighting = StructuralObject.SetValidValue(value);
						this.ReportPropertyChanged("Weighting");
						// The hook runs only after the new value is stored and reported, so any
						// logic it triggers reads the updated weighting.
						this.OnWeightingChanged();
					}
			}
		}

		[SoapIgnore]
		[XmlIgnore]
		[DataMember]
		[EdmRelationshipNavigationProperty("BrightPayModel", "DepartmentOrdinaryStatutoryPaternityPayPaymentDepartmentAssociation", "Department")]
		public Department Department {
			// Reads and writes go through the same relationship reference that DepartmentReference
			// exposes, so both properties always agree.
			get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentOrdinaryStatutoryPaternityPayPaymentDepartmentAssociation", "Department").Value; }
			set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentOrdinaryStatutoryPaternityPayPaymentDepartmentAssociation", "Department").Value = value; }
		}

		[DataMember]
		[Browsable(false)]
		public EntityReference<Department> DepartmentReference {
			get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentOrdinaryStatutoryPaternityPayPaymentDepartmentAssociation", "Department"); }
			set {
				// Assigning null is ignored rather than clearing the relationship; a non-null
				// reference is attached via InitializeRelatedReference.
				if ((value != null))
					{
						((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentOrdinaryStatutoryPaternityPayPaymentDepartmentAssociation", "Department", value);
					}
			}
		}

		[SoapIgnore]
		[XmlIgnore]
		[DataMember]
		[EdmRelationshipNavigationProperty("BrightPayModel", "OrdinaryStatutoryPaternityPayPaymentOrdinaryStatutoryPaternityPayPaymentDepartmentAssociation", "OrdinaryStatutoryPaternityPayPayment")]
		public OrdinaryStatutoryPaternityPayPayment OrdinaryStatutoryPaternityPayPayment {
			get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OrdinaryStatutoryPaternityPayPayment>("BrightPayModel.OrdinaryStatutoryPaternityPayPaymentOrdinaryStatutoryPaternityPayPaymentDepartmentAssociation", "OrdinaryStatutoryPaternityPayPayment").Value; }
			set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OrdinaryStatutoryPaternityPayPayment>("BrightPayModel.OrdinaryStatutoryPaternityPayPaymentOrdinaryStatutoryPaternityPayPaymentDepartmentAssociation", "OrdinaryStatutoryPaternityPayPayment").Value = value; }
		}

		[DataMember]
		[Browsable(false)]
		public EntityReference<OrdinaryStatutoryPaternityPayPayment> OrdinaryStatutoryPaternityPayPaymentReference {
			get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OrdinaryStatutoryPaternityPayPayment>("BrightPayModel.OrdinaryStatutoryPaternityPayPaymentOrdinaryStatutoryPaternityPayPaymentDepartmentAssociation", "OrdinaryStatutoryPaternityPayPayment"); }
			set {
				if ((value != null))
					{
						((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<OrdinaryStatutoryPaternityPayPayment>("BrightPayModel.OrdinaryStatutoryPaternityPayPaymentOrdinaryStatutoryPaternityPayPaymentDepartmentAssociation", "OrdinaryStatutoryPaternityPayPayment", value);
					}
			}
		}

		/// <summary>
		/// Exposes the parent payment through the shared interface, so generic weighting code can
		/// reach it; this is null when no payment is loaded or attached.
		/// </summary>
		public IEntityWithDepartmentAssociations Entity {
			get { return this.OrdinaryStatutoryPaternityPayPayment; }
		}

		/// <summary>
		/// Callers set this while they adjust weightings themselves, so each assignment does not
		/// re-trigger UpdateOtherWeightings.
		/// </summary>
		public bool IsUpdating { get; set; }

		private void OnWeightingChanged() {
			// Skips recalculation for detached entities, entities without a parent payment, or
			// while an update is already in progress.
			if (this.IsUpdating || this.EntityState == System.Data.Entity.EntityState.Detached || this.Entity == null)
				return;

			IDepartmentAssociationExtensions.UpdateOtherWeightings(this, null);
		}
	}
}
