using Belvovan.UK.BrightContracts.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightContracts.Controls
{
    /// <summary>
    /// Base class of the screens that edit the open data file and ask to save or revert their
    /// changes: the source they track is the window's Entities. Controls inside it report edits
    /// the bindings do not see (e.g. a note added to a list) through OnDataContextChanged.
    /// </summary>
    public class BindingStateTrackingUserControl : Belvovan.Windows.Controls.StateTrackingUserControl
    {
        public Entities Entities => this.FindWindow<Window>()?.Entities;

        public void OnDataContextChanged()
        {
            OnValueChanged(true);
        }

        public override bool IsSourceChanged()
        {
            return Entities.HasChanges();
        }

        public override void CommitToSource()
        {
            Entities.SaveChanges();
        }

        public override void RevertFromSource()
        {
            Entities.RevertAllChanges();
        }
    }
}
