using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A savings scheme is chosen for a journal line by its Guid, as rates and pension schemes are.
    /// </summary>
    public partial class SavingsScheme : IEntityWithGuid
    {
        public SavingsScheme()
        {
            _Guid = System.Guid.NewGuid().ToString();
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string Guid
        {
            get
            {
                return _Guid;
            }
            set
            {
                if (_Guid != value)
                {
                    ReportPropertyChanging("Guid");
                    _Guid = StructuralObject.SetValidValue(value, false);
                    ReportPropertyChanged("Guid");
                }
            }
        }
        private string _Guid;
    }
}
