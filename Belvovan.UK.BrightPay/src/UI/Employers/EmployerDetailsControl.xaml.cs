using System.Windows.Controls;

namespace Belvovan.UK.BrightPay.UI.Employers
{
    /// <summary>
    /// The employer's name, address and HMRC references; the PAYE reference is read-only where the
    /// licence fixes it.
    /// </summary>
    public partial class EmployerDetailsControl : UserControl
    {
        public EmployerDetailsControl()
        {
            InitializeComponent();
        }
    }
}
