using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls
{
    /// <summary>
    /// Can opt in employee status control
    /// </summary>
    public partial class CanOptInControl : StatusWithOptInOrJoinActionsControl
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public CanOptInControl()
            : base()
        {
            // This panel uses the same base as the can-join panel, so both take their opt-in or
            // join actions from it.
            InitializeComponent();
        }
    }
}
