namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment.StatusControls
{
    /// <summary>
    /// Interaction logic for OverAgeControl.xaml
    /// </summary>
    public partial class OverAgeControl : StatusControl
    {
        #region Constructor

        /// <summary>
        /// Initialize the xaml changes.
        /// </summary>
        public OverAgeControl()
        {
            // The base constructor hooks Loaded before this XAML content loads.
            InitializeComponent();
        }

        #endregion
    }
}
