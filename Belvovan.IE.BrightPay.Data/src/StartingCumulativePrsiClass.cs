/*
 * Holds one starting cumulative record for an employee, made of a PrisSubclass string and a
 * NumberOfWeeks count, as an Entity Framework change-tracked entity keyed by Id. Each setter skips
 * an unchanged value; otherwise it reports the change to the state manager before and after the
 * write. The owning employee is reachable both as the EmployeeId column and as the Employee
 * navigation, which goes through the RelationshipManager. The explicit IEntity.EntityState lets
 * code holding only the interface read the tracker state.
 */
namespace Belvovan.IE.BrightPay.Data {
    using System;
    using System.ComponentModel;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="StartingCumulativePrsiClass")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class StartingCumulativePrsiClass : EntityObject, IEmployeeItem, IEntity {
        /// <summary>
        /// Backing fields; _PrisSubclass is the only reference-typed one, so a newly constructed
        /// instance holds null there until its setter runs.
        /// </summary>
        private long _Id;
        private int _NumberOfWeeks;
        private string _PrisSubclass;
        private long _EmployeeId;
        /// <summary>
        /// The sole key property, so each row is identified by its own id rather than by the
        /// employee, and one employee can own several of these records.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id {
            get {
                return this._Id;
            }
            set {
                if ((this._Id != value)) {
                    this.ReportPropertyChanging("Id");
                    this._Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int NumberOfWeeks {
            get {
                return this._NumberOfWeeks;
            }
            set {
                // There is no range check: zero or a negative week count passes through
                // SetValidValue unchanged and is stored as given.
                if ((this._NumberOfWeeks != value)) {
                    this.ReportPropertyChanging("NumberOfWeeks");
                    this._NumberOfWeeks = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("NumberOfWeeks");
                }
            }
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string PrisSubclass {
            get {
                return this._PrisSubclass;
            }
            set {
                // String inequality compares contents, so assigning an equal string held in a
                // different instance is also a no-op.
                if ((this._PrisSubclass != value)) {
                    this.ReportPropertyChanging("PrisSubclass");
                    // The false argument marks the column as non-nullable, so assigning null
                    // throws instead of being stored, while an empty string is accepted.
                    this._PrisSubclass = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("PrisSubclass");
                }
            }
        }
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long EmployeeId {
            get {
                return this._EmployeeId;
            }
            // Only the id column changes here; the Employee navigation below is not touched by
            // this setter.
            set {
                if ((this._EmployeeId != value)) {
                    this.ReportPropertyChanging("EmployeeId");
                    this._EmployeeId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EmployeeId");
                }
            }
        }
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeStartingCumulativePrsiClass", "Employee")]
        public Employee Employee {
            // Resolves the Employee end through the relationship manager on every access, yielding
            // null when no employee is related.
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeStartingCumulativePrsiClass", "Employee").Value;
            }
            set {
                ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeStartingCumulativePrsiClass", "Employee").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Employee> EmployeeReference {
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeStartingCumulativePrsiClass", "Employee");
            }
            set {
                // A null value is ignored, so the current reference is kept rather than replaced.
                if ((value != null)) {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeStartingCumulativePrsiClass", "Employee", value);
                }
            }
        }

        /// <summary>
        /// The explicit implementation forwards to the inherited EntityObject.EntityState, so
        /// callers typed as IEntity read the same tracker state, for example Detached before the
        /// object is added to a context.
        /// </summary>
        EntityState IEntity.EntityState => base.EntityState;
    }
}
