/*
 * Code-behind for a user control that has no logic of its own beyond loading its XAML-defined
 * content.
 */
namespace Belvovan.UK.BrightPay.Controls
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for IBankPayeePaymentDetailsControl.xaml
    /// </summary>
    public partial class IBankPayeePaymentDetailsControl : UserControl
    {
        public IBankPayeePaymentDetailsControl()
        {
            InitializeComponent();
        }
    }
}
