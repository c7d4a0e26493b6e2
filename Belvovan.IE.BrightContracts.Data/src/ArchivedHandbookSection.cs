/*
 * Maps one archived handbook section row for the Entity Framework ObjectContext model: an integer
 * key, two more required integer columns and a required title. Each setter reports the change to
 * the base class's tracker before and after writing, so only real changes mark the entity
 * modified. The tracking state is then exposed read-only through IEntity.
 */
namespace Belvovan.IE.BrightContracts.Data {
    
    /// <summary>
    /// Serializable and DataContract with IsReference=true let the object cross serialization
    /// boundaries, keeping shared references as references rather than copies.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightContracts", Name="ArchivedHandbookSection")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class ArchivedHandbookSection : global::System.Data.Objects.DataClasses.EntityObject, IEntityWithId, IEntity {
        private int _Id;
        /// <summary>
        /// EntityKeyProperty=true makes Id the entity key that the context uses to identify this
        /// object.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this._Id;
            }
            set {
                // Assigning the current value returns early, so it raises no notifications and
                // does not mark the entity modified.
                if ((this._Id != value)) {
                    // ReportPropertyChanging must come before the write and ReportPropertyChanged
                    // after it, so that change tracking sees both the old and new value.
                    this.ReportPropertyChanging("Id");
                    this._Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private int _ArchivedHandbookId;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ArchivedHandbookId {
            get {
                return this._ArchivedHandbookId;
            }
            set {
                if ((this._ArchivedHandbookId != value)) {
                    this.ReportPropertyChanging("ArchivedHandbookId");
                    this._ArchivedHandbookId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("ArchivedHandbookId");
                }
            }
        }
        private int _HandbookSectionId;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int HandbookSectionId {
            get {
                return this._HandbookSectionId;
            }
            set {
                if ((this._HandbookSectionId != value)) {
                    this.ReportPropertyChanging("HandbookSectionId");
                    this._HandbookSectionId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("HandbookSectionId");
                }
            }
        }
        private string _Title;
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Title {
            get {
                return this._Title;
            }
            set {
                // String inequality compares contents, so assigning an equal string with a
                // different reference is ignored.
                if ((this._Title != value)) {
                    this.ReportPropertyChanging("Title");
                    // Passing false as isNullable makes SetValidValue throw on a null title
                    // instead of storing it.
                    this._Title = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Title");
                }
            }
        }
        /// <summary>
        /// The explicit interface member forwards the inherited EntityState, so code holding only
        /// an IEntity can read the tracking state.
        /// </summary>
        System.Data.EntityState IEntity.EntityState {
            get {
                return this.EntityState;
            }
        }
    }
}
