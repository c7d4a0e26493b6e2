/*
 * Represents a title as an Entity Framework entity with an integer key and a required name. Each
 * setter reports the change to the object context only when the value actually differs, and the
 * entity's state is exposed through IEntity.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Data.Objects.DataClasses;

namespace Belvovan.IE.BrightContracts.Data
{
    [Serializable]
    [EdmEntityType(NamespaceName = "BrightContracts", Name = "Title")]
    [DataContract(IsReference = true)]
    public class Title : EntityObject, IEntityWithId, IEntity
    {
        private int _Id;
        private string _Name;

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public int Id
        {
            get { return _Id; }
            set
            {
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name != value)
                {
                    ReportPropertyChanging("Name");
                    // Passing false makes a null Name raise a ConstraintException rather than
                    // being stored.
                    _Name = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Explicit IEntity member returning the inherited EntityObject.EntityState.
        /// </summary>
        System.Data.EntityState IEntity.EntityState
        {
            get { return EntityState; }
        }
    }
}
