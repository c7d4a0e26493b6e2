using Belvovan.IE.BrightContracts.Data;
using Belvovan.IE.BrightContracts.UI;
using Belvovan.Windows;

namespace Belvovan.IE.BrightContracts.Controls
{
    /// <summary>
    /// Base class of the Bright Contracts screens: gives them the Entities of the window they are shown in.
    /// </summary>
    public class UserControl : System.Windows.Controls.UserControl
    {
        public Entities Entities => this.FindWindow<Window>()?.Entities;
    }
}
