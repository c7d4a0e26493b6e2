/*
 * Tracks one employee's claim, an amount carried from a previous year, and their sum, raising
 * change events for bound views. Calculate fills Claim from the claimable amounts of statutory
 * sick pay payments on the employee's closed payslips paid within the given dates. Cleanup drops
 * the employee and all subscribers, so Calculate cannot run after it.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Belvovan.BrightPay.Cloud.Data.Annotations;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data
{
    public class CssprsEmployeeClaim : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private decimal _claim;
        private decimal _claimFromPreviousYear;
        private Employee _employee;

        public decimal Claim 
        {
            get { return _claim; }
            set
            {
                // Equal values return early so no events fire.
                if (value == _claim)
                {
                    return;
                }
                OnPropertyChanging();
                _claim = value;
                OnPropertyChanged();
                // TotalClaim has no field, so its events are raised here after Claim's own pair to
                // refresh the sum.
                OnPropertyChanging("TotalClaim");
                OnPropertyChanged("TotalClaim");
            }
        }

        public decimal ClaimFromPreviousYear
        {
            get { return _claimFromPreviousYear; }
            set
            {
                if (value == _claimFromPreviousYear)
                {
                    return;
                }
                OnPropertyChanging();
                _claimFromPreviousYear = value;
                OnPropertyChanged();
                OnPropertyChanging("TotalClaim");
                OnPropertyChanged("TotalClaim");
            }
        }

        public decimal TotalClaim
        {
            get { return Claim + ClaimFromPreviousYear; }
        }

        public bool HasClaim
        {
            // A negative sum also counts: Claim 10 with ClaimFromPreviousYear -10 gives false.
            get { return TotalClaim != decimal.Zero; }
        }


        public CssprsEmployeeClaim(Employee employee)
        {
            _employee = employee;
        }

        public void Calculate(DateTime claimPeriodStartDate, DateTime claimPeriodEndDate)
        {
            var claim = new decimal();
            // Only this employee's payslips that are not open and have a pay date inside the
            // inclusive bounds are used; ToList loads the payments before the loop.
            foreach (var payment in _employee.Context.Payslips
                .Where(e => e.EmployeeId == _employee.Id && !e.IsOpen && e.PayDate.HasValue &&  e.PayDate.Value >= claimPeriodStartDate && e.PayDate.Value <= claimPeriodEndDate)
                .SelectMany(e => e.StatutorySickPayPayments).ToList())
            {
                // Payments detached from or deleted in the entity context are skipped.
                if (payment.EntityState != System.Data.Entity.EntityState.Detached && payment.EntityState != System.Data.Entity.EntityState.Deleted)
                {
                    claim += payment.GetCssprsClaimableAmount();
                }
            }

            Claim = claim;

            // For earlier start dates, ClaimFromPreviousYear keeps its current value.
            if (claimPeriodStartDate >= Constants.StartOfPayrollCalendar)
            {
                ClaimFromPreviousYear = decimal.Zero;
            }
        }

        public void Cleanup()
        {
            // Clearing the events releases subscribers held by this object.
            _employee = null;
            PropertyChanging = null;
            PropertyChanged = null;
        }


        #region NotificationImplementation

        public event PropertyChangingEventHandler PropertyChanging;

        protected virtual void OnPropertyChanging([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
