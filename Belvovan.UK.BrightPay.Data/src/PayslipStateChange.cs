using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Dated history of payslip status changes (finalised, re-opened), one row per change, shown
    /// by the payslip audit log.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName = "BrightPayModel", Name = "PayslipStateChange")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class PayslipStateChange : EntityObject, IEntity
    {
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public long Id
        {
            get { return _Id; }
            set { if (_Id != value) { ReportPropertyChanging("Id"); _Id = StructuralObject.SetValidValue(value); ReportPropertyChanged("Id"); } }
        }
        private long _Id;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public long PayslipId
        {
            get { return _PayslipId; }
            set { if (_PayslipId != value) { ReportPropertyChanging("PayslipId"); _PayslipId = StructuralObject.SetValidValue(value); ReportPropertyChanged("PayslipId"); } }
        }
        private long _PayslipId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public DateTime Date
        {
            get { return _Date; }
            set { if (_Date != value) { ReportPropertyChanging("Date"); _Date = StructuralObject.SetValidValue(value); ReportPropertyChanged("Date"); } }
        }
        private DateTime _Date;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public PayslipStateChangeType Type
        {
            get { return _Type; }
            set { if (_Type != value) { ReportPropertyChanging("Type"); _Type = value; ReportPropertyChanged("Type"); } }
        }
        private PayslipStateChangeType _Type;

        /// <summary>
        /// The employee's payslip state changes in date order: the date, the period ("Monthly 3")
        /// and the change.
        /// </summary>
        public static IEnumerable<object> SelectAll(Employee employee)
        {
            if (employee == null)
            {
                return Enumerable.Empty<object>();
            }

            Dictionary<long, Payslip> payslips = employee.Payslips.ToDictionary(e => e.Id);
            List<long> ids = payslips.Keys.ToList();
            return employee.Context.PayslipStateChanges.Where(e => ids.Contains(e.PayslipId)).OrderBy(e => e.Date).ToList()
                .Select(e => new { e.Date, PeriodName = payslips[e.PayslipId].Period.Type.Name + " " + payslips[e.PayslipId].Period.Number, e.Type });
        }
    }

    public partial class Entities
    {
        public ObjectSet<PayslipStateChange> PayslipStateChanges => _payslipStateChanges ?? (_payslipStateChanges = CreateObjectSet<PayslipStateChange>("PayslipStateChanges"));
        private ObjectSet<PayslipStateChange> _payslipStateChanges;
    }

    public partial class Payslip : IOnSaving
    {
        /// <summary>
        /// A saved change of IsOpen is recorded in the payslip's state changes.
        /// </summary>
        void IOnSaving.OnSaving(Entities entities, ObjectStateEntry entry)
        {
            if (entry.State == EntityState.Modified && entry.GetModifiedProperties().Contains("IsOpen") && !Equals(entry.OriginalValues["IsOpen"], IsOpen))
            {
                entities.PayslipStateChanges.AddObject(new PayslipStateChange { PayslipId = Id, Date = DateTime.UtcNow, Type = IsOpen ? PayslipStateChangeType.Open : PayslipStateChangeType.Close });
            }
        }
    }
}
