using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.IE.BrightContracts.Data
{
    /// <summary>
    /// Entity for a gender (ids in GenderId), the lookup behind Employee.Gender and Contract.Gender.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BrightContracts", Name = "Gender")]
    [DataContract(IsReference = true)]
    public class Gender : EntityObject, IEntityWithId, IEntity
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
                    _Name = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                }
            }
        }

        System.Data.EntityState IEntity.EntityState
        {
            get { return EntityState; }
        }
    }
}
