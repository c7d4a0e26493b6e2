/*
 * Base for the UI state classes. Subclasses call OnPropertyChanging before storing a value and
 * OnPropertyChanged after, with CallerMemberName supplying the property name. The null-conditional
 * invoke makes raising with no subscribers a no-op.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace Belvovan.UK.BrightPay.OSX.Support
{
    public abstract class StateNotifier : INotifyPropertyChanging, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;

        protected void OnPropertyChanging([CallerMemberName] string propertyName = null)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
