using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls
{
    /// <summary>
    /// Enrolled employee status control
    /// </summary>
    public partial class EnrolledControl : StatusWithEnrolledActionsControl
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public EnrolledControl()
            : base()
        {
            // The enrolled actions come from the base constructor, which runs before this builds
            // the panel's XAML.
            InitializeComponent();
        }
    }
}
