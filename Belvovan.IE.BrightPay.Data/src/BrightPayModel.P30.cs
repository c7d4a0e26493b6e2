/*
 * Holds the persisted columns of one P30 period as an Entity Framework entity: its key, period
 * type and dates, the Paye, Usc, Prsi and Lpt totals, the amount due, amount paid and running
 * Balance, an optional payment date, a cloud status text, and the Weeks it is split into. Every
 * scalar setter wraps the write in change notifications so the object context can track edits.
 * Once the entity is attached, the AmountPaid setter also reruns the balance chain.
 * CloudUpdatePayment records a payment that comes from the cloud side, then recalculates this
 * month and every later one through the logic in the other partial.
 */
#region

using System;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.IE.Workings;
using Belvovan.Utilities;

#endregion

namespace Belvovan.IE.BrightPay.Data
{
    [Serializable]
    [EdmEntityType(NamespaceName = "BrightPayModel", Name = "P30")]
    [DataContract(IsReference = true)]
    public partial class P30 : EntityObject, IEntityWithContext, IRevenuePayment
    {
        /// <summary>
        /// These backing fields are written only through the property setters below, so every
        /// change passes through the change-tracking notifications. The field behind PeriodType
        /// lives in the other partial, where it starts at 1.
        /// </summary>
        private long _Id;
        private DateTime _PeriodStartDate;
        private DateTime _PeriodEndDate;
        private decimal _Paye;
        private decimal _Usc;
        private decimal _Prsi;
        private decimal _Lpt;
        private decimal _AmountDue;
        private decimal _AmountPaid;
        private decimal _Balance;
        private DateTime? _PaymentDate;
        private string _CloudUpdateStatus;

        /// <summary>
        /// Marked as the entity key, so the context identifies this row by Id.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public long Id
        {
            get { return _Id; }
            set
            {
                // Equal values are skipped, so a redundant assignment raises no events and does
                // not mark the entity modified. Every setter in this class uses the same guard.
                if (_Id != value)
                {
                    // Changing is reported before the field is written and Changed after it, so
                    // the tracker can capture the old value and then the new one.
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Stored as a plain int. New instances default to 1 from the field initializer in the
        /// other partial.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int PeriodType
        {
            get { return _PeriodType; }
            set
            {
                if (_PeriodType != value)
                {
                    ReportPropertyChanging("PeriodType");
                    _PeriodType = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodType");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime PeriodStartDate
        {
            get { return _PeriodStartDate; }
            set
            {
                if (_PeriodStartDate != value)
                {
                    ReportPropertyChanging("PeriodStartDate");
                    _PeriodStartDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodStartDate");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime PeriodEndDate
        {
            get { return _PeriodEndDate; }
            set
            {
                if (_PeriodEndDate != value)
                {
                    ReportPropertyChanging("PeriodEndDate");
                    _PeriodEndDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PeriodEndDate");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal Paye
        {
            get { return _Paye; }
            set
            {
                if (_Paye != value)
                {
                    ReportPropertyChanging("Paye");
                    _Paye = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Paye");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal Usc
        {
            get { return _Usc; }
            set
            {
                if (_Usc != value)
                {
                    ReportPropertyChanging("Usc");
                    _Usc = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Usc");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal Prsi
        {
            get { return _Prsi; }
            set
            {
                if (_Prsi != value)
                {
                    ReportPropertyChanging("Prsi");
                    _Prsi = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Prsi");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal Lpt
        {
            get { return _Lpt; }
            set
            {
                if (_Lpt != value)
                {
                    ReportPropertyChanging("Lpt");
                    _Lpt = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Lpt");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal AmountDue
        {
            get { return _AmountDue; }
            set
            {
                if (_AmountDue != value)
                {
                    ReportPropertyChanging("AmountDue");
                    _AmountDue = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AmountDue");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal AmountPaid
        {
            get { return _AmountPaid; }
            set
            {
                if (_AmountPaid != value)
                {
                    ReportPropertyChanging("AmountPaid");
                    _AmountPaid = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AmountPaid");
                    // Runs only after ReportPropertyChanged, so the balance recalculation reads
                    // the new amount.
                    OnAmountPaidChanged();
                }
            }
        }

        /// <summary>
        /// Recomputes this month's Balance and cascades to every later month's Balance. For
        /// example, a previous Balance of 100, an AmountDue of 500 and a new AmountPaid of 450 give
        /// 150, which then feeds the next month.
        /// </summary>
        private void OnAmountPaidChanged()
        {
            // A detached entity, such as one being filled in before AddObject, only stores the
            // value, because the balance chain finds neighbouring months through Context.
            if (EntityState == EntityState.Detached)
                return;

            CalculateBalance(true);
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public decimal Balance
        {
            get { return _Balance; }
            set
            {
                if (_Balance != value)
                {
                    ReportPropertyChanging("Balance");
                    _Balance = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Balance");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public DateTime? PaymentDate
        {
            get { return _PaymentDate; }
            set
            {
                // The comparison is nullable, so going from null to a date, or from a date to
                // null, counts as a change and raises the events.
                if (_PaymentDate != value)
                {
                    ReportPropertyChanging("PaymentDate");
                    _PaymentDate = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PaymentDate");
                }
            }
        }

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public string CloudUpdateStatus
        {
            get { return _CloudUpdateStatus; }
            set
            {
                if (_CloudUpdateStatus != value)
                {
                    ReportPropertyChanging("CloudUpdateStatus");
                    // The true flag allows null, so clearing the status is accepted.
                    _CloudUpdateStatus = StructuralObject.SetValidValue(value, true);
                    ReportPropertyChanged("CloudUpdateStatus");
                }
            }
        }

        /// <summary>
        /// Excluded from XML and SOAP serialization but still a data contract member, so only data
        /// contract serialization carries the weeks.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationProperty("BrightPayModel", "P30P30Week", "P30Week")]
        public EntityCollection<P30Week> Weeks
        {
            get
            {
                // Each read asks the relationship manager for the P30Week end of the P30P30Week
                // relationship; no field holds the weeks.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<P30Week>("BrightPayModel.P30P30Week", "P30Week");
            }
            set
            {
                // A null assignment is ignored and leaves the existing collection in place. A
                // non-null one initializes the relationship with it.
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<P30Week>("BrightPayModel.P30P30Week", "P30Week", value);
                }
            }
        }

        /// <summary>
        /// Records a payment reported through the cloud. The amount, date and status text are
        /// stored first. Then the whole month is recalculated from its weeks with the cascade flag
        /// set, which also recalculates every later month that NextP30 finds.
        /// </summary>
        public void CloudUpdatePayment(decimal amount, DateTime date, string statusText)
        {
            // On an attached entity this setter already refreshes the balance chain. Calculate
            // below then recomputes the totals as well.
            AmountPaid = amount;
            PaymentDate = date;
            CloudUpdateStatus = statusText;
            Calculate(true);
        }
    }
}
