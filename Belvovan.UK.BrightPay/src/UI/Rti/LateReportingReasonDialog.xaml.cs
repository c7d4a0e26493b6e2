/*
 * Modal WPF dialog for choosing a late-reporting reason: a clicked button whose data context is a
 * reason-to-text pair stores that reason and closes with a true result, while any other button or
 * Cancel closes with false.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Rti
{
    /// <summary>
    /// Interaction logic for LateReportingReasonDialog.xaml
    /// </summary>
    public partial class LateReportingReasonDialog
    {
        public LateReportingReason LateReportingReason { get; set; }

        public LateReportingReasonDialog()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs args)
        {
            // The routed event's Source is the clicked element, whose DataContext is the pair it
            // is bound to.
            var keyValuePair = ((FrameworkElement)args.Source).DataContext;
            if (keyValuePair is KeyValuePair<LateReportingReason, string> reason)
            {
                // The property changes only on this path, so after a false result it keeps its
                // earlier value.
                LateReportingReason = reason.Key;
                DialogResult = true;
            }
            else
            {
                DialogResult = false;
            }

            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = false;
            Close();
        }
    }
}
