/*
 * An observable record of a recently used email text, with its category, date and primary flag.
 * Each property setter raises PropertyChanging before the write and PropertyChanged after it.
 * ToDictionary and FromDictionary round-trip the public properties by name through reflection.
 * GetSummaryContent builds a single-line preview.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace Belvovan.Utilities.Documents.Email
{
    public class RecentEmailContent : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private bool _isPrimary;
        private string _category;
        private DateTime _date;
        private string _content;

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsPrimary
        {
            get
            {
                return _isPrimary;
            }
            set
            {
                OnPropertyChanging("IsPrimary");
                _isPrimary = value;
                OnPropertyChanged("IsPrimary");
            }
        }

        public string Category
        {
            get
            {
                return _category;
            }
            set
            {
                OnPropertyChanging("Category");
                _category = value;
                OnPropertyChanged("Category");
            }
        }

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

        public string Content
        {
            get
            {
                return _content;
            }
            set
            {
                OnPropertyChanging("Content");
                _content = value;
                OnPropertyChanged("Content");
            }
        }

        public RecentEmailContent()
        {
        }

        public RecentEmailContent(string category, DateTime date, string content)
        {
            // Fields are written directly, so no change events fire and IsPrimary stays false.
            _category = category;
            _date = date;
            _content = content;
        }

        public Dictionary<string, object> ToDictionary()
        {
            var dictionary = new Dictionary<string, object>();
            // Only public instance properties without IgnoreDataMember are collected. Here that is
            // all four.
            var nonIgnorableProperties = typeof(RecentEmailContent).GetProperties().Where(e => !Attribute.IsDefined(e, typeof(IgnoreDataMemberAttribute))).ToList();
            foreach (var propertyInfo in nonIgnorableProperties)
            {
                dictionary[propertyInfo.Name] = typeof(RecentEmailContent).GetProperty(propertyInfo.Name).GetValue(this);
            }

            return dictionary;
        }

        public static RecentEmailContent FromDictionary(Dictionary<string, object> dictionary)
        {
            try
            {
                var recentEmailContent = new RecentEmailContent();
                // Keys are matched to property names case-sensitively. Keys with no matching
                // property are skipped.
                foreach (var key in dictionary.Keys)
                {
                    var propertyInfo = typeof(RecentEmailContent).GetProperty(key);
                    if (propertyInfo != null)
                    {
                        // SetValue goes through the setter, so change events fire. A value of the
                        // wrong type throws and is caught below.
                        propertyInfo.SetValue(recentEmailContent, dictionary[key]);
                    }
                }

                return recentEmailContent;
            }
            catch
            {
                // Any failure discards the partly filled object, so callers must check for null.
                return null;
            }
        }

        public string GetSummaryContent(int upToLength)
        {
            if (Content == null)
            {
                return null;
            }

            // Each run of line breaks becomes one "↵ ". For example, "a\r\n\r\nb" becomes "a↵ b".
            var compressed = Regex.Replace(Content, @"[\r\n]+", "↵ ");
            // Only text strictly shorter than upToLength is returned unchanged. Text of exactly
            // that length still goes through UpToLength and gets "..." appended.
            return compressed.Length < upToLength ? compressed : StringUtilities.UpToLength(compressed, upToLength) + "...";
        }

        protected virtual void OnPropertyChanging(string propertyName)
        {
            // With no subscribers the null-conditional call does nothing. The method is virtual so
            // subclasses can hook notifications.
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
