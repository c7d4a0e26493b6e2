/*
 * Entity Framework entity for a phone number type: a long key and a required name, with change
 * reporting on both setters.
 */
namespace Belvovan.IE.BrightPay.Data {
    using System;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// IsReference=true keeps object identity under data-contract serialization.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="PhoneNumberType")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class PhoneNumberType : EntityObject, IEntity {
        #region Primitive Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id {
            get {
                return _Id;
            }
            set {
                if (_Id != value) {
                    this.ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Name {
            get {
                return _Name;
            }
            set {
                // String inequality here is ordinal, so a change of case alone still counts as a
                // change.
                if (_Name != value) {
                    this.ReportPropertyChanging("Name");
                    // Passing false marks the property as non-nullable, so SetValidValue throws
                    // rather than storing a null name.
                    _Name = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Name");
                }
            }
        }
        private string _Name;
        #endregion

        /// <summary>
        /// Explicit IEntity implementation returning the state EntityObject tracks.
        /// </summary>
        System.Data.Entity.EntityState IEntity.EntityState {
            get { return EntityState; }
        }
    }
}
