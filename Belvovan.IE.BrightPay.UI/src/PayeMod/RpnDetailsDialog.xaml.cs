using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Data.Documents;

namespace Belvovan.IE.BrightPay.UI.PayeMod
{
    /// <summary>
    /// Shows one RPN as Revenue sent it.
    /// </summary>
    public partial class RpnDetailsDialog
    {
        public RpnDetailsDialog(Rpn rpn)
        {
            DataContext = rpn;
            Title = string.Format("RPN - {0}", rpn.GetEmployeeFullName());

            InitializeComponent();

            if (rpn.ResponseJson != null)
            {
                _documentControl.DataContext = new JsonDocument(rpn.ResponseJson);
            }
        }
    }
}
