using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls
{
    /// <summary>
    /// Must exempt employee status control
    /// </summary>
    public partial class MustExemptControl : StatusWithPostponeActionsControl
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public MustExemptControl()
            : base()
        {
            // The base constructor runs first, so the postpone actions exist before this panel's
            // XAML content is built.
            InitializeComponent();
        }
    }
}
