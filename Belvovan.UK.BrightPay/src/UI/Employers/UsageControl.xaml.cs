using System.Windows.Controls;

namespace Belvovan.UK.BrightPay.UI.Employers
{
    /// <summary>
    /// Lists the employees that use the item in the data context (a pension scheme or a holiday
    /// fund).
    /// </summary>
    public partial class UsageControl : UserControl
    {
        public UsageControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the list again from the data context, so changes made since it was shown appear.
        /// </summary>
        public void Refresh()
        {
            _listBox.GetBindingExpression(ItemsControl.ItemsSourceProperty)?.UpdateTarget();
            _listBox.Items.Refresh();
        }
    }
}
