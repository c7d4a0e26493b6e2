using System.Data.Entity.Core.Objects;
using System.Windows.Input;
using System.Windows.Threading;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.UI;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.Controls
{
    /// <summary>
    /// Base class for controls and windows that track changes
    /// in their Entities and can revert to that state when required.
    /// Also sets default Window title. This class takes some of the work
    /// out of having to enable close detection and revert things in each
    /// Window by providing units of functionality and by tapping the original source.
    /// </summary>
    public class BindingStateTrackingUserControl : Windows.Controls.BindingStateTrackingUserControl
    {
        /// <summary>
        /// Cached only once the lookup returns a store; while no MainWindow is found, Entities
        /// stays null and the lookup is retried on the next access.
        /// </summary>
        private Entities _entities;
        public Entities Entities =>
            // ReSharper disable once ConstantNullCoalescingCondition
            _entities ?? (_entities = this.FindWindow<MainWindow>()?.Entities);

        public BindingStateTrackingUserControl()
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
            // Invoke waits for the delegate, so callers see the save finished when this returns.
            Dispatcher.Invoke(() =>
            {
                ((ObjectContext)Entities).SaveChanges();
                // Cleared only after the save completes, so the wait cursor covers the whole save.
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
