/*
 * An observable record of a recently used recipient address and the date it was used. Each setter
 * raises PropertyChanging before the write and PropertyChanged after it. ToDictionary and
 * FromDictionary round-trip both public properties by name through reflection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace Belvovan.Utilities.Documents.Email
{
    public class RecentEmailRecipient : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private DateTime _date;
        private string _address;

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        public DateTime Date
        {
            get
            {
                return _date;
            }
            set
            {
                OnPropertyChanging("Date");
                _date = value;
                OnPropertyChanged("Date");
            }
        }

        public string Address
        {
            get
            {
                return _address;
            }
            set
            {
                OnPropertyChanging("Address");
                _address = value;
                OnPropertyChanged("Address");
            }
        }

        public RecentEmailRecipient()
        {
        }

        public RecentEmailRecipient(DateTime date, string address)
        {
            // Fields are written directly, so constructing the object raises no change events.
            _date = date;
            _address = address;
        }

        public Dictionary<string, object> ToDictionary()
        {
            var dictionary = new Dictionary<string, object>();
            // Date and Address are both included, since neither is marked IgnoreDataMember.
            var nonIgnorableProperties = typeof(RecentEmailRecipient).GetProperties().Where(e => !Attribute.IsDefined(e, typeof(IgnoreDataMemberAttribute))).ToList();
            foreach (var propertyInfo in nonIgnorableProperties)
            {
                dictionary[propertyInfo.Name] = typeof(RecentEmailRecipient).GetProperty(propertyInfo.Name).GetValue(this);
            }

            return dictionary;
        }

        public static RecentEmailRecipient FromDictionary(Dictionary<string, object> dictionary)
        {
            try
            {
                var recentEmailContent = new RecentEmailRecipient();
                // Unknown keys are ignored, and name matching is case-sensitive.
                foreach (var key in dictionary.Keys)
                {
                    var propertyInfo = typeof(RecentEmailRecipient).GetProperty(key);
                    if (propertyInfo != null)
                    {
                        // A value whose type does not fit the property throws here. The catch
                        // below then turns the whole result into null.
                        propertyInfo.SetValue(recentEmailContent, dictionary[key]);
                    }
                }

                return recentEmailContent;
            }
            catch
            {
                // A failed conversion yields null rather than a partial recipient.
                return null;
            }
        }

        protected virtual void OnPropertyChanging(string propertyName)
        {
            // Invoked with no subscribers, it does nothing.
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
