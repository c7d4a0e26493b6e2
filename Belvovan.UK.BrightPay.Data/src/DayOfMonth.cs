using System;

using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
   /// <summary>
   /// Class representing a day of month, either forwards or reverse
   /// </summary>
   public class DayOfMonth
   {
      #region Properties

      /// <summary>
      /// The day of month number
      /// </summary>
      public int Number
      {
         get;
         set;
      }
      /// <summary>
      /// True if the day of month is in reverse order
      /// </summary>
      public bool IsReverse
      {
         get;
         set;
      }
      /// <summary>
      /// Description of the day
      /// </summary>
      public string Description
      {
         get;
         set;
      }

      #endregion

      #region Public

      /// <summary>
      /// Applies the day of month to a given date
      /// </summary>
      /// <param name="year">The year the date relates to</param>
      /// <param name="month">The month the date relates to</param>
      /// <returns>Calculated date</returns>
      public virtual DateTime ApplyTo(Int32 year, Int32 month)
      {
         // A reverse Number counts back from the last day, so Number 1 gives the last day and
         // Number 3 in a 30-day month gives day 28. Number must lie between 1 and the month's
         // length, or the date cannot be built.
         return year.Utc(month,
            IsReverse
               ? DateTime.DaysInMonth(year, month) + 1 - Number
               : Number);
      }
      /// <summary>
      /// String representation of the day
      /// </summary>
      /// <returns>String representation of the day</returns>
      public override String ToString()
      {
         // This returns Description as set, so it is null until one is assigned.
         return Description;
      }

      #endregion
   }
}
