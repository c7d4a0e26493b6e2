/*
 * Represents a directors' fees amount on a payslip as an Entity Framework entity that the
 * BrightPayModel context tracks. Its scalar setters raise the framework's change notifications,
 * and a changed Amount on an attached object makes the linked Payslip recalculate. The object
 * reaches that Payslip and its per-department weighting rows through relationship-manager
 * navigation properties. CopyPayslipDepartmentAssociations replaces those rows with copies of the
 * payslip's own rows. The explicit Clone copies the carry-forward values into a new detached
 * object.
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
    /// IsReference=true makes the data contract serializer keep object identity, so the Payslip and
    /// association links can form cycles without being duplicated.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="DirectorsFeesAddition")]
    public class DirectorsFeesAddition : EntityObject, IRepeatablePayslipItem, ISchedulablePayslipItem, IPayslipItemWithDepartmentAssociations
    {
        #region Primitive Properties

        /// <summary>
        /// Primary key of the entity. Like every scalar setter here, assigning the value it already
        /// holds raises no notification.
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
                    // SetValidValue passes the value through the framework's validation before it
                    // is stored, between the Changing and Changed reports.
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
    
        /// <summary>
        /// Nullable scalar for the payslip link; the Payslip navigation property below reaches the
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
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                if (_Description != value)
                {
                    ReportPropertyChanging("Description");
                    // The true argument lets SetValidValue accept null, matching IsNullable=true
                    // on the attribute.
                    _Description = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Description");
                }
            }
        }
        private string _Description;
    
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
                    // Runs only after ReportPropertyChanged, so the payslip recalculation already
                    // sees the new amount.
                    OnAmountChanged();
                }
            }
        }
        private decimal _Amount;
        private void OnAmountChanged()
        {
            // A detached object, such as one just built by the constructor or by Clone, returns
            // here and triggers no recalculation.
            if (EntityState == System.Data.Entity.EntityState.Detached) return;
            OnChanged();
        }
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<RepetitionMethod> RepetitionMethod
        {
            get
            {
                return _RepetitionMethod;
            }
            set
            {
                if (_RepetitionMethod != value)
                {
                    ReportPropertyChanging("RepetitionMethod");
                    // SetValidValue has no overload for this enum, so the value is validated as a
                    // nullable int and cast back.
                    _RepetitionMethod = (Nullable<RepetitionMethod>)StructuralObject.SetValidValue((Nullable<int>)value);
                    ReportPropertyChanged("RepetitionMethod");
                }
            }
        }
        private Nullable<RepetitionMethod> _RepetitionMethod;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.DateTime> RepeatToDate
        {
            get
            {
                return _RepeatToDate;
            }
            set
            {
                if (_RepeatToDate != value)
                {
                    ReportPropertyChanging("RepeatToDate");
                    _RepeatToDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("RepeatToDate");
                }
            }
        }
        private Nullable<global::System.DateTime> _RepeatToDate;
    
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

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "DirectorsFeesAdditionDirectorsFeesAdditionDepartmentAssociation", "DirectorsFeesAdditionDepartmentAssociation")]
        public EntityCollection<DirectorsFeesAdditionDepartmentAssociation> DepartmentAssociations
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DirectorsFeesAdditionDepartmentAssociation>("BrightPayModel.DirectorsFeesAdditionDirectorsFeesAdditionDepartmentAssociation", "DirectorsFeesAdditionDepartmentAssociation");
            }
            set
            {
                // A null assignment is ignored, so the existing related collection stays in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DirectorsFeesAdditionDepartmentAssociation>("BrightPayModel.DirectorsFeesAdditionDirectorsFeesAdditionDepartmentAssociation", "DirectorsFeesAdditionDepartmentAssociation", value);
                }
            }
        }

        [XmlIgnore()]
        [SoapIgnore()]
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "PayslipDirectorsFeesAddition", "Payslip")]
        public Payslip Payslip
        {
            get
            {
                // Returns null when no Payslip is related, which the null checks in OnChanged rely
                // on.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipDirectorsFeesAddition", "Payslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipDirectorsFeesAddition", "Payslip").Value = value;
            }
        }
        
        [BrowsableAttribute(false)]
        [DataMember()]
        public EntityReference<Payslip> PayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Payslip>("BrightPayModel.PayslipDirectorsFeesAddition", "Payslip");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Payslip>("BrightPayModel.PayslipDirectorsFeesAddition", "Payslip", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// In this class, raised only at the end of CopyPayslipDepartmentAssociations.
        /// </summary>
        public event EventHandler DepartmentsChanged;

        /// <summary>
        /// Exposes the typed association collection through the interface's element type, so shared
        /// code can read the weightings of any item.
        /// </summary>
        IEnumerable<IDepartmentAssociation> IEntityWithDepartmentAssociations.DepartmentAssociations
        {
            get
            {
                return DepartmentAssociations;
            }
        }

        public DirectorsFeesAddition()
        {
            // The field starts as null, so this assignment does raise change notifications. A new
            // item therefore starts out covering this period only unless a caller changes it.
            RepetitionMethod = global::Belvovan.IE.BrightPay.Data.RepetitionMethod.ThisPeriodOnly;
            // The field already holds 0, so the setter's equality check skips every notification
            // and OnAmountChanged.
            Amount = 0m;
        }

        public void OnChanged()
        {
            if (Payslip != null)
            {
                // Recalculates the whole payslip each time, so a burst of Amount changes leads to
                // one recalculation per change.
                Payslip.Calculate(false, false);
            }
        }

        public bool IsChanged()
        {
            // Any state other than Unchanged counts as changed: Added, Modified, Deleted, and also
            // Detached, so an object the context does not track reports true.
            return EntityState != System.Data.Entity.EntityState.Unchanged;
        }

        public void CopyPayslipDepartmentAssociations()
        {
            // Payslip must be non-null, because its Context is read here. Existing rows are
            // deleted first so that repeated calls do not stack copies.
            DeleteDepartmentAssociations(Payslip.Context);
            foreach (PayslipDepartmentAssociation association in Payslip.DepartmentAssociations)
            {
                // The new row is detached and has no owner when Weighting is set, so
                // OnWeightingChanged returns early. For example, a payslip row weighted 0.5 is
                // copied as 0.5 and the other weightings are left untouched.
                DepartmentAssociations.Add(new DirectorsFeesAdditionDepartmentAssociation { Department = association.Department, Weighting = association.Weighting });
            }
            // Raised only after every row has been copied, so handlers see the complete new set.
            if (DepartmentsChanged != null)
            {
                DepartmentsChanged(this, EventArgs.Empty);
            }
        }

        public void DeleteDepartmentAssociations(Entities context)
        {
            // ToList takes a snapshot first, because deleting an association through the context
            // can remove it from the live collection during the loop.
            foreach (DirectorsFeesAdditionDepartmentAssociation association in DepartmentAssociations.ToList())
            {
                context.DeleteObject(association);
            }
        }

        /// <summary>
        /// Copies only Description, Amount, Order and the repetition settings. Id, PayslipId,
        /// Payslip and the department associations stay unset, and the clone is detached, so
        /// setting Amount causes no recalculation.
        /// </summary>
        IRepeatablePayslipItem IRepeatablePayslipItem.Clone()
        {
            return new DirectorsFeesAddition
            {
                Description = Description,
                Amount = Amount,
                Order = Order,
                RepetitionMethod = RepetitionMethod,
                RepeatToDate = RepeatToDate
            };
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
