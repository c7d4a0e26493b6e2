/*
 * Defines an Entity Framework lookup entity that pairs an integer key with a required name, using
 * the same change-reporting setters as the email address entity.
 */
namespace Belvovan.IE.BrightContracts.Data
{
    using System;
    using System.Data;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    [EdmEntityTypeAttribute(NamespaceName="BrightContracts", Name="EmailAddressType")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class EmailAddressType : EntityObject, IEntityWithId, IEntity
    {
        #region Primitive Properties
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                // The notifications are raised only when the value actually differs, so
                // reassigning the same key leaves the entity unmodified.
                if (this._Id != value)
                {
                    this.ReportPropertyChanging("Id");
                    this._Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private int _Id;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                if (this._Name != value)
                {
                    this.ReportPropertyChanging("Name");
                    // Passing false makes SetValidValue reject null with a ConstraintException,
                    // matching IsNullable=false, so Name must be given a non-null string.
                    this._Name = StructuralObject.SetValidValue(value, false);
                    this.ReportPropertyChanged("Name");
                }
            }
        }
        private string _Name;

        #endregion

        #region IEntity Members

        /// <summary>
        /// Explicit implementation hands the base EntityObject state to code working through
        /// IEntity.
        /// </summary>
        EntityState IEntity.EntityState
        {
            get { return EntityState; }
        }

        #endregion
    }
}
