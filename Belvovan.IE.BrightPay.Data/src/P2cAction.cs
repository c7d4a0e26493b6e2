/*
 * Records one dated P2c action, optionally tied to an employee, together with a collection of
 * P2cActionField entries that belong to it. Scalar setters report to the change tracker only when
 * a value differs. The Employee and Fields properties go through the relationship manager, so they
 * reflect whatever the context has loaded or linked. Delete marks the fields and then the action
 * for deletion in the same context, leaving the actual removal to the next save.
 */
namespace Belvovan.IE.BrightPay.Data {
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.Entity.Core.Objects;
    using System.Linq;
    
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="P2cAction")]
    public class P2cAction : EntityObject {
        
        /// <summary>
        /// This is the entity key, so it identifies the action within a context.
        /// </summary>
        private long _Id;
        
        /// <summary>
        /// Unlike Id, this is nullable, so an action can be stored without an employee key.
        /// </summary>
        private Nullable<long> _EmployeeId;
        
        private global::System.DateTime _Date;
        
        private string _UnmatchedEmployeeName;

        private string _PeriodName;

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id {
            get {
                return this._Id;
            }
            set {
                // Assigning the current value is a no-op. Otherwise the change is reported both
                // before and after the write, so the tracker keeps the original value.
                if ((this._Id != value)) {
                    this.ReportPropertyChanging("Id");
                    this._Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<long> EmployeeId {
            get {
                return this._EmployeeId;
            }
            set {
                // Nullable comparison treats null and any value as different, so going from null
                // to 0 is still reported as a change.
                if ((this._EmployeeId != value)) {
                    this.ReportPropertyChanging("EmployeeId");
                    this._EmployeeId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("EmployeeId");
                }
            }
        }
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime Date {
            get {
                return this._Date;
            }
            set {
                // DateTime inequality compares ticks only. Assigning the same instant with a
                // different Kind is therefore not treated as a change, and the new Kind is not
                // stored.
                if ((this._Date != value)) {
                    this.ReportPropertyChanging("Date");
                    this._Date = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Date");
                }
            }
        }
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string UnmatchedEmployeeName {
            get {
                return this._UnmatchedEmployeeName;
            }
            set {
                if ((this._UnmatchedEmployeeName != value)) {
                    this.ReportPropertyChanging("UnmatchedEmployeeName");
                    // The true argument lets null through, matching IsNullable=true. Null and an
                    // empty string compare unequal, so switching between them is reported as a
                    // change.
                    this._UnmatchedEmployeeName = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("UnmatchedEmployeeName");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public string PeriodName {
            get {
                return this._PeriodName;
            }
            set {
                if ((this._PeriodName != value)) {
                    this.ReportPropertyChanging("PeriodName");
                    // This is nullable like UnmatchedEmployeeName, so null is stored as given.
                    this._PeriodName = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("PeriodName");
                }
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "EmployeeP2cActions", "Employee")]
        public Employee Employee {
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeP2cActions", "Employee").Value;
            }
            set {
                ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeP2cActions", "Employee").Value = value;
            }
        }
        
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Employee> EmployeeReference {
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<Employee>("BrightPayModel.EmployeeP2cActions", "Employee");
            }
            set {
                // Null is ignored, so this setter cannot remove the employee link; assigning null
                // to Employee does that.
                if ((value != null)) {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<Employee>("BrightPayModel.EmployeeP2cActions", "Employee", value);
                }
            }
        }
        
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "P2cActionP2cActionFields", "P2cActionFields")]
        public EntityCollection<P2cActionField> Fields {
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedCollection<P2cActionField>("BrightPayModel.P2cActionP2cActionFields", "P2cActionFields");
            }
            set {
                // Assigning null leaves the current collection in place. The getter asks the
                // relationship manager for the collection on every call rather than keeping it in
                // a field.
                if ((value != null)) {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedCollection<P2cActionField>("BrightPayModel.P2cActionP2cActionFields", "P2cActionFields", value);
                }
            }
        }

        /// <summary>
        /// Marks the action and all of its fields for deletion in the action's own context. Nothing
        /// is removed from the store until that context saves.
        /// </summary>
        public void Delete() {
            // The context is found through the action itself, as an unmatched action has no
            // Employee to reach it through.
            var context = Entities.GetContext(this);
            // ToList copies the fields first. Deleting a field in the context also removes it from
            // this related collection, and changing the collection during the foreach would throw.
            // With no fields, the loop is skipped and only the action is deleted.
            foreach (var field in Fields.ToList()) {
                context.DeleteObject(field);
            }

            // Deleting the action removes its relationships in the context. The fields are
            // therefore collected and marked before this call, while Fields still lists them.
            context.DeleteObject(this);
        }
    }
}
