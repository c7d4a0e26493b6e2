/*
 * Maps one row of the BrightPayModel link between a statutory neonatal care pay payment and a
 * department as an Entity Framework entity, keyed on both ids and carrying a decimal weighting.
 * The constructor hooks the two relationship references so that relinking either side raises a
 * property-changed notification for the matching navigation property. Setting Weighting to a new
 * value calls UpdateOtherWeightings on this association, but only when IsUpdating is false, the
 * entity is attached to a context and a payment is linked. Entity exposes the linked payment
 * through the IDepartmentAssociation interface, and that payment is what the weighting guard
 * checks for null.
 */
using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
	#region Entities

	/// <summary>
	/// No Metadata Documentation available.
	/// </summary>
	[Serializable]
	[DataContract(IsReference=true)]
	[EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="StatutoryNeonatalCarePayPaymentDepartmentAssociation")]
	public class StatutoryNeonatalCarePayPaymentDepartmentAssociation : EntityObject, IHasCollectionTracking, IDepartmentAssociation
	{
		#region Constructors
		/// <summary>
		/// Initializes a new StatutoryNeonatalCarePayPaymentDepartmentAssociation object.
		/// </summary>
		public StatutoryNeonatalCarePayPaymentDepartmentAssociation()
		{
			((IHasCollectionTracking)this).InitializeCollectionTracking();
		}
		#endregion
		#region Primitive Properties

		bool _isReloadingEntityCollection;

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[DataMemberAttribute()]
		public global::System.Int64 StatutoryNeonatalCarePayPaymentId
		{
			get
			{
				return _StatutoryNeonatalCarePayPaymentId;
			}
			set
			{
				// Assigning the value already held returns here, so no change events are raised
				// and the entity is not marked as modified.
				if (_StatutoryNeonatalCarePayPaymentId != value)
				{
					// Entity Framework needs the changing report before the field is written, so
					// it can keep the original value for change tracking, and the changed report
					// after it.
					ReportPropertyChanging("StatutoryNeonatalCarePayPaymentId");
					_StatutoryNeonatalCarePayPaymentId = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("StatutoryNeonatalCarePayPaymentId");
				}
			}
		}
		/// <summary>
		/// Backing field for one half of the composite entity key; DepartmentId is the other half.
		/// </summary>
		private global::System.Int64 _StatutoryNeonatalCarePayPaymentId;

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[DataMemberAttribute()]
		public global::System.Int64 DepartmentId
		{
			get
			{
				return _DepartmentId;
			}
			set
			{
				// Same guard as the payment id: an unchanged department id raises no events.
				if (_DepartmentId != value)
				{
					ReportPropertyChanging("DepartmentId");
					_DepartmentId = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("DepartmentId");
				}
			}
		}
		private global::System.Int64 _DepartmentId;

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public global::System.Decimal Weighting
		{
			get
			{
				return _Weighting;
			}
			set
			{
				// Because this check comes first, OnWeightingChanged runs only on a real change;
				// setting 0.5 over 0.5 does nothing.
				if (_Weighting != value)
				{
					ReportPropertyChanging("Weighting");
					_Weighting = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Weighting");
					// Called only after the new weighting is stored and reported, so
					// UpdateOtherWeightings sees the new value.
					OnWeightingChanged();
				}
			}
		}
		private global::System.Decimal _Weighting;
		/// <summary>
		/// Handles follow-up work for a weighting change; the Weighting setter is its only caller
		/// here.
		/// </summary>
		private void OnWeightingChanged()
		{
			// Skips the update in three cases: while IsUpdating is true, while the entity is
			// detached from any context, or while no payment is linked, because Entity is then
			// null.
			if (IsUpdating || EntityState == System.Data.Entity.EntityState.Detached || Entity == null)
			{
				return;
			}

			this.UpdateOtherWeightings();
		}

		#endregion

		#region Navigation Properties

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnore]
		[SoapIgnore]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentStatutoryNeonatalCarePayPaymentDepartmentAssociation", "Department")]
		public global::Belvovan.UK.BrightPay.Data.Department Department
		{
			get
			{
				// Returns the related Department, or null when none is related or the reference
				// has not been loaded.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Belvovan.UK.BrightPay.Data.Department>("BrightPayModel.DepartmentStatutoryNeonatalCarePayPaymentDepartmentAssociation", "Department").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Belvovan.UK.BrightPay.Data.Department>("BrightPayModel.DepartmentStatutoryNeonatalCarePayPaymentDepartmentAssociation", "Department").Value = value;
			}
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[BrowsableAttribute(false)]
		[DataMemberAttribute()]
		public EntityReference<global::Belvovan.UK.BrightPay.Data.Department> DepartmentReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Belvovan.UK.BrightPay.Data.Department>("BrightPayModel.DepartmentStatutoryNeonatalCarePayPaymentDepartmentAssociation", "Department");
			}
			set
			{
				// A null reference is ignored, so the existing relationship reference stays in
				// place.
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Belvovan.UK.BrightPay.Data.Department>("BrightPayModel.DepartmentStatutoryNeonatalCarePayPaymentDepartmentAssociation", "Department", value);
				}
			}
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnore]
		[SoapIgnore]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "StatutoryNeonatalCarePayPaymentStatutoryNeonatalCarePayPaymentDepartmentAssociation", "StatutoryNeonatalCarePayPayment")]
		public global::Belvovan.UK.BrightPay.Data.StatutoryNeonatalCarePayPayment StatutoryNeonatalCarePayPayment
		{
			get
			{
				// Entity returns this same value, so a null here also makes Entity null.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Belvovan.UK.BrightPay.Data.StatutoryNeonatalCarePayPayment>("BrightPayModel.StatutoryNeonatalCarePayPaymentStatutoryNeonatalCarePayPaymentDepartmentAssociation", "StatutoryNeonatalCarePayPayment").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Belvovan.UK.BrightPay.Data.StatutoryNeonatalCarePayPayment>("BrightPayModel.StatutoryNeonatalCarePayPaymentStatutoryNeonatalCarePayPaymentDepartmentAssociation", "StatutoryNeonatalCarePayPayment").Value = value;
			}
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[BrowsableAttribute(false)]
		[DataMemberAttribute()]
		public EntityReference<global::Belvovan.UK.BrightPay.Data.StatutoryNeonatalCarePayPayment> StatutoryNeonatalCarePayPaymentReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::Belvovan.UK.BrightPay.Data.StatutoryNeonatalCarePayPayment>("BrightPayModel.StatutoryNeonatalCarePayPaymentStatutoryNeonatalCarePayPaymentDepartmentAssociation", "StatutoryNeonatalCarePayPayment");
			}
			set
			{
				// As with DepartmentReference, assigning null leaves the current reference
				// unchanged.
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::Belvovan.UK.BrightPay.Data.StatutoryNeonatalCarePayPayment>("BrightPayModel.StatutoryNeonatalCarePayPaymentStatutoryNeonatalCarePayPaymentDepartmentAssociation", "StatutoryNeonatalCarePayPayment", value);
				}
			}
		}

		#endregion

		/// <summary>
		/// Run once from the constructor. Each relationship change on either reference then raises
		/// PropertyChanged under the navigation property's name, not the reference's name.
		/// </summary>
		void IHasCollectionTracking.InitializeCollectionTracking()
		{
			DepartmentReference.AssociationChanged += (s, a) => OnPropertyChanged("Department");
			StatutoryNeonatalCarePayPaymentReference.AssociationChanged += (s, a) => OnPropertyChanged("StatutoryNeonatalCarePayPayment");

		}

		#region IDepartmentAssociation members

		public IEntityWithDepartmentAssociations Entity
		{
			get
			{
				// The linked payment is returned as the association owner; this only compiles
				// because the payment type implements IEntityWithDepartmentAssociations.
				return StatutoryNeonatalCarePayPayment;
			}
		}

		/// <summary>
		/// While this is true, weighting changes do not call UpdateOtherWeightings. Callers can set
		/// it when changing several weightings, so that each single change does not start that call
		/// again.
		/// </summary>
		public bool IsUpdating { get; set; }

		#endregion
	}
	#endregion
}
