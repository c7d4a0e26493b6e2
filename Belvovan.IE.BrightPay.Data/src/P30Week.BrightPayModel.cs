/*
 * Stores one dated period with tax totals as an Entity Framework entity, with a parent P30
 * reference and a collection of Payslip entities. Each scalar property setter takes a new value
 * only when it differs and wraps the write in change notifications that the change tracker relies
 * on. Calculate reads payslips through the parent P30's Context, keeps those that are closed and
 * dated within the period, and overwrites the four tax totals and AmountDue with their sums.
 * Calculate therefore needs P30 to be set (or loaded) before it is called.
 */
using System;
using System.Linq;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// IsReference=true makes data contract serialization keep object identity, so the two-way
    /// links between this entity, its P30 and its Payslips can be serialized without looping
    /// forever.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="P30Week")]
    public class P30Week : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Backing field for the entity key, the only property marked EntityKeyProperty=true.
        /// </summary>
        private long _Id;

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // The equality check skips notifications for unchanged values, so assigning the
                // same value does not mark the property modified. ReportPropertyChanging must run
                // before the write and ReportPropertyChanged after it, because the tracker records
                // the original value in between. Every other scalar setter here follows the same
                // order.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    // SetValidValue is the EntityObject helper for non-nullable values; for a long
                    // it passes the value through.
                    _Id = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
    
        /// <summary>
        /// A non-nullable scalar that is not part of the key. The P30 navigation property below
        /// reaches the parent through the relationship manager, not through this field.
        /// </summary>
        private long _P30Id;

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long P30Id
        {
            get
            {
                return _P30Id;
            }
            set
            {
                if (_P30Id != value)
                {
                    ReportPropertyChanging("P30Id");
                    _P30Id = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("P30Id");
                }
            }
        }
    
        /// <summary>
        /// PeriodStartDate and PeriodEndDate are the inclusive bounds that Calculate compares
        /// against each payslip's PayDate.
        /// </summary>
        private global::System.DateTime _PeriodStartDate;

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime PeriodStartDate
        {
            get
            {
                return _PeriodStartDate;
            }
            set
            {
                // The comparison includes the time part of the DateTime, so two dates on the same
                // day but with different times count as a change.
                if (_PeriodStartDate != value)
                {
                    ReportPropertyChanging("PeriodStartDate");
                    _PeriodStartDate = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodStartDate");
                }
            }
        }
    
        private global::System.DateTime _PeriodEndDate;

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime PeriodEndDate
        {
            get
            {
                return _PeriodEndDate;
            }
            set
            {
                if (_PeriodEndDate != value)
                {
                    ReportPropertyChanging("PeriodEndDate");
                    _PeriodEndDate = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodEndDate");
                }
            }
        }
    
        /// <summary>
        /// Paye, Prsi, Usc and Lpt are written by Calculate, and any value set directly is replaced
        /// the next time it runs.
        /// </summary>
        private decimal _Paye;

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Paye
        {
            get
            {
                return _Paye;
            }
            set
            {
                if (_Paye != value)
                {
                    ReportPropertyChanging("Paye");
                    _Paye = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Paye");
                }
            }
        }
    
        /// <summary>
        /// Holds the combined employee and employer amount, because Calculate adds EmployeePrsi and
        /// EmployerPrsi per payslip before summing.
        /// </summary>
        private decimal _Prsi;

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Prsi
        {
            get
            {
                return _Prsi;
            }
            set
            {
                if (_Prsi != value)
                {
                    ReportPropertyChanging("Prsi");
                    _Prsi = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Prsi");
                }
            }
        }

        private decimal _Usc;

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Usc
        {
            get
            {
                return _Usc;
            }
            set
            {
                if (_Usc != value)
                {
                    ReportPropertyChanging("Usc");
                    _Usc = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Usc");
                }
            }
        }

        private decimal _Lpt;

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Lpt
        {
            get
            {
                return _Lpt;
            }
            set
            {
                if (_Lpt != value)
                {
                    ReportPropertyChanging("Lpt");
                    _Lpt = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Lpt");
                }
            }
        }

        /// <summary>
        /// AmountDue is only kept equal to the four totals by Calculate; setting a total on its own
        /// does not update it.
        /// </summary>
        private decimal _AmountDue;

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal AmountDue
        {
            get
            {
                return _AmountDue;
            }
            set
            {
                if (_AmountDue != value)
                {
                    ReportPropertyChanging("AmountDue");
                    _AmountDue = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AmountDue");
                }
            }
        }
    
        /// <summary>
        /// A plain flag with the same notify-on-change setter; nothing in this class reads it.
        /// </summary>
        private bool _IsLast;

        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsLast
        {
            get
            {
                return _IsLast;
            }
            set
            {
                if (_IsLast != value)
                {
                    ReportPropertyChanging("IsLast");
                    _IsLast = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsLast");
                }
            }
        }
    
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "P30P30Week", "P30")]
        public Belvovan.IE.BrightPay.Data.P30 P30
        {
            // Value is null when no P30 is related or the reference has not been loaded. Calculate
            // dereferences it, so a null here makes Calculate throw.
            get
            {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.IE.BrightPay.Data.P30>("BrightPayModel.P30P30Week", "P30").Value;
            }
            // Assigning Value changes the relationship in the relationship manager, which the
            // change tracker sees as a relationship change.
            set
            {
                ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.IE.BrightPay.Data.P30>("BrightPayModel.P30P30Week", "P30").Value = value;
            }
        }

        [global::System.ComponentModel.BrowsableAttribute(false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityReference<Belvovan.IE.BrightPay.Data.P30> P30Reference
        {
            get
            {
                // Returns the EntityReference wrapper itself, which gives access to loading state
                // and Load alongside Value.
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Belvovan.IE.BrightPay.Data.P30>("BrightPayModel.P30P30Week", "P30");
            }
            set
            {
                // A null assignment is ignored, so this setter cannot detach the parent.
                // InitializeRelatedReference is the path used to attach a reference object
                // supplied from outside, for example after deserialization.
                if ((value != null))
                {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Belvovan.IE.BrightPay.Data.P30>("BrightPayModel.P30P30Week", "P30", value);
                }
            }
        }
    
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "P30WeekPayslip", "Payslip")]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityCollection<Belvovan.IE.BrightPay.Data.Payslip> Payslips
        {
            get
            {
                // Returns the live EntityCollection kept by the relationship manager. Its contents
                // depend on what has been loaded or added, and Calculate does not read it.
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Belvovan.IE.BrightPay.Data.Payslip>("BrightPayModel.P30WeekPayslip", "Payslip");
            }
            set
            {
                // As with P30Reference, null is ignored and a non-null collection is attached
                // through InitializeRelatedCollection.
                if ((value != null))
                {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Belvovan.IE.BrightPay.Data.Payslip>("BrightPayModel.P30WeekPayslip", "Payslip", value);
                }
            }
        }

        /// <summary>
        /// Recomputes all five totals from stored payslips. For example, one matching payslip with
        /// Paye 100, Usc 20, EmployeePrsi 40, EmployerPrsi 88 and Lpt 10 gives Prsi 128 and
        /// AmountDue 258.
        /// </summary>
        internal void Calculate()
        {
            // Queries the context's whole Payslips set by date rather than this entity's Payslips
            // collection. The date bounds are inclusive, and a payslip is skipped if it is open or
            // has no PayDate. The projection keeps only the five needed amounts. ToList runs the
            // query once, so the four sums below all use the same in-memory list.
            var payslips = P30.Context.Payslips.Where(e => !e.IsOpen && e.PayDate.HasValue && e.PayDate >= PeriodStartDate && e.PayDate <= PeriodEndDate)
                    .Select(e => new { e.Paye, e.Usc, Prsi = e.EmployeePrsi + e.EmployerPrsi, e.Lpt }).ToList();

            // Sum over an empty list returns 0, so a period with no matching payslips ends with
            // every total, and AmountDue, at zero.
            Paye = payslips.Sum(e => e.Paye);
            Usc = payslips.Sum(e => e.Usc);
            Prsi = payslips.Sum(e => e.Prsi);
            Lpt = payslips.Sum(e => e.Lpt);

            // This must come after the four assignments above, because it reads the totals back
            // through their getters. Each setter raises notifications only when its value actually
            // changed.
            AmountDue = Paye + Usc + Prsi + Lpt;
        }
    }
}
