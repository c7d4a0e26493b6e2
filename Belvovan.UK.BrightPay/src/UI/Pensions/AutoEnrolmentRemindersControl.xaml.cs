namespace Belvovan.UK.BrightPay.UI.Pensions
{
    /// <summary>
    /// Interaction logic for <see cref="AutoEnrolmentRemindersControl"/>.
    /// </summary>
    public partial class AutoEnrolmentRemindersControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AutoEnrolmentRemindersControl"/> class.
        /// </summary>
        public AutoEnrolmentRemindersControl()
        {
            // All layout and bindings come from the XAML; there is no other code-behind logic.
            InitializeComponent();
        }
    }
}
