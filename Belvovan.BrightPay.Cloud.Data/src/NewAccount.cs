/*
 * Holds the details entered for a new account and reports every change to listeners through the
 * standard changing and changed events. Each setter returns early when the new value equals the
 * stored one. Otherwise it raises PropertyChanging before storing and PropertyChanged after, so
 * handlers of the first event still read the old value. The two raise helpers take the property
 * name from the calling setter.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Belvovan.BrightPay.Cloud.Data.Annotations;

namespace Belvovan.BrightPay.Cloud.Data
{
   public class NewAccount : INotifyPropertyChanging, INotifyPropertyChanged
   {
      #region Fields

      private string _name;
      private string _surname;
      private string _companyName;
      private string _emailAddress;
      private string _password;
      private bool _isAgreeToTerms;

      #endregion Fields

      #region Events

      public event PropertyChangingEventHandler PropertyChanging;
      public event PropertyChangedEventHandler PropertyChanged;

      #endregion Events

      #region Properties

      public string Name
      {
         get { return _name; }
         set
         {
            // String == compares contents, so assigning equal text, or null over null, raises no
            // events.
            if (value == _name) return;
            OnPropertyChanging();
            _name = value;
            OnPropertyChanged();
         }
      }

      public string Surname
      {
         get { return _surname; }
         set
         {
            if (value == _surname) return;
            OnPropertyChanging();
            _surname = value;
            OnPropertyChanged();
         }
      }

      public string CompanyName
      {
         get { return _companyName; }
         set
         {
            if (value == _companyName) return;
            OnPropertyChanging();
            _companyName = value;
            OnPropertyChanged();
         }
      }

      public string EmailAddress
      {
         get { return _emailAddress; }
         set
         {
            if (value == _emailAddress) return;
            OnPropertyChanging();
            _emailAddress = value;
            OnPropertyChanged();
         }
      }

      public string Password
      {
         get { return _password; }
         set
         {
            if (value == _password) return;
            OnPropertyChanging();
            _password = value;
            OnPropertyChanged();
         }
      }

      /// <summary>
      /// Starts as false, so the first assignment of false raises nothing.
      /// </summary>
      public bool IsAgreeToTerms
      {
         get { return _isAgreeToTerms; }
         set
         {
            if (value == _isAgreeToTerms) return;
            OnPropertyChanging();
            _isAgreeToTerms = value;
            OnPropertyChanged();
         }
      }

      #endregion Properties

      #region Methods

      /// <summary>
      /// CallerMemberName makes the compiler pass the caller's name, such as "Name" from the Name
      /// setter. With no subscribers, the null-conditional call does nothing.
      /// </summary>
      protected virtual void OnPropertyChanging([CallerMemberName] string propertyName = null)
      {
         PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
      }

      /// <summary>
      /// This attribute marks the method for code-analysis tooling and has no effect at run time.
      /// </summary>
      [NotifyPropertyChangedInvocator]
      protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
      {
         PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
      }

      #endregion Methods
   }
}
