/*
 * Shows an OtherNonClass1AItems benefit in a user control whose XAML binds to the benefit passed
 * in.
 */
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data.Benefits;


namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
    /// <summary>
    /// Interaction logic for OtherNonClass1AItemsControl.xaml
    /// </summary>
    public partial class OtherNonClass1AItemsContol : UserControl
    {
        #region Construction

        public OtherNonClass1AItemsContol(OtherNonClass1AItems benefit)
        {
            // Assigned before InitializeComponent so the XAML bindings find the benefit as soon as
            // they are created.
            DataContext = benefit;

            InitializeComponent();
        }

        #endregion
    }
}
