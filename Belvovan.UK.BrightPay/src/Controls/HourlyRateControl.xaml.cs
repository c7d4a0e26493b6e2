/*
 * Lets a user delete the hourly rate bound as this control's data context, refusing when the rate
 * is in use and otherwise asking for confirmation first.
 */
using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.Controls
{
    /// <summary>
    /// Interaction logic for HourlyRateControl.xaml
    /// </summary>
    public partial class HourlyRateControl : UserControl
    {
        /// <summary>
        /// Casts the data context without checking, so a context of any other type throws
        /// InvalidCastException when this is read.
        /// </summary>
        public HourlyRate HourlyRate => (HourlyRate)DataContext;

        public HourlyRateControl()
        {
            InitializeComponent();
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs args)
        {
            // The in-use check comes first, so the user is never asked to confirm a delete that
            // cannot go ahead.
            if (HourlyRate.IsInUse(Entities))
            {
                MessageDialog dlg = new MessageDialog
                {
                    Title = "BrightPay 2025/26",
                    Message = "This rate is in use and so cannot be deleted.",
                    Owner = Window.GetWindow(this)
                };

                dlg.ShowDialog();

                return;
            }

            YesNoDialog yndlg = new YesNoDialog
            {
                Title = "BrightPay 2025/26",
                Message = "Are you sure you wish to delete this hourly rate?",
                Owner = Window.GetWindow(this)
            };

            // ShowDialog returns a nullable bool, and both false and null cancel the delete; only
            // an explicit true reaches the Delete call.
            if (yndlg.ShowDialog() != true)
            {
                return;
            }

            HourlyRate.Delete(Entities);
        }
    }
}
