using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Belvovan.IE.BrightPay.UI.AutoEnrolment
{
    /// <summary>
    /// Heads the rejected rows of the response summary; Number counts the rows under it.
    /// </summary>
    public class AecsResponseControl_RejectedPayslipsHeader : AecsResponseControl_PayslipsHeader
    {
    }

    /// <summary>
    /// Heads the accepted rows of the response summary; Number counts the payslips under it.
    /// </summary>
    public class AecsResponseControl_AcceptedPayslipsHeader : AecsResponseControl_PayslipsHeader
    {
    }

    public abstract class AecsResponseControl_PayslipsHeader : INotifyPropertyChanged
    {
        private int _number;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged, as the summary increments it after the header is shown.
        /// </summary>
        public int Number
        {
            get { return _number; }
            set
            {
                if (value == _number) return;
                _number = value;
                OnPropertyChanged();
            }
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
