using System.Windows;

namespace Belvovan.Windows.Controls
{
    /// <summary>
    /// A dialog holding a <see cref="StateTrackingUserControl"/>: saving the record closes it with
    /// a true result and reverting with a false one.
    /// </summary>
    public class StateTrackingDialog : Window
    {
    }
}
