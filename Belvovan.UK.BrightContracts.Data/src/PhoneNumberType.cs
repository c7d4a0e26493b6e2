/*
 * Maps a phone-number-type row of the BrightContractsModel to an Entity Framework change-tracked
 * object holding an Id key and a required Name. Each setter skips equal values and wraps the write
 * in changing and changed notifications so the object context records it.
 */
namespace Belvovan.UK.BrightContracts.Data
{
    using global::System;
    using System.Data.Entity.Core.Objects.DataClasses;
    using Belvovan.Utilities;
    using global::System.Runtime.Serialization;
    using System.Windows.Markup;
    using System.Xml.Serialization;

    #region PhoneNumberType
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="BrightContractsModel", Name="PhoneNumberType")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [Serializable()]
    public partial class PhoneNumberType : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject, IEntity
    {        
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
                // Equal values return early, so reassigning the current key raises no change
                // notifications.
                if (_Id != value)
                {
                    this.ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private string _Name;
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    this.ReportPropertyChanging("Name");
                    // Passing false makes Name non-nullable, so assigning null throws, while an
                    // empty string is accepted.
                    _Name = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Name");
                }
            }
        }
        #region IEntity Members

        /// <summary>
        /// The explicit implementation exposes the inherited Entity Framework tracking state
        /// through IEntity.
        /// </summary>
        System.Data.Entity.EntityState IEntity.EntityState
        {
            get { return base.EntityState; }
        }

        #endregion IEntity Members
    }
    #endregion PhoneNumberType
}
