using Belvovan.Windows;

namespace Belvovan.IE.BrightPay.UI
{
    /// <summary>
    /// The spinner shown while a document is being built.
    /// </summary>
    public partial class LoadingControl
    {
        public LoadingControl()
        {
            lock (Locks.LoadComponentLock)
            {
                InitializeComponent();
            }
        }
    }
}
