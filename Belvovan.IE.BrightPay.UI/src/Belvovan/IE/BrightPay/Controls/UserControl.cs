using System.Windows;
using Belvovan.IE.BrightPay.Data;
using Belvovan.Windows;

namespace Belvovan.IE.BrightPay.Controls
{
    /// <summary>
    /// Base class of the IE screens: gives them the Entities of the window they are shown in,
    /// or of the main window when they sit in a popup or another kind of window.
    /// </summary>
    public class UserControl : System.Windows.Controls.UserControl
    {
        public Entities Entities
        {
            get { return this.FindWindow<Window>()?.Entities ?? (Application.Current?.MainWindow as Window)?.Entities; }
        }
    }
}
