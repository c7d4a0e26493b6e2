using System.ComponentModel;

namespace Belvovan.Windows.Controls
{
    /// <summary>
    /// Raised around a save or revert: whether the record is new and whether its screen is closing.
    /// </summary>
    public class StateTrackingEventArgs : CancelEventArgs
    {
        public bool IsAdd { get; private set; }

        public bool IsClosing { get; private set; }

        public StateTrackingEventArgs(bool isAdd, bool isClosing)
        {
            IsAdd = isAdd;
            IsClosing = isClosing;
        }
    }
}
