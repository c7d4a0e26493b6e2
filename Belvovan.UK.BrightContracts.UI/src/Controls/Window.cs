using System.Linq;
using System.Windows;
using Belvovan.UK.BrightContracts.Data;
using Belvovan.UK.BrightContracts.UI;

namespace Belvovan.UK.BrightContracts.Controls
{
    /// <summary>
    /// Base class of the Bright Contracts windows and dialogs: gives them the open data file's
    /// Entities. The main window is given its Entities; the others take the main window's.
    /// </summary>
    public class Window : System.Windows.Window
    {
        private Entities _entities;
        private FrameworkElement _ownerControl;

        /// <summary>The screen that opened the dialog; the dialog is owned by its window.</summary>
        public FrameworkElement OwnerControl
        {
            get { return _ownerControl; }
            set
            {
                _ownerControl = value;
                Owner = GetWindow(value);
            }
        }

        /// <summary>
        /// Set while the window works on something the user waits for: it shows the wait cursor.
        /// </summary>
        public static readonly DependencyProperty IsWaitingProperty = DependencyProperty.Register("IsWaiting", typeof(bool), typeof(Window),
            new PropertyMetadata(false, (d, a) => ((Window) d).Cursor = (bool) a.NewValue ? System.Windows.Input.Cursors.Wait : null));

        public bool IsWaiting
        {
            get { return (bool) GetValue(IsWaitingProperty); }
            set { SetValue(IsWaitingProperty, value); }
        }

        public Entities Entities
        {
            get { return _entities ?? (this is MainWindow ? null : System.Windows.Application.Current.Windows.OfType<MainWindow>().FirstOrDefault()?.Entities); }
            set { _entities = value; }
        }
    }
}
