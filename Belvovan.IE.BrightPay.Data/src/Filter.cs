/*
 * Pairs a text description with a predicate over objects, and raises PropertyChanged only when
 * either value is replaced with a different one, so bound views can refresh.
 */
using System;
using System.ComponentModel;

namespace Belvovan.IE.BrightPay.Data
{
    public class Filter : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private string _description;
        private Func<object, bool> _function;



        public string Description
        {
            get { return _description; }
            set
            {
                // Ordinal comparison treats a change of letter case as a change, while two nulls
                // compare equal and raise nothing.
                if (string.CompareOrdinal(_description, value) == 0) return;
                _description = value;
                OnPropertyChanged("Description");
            }
        }


        public Func<object, bool> Function
        {
            get { return _function; }
            set
            {
                // Delegate equality compares invocation lists, so assigning a delegate with the
                // same method and target raises no event.
                if (_function == value) return;
                _function = value;
                OnPropertyChanged("Function");
            }
        }




        public Filter(string description, Func<object, bool> function)
        {
            // Setting through the properties runs the change checks, but no handler can be
            // subscribed yet, so nothing is notified.
            Description = description;
            Function = function;
        }

        private void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event field is null and nothing is raised.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
