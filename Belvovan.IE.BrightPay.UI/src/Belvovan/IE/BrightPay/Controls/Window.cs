using System.Windows;
using Belvovan.IE.BrightPay.Data;

namespace Belvovan.IE.BrightPay.Controls
{
    /// <summary>
    /// Base class of the IE windows and dialogs: gives them the open employer file's Entities.
    /// A window given no Entities takes its owner's, and at the top the main window's.
    /// </summary>
    public class Window : System.Windows.Window
    {
        private Entities _entities;

        public Entities Entities
        {
            get
            {
                if (_entities != null)
                {
                    return _entities;
                }

                var owner = Owner as Window;

                if (owner != null)
                {
                    return owner.Entities;
                }

                var mainWindow = Application.Current?.MainWindow as Window;

                return mainWindow == this ? null : mainWindow?.Entities;
            }
            set { _entities = value; }
        }
    }
}
