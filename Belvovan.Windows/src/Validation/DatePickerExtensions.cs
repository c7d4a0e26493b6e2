using System.Windows.Controls;

namespace Belvovan.Windows.Validation
{
    public static class DatePickerExtensions
    {
        /// <summary>
        /// Scrolls the date picker into view and gives it the keyboard focus, so the date can be
        /// typed straight away.
        /// </summary>
        public static void ShowAndFocus(this DatePicker datePicker)
        {
            datePicker.BringIntoView();
            datePicker.Focus();
        }
    }
}
