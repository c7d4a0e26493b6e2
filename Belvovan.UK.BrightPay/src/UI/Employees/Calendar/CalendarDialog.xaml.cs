using System.Windows;
using Belvovan.UK.BrightPay.Controls;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Employees.Calendar
{
    /// <summary>
    /// Interaction logic for the CalendarDialog.
    /// </summary>
    public partial class CalendarDialog : Belvovan.UK.BrightPay.Controls.Window
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CalendarDialog()
        {
            // Loads the XAML content; this constructor does no other setup.
            InitializeComponent();
        }

        /// <summary>
        /// The leave booked and edited here is saved when the calendar closes.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs args)
        {
            Entities.SaveChanges();
        }
    }
}
