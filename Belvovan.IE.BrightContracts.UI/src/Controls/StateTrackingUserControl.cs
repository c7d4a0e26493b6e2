using Belvovan.IE.BrightContracts.Data;
using Belvovan.Windows;

namespace Belvovan.IE.BrightContracts.Controls
{
    /// <summary>
    /// Base class of the screens that edit the open data file and ask to save or revert their
    /// changes: the source they track is the window's Entities.
    /// </summary>
    public class StateTrackingUserControl : Belvovan.Windows.Controls.StateTrackingUserControl
    {
        public Entities Entities => this.FindWindow<Window>()?.Entities;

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
