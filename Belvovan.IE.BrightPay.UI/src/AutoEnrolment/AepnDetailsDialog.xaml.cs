using Belvovan.IE.BrightPay.Data;

namespace Belvovan.IE.BrightPay.UI.AutoEnrolment
{
    /// <summary>
    /// Shows one AEPN: its summary and the JSON it came in.
    /// </summary>
    public partial class AepnDetailsDialog
    {
        public AepnDetailsDialog(Aepn aepn)
        {
            InitializeComponent();

            Title = string.Format("AEPN - {0}", aepn.GetEmployeeFullName());
            _aepnDetailsControl.DataContext = aepn;
        }
    }
}
