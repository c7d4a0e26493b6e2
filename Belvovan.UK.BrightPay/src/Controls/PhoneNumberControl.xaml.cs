/*
 * Removes the phone number bound as this control's data context by detaching it from both its
 * employee and its subcontractor, asking for confirmation only when the user has typed something.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.Controls
{
    /// <summary>
    /// Interaction logic for PhoneNumberControl.xaml
    /// </summary>
    public partial class PhoneNumberControl : UserControl
    {
        public PhoneNumberControl()
        {
            InitializeComponent();
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs args)
        {
            // The && short-circuits, so an entry whose text boxes are all empty or whitespace is
            // removed without a dialog; otherwise only an explicit Yes continues.
            if (this.FindDescendants<TextBox>().Any(e => ((TextBox)e).Text.Trim().Length > 0) && new YesNoDialog()
            {
                Title = "BrightPay 2025/26",
                Message = "Are you sure you wish to delete this phone number?",
                Owner = Window.GetWindow(this)
            }.ShowDialog() != true)
            {
                return;
            }

            PhoneNumber phoneNumber = DataContext as PhoneNumber;

            if (phoneNumber != null)
            {
                // Clearing both owner references detaches the number whichever owner it belongs
                // to; a data context that is not a PhoneNumber leaves nothing to do.
                phoneNumber.Employee = null;
                phoneNumber.Subcontractor = null;
            }
        }
    }
}
