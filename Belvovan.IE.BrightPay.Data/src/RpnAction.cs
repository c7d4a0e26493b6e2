/*
 * Records one change made to an Rpn: the date, which RpnField changed, and its old and new values
 * as text. The row is linked to its Rpn through the RpnRpnAction relationship, reachable by the
 * Rpn object and its RpnReference. Rpn.Delete deletes these actions before deleting the Rpn they
 * belong to.
 */
using System;
using System.ComponentModel;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Common.EntitySql;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.Entity.Core.Query.InternalTrees;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations.Model;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace Belvovan.IE.BrightPay.Data {
    /// <summary>
    /// The model attributes map this class to the BrightPayModel "RpnAction" entity type;
    /// IsReference on the data contract keeps the shared Rpn reference as one object when
    /// serialised.
    /// </summary>
    [System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="RpnAction")]
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [System.Serializable()]
    public class RpnAction : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject {
        #region Primitive Properties

        /// <summary>
        /// Entity key of the action row, the only property marked EntityKeyProperty.
        /// </summary>
        private long _Id;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public long Id {
            get {
                return _Id;
            }
            set {
                // As with every scalar here, the setter acts only on a different value and
                // brackets the assignment with change reports so the context tracks the edit.
                if (_Id != value) {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Non-nullable long, so every action row carries a value; it defaults to zero until
        /// assigned.
        /// </summary>
        private long _RpnId;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public long RpnId {
            get {
                return _RpnId;
            }
            set {
                if (_RpnId != value) {
                    ReportPropertyChanging("RpnId");
                    _RpnId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("RpnId");
                }
            }
        }

        /// <summary>
        /// Non-nullable date of the change; DateTime comparison decides whether an assignment
        /// counts as a change.
        /// </summary>
        private global::System.DateTime _Date;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime Date {
            get {
                return _Date;
            }
            set {
                if (_Date != value) {
                    ReportPropertyChanging("Date");
                    _Date = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Date");
                }
            }
        }

        /// <summary>
        /// Which RpnField the action changed; non-nullable, so every action names a field.
        /// </summary>
        private RpnField _Field;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public RpnField Field {
            get {
                return _Field;
            }
            set {
                if (_Field != value) {
                    ReportPropertyChanging("Field");
                    // The enum is passed to SetValidValue as its int value and cast back, so any
                    // integer held by the enum type is stored unchanged.
                    _Field = (RpnField)StructuralObject.SetValidValue((int)value);
                    ReportPropertyChanged("Field");
                }
            }
        }

        /// <summary>
        /// Nullable text of the value before the change; the true argument lets null be stored, for
        /// example when a field had no earlier value.
        /// </summary>
        private string _OldValue;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string OldValue {
            get {
                return _OldValue;
            }
            set {
                if (_OldValue != value) {
                    ReportPropertyChanging("OldValue");
                    _OldValue = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("OldValue");
                }
            }
        }

        /// <summary>
        /// Nullable text of the value after the change, stored the same way as OldValue.
        /// </summary>
        private string _NewValue;
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string NewValue {
            get {
                return _NewValue;
            }
            set {
                if (_NewValue != value) {
                    ReportPropertyChanging("NewValue");
                    _NewValue = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("NewValue");
                }
            }
        }

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "RpnRpnAction", "Rpn")]
        public Rpn Rpn {
            // The Rpn end of the RpnRpnAction relationship, read and set through the relationship
            // manager rather than a backing field.
            get {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Rpn>("BrightPayModel.RpnRpnAction", "Rpn").Value;
            }
            set {
                ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Rpn>("BrightPayModel.RpnRpnAction", "Rpn").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember()]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityReference<Rpn> RpnReference {
            get {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Rpn>("BrightPayModel.RpnRpnAction", "Rpn");
            }
            set {
                // A null reference is ignored, so this setter can attach a reference but never
                // clear the current one.
                if ((value != null)) {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Rpn>("BrightPayModel.RpnRpnAction", "Rpn", value);
                }
            }
        }

        #endregion
    }
}
