/*
 * Pairs a string key and value with an enabled flag. Only IsEnabled raises PropertyChanged, so
 * listeners are not told when Key or Value change.
 */
using System.ComponentModel;
namespace Belvovan.IE.BrightContracts.Data
{

    public class StringKeyAndValue : INotifyPropertyChanged
    {
        private bool _isEnabled;

        public string Key { get; set; }
        public string Value { get; set; }
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                // Assigning the current value returns early, so no event is raised.
                if (_isEnabled == value) return;
                _isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            // The event is null when nothing has subscribed, so the check skips raising it.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

}
