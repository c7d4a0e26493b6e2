using System.Windows.Controls;

namespace Belvovan.UK.BrightPay.UI.Employees.Benefits
{
    /// <summary>
    /// Hosts the editor of the benefit in the data context; its fields are validated together
    /// before the benefit is saved (see BenefitControl.Validate).
    /// </summary>
    public partial class BenefitsControl : UserControl
    {
        public BenefitsControl()
        {
            InitializeComponent();
        }
    }
}
