/*
 * Holds one named entry of a P2cAction, with an optional old and new string value, mapped as an
 * Entity Framework entity. Its setters report to the change tracker only when the value differs.
 * The Action navigation property reaches the owning action through the relationship manager.
 * P2cAction.Delete marks these entries for deletion before it marks their action.
 */
namespace Belvovan.IE.BrightPay.Data {
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.Entity.Core.Objects;
    
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="P2cActionField")]
    public class P2cActionField : EntityObject {
        
        /// <summary>
        /// This is the entity key, so it identifies the entry within a context.
        /// </summary>
        private long _Id;
        
        /// <summary>
        /// This is not nullable, so a value must be present for every stored entry.
        /// </summary>
        private long _P2cActionId;
        
        private string _Name;
        
        private string _OldValue;
        
        private string _NewValue;

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id {
            get {
                return this._Id;
            }
            set {
                // Assigning the current value is a no-op. Otherwise the change is reported before
                // and after the write, so the tracker keeps the original value.
                if ((this._Id != value)) {
                    this.ReportPropertyChanging("Id");
                    this._Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public long P2cActionId {
            get {
                return this._P2cActionId;
            }
            set {
                if ((this._P2cActionId != value)) {
                    this.ReportPropertyChanging("P2cActionId");
                    this._P2cActionId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("P2cActionId");
                }
            }
        }
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Name {
            get {
                return this._Name;
            }
            set {
                if ((this._Name != value)) {
                    this.ReportPropertyChanging("Name");
                    // The false argument makes SetValidValue throw on null, matching
                    // IsNullable=false, so a Name must always be supplied. An empty string is
                    // still accepted.
                    this._Name = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Name");
                }
            }
        }
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string OldValue {
            get {
                return this._OldValue;
            }
            set {
                if ((this._OldValue != value)) {
                    this.ReportPropertyChanging("OldValue");
                    // Null is allowed for both OldValue and NewValue, so an entry can carry an old
                    // value with no new one, or the reverse.
                    this._OldValue = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("OldValue");
                }
            }
        }
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string NewValue {
            get {
                return this._NewValue;
            }
            set {
                // String inequality compares contents, so null to an empty string counts as a
                // change, while assigning an equal string does not.
                if ((this._NewValue != value)) {
                    this.ReportPropertyChanging("NewValue");
                    this._NewValue = StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("NewValue");
                }
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "P2cActionP2cActionFields", "P2cAction")]
        public P2cAction Action {
            // The related action is read through the relationship manager on each call, so this
            // returns null until that action is loaded or attached.
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<P2cAction>("BrightPayModel.P2cActionP2cActionFields", "P2cAction").Value;
            }
            // Assigning null here clears the link to the action, unlike ActionReference, whose
            // setter skips null.
            set {
                ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<P2cAction>("BrightPayModel.P2cActionP2cActionFields", "P2cAction").Value = value;
            }
        }
        
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<P2cAction> ActionReference {
            get {
                return ((IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<P2cAction>("BrightPayModel.P2cActionP2cActionFields", "P2cAction");
            }
            set {
                // A null reference is ignored rather than clearing the link to the action.
                if ((value != null)) {
                    ((IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<P2cAction>("BrightPayModel.P2cActionP2cActionFields", "P2cAction", value);
                }
            }
        }
    }
}
