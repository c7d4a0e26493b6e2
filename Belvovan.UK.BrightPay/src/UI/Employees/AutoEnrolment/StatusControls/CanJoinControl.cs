using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls
{
    /// <summary>
    /// Can join employee status control
    /// </summary>
    public partial class CanJoinControl : StatusWithOptInOrJoinActionsControl
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public CanJoinControl()
            : base()
        {
            // The opt-in or join actions come from the base; this call only builds this panel's
            // XAML.
            InitializeComponent();
        }
    }
}
