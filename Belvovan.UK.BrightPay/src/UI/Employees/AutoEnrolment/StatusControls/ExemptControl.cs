using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls
{
    /// <summary>
    /// Exempt employee status control
    /// </summary>
    public partial class ExemptControl : StatusWithReassessActionsControl
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public ExemptControl()
            : base()
        {
            // The base constructor sets up the reassess actions before this panel's XAML content
            // loads.
            InitializeComponent();
        }
    }
}
