using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.Controls
{
    /// <summary>
    /// Lists the errors HMRC's gateway returned for a submission.
    /// </summary>
    public partial class GatewayErrorsDialog
    {
        public GatewayErrorsDialog(IEnumerable<GatewayError> errors)
        {
            DataContext = errors.ToList();
            InitializeComponent();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs args)
        {
            Close();
        }
    }
}
