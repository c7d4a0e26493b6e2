using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A holiday fund of the employer (its details screen is HolidayFundControl).
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "HolidayFund")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class HolidayFund : EntityObject, IEntity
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

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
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
                    _Name = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Name");
                }
            }
        }
        private string _Name;

        #endregion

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
