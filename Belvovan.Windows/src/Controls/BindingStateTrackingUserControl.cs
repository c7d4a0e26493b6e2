using System.Windows.Data;

namespace Belvovan.Windows.Controls
{
    /// <summary>
    /// A <see cref="StateTrackingUserControl"/> that also counts as an edit every value its
    /// bindings write back to the record (bindings with NotifyOnSourceUpdated).
    /// </summary>
    public abstract class BindingStateTrackingUserControl : StateTrackingUserControl
    {
        protected BindingStateTrackingUserControl()
        {
            AddHandler(Binding.SourceUpdatedEvent, new System.EventHandler<DataTransferEventArgs>((sender, args) => OnValueChanged()));
        }

        /// <summary>
        /// Reports an edit the bindings do not see (e.g. an item added to a list of the record).
        /// </summary>
        public void OnDataContextChanged()
        {
            OnValueChanged(true);
        }
    }
}
