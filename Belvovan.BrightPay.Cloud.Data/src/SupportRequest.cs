using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Belvovan.BrightPay.Cloud.Data
{
   /// <summary>
   /// Support ticket model. Setters raise changing before writing the field and changed after, and
   /// they skip both events when the value is equal.
   /// </summary>
   public class SupportRequest : INotifyPropertyChanged, INotifyPropertyChanging
   {
      #region Fields

      private string _name;
      private string _email;
      private string _phone;
      private string _companyName;
      private string _description;
      private string _reference;
      /// <summary>
      /// Three states. Null is distinct from false, so moving between null and false raises events.
      /// </summary>
      private bool? _isEmployerFileAttached;
      private string _employerName;
      private string _employerFilePath;

      #endregion Fields

      #region Properties

      /// <summary>
      /// Gets or sets the name of the customer making the support request
      /// </summary>
      /// <value>The name of the customer making the support request</value> 
      public string Name
      {
         get { return _name; }
         set
         {
            // Names are passed as string literals, so renaming a property also needs the literal
            // updated, or listeners receive the old name.
            if (_name != value)
            {
               OnPropertyChanging("Name");
               _name = value;
               OnPropertyChanged("Name");
            }
         }
      }

      /// <summary>
      /// Gets or sets the customer's email address
      /// </summary>
      /// <value>The customer email address</value>
      public string Email
      {
         get { return _email; }
         set
         {
            if (_email != value)
            {
               OnPropertyChanging("Email");
               _email = value;
               OnPropertyChanged("Email");
            }
         }
      }

      /// <summary>
      /// Gets or sets the customer's phone number
      /// </summary>
      /// <value>The customer's phone number</value>
      public string Phone
      {
         get { return _phone; }
         set
         {
            if (_phone != value)
            {
               OnPropertyChanging("Phone");
               _phone = value;
               OnPropertyChanged("Phone");
            }
         }
      }

      /// <summary>
      /// Gets or sets the customer's company name
      /// </summary>
      /// <value>The customer's company name</value>
      public string CompanyName
      {
         get { return _companyName; }
         set
         {
            if (_companyName != value)
            {
               OnPropertyChanging("CompanyName");
               _companyName = value;
               OnPropertyChanged("CompanyName");
            }
         }
      }

      /// <summary>
      /// Gets or sets the description of the support ticket
      /// </summary>
      /// <value>The description of the support ticket</value>
      public string Description
      {
         get { return _description; }
         set
         {
            if (_description != value)
            {
               OnPropertyChanging("Description");
               _description = value;
               OnPropertyChanged("Description");
            }
         }
      }

      /// <summary>
      /// Gets or sets the reference for this support request
      /// </summary>
      /// <value>The support request reference</value>
      public string Reference
      {
         get { return _reference; }
         set
         {
            if (_reference != value)
            {
               OnPropertyChanging("Reference");
               _reference = value;
               OnPropertyChanged("Reference");
            }
         }
      }

      /// <summary>
      /// Nothing here keeps this flag in step with EmployerFilePath or AttachmentFilePaths, so the
      /// two can disagree.
      /// </summary>
      public bool? IsEmployerFileAttached
      {
         get { return _isEmployerFileAttached; }
         set
         {
            if (_isEmployerFileAttached != value)
            {
               OnPropertyChanging("IsEmployerFileAttached");
               _isEmployerFileAttached = value;
               OnPropertyChanged("IsEmployerFileAttached");
            }
         }
      }

      public string EmployerName
      {
         get { return _employerName; }
         set
         {
            if (_employerName != value)
            {
               OnPropertyChanging("EmployerName");
               _employerName = value;
               OnPropertyChanged("EmployerName");
            }
         }
      }

      public string EmployerFilePath
      {
         get { return _employerFilePath; }
         set
         {
            if (_employerFilePath != value)
            {
               OnPropertyChanging("EmployerFilePath");
               _employerFilePath = value;
               OnPropertyChanged("EmployerFilePath");
            }
         }
      }

      /// <summary>
      /// Created once per instance and never replaced. Adding or removing paths raises the
      /// collection's CollectionChanged, not this class's PropertyChanged. GetLogInfo stays null
      /// until assigned and raises no events when replaced, so callers must check it before
      /// invoking.
      /// </summary>
      public ObservableCollection<string> AttachmentFilePaths { get; } = new ObservableCollection<string>();

      /// <summary>
      /// Gets or sets the log information.
      /// </summary>
      /// <value>
      /// The log information as a single string
      /// </value>
      public Func<string> GetLogInfo { get; set; }

      #endregion


      #region Events

      /// <summary>
      /// Occurs when [property changed].
      /// </summary>
      public event PropertyChangedEventHandler PropertyChanged;

      /// <summary>
      /// Occurs when [property changing].
      /// </summary>
      public event PropertyChangingEventHandler PropertyChanging;

      #endregion

      #region Constructors

      /// <summary>
      /// Every field starts null and AttachmentFilePaths starts empty.
      /// </summary>
      public SupportRequest()
      {
      }

      /// <summary>
      /// No handler can be subscribed while the constructor runs, so these assignments raise no
      /// visible events. Null arguments leave the fields at their initial null.
      /// </summary>
      public SupportRequest(string employerName, string employerFilePath)
      {
         EmployerName = employerName;
         EmployerFilePath = employerFilePath;
      }

      #endregion

      #region Method

      /// <summary>
      /// Public, unlike UserRequest, so outside code can raise a notification for any name,
      /// including ones that match no property.
      /// </summary>
      public void OnPropertyChanged(string propertyName)
      {
         PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
      }

      /// <summary>
      /// Handlers are invoked synchronously. An exception from a handler here stops the setter
      /// before the field is written.
      /// </summary>
      public void OnPropertyChanging(string propertyName)
      {
         PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
      }

      #endregion

   }
}
