using System;

namespace Belvovan.BrightPay.Cloud.Data
{
   /// <summary>
   ///    Class that stores request information for a user's payroll entry request.
   /// </summary>
   public sealed class PayrollEntryRequest : PeriodUserRequest
   {
      /// <summary>
      /// Stays DateTime.MinValue until assigned. A value equal in ticks but different in Kind
      /// counts as unchanged and raises nothing.
      /// </summary>
      private DateTime _dateApplied;

      #region Properties

      /// <summary>
      ///    Gets or sets the date the request was applied for a user's payroll.
      /// </summary>
      /// <value>The date applied.</value>
      public DateTime DateApplied
      {
         get { return _dateApplied; }
         set
         {
            // The event order is changing, then the assignment, then changed.
            if (_dateApplied != value)
            {
               OnPropertyChanging(nameof(DateApplied));
               _dateApplied = value;
               OnPropertyChanged(nameof(DateApplied));
            }
         }
      }

      #endregion Properties
   }
}
