using System.ComponentModel;

namespace Belvovan.BrightPay.Cloud.Data
{
   /// <summary>
   ///    Class that stores common request information for all user requests.
   /// </summary>
   public class UserRequest : INotifyPropertyChanging, INotifyPropertyChanged
   {
      #region Fields

      /// <summary>
      /// Starts as the enum's zero value until assigned. RequestId is an auto-property and raises
      /// no events.
      /// </summary>
      private UserRequestStatus _status;

      #endregion Fields

      #region Events

      /// <summary>
      ///    Occurs when [property changing].
      /// </summary>
      public event PropertyChangingEventHandler PropertyChanging;

      /// <summary>
      ///    Occurs when [property changed].
      /// </summary>
      public event PropertyChangedEventHandler PropertyChanged;

      #endregion Events

      #region Properties

      /// <summary>
      ///    Gets or sets the request id.
      /// </summary>
      /// <value>The request id.</value>
      public string RequestId { get; set; }

      /// <summary>
      ///    Gets or sets the status.
      /// </summary>
      /// <value>The status.</value>
      public UserRequestStatus Status
      {
         get { return _status; }
         set
         {
            // Assigning the current status raises nothing. Otherwise changing fires before the
            // write and changed fires after.
            if (_status != value)
            {
               OnPropertyChanging(nameof(Status));
               _status = value;
               OnPropertyChanged(nameof(Status));
            }
         }
      }

      #endregion Properties

      #region Methods

      /// <summary>
      ///    Raises the <see cref="PropertyChanging" /> event.
      /// </summary>
      /// <param name="propertyName">Name of the property.</param>
      protected void OnPropertyChanging(string propertyName)
      {
         // Not virtual, so derived classes cannot intercept notifications. They call it with
         // nameof, so renaming a property keeps the reported name in step.
         PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
      }

      /// <summary>
      ///    Raises the <see cref="PropertyChanged" /> event.
      /// </summary>
      /// <param name="propertyName">Name of the property.</param>
      protected void OnPropertyChanged(string propertyName)
      {
         // Handlers run synchronously on the setter's thread, so an exception in a handler comes
         // back out of the setter after the field is already written.
         PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
      }

      #endregion Methods
   }
}
