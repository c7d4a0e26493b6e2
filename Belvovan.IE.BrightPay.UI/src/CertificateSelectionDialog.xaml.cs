/*
 * Shows the supplied certificates in a WPF dialog, sorted by expiry date, and hands the user's
 * choice back through Certificate, with DialogResult telling the caller whether one was picked.
 */
using Belvovan.IE.BrightPay.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace Belvovan.IE.BrightPay.UI
{
    public partial class CertificateSelectionDialog : Window
    {
        public Certificate Certificate { get; private set; }
        public CollectionViewSource ViewSource { get; set; }

        public CertificateSelectionDialog(IEnumerable<Certificate> certificates)
        {
            ViewSource = new CollectionViewSource { Source = certificates };
            // Descending order puts the certificate that expires latest first.
            ViewSource.SortDescriptions.Add(new SortDescription("ExpiryDate", ListSortDirection.Descending));

            InitializeComponent();
        }

        void Select_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            // A parameter that is not a Certificate yields null here while the result is still
            // true.
            Certificate = args.Parameter as Certificate;
            DialogResult = true;
            Close();
        }

        void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            // Cancelling clears any earlier choice.
            Certificate = null;
            DialogResult = false;
            Close();
        }
    }
}
