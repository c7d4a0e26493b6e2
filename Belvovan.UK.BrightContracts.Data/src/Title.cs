/*
 * Maps a title as a minimal Entity Framework entity with a long key and a required name, and
 * exposes its tracked state through IEntity so code that works with that interface can read the
 * state.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Net.Mail;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Data;
using System.Data.Entity;

namespace Belvovan.UK.BrightContracts.Data
{
    [EdmEntityTypeAttribute(NamespaceName="BrightContractsModel", Name="Title")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Title : EntityObject, IEntity
    {
        #region Primitive Properties
    
        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Only a changed key goes through the Changing and Changed reports that tell the
                // context which property was modified.
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private long _Id;
        partial void OnIdChanging(long value);
        partial void OnIdChanged();
    
        /// <summary>
        /// There are no comments for Name in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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
                    OnNameChanging(value);
                    ReportPropertyChanging("Name");
                    // Passing false marks Name as non-nullable, so assigning null throws instead
                    // of storing it.
                    _Name = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                    OnNameChanged();
                }
            }
        }
        private string _Name;
        partial void OnNameChanging(string value);
        partial void OnNameChanged();

        #endregion

        /// <summary>
        /// Explicit IEntity implementation that returns the state tracked by the EntityObject base
        /// class.
        /// </summary>
        EntityState IEntity.EntityState
        {
            get { return base.EntityState; }
        }
    }
}
