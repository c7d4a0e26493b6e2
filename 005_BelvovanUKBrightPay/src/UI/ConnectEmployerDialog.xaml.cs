using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.UK.BrightPay.UI
{
    /// <summary>
    /// Shown when the open employer (the cloud context) is to be linked to BrightPay Connect for
    /// the tax year.
    /// </summary>
    public partial class ConnectEmployerDialog
    {
        public ConnectEmployerDialog(IContext context)
        {
            DataContext = context;
            InitializeComponent();
        }
    }
}
