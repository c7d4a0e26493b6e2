/*
 * Represents a lump sum amount on a payslip as an Entity Framework entity that the BrightPayModel
 * context tracks. A change to Amount on an attached object makes the linked Payslip recalculate
 * through OnChanged. The object carries its own department weighting rows, which
 * CopyPayslipDepartmentAssociations can rebuild from the payslip's rows and then announce through
 * DepartmentsChanged. Unlike the directors' fees addition, it has no description and no repetition
 * settings, and it does not implement IRepeatablePayslipItem, so it offers no Clone.
 */
namespace Belvovan.IE.BrightPay.Data
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// IsReference=true keeps object identity across the Payslip and association links when
    /// serialized.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="LumpSumAddition")]
    public class LumpSumAddition : EntityObject, ISchedulablePayslipItem, IPayslipItemWithDepartmentAssociations
    {
        #region Primitive Properties

        /// <summary>
        /// Primary key. An equal assignment raises no notification.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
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
    
        /// <summary>
        /// Nullable scalar for the payslip link; the Payslip navigation property reaches the
        /// related object itself.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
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
        [DataMember()]
        public decimal Amount
        {
            get
            {
                return _Amount;
            }
            set
            {
                if (_Amount != value)
                {
                    ReportPropertyChanging("Amount");
                    _Amount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Amount");
                    // Runs after ReportPropertyChanged, so the payslip recalculation reads the new
                    // amount.
                    OnAmountChanged();
                }
            }
        }
        private decimal _Amount;
        private void OnAmountChanged()
        {
            // A detached object returns here, so setting Amount on one that is not yet tracked
            // triggers no payslip calculation.
            if (EntityState == System.Data.Entity.EntityState.Detached) return;
            OnChanged();
        }
    
        /// <summary>
        /// Non-nullable position value that defaults to 0.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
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

        #endregion

        #region Navigation Properties

        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "LumpSumAdditionLumpSumAdditionDepartmentAssociation", "LumpSumAdditionDepartmentAssociation")]
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        public EntityCollection<LumpSumAdditionDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<LumpSumAdditionDepartmentAssociation>("BrightPayModel.LumpSumAdditionLumpSumAdditionDepartmentAssociation", "LumpSumAdditionDepartmentAssociation");
            }
            set
            {
                // A null assignment is ignored, leaving the existing related collection in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<LumpSumAdditionDepartmentAssociation>("BrightPayModel.LumpSumAdditionLumpSumAdditionDepartmentAssociation", "LumpSumAdditionDepartmentAssociation", value);
                }
            }
        }

        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipLumpSumAddition", "Payslip")]
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        public Payslip Payslip
        {
            get
            {
                // Returns null when no Payslip is related, which OnChanged checks.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipLumpSumAddition", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipLumpSumAddition", "Payslip").Value = value;
            }
        }
        
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<Payslip> PayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipLumpSumAddition", "Payslip");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipLumpSumAddition", "Payslip", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// In this class, raised only at the end of CopyPayslipDepartmentAssociations.
        /// </summary>
        public event EventHandler DepartmentsChanged;

        /// <summary>
        /// Exposes the typed rows as IDepartmentAssociation so shared code can read weightings of
        /// any item type.
        /// </summary>
        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations
        {
            get
            {
                return DepartmentAssociations;
            }
        }

        public LumpSumAddition()
        {
            // The field already holds 0, so the equality check skips both notifications and the
            // recalculation.
            Amount = 0m;
        }

        public void OnChanged()
        {
            if (Payslip != null)
            {
                // Each call recalculates the whole payslip.
                Payslip.Calculate(false, false);
            }
        }

        public bool IsChanged()
        {
            // Only Unchanged counts as unchanged. Added, Modified, Deleted and Detached all return
            // true.
            return EntityState != System.Data.Entity.EntityState.Unchanged;
        }

        public void CopyPayslipDepartmentAssociations()
        {
            // Needs a non-null Payslip, whose Context is read here. Old rows are deleted first so
            // repeated calls do not accumulate duplicates.
            DeleteDepartmentAssociations(Payslip.Context);
            foreach (PayslipDepartmentAssociation association in Payslip.DepartmentAssociations)
            {
                // Each new row is detached with no owner when its Weighting is set, so no
                // rebalancing runs. For example, payslip rows weighted 0.6 and 0.4 are copied as
                // 0.6 and 0.4.
                DepartmentAssociations.Add(new LumpSumAdditionDepartmentAssociation { Department = association.Department, Weighting = association.Weighting });
            }
            // Handlers are notified only after the full set has been copied.
            if (DepartmentsChanged != null)
            {
                DepartmentsChanged(this, EventArgs.Empty);
            }
        }

        public void DeleteDepartmentAssociations(Entities context)
        {
            // ToList snapshots the rows first, because deletion through the context can shrink the
            // live collection mid-loop.
            foreach (LumpSumAdditionDepartmentAssociation association in DepartmentAssociations.ToList())
            {
                context.DeleteObject(association);
            }
        }

        /// <summary>
        /// Satisfies the shared entity interface by returning the state tracked by EntityObject.
        /// </summary>
        System.Data.Entity.EntityState IEntity.EntityState
        {
            get
            {
                return EntityState;
            }
        }
    }
}
