using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.Controls
{
    /// <summary>
    /// Base class of the BrightPay screens: gives them the Entities of the window they are shown in.
    /// </summary>
    public class UserControl : System.Windows.Controls.UserControl
    {
        public Entities Entities => this.FindWindow<Window>()?.Entities;
    }
}
