/*
 * Stores the Paye, Usc, Prsi, Lpt, AmountDue, AmountPaid and Balance amounts as decimals and
 * raises PropertyChanged for each one that changes, so data-bound views can refresh. Every setter
 * compares the new value with its backing field and assigns and notifies only when they differ.
 * Balance is stored like the other amounts and is not derived from AmountDue and AmountPaid here.
 */
using System;
using System.ComponentModel;

namespace Belvovan.IE.BrightPay.Data
{
    public class RevenueTotals : INotifyPropertyChanged
    {
        /// <summary>
        /// All backing fields start at 0m until a setter assigns them.
        /// </summary>
        decimal _paye;
        decimal _usc;
        decimal _prsi;
        decimal _lpt;
        decimal _amountDue;
        decimal _amountPaid;
        decimal _balance;

        public event PropertyChangedEventHandler PropertyChanged;

        public decimal Paye
        {
            get { return _paye; }
            set
            {
                // Decimal inequality ignores scale, so setting 1.00m over a stored 1.0m raises no
                // event and keeps the stored 1.0m.
                if (value != _paye)
                {
                    _paye = value;
                    NotifyPropertyChanged("Paye");
                }
            }
        }
        public decimal Usc
        {
            get { return _usc; }
            set
            {
                if (value != _usc)
                {
                    _usc = value;
                    NotifyPropertyChanged("Usc");
                }
            }
        }
        public decimal Prsi
        {
            get { return _prsi; }
            set
            {
                if (value != _prsi)
                {
                    _prsi = value;
                    NotifyPropertyChanged("Prsi");
                }
            }
        }
        public decimal Lpt
        {
            get { return _lpt; }
            set
            {
                if (value != _lpt)
                {
                    _lpt = value;
                    NotifyPropertyChanged("Lpt");
                }
            }
        }
        public decimal AmountDue
        {
            get { return _amountDue; }

            set
            {
                if (value != _amountDue)
                {
                    _amountDue = value;
                    NotifyPropertyChanged("AmountDue");
                }
            }
        }
        public decimal AmountPaid
        {
            get { return _amountPaid; }
            set
            {
                if (value != _amountPaid)
                {
                    _amountPaid = value;
                    NotifyPropertyChanged("AmountPaid");
                }
            }
        }
        /// <summary>
        /// Setting AmountDue or AmountPaid leaves this value unchanged; callers keep it consistent
        /// themselves.
        /// </summary>
        public decimal Balance
        {
            get { return _balance; }
            set
            {
                if (value != _balance)
                {
                    _balance = value;
                    NotifyPropertyChanged("Balance");
                }
            }
        }

        /// <summary>
        /// Each setter passes its own property name as a string; a mismatch would leave bound views
        /// listening for a name that is never raised.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName)
        {
            // The event is null while nothing is subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
