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

        /// <summary>The window the element is shown in (as Window.GetWindow).</summary>
        protected static System.Windows.Window GetWindow(System.Windows.DependencyObject dependencyObject)
        {
            return System.Windows.Window.GetWindow(dependencyObject);
        }
    }
}
