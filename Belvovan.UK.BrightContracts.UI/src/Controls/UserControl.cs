using Belvovan.UK.BrightContracts.Data;
using Belvovan.UK.BrightContracts.UI;
using Belvovan.Windows;

namespace Belvovan.UK.BrightContracts.Controls
{
    /// <summary>
    /// Base class of the Bright Contracts screens: gives them the Entities of the window they are shown in.
    /// </summary>
    public class UserControl : System.Windows.Controls.UserControl
    {
        public Entities Entities => this.FindWindow<Window>()?.Entities;
    }
}
