using System;
using System.Data.Entity.Core.Metadata.Edm;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

[assembly: EdmRelationship("BrightPayModel", "SubcontractorPayslipPeriodPayment", "SubcontractorPayslip", RelationshipMultiplicity.ZeroOrOne, typeof(Belvovan.UK.BrightPay.Data.SubcontractorPayslip), "PeriodPayment", RelationshipMultiplicity.Many, typeof(Belvovan.UK.BrightPay.Data.PeriodPayment), true)]

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// A period payment on a payslip or a subcontractor's payslip, and the amount worked back from a
    /// target (net pay, take-home pay or cost to employer).
    /// </summary>
    public partial class PeriodPayment : IPayslipItem, ISubcontractorPayslipItem
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public long? SubcontractorPayslipId
        {
            get
            {
                return _SubcontractorPayslipId;
            }
            set
            {
                if (_SubcontractorPayslipId != value)
                {
                    ReportPropertyChanging("SubcontractorPayslipId");
                    _SubcontractorPayslipId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("SubcontractorPayslipId");
                }
            }
        }
        private long? _SubcontractorPayslipId;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public decimal? TargetAmount
        {
            get
            {
                return _TargetAmount;
            }
            set
            {
                if (_TargetAmount != value)
                {
                    ReportPropertyChanging("TargetAmount");
                    _TargetAmount = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TargetAmount");
                }
            }
        }
        private decimal? _TargetAmount;

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public ReverseCalculationTarget ReverseCalculationTarget
        {
            get
            {
                return _ReverseCalculationTarget;
            }
            set
            {
                if (_ReverseCalculationTarget != value)
                {
                    ReportPropertyChanging("ReverseCalculationTarget");
                    _ReverseCalculationTarget = (ReverseCalculationTarget)value;
                    ReportPropertyChanged("ReverseCalculationTarget");
                }
            }
        }
        private ReverseCalculationTarget _ReverseCalculationTarget;

        #endregion

        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("BrightPayModel", "SubcontractorPayslipPeriodPayment", "SubcontractorPayslip")]
        public SubcontractorPayslip SubcontractorPayslip
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipPeriodPayment", "SubcontractorPayslip").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipPeriodPayment", "SubcontractorPayslip").Value = value;
            }
        }

        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<SubcontractorPayslip> SubcontractorPayslipReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipPeriodPayment", "SubcontractorPayslip");
            }
            set
            {
                if (value != null)
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<SubcontractorPayslip>("BrightPayModel.SubcontractorPayslipPeriodPayment", "SubcontractorPayslip", value);
                }
            }
        }

        #endregion

        public PeriodPayment()
        {
        }

        /// <summary>
        /// A new payment on a payslip or subcontractor payslip, after its other period payments,
        /// liable to PAYE and National Insurance.
        /// </summary>
        public PeriodPayment(IStatement statement) : this()
        {
            IsPayeDeducted = true;
            IsNationalInsuranceDeducted = true;
            Order = statement.GetItemsMaxOrder(GetType()) + 1;
            if (statement is Payslip payslip)
            {
                Payslip = payslip;
            }
            else if (statement is SubcontractorPayslip subcontractorPayslip)
            {
                SubcontractorPayslip = subcontractorPayslip;
            }
        }

        /// <summary>
        /// The payslip or subcontractor payslip the payment is on.
        /// </summary>
        public IStatement Statement => (IStatement)Payslip ?? SubcontractorPayslip;

        public bool IsChanged()
        {
            return EntityState != EntityState.Unchanged;
        }

        /// <summary>
        /// Recalculates the statement the payment is on, if it is in a file.
        /// </summary>
        public void OnChanged()
        {
            if (EntityState != EntityState.Detached)
            {
                Statement?.Calculate();
            }
        }

        /// <summary>
        /// The figure of the statement that ReverseCalculationTarget names: net pay, take-home pay or
        /// cost to employer (a subcontractor's payslip has only its net pay).
        /// </summary>
        private decimal GetTargetedValue()
        {
            if (Payslip == null || ReverseCalculationTarget == ReverseCalculationTarget.NetPay || ReverseCalculationTarget == ReverseCalculationTarget.AllEmployees)
            {
                return Statement.NetPay;
            }

            return ReverseCalculationTarget == ReverseCalculationTarget.TakeHomePay ? Payslip.Pay : Payslip.CostToEmployer;
        }

        /// <summary>
        /// Works back from TargetAmount to the Amount that makes the targeted figure of the statement
        /// hit it (each Amount set recalculates the statement). It returns false when there is no
        /// target or the search does not settle within 2.5 seconds, and true otherwise, including
        /// when it stopped between two amounts a penny apart (it then keeps the higher).
        /// </summary>
        public bool ReverseCalculate()
        {
            if (TargetAmount == null || Statement == null)
            {
                return false;
            }

            // The other period payments stand; the first guess scales the target up (net or take-home
            // pay) or down (cost to employer) and takes them off.
            decimal subtract = (Payslip?.PeriodPayments ?? SubcontractorPayslip.PeriodPayments).Where(e => e != this).Sum(e => e.Amount);
            decimal amount = TargetAmount.Value * (ReverseCalculationTarget == ReverseCalculationTarget.CostToEmployer ? 0.91m : 1.24m) - subtract;

            Queue<decimal> amounts = new Queue<decimal>(3);
            bool isTimedOut = false;
            Stopwatch stopwatch = Stopwatch.StartNew();
            bool isAmountChanged = false;
            while (true)
            {
                if (stopwatch.Elapsed > TimeSpan.FromMilliseconds(2500))
                {
                    isTimedOut = true;
                    break;
                }

                isAmountChanged |= Amount != amount;
                Amount = amount;

                decimal difference = TargetAmount.Value - GetTargetedValue();
                decimal proximity = Math.Abs(difference);
                if (proximity < 0.0005m)
                {
                    break;
                }

                if (amounts.Count == 3)
                {
                    amounts.Dequeue();
                }

                amounts.Enqueue(amount);

                // Bouncing between two amounts (a tax band edge): keep the higher one.
                if (amounts.Count == 3 && amounts.ElementAt(0) == amounts.ElementAt(2) && Math.Abs(amounts.ElementAt(2) - amounts.ElementAt(1)) < 1.005m)
                {
                    Amount = Math.Max(amounts.ElementAt(1), amounts.ElementAt(2));
                    break;
                }

                // The step is half the smallest power-of-two multiple of 0.0005 above the gap, in the
                // gap's direction.
                for (int multiple = 2; multiple < int.MaxValue; multiple *= 2)
                {
                    if (proximity < 0.0005m * multiple)
                    {
                        amount += 0.0005m * multiple / (difference < 0 ? -2 : 2);
                        break;
                    }
                }
            }

            if (!isAmountChanged)
            {
                Statement.Calculate();
            }

            return !isTimedOut;
        }
    }
}
