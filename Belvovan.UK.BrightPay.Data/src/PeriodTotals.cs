using System;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Totals for a pay period. Each property raises PropertyChanging before it is written and
    /// PropertyChanged after, so listeners can read both old and new values.
    /// </summary>
    public class PeriodTotals : System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.INotifyPropertyChanging
    {
        #region INotify implementation and support code

        #region Property declarations

        /// <summary>
        /// Count is a decimal like the money totals.
        /// </summary>
        private decimal _count;

        private decimal _grossPay;

        private decimal _tax;

        private decimal _employeeNic;

        private decimal _employerNic;

        private decimal _employerPension;

        private decimal _netPay;

        private decimal _pay;

        private decimal _costToEmployer;
        #endregion

        #region INotify interface implementation

        /// <summary>
        /// Raised after a total has been stored, with the property name.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised before a total is stored, while the old value is still readable.
        /// </summary>
        public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;

        #endregion

        /// <summary>
        /// Gets or sets the Count property value.
        /// </summary>
        /// <value>
        /// The Count property value.
        /// </value>
        public decimal Count
        {
            get { return _count; }
            set
            {
                // Setting an equal value raises no events. Decimal equality ignores scale, so
                // setting 1.00 over 1.0 keeps the stored 1.0 and stays silent.
                if (value != _count)
                {
                    // Must come before the field is written, or Changing handlers would see the
                    // new value.
                    this.NotifyPropertyChanging("Count");
                    _count = value;
                    // Must come after the write so handlers read the new value.
                    NotifyPropertyChanged("Count");
                }
            }
        }

        /// <summary>
        /// Gets or sets the GrossPay property value.
        /// </summary>
        /// <value>
        /// The GrossPay property value.
        /// </value>
        public decimal GrossPay
        {
            get { return _grossPay; }
            set
            {
                if (value != _grossPay)
                {
                    this.NotifyPropertyChanging("GrossPay");
                    _grossPay = value;
                    NotifyPropertyChanged("GrossPay");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Tax property value.
        /// </summary>
        /// <value>
        /// The Tax property value.
        /// </value>
        public decimal Tax
        {
            get { return _tax; }
            set
            {
                if (value != _tax)
                {
                    this.NotifyPropertyChanging("Tax");
                    _tax = value;
                    NotifyPropertyChanged("Tax");
                }
            }
        }

        /// <summary>
        /// Gets or sets the EmployeeNic property value.
        /// </summary>
        /// <value>
        /// The EmployeeNic property value.
        /// </value>
        public decimal EmployeeNic
        {
            get { return _employeeNic; }
            set
            {
                if (value != _employeeNic)
                {
                    this.NotifyPropertyChanging("EmployeeNic");
                    _employeeNic = value;
                    NotifyPropertyChanged("EmployeeNic");
                }
            }
        }

        /// <summary>
        /// Gets or sets the EmployerNic property value.
        /// </summary>
        /// <value>
        /// The EmployerNic property value.
        /// </value>
        public decimal EmployerNic
        {
            get { return _employerNic; }
            set
            {
                if (value != _employerNic)
                {
                    this.NotifyPropertyChanging("EmployerNic");
                    _employerNic = value;
                    NotifyPropertyChanged("EmployerNic");
                }
            }
        }

        /// <summary>
        /// Gets or sets the EmployerPension property value.
        /// </summary>
        /// <value>
        /// The EmployerPension property value.
        /// </value>
        public decimal EmployerPension
        {
            get { return _employerPension; }
            set
            {
                if (value != _employerPension)
                {
                    this.NotifyPropertyChanging("EmployerPension");
                    _employerPension = value;
                    NotifyPropertyChanged("EmployerPension");
                }
            }
        }

        /// <summary>
        /// Gets or sets the NetPay property value.
        /// </summary>
        /// <value>
        /// The NetPay property value.
        /// </value>
        public decimal NetPay
        {
            get { return _netPay; }
            set
            {
                if (value != _netPay)
                {
                    this.NotifyPropertyChanging("NetPay");
                    _netPay = value;
                    NotifyPropertyChanged("NetPay");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Pay property value.
        /// </summary>
        /// <value>
        /// The Pay property value.
        /// </value>
        public decimal Pay
        {
            get { return _pay; }
            set
            {
                if (value != _pay)
                {
                    this.NotifyPropertyChanging("Pay");
                    _pay = value;
                    NotifyPropertyChanged("Pay");
                }
            }
        }

        /// <summary>
        /// Gets or sets the CostToEmployer property value.
        /// </summary>
        /// <value>
        /// The CostToEmployer property value.
        /// </value>
        public decimal CostToEmployer
        {
            get { return _costToEmployer; }
            set
            {
                if (value != _costToEmployer)
                {
                    this.NotifyPropertyChanging("CostToEmployer");
                    _costToEmployer = value;
                    NotifyPropertyChanged("CostToEmployer");
                }
            }
        }
        #region Support methods

        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        private void NotifyPropertyChanging(String propertyName)
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, new System.ComponentModel.PropertyChangingEventArgs(propertyName));
            }
        }

        #endregion
        #endregion
    }
}
