// The auto enrolment twin of PensionSchemeDeductionDepartmentAssociation.cs (names changed only).
using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
	[Serializable]
	[EdmEntityType(NamespaceName = "BrightPayModel", Name = "AeQualifyingSchemeDeductionDepartmentAssociation")]
	[DataContract(IsReference = true)]
	public class AeQualifyingSchemeDeductionDepartmentAssociation : EntityObject, IHasCollectionTracking, IDepartmentAssociation
	{
		private bool _isReloadingEntityCollection;
		private long _AeQualifyingSchemeDeductionId;
		private long _DepartmentId;
		private decimal _Weighting;

		public AeQualifyingSchemeDeductionDepartmentAssociation()
		{
			((IHasCollectionTracking)this).InitializeCollectionTracking();
		}

		/// <summary>
		/// Together with DepartmentId this forms the entity key, so a deduction holds at most one
		/// link per department.
		/// </summary>
		[EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
		[DataMember]
		public long AeQualifyingSchemeDeductionId
		{
			get
			{
				return _AeQualifyingSchemeDeductionId;
			}
			set
			{
				// Assigning an equal value raises no notifications.
				if (_AeQualifyingSchemeDeductionId != value)
				{
					ReportPropertyChanging("AeQualifyingSchemeDeductionId");
					_AeQualifyingSchemeDeductionId = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("AeQualifyingSchemeDeductionId");
				}
			}
		}

		[EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
		[DataMember]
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

		[EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
		[DataMember]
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
					// This runs after the new value is stored and reported, and only when the
					// value actually differed.
					OnWeightingChanged();
				}
			}
		}

		private void OnWeightingChanged()
		{
			// Rebalancing runs only when IsUpdating is false, the link is attached to a context
			// and a AeQualifyingSchemeDeduction is set. Code that assigns several weightings in turn
			// should set IsUpdating first, or each assignment adjusts the others again.
			if (!IsUpdating && base.EntityState != global::System.Data.Entity.EntityState.Detached && Entity != null)
			{
				this.UpdateOtherWeightings(null);
			}
		}

		[XmlIgnore]
		[SoapIgnore]
		[DataMember]
		[EdmRelationshipNavigationProperty("BrightPayModel", "DepartmentAeQualifyingSchemeDeductionDepartmentAssociation", "Department")]
		public Department Department
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentAeQualifyingSchemeDeductionDepartmentAssociation", "Department").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentAeQualifyingSchemeDeductionDepartmentAssociation", "Department").Value = value;
			}
		}

		[Browsable(false)]
		[DataMember]
		public EntityReference<Department> DepartmentReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentAeQualifyingSchemeDeductionDepartmentAssociation", "Department");
			}
			set
			{
				// A null assignment is ignored and the existing reference is kept.
				if (value != null)
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentAeQualifyingSchemeDeductionDepartmentAssociation", "Department", value);
				}
			}
		}

		[XmlIgnore]
		[SoapIgnore]
		[DataMember]
		[EdmRelationshipNavigationProperty("BrightPayModel", "AeQualifyingSchemeDeductionAeQualifyingSchemeDeductionDepartmentAssociation", "AeQualifyingSchemeDeduction")]
		public AeQualifyingSchemeDeduction AeQualifyingSchemeDeduction
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeQualifyingSchemeDeduction>("BrightPayModel.AeQualifyingSchemeDeductionAeQualifyingSchemeDeductionDepartmentAssociation", "AeQualifyingSchemeDeduction").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeQualifyingSchemeDeduction>("BrightPayModel.AeQualifyingSchemeDeductionAeQualifyingSchemeDeductionDepartmentAssociation", "AeQualifyingSchemeDeduction").Value = value;
			}
		}

		[Browsable(false)]
		[DataMember]
		public EntityReference<AeQualifyingSchemeDeduction> AeQualifyingSchemeDeductionReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AeQualifyingSchemeDeduction>("BrightPayModel.AeQualifyingSchemeDeductionAeQualifyingSchemeDeductionDepartmentAssociation", "AeQualifyingSchemeDeduction");
			}
			set
			{
				// A null assignment is ignored and the existing reference is kept.
				if (value != null)
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<AeQualifyingSchemeDeduction>("BrightPayModel.AeQualifyingSchemeDeductionAeQualifyingSchemeDeductionDepartmentAssociation", "AeQualifyingSchemeDeduction", value);
				}
			}
		}

		/// <summary>
		/// Called from the constructor so that reassigning either navigation property raises
		/// PropertyChanged under that property's name, not only the key properties.
		/// </summary>
		void IHasCollectionTracking.InitializeCollectionTracking()
		{
			DepartmentReference.AssociationChanged += delegate
			{
				OnPropertyChanged("Department");
			};
			AeQualifyingSchemeDeductionReference.AssociationChanged += delegate
			{
				OnPropertyChanged("AeQualifyingSchemeDeduction");
			};
		}

		/// <summary>
		/// This is null until the owning deduction is set or loaded, and then no rebalancing
		/// happens.
		/// </summary>
		public IEntityWithDepartmentAssociations Entity => AeQualifyingSchemeDeduction;

		public bool IsUpdating { get; set; }
	}
}
