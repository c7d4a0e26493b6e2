/*
 * Shows an OtherClass1AItems benefit in a user control whose XAML bindings read from that benefit.
 */
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data.Benefits;


namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
    /// <summary>
    /// Interaction logic for OtherClass1AItemsControl.xaml
    /// </summary>
    public partial class OtherClass1AItemsContol : UserControl
    {
        #region Construction

        public OtherClass1AItemsContol(OtherClass1AItems benefit)
        {
            // Assigned before InitializeComponent so bindings find the benefit as soon as they
            // exist.
            DataContext = benefit;

            InitializeComponent();
        }

        #endregion
    }
}
