/*
 * Holds one dated earnings amount for parenting leave calculations. Each real change raises
 * PropertyChanging before the write and PropertyChanged after it. Every setter compares against
 * the current value first, so assigning an equal value raises no events. The two-argument
 * constructor goes through the setters, so the virtual raisers run but the events have no
 * subscribers yet.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Belvovan.UK.Workings {
    public class EarningsForParentingLeave: INotifyPropertyChanging, INotifyPropertyChanged {
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        private DateTime? _date;
        public DateTime? Date {
            get {
                return this._date;
            }
            set {
                if (this._date != value) {
                    this.OnPropertyChanging("Date");
                    this._date = value;
                    this.OnPropertyChanged("Date");
                }
            }
        }

        private decimal _amount;
        public decimal Amount {
            get {
                return this._amount;
            }
            set {
                if (this._amount != value) {
                    this.OnPropertyChanging("Amount");
                    this._amount = value;
                    this.OnPropertyChanged("Amount");
                }
            }
        }

        public EarningsForParentingLeave() {

        }

        public EarningsForParentingLeave(DateTime? date, decimal amount) {
            this.Date = date;
            this.Amount = amount;
        }

        /// <summary>
        /// CallerMemberName fills in the caller's name when the argument is omitted, but the
        /// setters pass the property name explicitly.
        /// </summary>
        protected virtual void OnPropertyChanging([CallerMemberName] String propertyName = null) {
            if (this.PropertyChanging != null) {
                this.PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
            }
        }

        protected virtual void OnPropertyChanged([CallerMemberName] String propertyName = null) {
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
