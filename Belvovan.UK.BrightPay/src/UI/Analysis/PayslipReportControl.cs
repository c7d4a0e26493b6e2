using System;
using System.Data;
using System.Linq;
using System.Timers;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using Belvovan.UK.BrightPay.Data;
using static Belvovan.UK.BrightPay.Data.Extensions;
using Belvovan.UK.BrightPay.Data.Reporting;
using Belvovan.Windows;
using static Belvovan.Windows.Extensions;

namespace Belvovan.UK.BrightPay.UI.Analysis
{
    /// <summary>
    /// A control that can be used to display a <see cref="Belvovan.UK.BrightPay.Data.PayslipReport"/> to the user.
    /// </summary>
    public class PayslipReportControl : DataReportControl
    {
        /// <summary>
        /// Gets the <see cref="PayslipReport"/> currently loaded.
        /// </summary>
        public PayslipReport Report
        {
            get
            {
                // This is null when DataContext is null, and the cast throws if DataContext is not
                // a PayslipReport.
                return (PayslipReport) this.DataContext;
            }
        }

        public PayslipReportControl()
        {
            this.IsTableNameVisible = true;
            this.HeaderContextMenu = new ContextMenu();
            this.HeaderContextMenu.Opened += (s, a) =>
            {
                // The menu must be opened on a ToggleButton, or this cast throws.
                ToggleButton toggleButton = (ToggleButton)((ContextMenu)s).PlacementTarget;

                // this is a trick to make it show as toggled while still showing as though it were clicked
                if (toggleButton.IsChecked == false)
                {
                    toggleButton.IsChecked = true;
                    toggleButton.RaiseEvent(new RoutedEventArgs(ToggleButton.CheckedEvent));
                }
            };
            this.HeaderContextMenu.Closed += (s, a) =>
            {
                ToggleButton toggleButton = (ToggleButton)((ContextMenu)s).PlacementTarget;

                // this is a trick to make it show as untoggled while still showing as though it were clicked
                if (toggleButton.IsChecked == true)
                {
                    toggleButton.IsChecked = false;
                    toggleButton.RaiseEvent(new RoutedEventArgs(ToggleButton.UncheckedEvent));
                }
            };

            MenuItem ascendingOrderMenuItem = new MenuItem() { Header = "Order Ascending" };
            ascendingOrderMenuItem.Click += (s, a) =>
                {
                    // This walks from the clicked item to its ContextMenu, then to the header
                    // toggle it was opened on, then up to that header's HeaderCell. ColumnId.Value
                    // throws if the cell has no column id.
                    SetOrderColumn(((MenuItem)a.Source).FindAncestor<ContextMenu>().PlacementTarget.FindAncestor<HeaderCell>().ColumnId.Value, OrderDirection.Ascending);
                };
            this.HeaderContextMenu.Items.Add(ascendingOrderMenuItem);

            MenuItem descendingOrderMenuItem = new MenuItem() { Header = "Order Descending" };
            descendingOrderMenuItem.Click += (s, a) =>
                {
                    SetOrderColumn(((MenuItem)a.Source).FindAncestor<ContextMenu>().PlacementTarget.FindAncestor<HeaderCell>().ColumnId.Value, OrderDirection.Descending);
                };
            this.HeaderContextMenu.Items.Add(descendingOrderMenuItem);

            this.HeaderContextMenu.Items.Add(new Separator());

            MenuItem removeFromReportMenuItem = new MenuItem() { Header = "Remove From Report" };
            removeFromReportMenuItem.Click += (s, a) =>
                {
                    RemoveColumn(((MenuItem)a.Source).FindAncestor<ContextMenu>().PlacementTarget.FindAncestor<HeaderCell>().ColumnId.Value);
                };
            this.HeaderContextMenu.Items.Add(removeFromReportMenuItem);
        }

        /// <summary>
        /// Builds the report in memory and displays it on the screen.
        /// </summary>
        public void BuildReport()
        {
            // Lock the window before the thread starts so no further header menu clicks can queue
            // another save and rebuild while this one runs.
            this.FindWindow<MainWindow>().IsBusy = true;
            this.IsLoadingReport = true;

            // Read Entities and Report here on the UI thread before the worker starts, so the
            // thread only uses these captured values.
            Entities dataContext = Entities;
            PayslipReport report = Report;

            new Thread(new ThreadStart(() =>
            {
                // This saves the pending edits made by SetOrderColumn and RemoveColumn, such as
                // cleared priorities or a deleted association, before the report is rebuilt.
                dataContext.SaveChanges();

                Title = report.Name;
                DataSet = report.GetDataSet();

                // Rendering and unlocking run back on the dispatcher at Background priority. The
                // interface is unlocked only after RenderOnScreen has run.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    RenderOnScreen();
                    this.IsLoadingReport = false;
                    this.FindWindow<MainWindow>().IsBusy = false;
                }), System.Windows.Threading.DispatcherPriority.Background);
            })).Start();
        }

        /// <summary>
        /// Sets the primary order column for the report and the direction of the ordering then rebuilds it.
        /// </summary>
        /// <param name="columnId">The Id of the <see cref="PayslipReportColumn"/> being sorted.</param>
        /// <param name="orderDirection">The direction to sort the data - ascending or descending.</param>
        public void SetOrderColumn(long columnId, OrderDirection orderDirection)
        {
            PayslipReportColumnAssociation columnAssociation =
                Report.ColumnAssociations.FirstOrDefault(e => e.PayslipReportColumnId == columnId);

            // An id with no matching association changes nothing and does not trigger a rebuild.
            if (columnAssociation != null)
            {
                // make sure to remove the order priority from all columns
                foreach (var association in 
                    Report.ColumnAssociations.Where(e => e.Id != columnAssociation.Id && e.ResultsOrderPriority.HasValue).ToList())
                {
                    association.ResultsOrderPriority = null;
                }

                // Priority 1 makes this the primary order column.
                columnAssociation.ResultsOrderPriority = 1;
                // Any direction other than Descending is stored as a normal, non-reversed order.
                columnAssociation.IsReverseResultsOrder = orderDirection == OrderDirection.Descending;
                BuildReport();
            }
        }

        /// <summary>
        /// Removes the specified column from the report and rebuilds it.
        /// </summary>
        /// <param name="columnId">The Id of the <see cref="PayslipReportColumn"/> being removed.</param>
        public void RemoveColumn(long columnId)
        {
            PayslipReportColumnAssociation columnAssociation =
                Report.ColumnAssociations.FirstOrDefault(e => e.PayslipReportColumnId == columnId);

            // An id with no matching association changes nothing and does not trigger a rebuild.
            if (columnAssociation != null)
            {
                // The association is only marked for deletion here. It is removed from the
                // database when BuildReport calls SaveChanges.
                Entities.DeleteObject(columnAssociation);
                BuildReport();
            }
        }
    }
}
