/*
 * Shows the auto enrolment payroll notification updates for one pay period that can still be
 * applied. It also lists the notifications already actioned and the employees whose notifications
 * are ignored or excluded, and lets the user apply a chosen subset of the pending updates. The
 * constructor wraps four empty observable collections in view sources with employee ordering, and
 * Window_Loaded fills them from the period. After loading or applying, the count and selection
 * properties the XAML binds to are recomputed. Those properties change only through their Update
 * methods, so any edit to a collection must be followed by the matching call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.IE.BrightPay.Controls;
using Belvovan.IE.BrightPay.Data;
using Belvovan.Windows;

namespace Belvovan.IE.BrightPay.UI.AutoEnrolment {
    public partial class UpdateFromAepnsDialog : Belvovan.IE.BrightPay.Controls.Window {
        public static readonly DependencyProperty NumberOfUpdateFieldActionPreviewsProperty =
            DependencyProperty.Register("NumberOfUpdateFieldActionPreviews", typeof(int), typeof(UpdateFromAepnsDialog));

        /// <summary>
        /// Number of pending previews, refreshed only by UpdateNumberOfUpdateFieldActionPreviews;
        /// Window_Loaded treats zero here as a reason to open on the actioned tab.
        /// </summary>
        public int NumberOfUpdateFieldActionPreviews {
            get => (int)GetValue(NumberOfUpdateFieldActionPreviewsProperty);
            set => SetValue(NumberOfUpdateFieldActionPreviewsProperty, value);
        }

        public static readonly DependencyProperty NumberOfActionedAepnsProperty =
            DependencyProperty.Register("NumberOfActionedAepns", typeof(int), typeof(UpdateFromAepnsDialog));

        public int NumberOfActionedAepns {
            get => (int)GetValue(NumberOfActionedAepnsProperty);
            set => SetValue(NumberOfActionedAepnsProperty, value);
        }

        public static readonly DependencyProperty NumberOfIgnoredEmployeesProperty =
            DependencyProperty.Register("NumberOfIgnoredEmployees", typeof(int), typeof(UpdateFromAepnsDialog));

        public int NumberOfIgnoredEmployees {
            get => (int)GetValue(NumberOfIgnoredEmployeesProperty);
            set => SetValue(NumberOfIgnoredEmployeesProperty, value);
        }

        public static readonly DependencyProperty NumberOfExcludedEmployeesProperty =
            DependencyProperty.Register("NumberOfExcludedEmployees", typeof(int), typeof(UpdateFromAepnsDialog));

        public int NumberOfExcludedEmployees {
            get => (int)GetValue(NumberOfExcludedEmployeesProperty);
            set => SetValue(NumberOfExcludedEmployeesProperty, value);
        }

        public static readonly DependencyProperty HasUpdateFieldSelectionProperty =
            DependencyProperty.Register("HasUpdateFieldSelection", typeof(bool), typeof(UpdateFromAepnsDialog));

        /// <summary>
        /// True when at least one pending preview is ticked; recomputed after loading, select all
        /// or none, a checkbox edit and applying updates.
        /// </summary>
        public bool HasUpdateFieldSelection {
            get => (bool)GetValue(HasUpdateFieldSelectionProperty);
            set => SetValue(HasUpdateFieldSelectionProperty, value);
        }

        public static readonly DependencyProperty IsAllPayslipsFinalisedProperty =
            DependencyProperty.Register("IsAllPayslipsFinalised", typeof(bool), typeof(UpdateFromAepnsDialog));

        /// <summary>
        /// Set only by the constructor when a period is given, from whether the period has no open
        /// payslips; otherwise it keeps its false default.
        /// </summary>
        public bool IsAllPayslipsFinalised {
            get => (bool)GetValue(IsAllPayslipsFinalisedProperty);
            set => SetValue(IsAllPayslipsFinalisedProperty, value);
        }

        private readonly Period _period;
        private readonly string _initialSelectedTab;

        public CollectionViewSource AepnUpdateFieldActionPreviewsViewSource { get; set; }

        public CollectionViewSource ActionedAepnsViewSource { get; set; }

        public CollectionViewSource IgnoredEmployeesViewSource { get; set; }

        public CollectionViewSource ExcludedEmployeesViewSource { get; set; }

        /// <summary>
        /// Passes a null period, which skips the title and IsAllPayslipsFinalised setup so both
        /// keep their defaults.
        /// </summary>
        public UpdateFromAepnsDialog() : this(null) {
        }

        public UpdateFromAepnsDialog(Period period, string selectedTab = null) {
            _period = period;

            if(_period != null) {
                // The d MMMM yyyy format gives the day without a leading zero, the full month name
                // and a four-digit year after the period type name and number.
                Title = string.Format("Update From Auto Enrolment Payroll Notifications (AEPNs) - {0} {1} (Ending {2:d MMMM yyyy})",
                    _period.Type.Name,
                    _period.Number,
                    _period.EndDate);

                IsAllPayslipsFinalised = _period.NumberOfOpenPayslips == 0;
            }
            _initialSelectedTab = selectedTab;

            // Setup data bindings

            AepnUpdateFieldActionPreviewsViewSource = new CollectionViewSource { Source = new ObservableCollection<AepnUpdateFieldActionPreview>() };
            // The prefix is the property path from each preview to its employee, so the shared
            // ordering can be applied to previews; the Field sort is appended after that ordering.
            App.ApplyEmployeeOrderingMethod(AepnUpdateFieldActionPreviewsViewSource, "Payslip.Employee.");
            AepnUpdateFieldActionPreviewsViewSource.SortDescriptions.Add(new SortDescription("Field", ListSortDirection.Ascending));

            ActionedAepnsViewSource = new CollectionViewSource { Source = new ObservableCollection<Aepn>() };
            App.ApplyEmployeeOrderingMethod(ActionedAepnsViewSource, "Employee.");

            IgnoredEmployeesViewSource = new CollectionViewSource { Source = new ObservableCollection<Employee>() };
            App.ApplyEmployeeOrderingMethod(IgnoredEmployeesViewSource);

            ExcludedEmployeesViewSource = new CollectionViewSource { Source = new ObservableCollection<Employee>() };
            App.ApplyEmployeeOrderingMethod(ExcludedEmployeesViewSource);

            // The view sources are plain properties, so they are created before
            // InitializeComponent, where the XAML bindings first read them.
            InitializeComponent();
        }

        // Event handling

        private void Window_Loaded(object sender, RoutedEventArgs args) {
            // Unsubscribing makes the load run once, so the collections are not filled twice if
            // the window is loaded again.
            Loaded -= Window_Loaded;

            var aepnActionPreviews = _period.GetAepnActionPreviews();
            // Only previews not yet applied are listed, and each one starts ticked, so the dialog
            // opens with every pending update selected.
            foreach(var aepnActionPreview in aepnActionPreviews)
                if(!aepnActionPreview.IsApplied) {
                    aepnActionPreview.IsSelected = true;
                    if(aepnActionPreview != null) ((ObservableCollection<AepnUpdateFieldActionPreview>)AepnUpdateFieldActionPreviewsViewSource.Source).Add(aepnActionPreview);
                }

            foreach(var aepn in _period.GetActionedAepns()) ((ObservableCollection<Aepn>)ActionedAepnsViewSource.Source).Add(aepn);
            foreach(var employee in _period.GetEmployeesWithIgnoredAepns()) ((ObservableCollection<Employee>)IgnoredEmployeesViewSource.Source).Add(employee);
            foreach(var employee in _period.GetEmployeesExcludedFromAepns()) ((ObservableCollection<Employee>)ExcludedEmployeesViewSource.Source).Add(employee);

            // The collections raise nothing that updates these counts, so they are recomputed once
            // after all four are filled.
            UpdateNumberOfUpdateFieldActionPreviews();
            UpdateNumberOfActionedAepns();
            UpdateNumberOfIgnoredAepns();
            UpdateNumberOfExcludedEmployees();
            UpdateHasUpdateFieldSelection();

            // An explicit Actioned or Ignored request wins, compared case-sensitively; otherwise,
            // with 0 pending and 3 actioned the actioned tab opens, while 0 and 0 leaves the
            // default tab.
            if(string.Equals(_initialSelectedTab, "Actioned")) {
                _actionedAepnsTabItem.IsSelected = true;
            } else if(string.Equals(_initialSelectedTab, "Ignored")) {
                _ignoredAepnsTabItem.IsSelected = true;
            } else if(NumberOfUpdateFieldActionPreviews == 0 && NumberOfActionedAepns > 0) {
                _actionedAepnsTabItem.IsSelected = true;
            }
        }

        /// <summary>
        /// Acts only while the pending updates tab is selected; on any other tab the command does
        /// nothing.
        /// </summary>
        private void SelectAll_Executed(object sender, ExecutedRoutedEventArgs args) {
            if(_aepnUpdateFieldActionPreviewsTabItem.IsSelected) {
                foreach(var aepnUpdateFieldActionPreview in (ObservableCollection<AepnUpdateFieldActionPreview>)AepnUpdateFieldActionPreviewsViewSource.Source) aepnUpdateFieldActionPreview.IsSelected = true;
                UpdateHasUpdateFieldSelection();
            }
        }

        /// <summary>
        /// Mirror of SelectAll_Executed, clearing every tick on the pending updates tab only.
        /// </summary>
        private void SelectNone_Executed(object sender, ExecutedRoutedEventArgs args) {
            if(_aepnUpdateFieldActionPreviewsTabItem.IsSelected) {
                foreach(var aepnUpdateFieldActionPreview in (ObservableCollection<AepnUpdateFieldActionPreview>)AepnUpdateFieldActionPreviewsViewSource.Source) aepnUpdateFieldActionPreview.IsSelected = false;
                UpdateHasUpdateFieldSelection();
            }
        }

        private void AepnApplyUpdates_Executed(object sender, ExecutedRoutedEventArgs args) {
            args.Handled = true;

            // Snapshot of the ticked previews, taken before applying, so later changes to the
            // collection do not alter what is applied.
            var aepnUpdateFieldActionPreviews = ((ObservableCollection<AepnUpdateFieldActionPreview>)AepnUpdateFieldActionPreviewsViewSource.Source).Where(e => e.IsSelected).ToList();
            // With nothing ticked the user is told and the method returns before any write or
            // save.
            if(aepnUpdateFieldActionPreviews.Count == 0) {
                var errorMessageDialog = new MessageDialog {
                    Title = "BrightPay 2026",
                    Message = "Please select at least one update to apply.",
                    Owner = this,
                };
                errorMessageDialog.ShowDialog();
                return;
            }

            // Each preview applies its change to Entities, then a single SaveChanges commits them
            // together.
            foreach(var aepnUpdateFieldActionPreview in aepnUpdateFieldActionPreviews) aepnUpdateFieldActionPreview.Apply(Entities);
            Entities.SaveChanges();

            var informationMessageDialog = new MessageDialog() {
                Title = "BrightPay 2026",
                Message = string.Format("{0} update{1} been successfully applied.",
                    aepnUpdateFieldActionPreviews.Count,
                    aepnUpdateFieldActionPreviews.Count == 1 ? " has" : "s have"),
                Owner = this,
            };
            informationMessageDialog.ShowDialog();

            // Removes whichever previews now report IsApplied; ToList copies them first because
            // removing from the collection while enumerating it would throw.
            foreach(var aepnUpdateFieldActionPreview in ((ObservableCollection<AepnUpdateFieldActionPreview>)AepnUpdateFieldActionPreviewsViewSource.Source).Where(e => e.IsApplied).ToList()) ((ObservableCollection<AepnUpdateFieldActionPreview>)AepnUpdateFieldActionPreviewsViewSource.Source).Remove(aepnUpdateFieldActionPreview);
            // Re-reads the period's actioned notifications and appends only those not already
            // listed, so existing rows stay and none are duplicated.
            foreach(var aepn in _period.GetActionedAepns().Where(e => !((ObservableCollection<Aepn>)ActionedAepnsViewSource.Source).Contains(e))) ((ObservableCollection<Aepn>)ActionedAepnsViewSource.Source).Add(aepn);

            // The ignored and excluded lists are not touched here, so only these three values are
            // recomputed.
            UpdateNumberOfUpdateFieldActionPreviews();
            UpdateNumberOfActionedAepns();
            UpdateHasUpdateFieldSelection();
        }

        private void AepnViewDetails_Executed(object sender, ExecutedRoutedEventArgs args) {
            args.Handled = true;
            // The parameter is either a notification itself or a preview carrying one; any other
            // value, or null, returns without opening a dialog.
            var aepn = args.Parameter as Aepn ?? (args.Parameter as AepnUpdateFieldActionPreview)?.Aepn;
            if(aepn == null) return;

            var aepnDetailsDialog = new AepnDetailsDialog(aepn) {
                Owner = this,
            };
            aepnDetailsDialog.ShowDialog();
        }

        private void Cancel_Executed(object sender, ExecutedRoutedEventArgs args) {
            // Setting DialogResult to false makes ShowDialog return false to the caller.
            DialogResult = false;
            Close();
        }
        
        // Items controls

        private void UpdateFieldActionPreview_IsSelected_SourceUpdated(object sender, DataTransferEventArgs args) {
            args.Handled = true;

            var aepnUpdateFieldActionPreview = ((args.OriginalSource as FrameworkElement)?.DataContext as AepnUpdateFieldActionPreview);
            if(aepnUpdateFieldActionPreview == null) return;

            UpdateHasUpdateFieldSelection();
        }

        // View properties

        private void UpdateNumberOfUpdateFieldActionPreviews() {
            NumberOfUpdateFieldActionPreviews = ((ObservableCollection<AepnUpdateFieldActionPreview>)AepnUpdateFieldActionPreviewsViewSource.Source).Count;
        }

        private void UpdateNumberOfActionedAepns() {
            NumberOfActionedAepns = ((ObservableCollection<Aepn>)ActionedAepnsViewSource.Source).Count;
        }

        private void UpdateNumberOfIgnoredAepns() {
            NumberOfIgnoredEmployees = ((ObservableCollection<Employee>)IgnoredEmployeesViewSource.Source).Count;
        }

        private void UpdateNumberOfExcludedEmployees() {
            NumberOfExcludedEmployees = ((ObservableCollection<Employee>)ExcludedEmployeesViewSource.Source).Count;
        }

        private void UpdateHasUpdateFieldSelection() {
            // Any over an empty list gives false, so an empty pending list disables whatever binds
            // to this flag.
            HasUpdateFieldSelection = ((ObservableCollection<AepnUpdateFieldActionPreview>)AepnUpdateFieldActionPreviewsViewSource.Source).Any(e => e.IsSelected);
        }
    }

    /// <summary>
    /// Turns cell values into display text. Null gives an en dash, booleans Yes or No, enums their
    /// description and dates dd/MM/yyyy. Decimals become a percentage with group separators and up
    /// to four decimal places under the current culture: 1234.5 gives 1,234.5% and 5 gives 5% in an
    /// English culture. Strings and unmatched types pass through unchanged.
    /// </summary>
    internal class UpdateFromAepnsDialog_ValueConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if(value == null) return "–";
            if(value is decimal) return string.Format("{0:#,0.####}%", (decimal)value);
            if(value is bool) return (((bool)value) ? "Yes" : "No");
            if(value is string) return ((string)value);
            if(value is Enum) return Utilities.EnumUtilities.GetDescription((Enum)value);
            if(value is DateTime) return ((DateTime)value).ToString("dd/MM/yyyy");
            if(value is int) return ((int)value).ToString();
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // Returning null makes this converter usable only for one-way display.
            return null;
        }
    }
}
