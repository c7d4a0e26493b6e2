using System.Windows.Controls;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls
{
    /// <summary>
    /// Interaction logic for MustReenrolControl.xaml
    /// </summary>
    public partial class MustReenrolControl : StatusWithEnrolOrExemptActionsControl
    {
        #region Constructor

        /// <summary>
        /// Initialize the xaml changes.
        /// </summary>
        public MustReenrolControl()
        {
            // The base constructor has already run by this point, so the Loaded handler is hooked
            // before the XAML content is built here.
            InitializeComponent();
        }

        #endregion
    }
}
