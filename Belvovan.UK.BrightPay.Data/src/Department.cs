using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A department of the employer.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "Department")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class Department : EntityObject
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long Id
        {
            get
            {
                return _Id;
            }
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
        private long _Id;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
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
                    _Name = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Name");
                }
            }
        }
        private string _Name;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? ImportedId
        {
            get
            {
                return _ImportedId;
            }
            set
            {
                if (_ImportedId != value)
                {
                    ReportPropertyChanging("ImportedId");
                    _ImportedId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ImportedId");
                }
            }
        }
        private long? _ImportedId;
        #endregion

        /// <summary>
        /// Marks the department deleted in the given context; SaveChanges removes it from the file.
        /// </summary>
        public void Delete(Entities context)
        {
            context.DeleteObject(this);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
