using System;

namespace Belvovan.BrightPay.Cloud.Data
{
   /// <summary>
   ///    Class that stores common request information for period user requests.
   /// </summary>
   public class PeriodUserRequest : UserRequest
   {
      /// <summary>
      /// Unset dates read as DateTime.MinValue. PeriodId is an auto-property and never raises
      /// notifications, only these four properties do.
      /// </summary>
      private DateTime _dateSent;
      private string _sentToUserName;
      private DateTime _dateReceived;
      private string _receivedFromUserName;

      #region Properties

      /// <summary>
      ///    Gets or sets the period id that the request is for.
      /// </summary>
      /// <value>The period id.</value>
      public long PeriodId { get; set; }

      /// <summary>
      ///    Gets or sets the sent date.
      /// </summary>
      /// <value>The sent date.</value>
      public DateTime DateSent
      {
         get { return _dateSent; }
         set
         {
            // DateTime equality ignores Kind, so switching between local and UTC with the same
            // ticks raises no events.
            if (_dateSent != value)
            {
               OnPropertyChanging(nameof(DateSent));
               _dateSent = value;
               OnPropertyChanged(nameof(DateSent));
            }
         }
      }

      /// <summary>
      ///    Gets or sets the user name the request is sent to.
      /// </summary>
      /// <value>The name of the sent to user.</value>
      public string SentToUserName
      {
         get { return _sentToUserName; }
         set
         {
            // String inequality compares by value, so null to "" counts as a change but the same
            // text does not.
            if (_sentToUserName != value)
            {
               OnPropertyChanging(nameof(SentToUserName));
               _sentToUserName = value;
               OnPropertyChanged(nameof(SentToUserName));
            }
         }
      }

      /// <summary>
      ///    Gets or sets the date received.
      /// </summary>
      /// <value>The date received.</value>
      public DateTime DateReceived
      {
         get { return _dateReceived; }
         set
         {
            // Changing handlers still see the previous received date, because the field is written
            // after that event.
            if (_dateReceived != value)
            {
               OnPropertyChanging(nameof(DateReceived));
               _dateReceived = value;
               OnPropertyChanged(nameof(DateReceived));
            }
         }
      }

      /// <summary>
      ///    Gets or sets the name of the user that the request was received from.
      /// </summary>
      /// <value>The name of the received from user.</value>
      public string ReceivedFromUserName
      {
         get { return _receivedFromUserName; }
         set
         {
            // A null and an empty name count as different values, so both assignments raise
            // events.
            if (_receivedFromUserName != value)
            {
               OnPropertyChanging(nameof(ReceivedFromUserName));
               _receivedFromUserName = value;
               OnPropertyChanged(nameof(ReceivedFromUserName));
            }
         }
      }

      #endregion Properties
   }
}
