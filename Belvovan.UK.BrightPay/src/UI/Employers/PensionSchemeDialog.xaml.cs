/*
 * Builds the dialog from its markup and adds nothing beyond InitializeComponent to
 * StateTrackingDialog.
 */
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.UI.Employers
{
    public partial class PensionSchemeDialog : Belvovan.UK.BrightPay.Controls.StateTrackingDialog
    {
        public PensionSchemeDialog()
        {
            InitializeComponent();
        }
    }
}
