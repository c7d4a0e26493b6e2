using System.Windows.Controls;

namespace Belvovan.UK.BrightPay.UI
{
    /// <summary>
    /// Shown in the main window while the employer file loads; the window removes it once the
    /// main screen has loaded.
    /// </summary>
    public partial class LoadingControl : UserControl
    {
        public LoadingControl()
        {
            InitializeComponent();
        }
    }
}
