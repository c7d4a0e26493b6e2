using System.Windows.Controls;

namespace Belvovan.Windows.Controls
{
    /// <summary>
    /// The bar of navigation buttons along the top of a screen.
    /// </summary>
    public class NavigationPanel : WrapPanel
    {
    }
}
