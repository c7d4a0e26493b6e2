#pragma warning disable 1591

using System;
using System.Data.Entity;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Belvovan.IE.BrightPay.Data
{
    [EdmEntityTypeAttribute(NamespaceName="BrightPayModel", Name="Title")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Title : EntityObject, IEntity
    {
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
                // Once a context tracks the entity, a real change to this key property is rejected
                // by Entity Framework.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private long _Id;
    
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
                    ReportPropertyChanging("Name");
                    // The false argument makes a null Name throw a ConstraintException, matching
                    // IsNullable=false.
                    _Name = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                }
            }
        }
        private string _Name;
    
        /// <summary>
        /// Exposes the entity's tracking state through IEntity without widening the public surface.
        /// </summary>
        EntityState IEntity.EntityState
        {
            get { return EntityState; }
        }
    }
}
