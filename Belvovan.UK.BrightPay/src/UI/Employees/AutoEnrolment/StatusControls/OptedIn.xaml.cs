using System.Windows.Controls;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls
{
    /// <summary>
    /// Interaction logic for OptedInControl.xaml
    /// </summary>
    public partial class OptedInControl : StatusWithEnrolledActionsControl
    {
        #region Constructor

        /// <summary>
        /// Initialize the xaml changes.
        /// </summary>
        public OptedInControl()
        {
            // The base constructor runs first and hooks Loaded, so the panel still marks itself
            // visible once loaded.
            InitializeComponent();
        }

        #endregion
    }
}
