/*
 * Code-behind for a WPF user control that only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Belvovan.UK.BrightPay.Controls
{
    public partial class IEntityWithPaymentDetailsControl : UserControl
    {
        public IEntityWithPaymentDetailsControl()
        {
            InitializeComponent();
        }
    }
}
