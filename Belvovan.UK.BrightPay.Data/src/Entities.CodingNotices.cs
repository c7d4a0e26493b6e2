using System;
using System.Data.Entity.Core.Objects;
using Belvovan.Utilities;
using Belvovan.UK.BrightPay.Data.Dps;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class Entities
    {
        public ObjectSet<EmployeeCodingNoticeAction> EmployeeCodingNoticeActions => _employeeCodingNoticeActions ?? (_employeeCodingNoticeActions = CreateObjectSet<EmployeeCodingNoticeAction>("EmployeeCodingNoticeActions"));
        private ObjectSet<EmployeeCodingNoticeAction> _employeeCodingNoticeActions;

        public event EventHandler<ItemEventArgs<EmployeeCodingNoticeAction>> AddedEmployeeCodingNoticeAction;
        public event EventHandler<ItemEventArgs<EmployeeCodingNoticeAction>> DeletedEmployeeCodingNoticeAction;
    }
}
