using System;

namespace Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment
{
    /// <summary>
    /// The automatic enrolment status of a payslip (the data context) in a window of its own.
    /// </summary>
    public partial class AutoEnrolmentDialog
    {
        /// <summary>
        /// Takes the main screen to a path (the dialog closes once a status control navigates
        /// away from the payslip).
        /// </summary>
        public Action<string> NavigateCallback { get; set; }

        public AutoEnrolmentDialog()
        {
            InitializeComponent();
        }
    }
}
