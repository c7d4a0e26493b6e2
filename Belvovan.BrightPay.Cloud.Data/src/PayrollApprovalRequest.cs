using System;

namespace Belvovan.BrightPay.Cloud.Data
{
   /// <summary>
   ///    Class that stores request information for a user's payroll approval
   ///    request.
   /// </summary>
   public sealed class PayrollApprovalRequest : PeriodUserRequest
   {
      /// <summary>
      /// Holds DateTime.MinValue until assigned. DateTime equality compares ticks only, so a value
      /// that differs only in Kind raises no events.
      /// </summary>
      private DateTime _dateAcknowledged;

      #region Properties

      /// <summary>
      ///    Gets or sets the date the request was acknowledged for a user's payroll.
      /// </summary>
      /// <value>The date acknowledged.</value>
      public DateTime DateAcknowledged
      {
         get { return _dateAcknowledged; }
         set
         {
            // The events fire only on a real change, and changing always comes before the field is
            // written.
            if (_dateAcknowledged != value)
            {
               OnPropertyChanging(nameof(DateAcknowledged));
               _dateAcknowledged = value;
               OnPropertyChanged(nameof(DateAcknowledged));
            }
         }
      }

      #endregion Properties
   }
}
