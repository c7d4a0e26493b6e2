using System;

using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
   /// <summary>
   /// Class representing a day in a month in specific week of the month, either forwards or reverse
   /// </summary>
   public class DayOfWeekDayOfMonth : DayOfMonth
   {
      #region Properties

      /// <summary>
      /// The day of week
      /// </summary>
      public DayOfWeek DayOfWeek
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
      public override DateTime ApplyTo(Int32 year, Int32 month)
      {
         // The first match for DayOfWeek is found, then whole weeks are added or removed. The
         // fifth occurrence can move into the next or previous month, because nothing keeps the
         // result inside the month.
         if(!IsReverse)
         {
            DateTime date = year.Utc(month, 1);
            while (date.DayOfWeek != DayOfWeek)
               date = date.AddDays(1);
            return date.AddDays((Number - 1) * 7);
         }
         else
         {
            DateTime date = year.Utc(month, DateTime.DaysInMonth(year, month));
            while (date.DayOfWeek != DayOfWeek)
               date = date.AddDays(-1);
            return date.AddDays((Number - 1) * -7);
         }
      }

      #endregion
   }
}
