using System;
using System.Windows.Controls;

namespace Belvovan.Windows.Controls
{
    /// <summary>
    /// A date picker that offers only dates a SQL datetime can hold (1 January 1753 onwards).
    /// </summary>
    public class SqlSafeDatePicker : DatePicker
    {
        public static readonly DateTime MinimumDate = new DateTime(1753, 1, 1);

        public SqlSafeDatePicker()
        {
            DisplayDateStart = MinimumDate;
            SelectedDateChanged += (s, a) =>
            {
                if (SelectedDate.HasValue && SelectedDate.Value < MinimumDate)
                    SelectedDate = null;
            };
        }
    }
}
