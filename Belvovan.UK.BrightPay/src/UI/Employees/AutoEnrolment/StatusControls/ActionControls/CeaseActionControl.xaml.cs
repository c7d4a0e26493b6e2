/*
 * Code-behind for a WPF user control with no logic of its own; its constructor only builds the
 * XAML-defined content.
 */
using System.Windows;
using System.Windows.Markup;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls.ActionControls
{
    /// <summary>
    /// Interaction logic for CeaseActionControl.xaml
    /// </summary>
    public partial class CeaseActionControl : System.Windows.Controls.UserControl, IComponentConnector
    {
        public CeaseActionControl() => InitializeComponent();
    }
}
