using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.Utilities.Documents.Email;

namespace Belvovan.UK.BrightPay.UI
{
    /// <summary>
    /// Lets the user remove saved e-mail recipients. The list edited is a copy; on OK the caller
    /// takes it from <see cref="ViewSource"/>.
    /// </summary>
    public partial class SavedEmailRecipientsDialog
    {
        public CollectionViewSource ViewSource { get; }

        public SavedEmailRecipientsDialog(IEnumerable<RecentEmailRecipient> recipients)
        {
            ViewSource = new CollectionViewSource { Source = new ObservableCollection<RecentEmailRecipient>(recipients) };
            ViewSource.SortDescriptions.Add(new SortDescription("Address", ListSortDirection.Ascending));
            InitializeComponent();
        }

        private void Delete_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (args.Parameter is RecentEmailRecipient recipient)
                ((ObservableCollection<RecentEmailRecipient>)ViewSource.Source).Remove(recipient);
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = true;
            Close();
        }
    }
}
