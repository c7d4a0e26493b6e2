using System;

using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
   /// <summary>
   /// Class representing a week day of month, either forwards or reverse
   /// </summary>
   public class WeekDayOfMonth : DayOfMonth
   {
      #region Public
      
      /// <summary>
      /// Applies the day of month to a given date
      /// </summary>
      /// <param name="year">The year the date relates to</param>
      /// <param name="month">The month the date relates to</param>
      /// <returns>Calculated date</returns>
      public override DateTime ApplyTo(Int32 year, Int32 month)
      {
         // The start is moved onto a working day in the direction of travel, so a reverse count
         // that begins on a Sunday steps back to Friday.
         DateTime date = GotoWeekDay(
            year.Utc(month, IsReverse ? DateTime.DaysInMonth(year, month) : 1));
         // Each further step moves one day and then skips any weekend, so Number 1 is the first
         // working day and Number 0 or below also returns it.
         for(int i = 1; i < Number; i++)
            date = GotoWeekDay(date.AddDays(IsReverse ? -1 : 1));
         return date;
      }
      #endregion

      private DateTime GotoWeekDay(DateTime dateTime)
      {
         while(dateTime.DayOfWeek == DayOfWeek.Saturday ||
            dateTime.DayOfWeek == DayOfWeek.Sunday)
            dateTime = dateTime.AddDays(IsReverse ? -1 : 1);

         return dateTime;
      }
   }
}
