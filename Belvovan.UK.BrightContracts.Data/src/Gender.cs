using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightContracts.Data
{
    /// <summary>
    /// Entity for a gender (ids in GenderId), the lookup behind Employee.Gender and Contract.Gender.
    /// </summary>
    [Serializable]
    [EdmEntityType(NamespaceName = "BrightContractsModel", Name = "Gender")]
    [DataContract(IsReference = true)]
    public class Gender : EntityObject, IEntity
    {
        private long _Id;
        private string _Name;

        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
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

        System.Data.Entity.EntityState IEntity.EntityState
        {
            get { return EntityState; }
        }
    }
}
