using System.Data.Entity.Core.Objects;
using System.Windows.Input;
using System.Windows.Threading;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.UI;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.Controls
{
    /// <summary>
    /// A <see cref="Belvovan.Windows.Controls.StateTrackingUserControl"/> whose source is the open
    /// employer file: saving commits the Entities of the main window, reverting drops their changes.
    /// </summary>
    public class StateTrackingUserControl : Belvovan.Windows.Controls.StateTrackingUserControl
    {
        private Entities _entities;
        public Entities Entities => _entities ?? (_entities = this.FindWindow<MainWindow>()?.Entities);

        public StateTrackingUserControl()
        {
            DefaultDialogTitle = "BrightPay 2025/26";
        }

        public override bool IsSourceChanged()
        {
            return Entities.HasChanges(false);
        }

        public override void CommitToSource()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            Dispatcher.Invoke(() =>
            {
                ((ObjectContext)Entities).SaveChanges();
                Mouse.OverrideCursor = null;
            }, DispatcherPriority.Normal);
        }

        public override void RevertFromSource()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            Dispatcher.Invoke(() =>
            {
                Entities.RevertAllChanges();
                Mouse.OverrideCursor = null;
            }, DispatcherPriority.Normal);
        }
    }
}
