using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.UI;

namespace Belvovan.UK.BrightPay.Controls
{
    /// <summary>
    /// Base class of the BrightPay windows and dialogs: gives them the open employer file's Entities
    /// (the main window is given its own; the others take their owner's, or the main window's) and
    /// runs the closing checks registered on it in order of priority.
    /// </summary>
    public class Window : System.Windows.Window
    {
        private readonly List<KeyValuePair<int, CancelEventHandler>> _closingHandlers = new List<KeyValuePair<int, CancelEventHandler>>();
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

        public Entities Entities
        {
            get
            {
                if (_entities != null || this is MainWindow) return _entities;
                return (Owner as Window)?.Entities ?? System.Windows.Application.Current?.Windows.OfType<MainWindow>().FirstOrDefault()?.Entities;
            }
            set { _entities = value; }
        }

        /// <summary>
        /// Runs <paramref name="handler"/> when the window is closing, lower priorities first; once
        /// one cancels the close, the later ones are not run.
        /// </summary>
        public void AddPrioritisedClosingHandler(int priority, CancelEventHandler handler)
        {
            _closingHandlers.Add(new KeyValuePair<int, CancelEventHandler>(priority, handler));
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            foreach (var handler in _closingHandlers.OrderBy(h => h.Key).Select(h => h.Value).ToList())
            {
                handler(this, e);
                if (e.Cancel) return;
            }
            base.OnClosing(e);
        }
    }
}
