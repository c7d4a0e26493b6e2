#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.IE.BrightPay.Data
{
	#region Entities

	/// <summary>
	/// Illness Benefit Payment Department Association
	/// </summary>
	[EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="IllnessBenefitPaymentDepartmentAssociation")]
	[Serializable()]
	[DataContractAttribute(IsReference=true)]
	public class IllnessBenefitPaymentDepartmentAssociation : EntityObject, IDepartmentAssociation
	{
        #region Primitive Properties
        
		[EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
		[DataMemberAttribute()]
		public long IllnessBenefitPaymentId
		{
			get
			{
				return _IllnessBenefitPaymentId;
			}
			set
			{
				if (_IllnessBenefitPaymentId != value)
				{
					ReportPropertyChanging("IllnessBenefitPaymentId");
					_IllnessBenefitPaymentId = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IllnessBenefitPaymentId");
				}
			}
		}
		private long _IllnessBenefitPaymentId;
    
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
					ReportPropertyChanging("DepartmentId");
					_DepartmentId = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("DepartmentId");
				}
			}
		}
		private long _DepartmentId;
    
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
					ReportPropertyChanging("Weighting");
					_Weighting = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Weighting");
					OnWeightingChanged();
				}
			}
		}
		private decimal _Weighting;

	    public IEntityWithDepartmentAssociations Entity
	    {
	        get { return IllnessBenefitPayment; }
	    }
        
        #endregion
        #region Navigation Properties
        
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnoreAttribute()]
		[SoapIgnore()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DepartmentIllnessBenefitPaymentDepartmentAssociation", "Department")]
		public Department Department
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentIllnessBenefitPaymentDepartmentAssociation", "Department").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentIllnessBenefitPaymentDepartmentAssociation", "Department").Value = value;
			}
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[BrowsableAttribute(false)]
		[DataMemberAttribute()]
		public EntityReference<Department> DepartmentReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Department>("BrightPayModel.DepartmentIllnessBenefitPaymentDepartmentAssociation", "Department");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Department>("BrightPayModel.DepartmentIllnessBenefitPaymentDepartmentAssociation", "Department", value);
				}
			}
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[SoapIgnore()]
		[XmlIgnoreAttribute()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "IllnessBenefitPaymentIllnessBenefitPaymentDepartmentAssociation", "IllnessBenefitPayment")]
		public IllnessBenefitPayment IllnessBenefitPayment
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<IllnessBenefitPayment>("BrightPayModel.IllnessBenefitPaymentIllnessBenefitPaymentDepartmentAssociation", "IllnessBenefitPayment").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<IllnessBenefitPayment>("BrightPayModel.IllnessBenefitPaymentIllnessBenefitPaymentDepartmentAssociation", "IllnessBenefitPayment").Value = value;
			}
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[BrowsableAttribute(false)]
		[DataMemberAttribute()]
		public EntityReference<IllnessBenefitPayment> IllnessBenefitPaymentReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<IllnessBenefitPayment>("BrightPayModel.IllnessBenefitPaymentIllnessBenefitPaymentDepartmentAssociation", "IllnessBenefitPayment");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<IllnessBenefitPayment>("BrightPayModel.IllnessBenefitPaymentIllnessBenefitPaymentDepartmentAssociation", "IllnessBenefitPayment", value);
				}
			}
		}

	    #endregion  

	    public bool IsUpdating { get; set; }

	    /// <summary>
	    /// Called when the weighting changes.
	    /// As this is part of an aggregate, when a change occurs, recalculate weighting for
	    /// other department associations.
	    /// </summary>
	    private void OnWeightingChanged()
	    {
            // when being updated, do not recalculate
            if (IsUpdating || EntityState == EntityState.Detached || Entity == null) return;

            this.UpdateOtherWeightings();
	    }
	}

    /// <summary>
    /// Illness Benefit Payment
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="IllnessBenefitPayment")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class IllnessBenefitPayment : EntityObject, IDspBenefitPayment, IPayslipItem, IEntityWithDepartmentAssociations, IEntity
	{
        #region Events

	    /// <summary>
	    /// Raised when the payslip department associations have been copied to this payment
	    /// </summary>
	    public event EventHandler DepartmentsChanged;

        #endregion

        #region Primitive Properties
        
		[EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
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
    
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<long> PayslipId
		{
			get
			{
				return _PayslipId;
			}
			set
			{
				if (_PayslipId != value)
				{
					ReportPropertyChanging("PayslipId");
					_PayslipId = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("PayslipId");
				}
			}
		}
		private Nullable<long> _PayslipId;
    
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public decimal BenefitAmount
		{
			get
			{
				return _BenefitAmount;
			}
			set
			{
				if (_BenefitAmount != value)
				{
					ReportPropertyChanging("BenefitAmount");
					_BenefitAmount = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("BenefitAmount");
					OnBenefitAmountChanged();
				}
			}
		}
		private decimal _BenefitAmount;
    
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public int Order
		{
			get
			{
				return _Order;
			}
			set
			{
				if (_Order != value)
				{
					ReportPropertyChanging("Order");
					_Order = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Order");
				}
			}
		}
		private int _Order;
    
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsEntitledToIllnessBenefit
		{
			get
			{
				return _IsEntitledToIllnessBenefit;
			}
			set
			{
				if (_IsEntitledToIllnessBenefit != value)
				{
					ReportPropertyChanging("IsEntitledToIllnessBenefit");
					_IsEntitledToIllnessBenefit = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsEntitledToIllnessBenefit");
					OnIsEntitledToIllnessBenefitChanged();
				}
			}
		}
		private bool _IsEntitledToIllnessBenefit;
    
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsIsEntitledToIllnessBenefitLocked
		{
			get
			{
				return _IsIsEntitledToIllnessBenefitLocked;
			}
			set
			{
				if (_IsIsEntitledToIllnessBenefitLocked != value)
				{
					ReportPropertyChanging("IsIsEntitledToIllnessBenefitLocked");
					_IsIsEntitledToIllnessBenefitLocked = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsIsEntitledToIllnessBenefitLocked");
					OnIsIsEntitledToIllnessBenefitLockedChanged();
				}
			}
		}
		private bool _IsIsEntitledToIllnessBenefitLocked;

        /// <summary>
        /// Guess the benefit amount based on days marked as illness benefit days
        /// </summary>
        internal void GuessBenefitAmount()
        {
            if (Payslip == null) return;
            var benefitDays = Payslip.Employee.Days.Count(e => e.IsIllnessBenefit && e.Date >= Payslip.Period.StartDate && e.Date <= Payslip.Period.EndDate);

            BenefitAmount = benefitDays*31.333333333333333333333333333M;
        }
    
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public bool IsBenefitKeptByEmployer
		{
			get
			{
				return _IsBenefitKeptByEmployer;
			}
			set
			{
				if (_IsBenefitKeptByEmployer != value)
				{
					ReportPropertyChanging("IsBenefitKeptByEmployer");
					_IsBenefitKeptByEmployer = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("IsBenefitKeptByEmployer");
					OnIsBenefitKeptByEmployerChanged();
				}
			}
		}
		private bool _IsBenefitKeptByEmployer;
    
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public string BenefitDescription
		{
			get
			{
				return _BenefitDescription;
			}
			set
			{
				if (_BenefitDescription != value)
				{
					ReportPropertyChanging("BenefitDescription");
					_BenefitDescription = StructuralObject.SetValidValue(value, true);
					ReportPropertyChanged("BenefitDescription");
				}
			}
		}
		private string _BenefitDescription;

        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations
        {
            get { return DepartmentAssociations; }
        }

        EntityState IEntity.EntityState
        {
            get { return EntityState; }
        }

        #endregion

        #region Navigation Properties

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnoreAttribute()]
		[SoapIgnore()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "IllnessBenefitPaymentIllnessBenefitPaymentAdjustment", "IllnessBenefitPaymentAdjustment")]
		public EntityCollection<IllnessBenefitPaymentAdjustment> Adjustments
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<IllnessBenefitPaymentAdjustment>("BrightPayModel.IllnessBenefitPaymentIllnessBenefitPaymentAdjustment", "IllnessBenefitPaymentAdjustment");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<IllnessBenefitPaymentAdjustment>("BrightPayModel.IllnessBenefitPaymentIllnessBenefitPaymentAdjustment", "IllnessBenefitPaymentAdjustment", value);
				}
			}
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnoreAttribute()]
		[SoapIgnore()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "IllnessBenefitPaymentIllnessBenefitPaymentDepartmentAssociation", "IllnessBenefitPaymentDepartmentAssociation")]
		public EntityCollection<IllnessBenefitPaymentDepartmentAssociation> DepartmentAssociations
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<IllnessBenefitPaymentDepartmentAssociation>("BrightPayModel.IllnessBenefitPaymentIllnessBenefitPaymentDepartmentAssociation", "IllnessBenefitPaymentDepartmentAssociation");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<IllnessBenefitPaymentDepartmentAssociation>("BrightPayModel.IllnessBenefitPaymentIllnessBenefitPaymentDepartmentAssociation", "IllnessBenefitPaymentDepartmentAssociation", value);
				}
			}
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnoreAttribute()]
		[SoapIgnore()]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipIllnessBenefitPayment", "Payslip")]
		public Payslip Payslip
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipIllnessBenefitPayment", "Payslip").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipIllnessBenefitPayment", "Payslip").Value = value;
			}
		}
		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[BrowsableAttribute(false)]
		[DataMemberAttribute()]
		public EntityReference<Payslip> PayslipReference
		{
			get
			{
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipIllnessBenefitPayment", "Payslip");
			}
			set
			{
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipIllnessBenefitPayment", "Payslip", value);
				}
			}
		}

        #endregion

        #region Change Handlers

        /// <summary>
        /// Called when the flag representing whether this payment is entitled to a benefit changes
        /// </summary>
        private void OnIsEntitledToIllnessBenefitChanged()
        {
            if (EntityState == EntityState.Detached) return;

            // don't recalculate if benefit amount is 0
            if (BenefitAmount == 0.0M) return;

            // whether an illness benefit payment is calculated or not has a knock-on effect on
            // several other payslip values
            OnChanged();
        }

        /// <summary>
        /// Called when the locked flag changes
        /// </summary>
        private void OnIsIsEntitledToIllnessBenefitLockedChanged()
        {
            if (EntityState == EntityState.Detached) return;

            // when unlocked, entitlement returns to its default of true
            if (!IsIsEntitledToIllnessBenefitLocked && !IsEntitledToIllnessBenefit)
                IsEntitledToIllnessBenefit = true;
        }

        private void OnBenefitAmountChanged()
        {
            if (EntityState == EntityState.Detached) return;


            OnChanged();
        }

        private void OnIsBenefitKeptByEmployerChanged()
        {
            if (EntityState == EntityState.Detached) return;

            // don't recalculate if benefit amount is 0
            if (BenefitAmount == 0.0M) return;
            OnChanged();
        }

        /// <summary>
        /// called when the current payment is calculated
        /// </summary>
        public void OnChanged()
        {
            // recalculate the payslip
            if (Payslip != null) Payslip.Calculate(false, false);
        }

        public bool IsChanged()
        {
            return !(EntityState == EntityState.Unchanged);
        }

        #endregion

        #region Instance methods

        /// <summary>
        /// Copies all payslip department associations to this illness benefit payment
        /// </summary>
        public void CopyPayslipDepartmentAssociations()
        {
            DeleteDepartmentAssociations(this.Payslip.Context);

            // foreach department association in the payslip
            foreach (var da in Payslip.DepartmentAssociations)
            {
                // add to the payment association list 
                DepartmentAssociations.Add(new IllnessBenefitPaymentDepartmentAssociation()
                {
                    Department = da.Department,
                    Weighting = da.Weighting
                });
            }

            // fire event
            if (DepartmentsChanged != null)
                DepartmentsChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Deletes the department associations.
        /// </summary>
        /// <param name="context">The context.</param>
        public void DeleteDepartmentAssociations(Entities context)
        {
            // copy association list
            foreach (var dbda in DepartmentAssociations.ToList())
            {
                // remove the association from the context
                context.DeleteObject(dbda);
            }
        }

        /// <summary>
        /// Deletes this instance from the context specified
        /// </summary>
        /// <param name="context">The context.</param>
        public void Delete(Entities context)
        {
            DeleteDepartmentAssociations(context);
            
            // detach all adjustments
            foreach (var adjustment in Adjustments.ToList())
            {
                adjustment.WasBenefitKeptByEmployer = IsBenefitKeptByEmployer;
                adjustment.Payment = null;
            }

            // remove the payment from the context
            context.DeleteObject(this);
        }

        #endregion
    }

    /// <summary>
    /// Data Type
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="DataType")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class DataType : EntityObject
	{
        #region Primitive Properties
        
		[EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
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
    
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public string QualifiedName
		{
			get
			{
				return _QualifiedName;
			}
			set
			{
				if (_QualifiedName != value)
				{
					ReportPropertyChanging("QualifiedName");
					_QualifiedName = StructuralObject.SetValidValue(value, false);
					ReportPropertyChanged("QualifiedName");
				}
			}
		}
		private string _QualifiedName;

        #endregion

        /// <summary>
        /// Converts the Qualified Name (System Name) to a System Type
        /// </summary>
        /// <returns></returns>
        public Type AsType()
        {
            return Type.GetType(QualifiedName);
        }

        /// <summary>
        /// Tests whether this DataType is the specified type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public bool Is(Type type)
        {
            return Type.GetType(QualifiedName) == type;
        }

        /// <summary>
        /// Determines whether the datatype is aggregatable
        /// </summary>
        /// <returns></returns>
        public bool IsAggregable()
        {
            var type = AsType();
            return type == typeof(decimal) || type == typeof(int) || type == typeof(short) || type == typeof(long) || type == typeof(double) || type == typeof(float);
        }
    }

    #endregion

}// end namespace
#pragma warning restore 1591
