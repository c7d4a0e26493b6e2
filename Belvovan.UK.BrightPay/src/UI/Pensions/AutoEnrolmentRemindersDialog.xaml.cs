using System.Windows;
using System.Windows.Input;

namespace Belvovan.UK.BrightPay.UI.Pensions
{
    /// <summary>
    /// Interaction logic for <see cref="AutoEnrolmentRemindersDialog"/>.
    /// </summary>
    public partial class AutoEnrolmentRemindersDialog
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AutoEnrolmentRemindersDialog" /> class.
        /// </summary>
        public AutoEnrolmentRemindersDialog()
        {
            InitializeComponent();
        }

        private void Save_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Commits the pending reminder edits before closing.
            Entities.SaveChanges();

            Close();
        }

        private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // Discards every pending change, so closing without Save keeps nothing that was
            // edited.
            Entities.RevertAllChanges();

            Close();
        }
    }
}
