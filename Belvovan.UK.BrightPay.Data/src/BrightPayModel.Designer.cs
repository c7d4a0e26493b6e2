namespace Belvovan.UK.BrightPay.Data {
    using System;
    using System.Data.Entity.Core.Objects.DataClasses;
    
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="GatewayCommunicationLog")]
    public partial class GatewayCommunicationLog : EntityObject, IEntityWithId, IEntity {
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(IsNullable=false, EntityKeyProperty=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return _Id;
            }
            set {
                if (_Id != value) {
                    this.ReportPropertyChanging("Id");
                    _Id = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private int _Id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(IsNullable=false, EntityKeyProperty=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime Date {
            get {
                return _Date;
            }
            set {
                if (_Date != value) {
                    this.ReportPropertyChanging("Date");
                    _Date = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Date");
                }
            }
        }
        private global::System.DateTime _Date;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(IsNullable=true, EntityKeyProperty=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return _Description;
            }
            set {
                if (_Description != value) {
                    this.ReportPropertyChanging("Description");
                    _Description = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Description");
                }
            }
        }
        private string _Description;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(IsNullable=true, EntityKeyProperty=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Log {
            get {
                return _Log;
            }
            set {
                if (_Log != value) {
                    this.ReportPropertyChanging("Log");
                    _Log = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                    this.ReportPropertyChanged("Log");
                }
            }
        }
        private string _Log;

        global::System.Data.Entity.EntityState IEntity.EntityState
        {
            get { return this.EntityState; }
        }
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PensionSchemeContributionType")]
    public partial class PensionSchemeContributionType : EntityObject {
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(IsNullable=false, EntityKeyProperty=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return _Id;
            }
            set {
                if (_Id != value) {
                    this.ReportPropertyChanging("Id");
                    _Id = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private int _Id;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(IsNullable=false, EntityKeyProperty=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return _Name;
            }
            set {
                if (_Name != value) {
                    this.ReportPropertyChanging("Name");
                    _Name = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Name");
                }
            }
        }
        private string _Name;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "FK_PensionSchemeDeductions_PensionSchemeContributionTypes", "PensionSchemeDeductions")]
        [global::System.Xml.Serialization.XmlIgnore()]
        [global::System.Xml.Serialization.SoapIgnore()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public EntityCollection<PensionSchemeDeduction> PensionSchemeDeductions {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PensionSchemeDeduction>("BrightPayModel.FK_PensionSchemeDeductions_PensionSchemeContributionTypes", "PensionSchemeDeductions");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PensionSchemeDeduction>("BrightPayModel.FK_PensionSchemeDeductions_PensionSchemeContributionTypes", "PensionSchemeDeductions", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "FK_PensionSchemeDeductions_PensionSchemeContributionTypes_1", "PensionSchemeDeductions")]
        [global::System.Xml.Serialization.XmlIgnore()]
        [global::System.Xml.Serialization.SoapIgnore()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public EntityCollection<PensionSchemeDeduction> PensionSchemeDeductions1 {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PensionSchemeDeduction>("BrightPayModel.FK_PensionSchemeDeductions_PensionSchemeContributionTypes_1", "PensionSchemeDeductions");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PensionSchemeDeduction>("BrightPayModel.FK_PensionSchemeDeductions_PensionSchemeContributionTypes_1", "PensionSchemeDeductions", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "FK_PensionSchemeDeductions_PensionSchemeContributionTypes_2", "PensionSchemeDeductions")]
        [global::System.Xml.Serialization.XmlIgnore()]
        [global::System.Xml.Serialization.SoapIgnore()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public EntityCollection<PensionSchemeDeduction> PensionSchemeDeductions2 {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<PensionSchemeDeduction>("BrightPayModel.FK_PensionSchemeDeductions_PensionSchemeContributionTypes_2", "PensionSchemeDeductions");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<PensionSchemeDeduction>("BrightPayModel.FK_PensionSchemeDeductions_PensionSchemeContributionTypes_2", "PensionSchemeDeductions", value);
                }
            }
        }
    }
}
