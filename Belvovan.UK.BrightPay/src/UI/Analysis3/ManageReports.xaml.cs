/*
 * Lists the saved payslip reports sorted by name and deletes one after the user confirms. The list
 * is built once, when the window loads, in an ObservableCollection behind a CollectionViewSource.
 * Deleted reports leave the list only through the DeletingPayslipReport event, which the window
 * subscribes to on load and unsubscribes from on close.
 */
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Windows.Data;
using System.Windows.Input;
using System.Linq;

namespace Belvovan.UK.BrightPay.UI.Analysis3
{
    public partial class ManageReportsDialog : Belvovan.UK.BrightPay.Controls.Window
    {
        public ManageReportsDialog()
        {
            InitializeComponent();
        }
        #region Properties

        /// <summary>
        /// Stays null until Window_Loaded runs; its Source is the collection the delete handler
        /// casts back and edits.
        /// </summary>
        public CollectionViewSource ViewSource { get; private set; }

        #endregion

        #region Event Handlers

        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs args)
        {
            // Detaching the handler means the list is built and the event subscribed only once,
            // even if Loaded fires again.
            Loaded -= Window_Loaded;

            Entities.DeletingPayslipReport += Entities_DeletingPayslipReport;
            
            ViewSource = new CollectionViewSource { Source = new ObservableCollection<PayslipReport>(Entities.PayslipReports.Where(e => e.IsSaved)) };
            ViewSource.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
            ItemsControl.ItemsSource = ViewSource.View;
        }

        private void Window_Closed(object sender, EventArgs args)
        {
            // Without this the closed window would keep reacting to report deletions.
            Entities.DeletingPayslipReport -= Entities_DeletingPayslipReport;
        }

        private void Entities_DeletingPayslipReport(object sender, Belvovan.Utilities.ItemEventArgs<PayslipReport> args)
        {
            // Invoke edits the collection on the thread that owns this window, whichever thread
            // raised the event.
            Dispatcher.Invoke(new Action(() =>
            {
                ((ObservableCollection<PayslipReport>)ViewSource.Source).Remove(args.Item);
                ViewSource.View.Refresh();
            }));
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs args)
        {
            YesNoDialog dialog = new YesNoDialog
            {
                Owner = this,
                Title = "BrightPay 2012/13",
                Message = "Are you sure you want to delete this report?",
                AdditionalInformation = "This action cannot be undone."
            };

            if (dialog.ShowDialog() != true)
            {
                return;
            }

            // Each row's button carries its report as DataContext; this handler leaves the list
            // alone, and the list changes only through the deletion event.
            PayslipReport report = (PayslipReport) ((System.Windows.Controls.Button) sender).DataContext;
            report.Delete();
            Entities.SaveChanges();
        }

        #endregion

        #region Command Event Handlers

        private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            Close();
        }

        #endregion
    }
}
