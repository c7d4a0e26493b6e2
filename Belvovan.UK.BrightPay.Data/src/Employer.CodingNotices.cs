using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Employer
    {
        /// <summary>
        /// How many of the coding notices last retrieved from HMRC are neither applied nor ignored.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public int NumberOfOpenCodingNotices
        {
            get
            {
                return _NumberOfOpenCodingNotices;
            }
            set
            {
                if (_NumberOfOpenCodingNotices != value)
                {
                    ReportPropertyChanging("NumberOfOpenCodingNotices");
                    _NumberOfOpenCodingNotices = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("NumberOfOpenCodingNotices");
                }
            }
        }
        private int _NumberOfOpenCodingNotices;
    }
}
