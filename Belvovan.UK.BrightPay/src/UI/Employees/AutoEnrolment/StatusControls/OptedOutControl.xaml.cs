using System.Windows.Controls;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls
{
    /// <summary>
    /// Interaction logic for OptedOutControl.xaml
    /// </summary>
    public partial class OptedOutControl : StatusWithReassessActionsControl
    {
        #region Constructor

        /// <summary>
        /// Initialize the xaml changes.
        /// </summary>
        public OptedOutControl()
        {
            // The base constructor runs before this, hooking Loaded, so the panel marks itself
            // visible after loading.
            InitializeComponent();
        }

        #endregion
    }
}
