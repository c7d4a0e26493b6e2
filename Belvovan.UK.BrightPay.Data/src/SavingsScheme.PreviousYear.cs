using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class SavingsScheme
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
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
                    _Guid = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("Guid");
                }
            }
        }
        private string _Guid;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public bool IsEmployerWithdrawlNicFree
        {
            get
            {
                return _IsEmployerWithdrawlNicFree;
            }
            set
            {
                if (_IsEmployerWithdrawlNicFree != value)
                {
                    ReportPropertyChanging("IsEmployerWithdrawlNicFree");
                    _IsEmployerWithdrawlNicFree = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("IsEmployerWithdrawlNicFree");
                }
            }
        }
        private bool _IsEmployerWithdrawlNicFree;
    }
}
