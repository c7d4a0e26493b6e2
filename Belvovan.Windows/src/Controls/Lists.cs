using System.Windows.Controls;

namespace Belvovan.Windows.Controls
{
    /// <summary>
    /// The list box used for master lists (e.g. notes, logs) beside a detail panel.
    /// </summary>
    public class BrightListBox : ListBox
    {
    }

    /// <summary>
    /// An items control whose items take the style set in ItemContainerStyle.
    /// </summary>
    public class ItemsControlWithContainerStyle : ItemsControl
    {
    }
}
