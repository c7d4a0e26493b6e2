using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Data.Annotations;
using Belvovan.Windows;

namespace Belvovan.IE.BrightPay.UI.PayeMod
{
    /// <summary>
    /// Holds one logged request or response message. Each setter raises PropertyChanged only when
    /// the value differs, so bound views skip redundant refreshes.
    /// </summary>
    public class PsrLogsDialog_Message : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public Psr Psr
        {
            get { return _psr; }
            set
            {
                // Equals is used here because Psr is a reference type, so the check does not rely
                // on reference identity alone.
                if (Equals(value, _psr)) return;
                _psr = value;
                OnPropertyChanged();
            }
        }

        public bool IsRequest
        {
            get { return _isRequest; }
            set
            {
                if (value == _isRequest) return;
                _isRequest = value;
                OnPropertyChanged();
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                if (value == _description) return;
                _description = value;
                OnPropertyChanged();
            }
        }

        public DateTime DateTime
        {
            get { return _dateTime; }
            set
            {
                // DateTime.Equals compares ticks only, so values that differ only in Kind count as
                // equal and raise no notification.
                if (value.Equals(_dateTime)) return;
                _dateTime = value;
                OnPropertyChanged();
            }
        }
        private Psr _psr;
        private bool _isRequest;
        private string _description;
        private DateTime _dateTime;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the setters pass no string.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
