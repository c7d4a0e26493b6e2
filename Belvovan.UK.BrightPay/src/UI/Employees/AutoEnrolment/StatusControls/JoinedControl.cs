using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls
{
    /// <summary>
    /// Joined employee status control
    /// </summary>
    public partial class JoinedControl : StatusWithEnrolledActionsControl
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public JoinedControl()
            : base()
        {
            // This panel uses the same base as the enrolled panel; this call only builds its own
            // XAML.
            InitializeComponent();
        }
    }
}
