/*
 * Shows the changes that Revenue Payroll Notifications (RPNs) call for in a pay period, lets the
 * user pick and apply them, and also lists RPNs already actioned and employees whose RPNs were
 * ignored. The constructor picks the mode: with no period, the dialog only offers to add new
 * employees. Window_Loaded fills the four ObservableCollections behind the CollectionViewSources
 * once. After that, the apply commands change Entities, save, and take applied previews out of the
 * lists. The count and selection dependency properties are not tied to the collections, so the
 * Update* helpers must be called after every change to a collection or to a selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.IE.BrightPay.Controls;
using Belvovan.IE.BrightPay.Data;
using Belvovan.Windows;

namespace Belvovan.IE.BrightPay.UI.PayeMod
{
    public partial class UpdateFromRpnsDialog : Controls.Window
    {
        /// <summary>
        /// Registered as dependency properties, so setting a value raises change notification for
        /// bindings. IsAddNewEmployeesOnly is only set to true by the constructor when no period is
        /// given.
        /// </summary>
        public static readonly DependencyProperty IsAddNewEmployeesOnlyProperty = DependencyProperty.Register(nameof(IsAddNewEmployeesOnly), typeof(bool), typeof(UpdateFromRpnsDialog));
        /// <summary>
        /// These counts copy the Count of their collections. They change only when the matching
        /// Update* helper runs, so any code that adds or removes items must call that helper
        /// afterwards.
        /// </summary>
        public static readonly DependencyProperty NumberOfUpdateFieldActionPreviewsProperty = DependencyProperty.Register(nameof(NumberOfUpdateFieldActionPreviews), typeof(int), typeof(UpdateFromRpnsDialog));
        public static readonly DependencyProperty NumberOfAddEmployeeActionPreviewsProperty = DependencyProperty.Register(nameof(NumberOfAddEmployeeActionPreviews), typeof(int), typeof(UpdateFromRpnsDialog));
        public static readonly DependencyProperty NumberOfActionedRpnsProperty = DependencyProperty.Register(nameof(NumberOfActionedRpns), typeof(int), typeof(UpdateFromRpnsDialog));
        public static readonly DependencyProperty NumberOfIgnoredRpnsProperty = DependencyProperty.Register(nameof(NumberOfIgnoredRpns), typeof(int), typeof(UpdateFromRpnsDialog));
        /// <summary>
        /// True when at least one item in the matching preview collection has IsSelected set. It is
        /// worked out again after load, after select all or none, after an apply, and after each
        /// checkbox change.
        /// </summary>
        public static readonly DependencyProperty HasUpdateFieldSelectionProperty = DependencyProperty.Register(nameof(HasUpdateFieldSelection), typeof(bool), typeof(UpdateFromRpnsDialog));
        public static readonly DependencyProperty HasAddEmployeeSelectionProperty = DependencyProperty.Register(nameof(HasAddEmployeeSelection), typeof(bool), typeof(UpdateFromRpnsDialog));
        /// <summary>
        /// Set only in the constructor, to true when the period has zero open payslips. In
        /// employees-only mode it keeps the default, false.
        /// </summary>
        public static readonly DependencyProperty IsAllPayslipsFinalisedProperty = DependencyProperty.Register(nameof(IsAllPayslipsFinalised), typeof(bool), typeof(UpdateFromRpnsDialog));

        /// <summary>
        /// Null when the dialog is opened without a period, which is employees-only mode.
        /// </summary>
        private readonly Period _period;
        /// <summary>
        /// The values "Actioned" and "Ignored" pick those tabs in Window_Loaded. Null or any other
        /// value leaves the choice to the automatic rules there.
        /// </summary>
        private readonly string _initialSelectedTab;

        public bool IsAddNewEmployeesOnly
        {
            get => (bool)GetValue(IsAddNewEmployeesOnlyProperty);
            set => SetValue(IsAddNewEmployeesOnlyProperty, value);
        }

        public int NumberOfUpdateFieldActionPreviews
        {
            get => (int)GetValue(NumberOfUpdateFieldActionPreviewsProperty);
            set => SetValue(NumberOfUpdateFieldActionPreviewsProperty, value);
        }

        public int NumberOfAddEmployeeActionPreviews
        {
            get => (int)GetValue(NumberOfAddEmployeeActionPreviewsProperty);
            set => SetValue(NumberOfAddEmployeeActionPreviewsProperty, value);
        }

        public int NumberOfActionedRpns
        {
            get => (int)GetValue(NumberOfActionedRpnsProperty);
            set => SetValue(NumberOfActionedRpnsProperty, value);
        }

        public int NumberOfIgnoredRpns
        {
            get => (int)GetValue(NumberOfIgnoredRpnsProperty);
            set => SetValue(NumberOfIgnoredRpnsProperty, value);
        }

        public bool HasUpdateFieldSelection
        {
            get => (bool)GetValue(HasUpdateFieldSelectionProperty);
            set => SetValue(HasUpdateFieldSelectionProperty, value);
        }

        public bool HasAddEmployeeSelection
        {
            get => (bool)GetValue(HasAddEmployeeSelectionProperty);
            set => SetValue(HasAddEmployeeSelectionProperty, value);
        }

        public bool IsAllPayslipsFinalised
        {
            get => (bool)GetValue(IsAllPayslipsFinalisedProperty);
            set => SetValue(IsAllPayslipsFinalisedProperty, value);
        }

        /// <summary>
        /// Each Source is an ObservableCollection of a fixed element type created in the
        /// constructor. The code everywhere casts Source back to that exact type, so assigning a
        /// different Source would make those casts throw.
        /// </summary>
        public CollectionViewSource RpnUpdateFieldActionPreviewsViewSource { get; set; }
        public CollectionViewSource RpnAddEmployeeActionPreviewsViewSource { get; set; }
        public CollectionViewSource ActionedRpnsViewSource { get; set; }
        public CollectionViewSource IgnoredRpnsViewSource { get; set; }

        /// <summary>
        /// With no period, the dialog opens in employees-only mode.
        /// </summary>
        public UpdateFromRpnsDialog()
            : this(null)
        {
        }

        public UpdateFromRpnsDialog(Period period, string selectedTab = null)
        {
            // A null period switches to employees-only mode. Otherwise the period drives the title
            // and the finalised flag.
            if (period == null)
            {
                IsAddNewEmployeesOnly = true;
                Title = "Download Employees From Revenue Payroll Notifications (RPNs)";
            }
            else
            {
                _period = period;
                // The end date is formatted as day without a leading zero, the full month name and
                // a four-digit year.
                Title = $"Update From Revenue Payroll Notifications (RPNs) - {_period.Type.Name} {_period.Number} (Ending {_period.EndDate:d MMMM yyyy})";
                IsAllPayslipsFinalised = _period.NumberOfOpenPayslips == 0;
            }
            _initialSelectedTab = selectedTab;

            // Ordering uses the property path prefix "Payslip.Employee." so that it runs on the
            // employee reached through each preview. Sort descriptions apply in the order they are
            // added, so Field ranks after any that the ordering method adds.
            RpnUpdateFieldActionPreviewsViewSource = new CollectionViewSource {Source = new System.Collections.ObjectModel.ObservableCollection<RpnUpdateFieldActionPreview>()};
            App.ApplyEmployeeOrderingMethod(RpnUpdateFieldActionPreviewsViewSource, "Payslip.Employee.");
            RpnUpdateFieldActionPreviewsViewSource.SortDescriptions.Add(new System.ComponentModel.SortDescription(nameof(RpnUpdateFieldActionPreview.Field), System.ComponentModel.ListSortDirection.Ascending));

            RpnAddEmployeeActionPreviewsViewSource = new CollectionViewSource {Source = new System.Collections.ObjectModel.ObservableCollection<RpnAddEmployeeActionPreview>()};
            // Add-employee previews sort by Name, then by Surname for equal names.
            RpnAddEmployeeActionPreviewsViewSource.SortDescriptions.Add(new System.ComponentModel.SortDescription(nameof(RpnAddEmployeeActionPreview.Name), System.ComponentModel.ListSortDirection.Ascending));
            RpnAddEmployeeActionPreviewsViewSource.SortDescriptions.Add(new System.ComponentModel.SortDescription(nameof(RpnAddEmployeeActionPreview.Surname), System.ComponentModel.ListSortDirection.Ascending));

            ActionedRpnsViewSource = new CollectionViewSource {Source = new System.Collections.ObjectModel.ObservableCollection<Rpn>()};
            App.ApplyEmployeeOrderingMethod(ActionedRpnsViewSource, nameof(Rpn.Employee) + ".");

            // This collection holds Employee objects directly, so no path prefix is passed.
            IgnoredRpnsViewSource = new CollectionViewSource {Source = new System.Collections.ObjectModel.ObservableCollection<Employee>()};
            App.ApplyEmployeeOrderingMethod(IgnoredRpnsViewSource);

            // The view source properties are plain properties with no change notification. They
            // are created before the XAML loads so that any binding to them finds them already
            // set.
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribing makes the load run only once, so a later Loaded event cannot add every
            // item a second time.
            Loaded -= Window_Loaded;

            // In employees-only mode the previews come from the RPNs held in Entities. Otherwise
            // they come from the period. Previews already applied are skipped, and every other one
            // starts out selected.
            var rpnActionPreviews = IsAddNewEmployeesOnly ? RpnAddEmployeeActionPreview.GetFromRpns(Entities) : _period.GetRpnActionPreviews();
            foreach (var rpnActionPreview in rpnActionPreviews)
            {
                if (!rpnActionPreview.IsApplied)
                {
                    rpnActionPreview.IsSelected = true;
                    // A preview of any other type is selected but not added to either list.
                    if (rpnActionPreview is RpnUpdateFieldActionPreview updateFieldActionPreview)
                    {
                        ((System.Collections.ObjectModel.ObservableCollection<RpnUpdateFieldActionPreview>)RpnUpdateFieldActionPreviewsViewSource.Source).Add(updateFieldActionPreview);
                    }
                    else if (rpnActionPreview is RpnAddEmployeeActionPreview addEmployeeActionPreview)
                    {
                        ((System.Collections.ObjectModel.ObservableCollection<RpnAddEmployeeActionPreview>)RpnAddEmployeeActionPreviewsViewSource.Source).Add(addEmployeeActionPreview);
                    }
                }
            }

            // Only a period has actioned RPNs and ignored-RPN employees. In employees-only mode
            // these lists stay empty and their counts stay zero.
            if (!IsAddNewEmployeesOnly)
            {
                foreach (var rpn in _period.GetActionedRpns())
                {
                    ((System.Collections.ObjectModel.ObservableCollection<Rpn>)ActionedRpnsViewSource.Source).Add(rpn);
                }

                foreach (var ignoredRpnsEmployee in _period.GetEmployeesWithIgnoredRpns())
                {
                    ((System.Collections.ObjectModel.ObservableCollection<Employee>)IgnoredRpnsViewSource.Source).Add(ignoredRpnsEmployee);
                }
            }

            // All counts and flags are set here, after the collections are filled, because nothing
            // updates them automatically.
            UpdateNumberOfUpdateFieldActionPreviews();
            UpdateNumberOfAddEmployeeActionPreviews();
            UpdateNumberOfActionedRpns();
            UpdateNumberOfIgnoredRpns();

            UpdateHasUpdateFieldSelection();
            UpdateHasAddEmployeeSelection();

            // An explicit tab wins. Otherwise, in period mode with no field updates, the
            // add-employee tab opens if it has items, else the actioned tab if it has items. In
            // every other case the tab selected by the XAML stays.
            if (string.Equals(_initialSelectedTab, "Actioned"))
            {
                _actionedRpnsTabItem.IsSelected = true;
            }
            else if (string.Equals(_initialSelectedTab, "Ignored"))
            {
                _ignoredRpnsTabItem.IsSelected = true;
            }
            else if (!IsAddNewEmployeesOnly)
            {
                if (NumberOfUpdateFieldActionPreviews == 0)
                {
                    if (NumberOfAddEmployeeActionPreviews > 0)
                    {
                        _rpnAddEmployeeActionPreviewsTabItem.IsSelected = true;
                    }
                    else if (NumberOfActionedRpns > 0)
                    {
                        _actionedRpnsTabItem.IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Acts only on whichever preview tab is selected. With any other tab selected, nothing
        /// changes.
        /// </summary>
        private void SelectAll_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (_rpnUpdateFieldActionPreviewsTabItem.IsSelected)
            {
                foreach (RpnUpdateFieldActionPreview rpnActionPreview in (System.Collections.ObjectModel.ObservableCollection<RpnUpdateFieldActionPreview>)RpnUpdateFieldActionPreviewsViewSource.Source)
                {
                    rpnActionPreview.IsSelected = true;
                }
                UpdateHasUpdateFieldSelection();
            }
            else if (_rpnAddEmployeeActionPreviewsTabItem.IsSelected)
            {
                foreach (RpnAddEmployeeActionPreview rpnActionPreview in (System.Collections.ObjectModel.ObservableCollection<RpnAddEmployeeActionPreview>)RpnAddEmployeeActionPreviewsViewSource.Source)
                {
                    rpnActionPreview.IsSelected = true;
                }
                UpdateHasAddEmployeeSelection();
            }
        }

        /// <summary>
        /// Mirrors SelectAll_Executed but clears every selection on the active preview tab.
        /// </summary>
        private void SelectNone_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (_rpnUpdateFieldActionPreviewsTabItem.IsSelected)
            {
                foreach (RpnUpdateFieldActionPreview rpnActionPreview in (System.Collections.ObjectModel.ObservableCollection<RpnUpdateFieldActionPreview>)RpnUpdateFieldActionPreviewsViewSource.Source)
                {
                    rpnActionPreview.IsSelected = false;
                }
                UpdateHasUpdateFieldSelection();
            }
            else if (_rpnAddEmployeeActionPreviewsTabItem.IsSelected)
            {
                foreach (RpnAddEmployeeActionPreview rpnActionPreview in (System.Collections.ObjectModel.ObservableCollection<RpnAddEmployeeActionPreview>)RpnAddEmployeeActionPreviewsViewSource.Source)
                {
                    rpnActionPreview.IsSelected = false;
                }
                UpdateHasAddEmployeeSelection();
            }
        }

        private void RpnApplyUpdates_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            // The selection is copied with ToList so the list stays fixed while applying changes
            // the previews' state.
            var selectedRpnActionPreviews = ((System.Collections.ObjectModel.ObservableCollection<RpnUpdateFieldActionPreview>)RpnUpdateFieldActionPreviewsViewSource.Source).Where(e => e.IsSelected).ToList();
            // With nothing selected, the user sees a message and no data is touched.
            if (selectedRpnActionPreviews.Count == 0)
            {
                var messageDialog = new MessageDialog {Title = "BrightPay 2026", Message = "Please select at least one update to apply.", Owner = this};
                messageDialog.ShowDialog();
                return;
            }

            // Each Apply works against Entities, and then a single SaveChanges stores all of them
            // together. If an Apply throws, SaveChanges is not reached and the remaining
            // selections are not applied.
            foreach (var selectedRpnActionPreview in selectedRpnActionPreviews)
            {
                selectedRpnActionPreview.Apply(Entities);
            }
            Entities.SaveChanges();

            // The wording follows the count: 1 gives "1 update has been", and 3 gives "3 updates
            // have been".
            var successDialog = new MessageDialog {Title = "BrightPay 2026", Message = $"{selectedRpnActionPreviews.Count} update{(selectedRpnActionPreviews.Count == 1 ? " has" : "s have")} been successfully applied.", Owner = this};
            successDialog.ShowDialog();

            // Removal checks IsApplied across the whole collection, not just the selected items.
            // The ToList copy is needed because removing from the collection while enumerating it
            // would throw.
            foreach (var appliedRpnActionPreview in ((System.Collections.ObjectModel.ObservableCollection<RpnUpdateFieldActionPreview>)RpnUpdateFieldActionPreviewsViewSource.Source).Where(e => e.IsApplied).ToList())
            {
                ((System.Collections.ObjectModel.ObservableCollection<RpnUpdateFieldActionPreview>)RpnUpdateFieldActionPreviewsViewSource.Source).Remove(appliedRpnActionPreview);
            }

            // Applying can turn more RPNs into actioned ones. Only those not already in the list,
            // judged by Contains, are added, so none appear twice.
            foreach (var rpn in _period.GetActionedRpns().Where(e => !((System.Collections.ObjectModel.ObservableCollection<Rpn>)ActionedRpnsViewSource.Source).Contains(e)))
            {
                ((System.Collections.ObjectModel.ObservableCollection<Rpn>)ActionedRpnsViewSource.Source).Add(rpn);
            }

            UpdateNumberOfUpdateFieldActionPreviews();
            UpdateNumberOfActionedRpns();
            UpdateHasUpdateFieldSelection();
        }

        /// <summary>
        /// Follows the same flow as applying updates, with an extra check before any change is
        /// made.
        /// </summary>
        private void RpnAddEmployees_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            var selectedRpnActionPreviews = ((System.Collections.ObjectModel.ObservableCollection<RpnAddEmployeeActionPreview>)RpnAddEmployeeActionPreviewsViewSource.Source).Where(e => e.IsSelected).ToList();
            if (selectedRpnActionPreviews.Count == 0)
            {
                var messageDialog = new MessageDialog {Title = "BrightPay 2026", Message = "Please select at least one employee to add.", Owner = this};
                messageDialog.ShowDialog();
                return;
            }

            // App.CanAddEmployee receives the number of employees about to be added. When it
            // returns false, the method stops with nothing applied or saved.
            if (!((App)Application.Current).CanAddEmployee(Entities, selectedRpnActionPreviews.Count))
            {
                return;
            }

            foreach (var selectedRpnActionPreview in selectedRpnActionPreviews)
            {
                selectedRpnActionPreview.Apply(Entities);
            }
            Entities.SaveChanges();

            var successDialog = new MessageDialog {Title = "BrightPay 2026", Message = $"{selectedRpnActionPreviews.Count} employee{(selectedRpnActionPreviews.Count == 1 ? " has" : "s have")} been successfully added.", Owner = this};
            successDialog.ShowDialog();

            foreach (var appliedRpnActionPreview in ((System.Collections.ObjectModel.ObservableCollection<RpnAddEmployeeActionPreview>)RpnAddEmployeeActionPreviewsViewSource.Source).Where(e => e.IsApplied).ToList())
            {
                ((System.Collections.ObjectModel.ObservableCollection<RpnAddEmployeeActionPreview>)RpnAddEmployeeActionPreviewsViewSource.Source).Remove(appliedRpnActionPreview);
            }

            // The actioned list is refreshed only in period mode, where _period is set.
            if (!IsAddNewEmployeesOnly)
            {
                foreach (var rpn in _period.GetActionedRpns().Where(e => !((System.Collections.ObjectModel.ObservableCollection<Rpn>)ActionedRpnsViewSource.Source).Contains(e)))
                {
                    ((System.Collections.ObjectModel.ObservableCollection<Rpn>)ActionedRpnsViewSource.Source).Add(rpn);
                }
            }

            UpdateNumberOfAddEmployeeActionPreviews();
            UpdateNumberOfActionedRpns();
            UpdateHasAddEmployeeSelection();

            // In employees-only mode, a successful add closes the dialog with DialogResult true.
            if (IsAddNewEmployeesOnly)
            {
                DialogResult = true;
                Close();
            }
        }

        /// <summary>
        /// Opens the details for the RPN behind the clicked row.
        /// </summary>
        private void RpnViewDetails_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            // The command parameter may be an Rpn or either preview type, whose Rpn is used. Any
            // other parameter, or null, does nothing.
            var rpn = args.Parameter as Rpn ?? (args.Parameter as RpnUpdateFieldActionPreview)?.Rpn ?? (args.Parameter as RpnAddEmployeeActionPreview)?.Rpn;
            if (rpn == null)
            {
                return;
            }

            // When Revenue returned no RPN for the employee, an explanation is shown instead of
            // the details dialog.
            if (rpn.IsNoRpn)
            {
                var messageDialog = new MessageDialog {Title = "BrightPay 2026", Message = "Revenue indicated that they have no RPN details for this employee.", AdditionalInformation = "In this case, the employee's payment must be processed on emergency basis, and an RPN should be checked for again in future.", Owner = this};
                messageDialog.ShowDialog();
                return;
            }

            var rpnDetailsDialog = new RpnDetailsDialog(rpn) {Owner = this};
            rpnDetailsDialog.ShowDialog();
        }

        private void Cancel_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// SourceUpdated bubbles up from any binding that writes back to its source. Only elements
        /// whose DataContext is an update-field preview cause a recount, and marking the event
        /// handled stops it bubbling further.
        /// </summary>
        private void UpdateFieldActionPreview_IsSelected_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            args.Handled = true;

            if (!(args.OriginalSource is FrameworkElement e) || !(e.DataContext is RpnUpdateFieldActionPreview))
            {
                return;
            }

            UpdateHasUpdateFieldSelection();
        }

        /// <summary>
        /// Same filtering as the update-field handler, for the add-employee previews.
        /// </summary>
        private void AddEmployeeActionPreview_IsSelected_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            args.Handled = true;

            if (!(args.OriginalSource is FrameworkElement e) || !(e.DataContext is RpnAddEmployeeActionPreview))
            {
                return;
            }

            UpdateHasAddEmployeeSelection();
        }

        /// <summary>
        /// Copies the collection count into the dependency property. The other Number helpers below
        /// work the same way on their own collections.
        /// </summary>
        private void UpdateNumberOfUpdateFieldActionPreviews()
        {
            NumberOfUpdateFieldActionPreviews = ((System.Collections.ObjectModel.ObservableCollection<RpnUpdateFieldActionPreview>)RpnUpdateFieldActionPreviewsViewSource.Source).Count;
        }

        private void UpdateNumberOfAddEmployeeActionPreviews()
        {
            NumberOfAddEmployeeActionPreviews = ((System.Collections.ObjectModel.ObservableCollection<RpnAddEmployeeActionPreview>)RpnAddEmployeeActionPreviewsViewSource.Source).Count;
        }

        private void UpdateNumberOfActionedRpns()
        {
            NumberOfActionedRpns = ((System.Collections.ObjectModel.ObservableCollection<Rpn>)ActionedRpnsViewSource.Source).Count;
        }

        private void UpdateNumberOfIgnoredRpns()
        {
            NumberOfIgnoredRpns = ((System.Collections.ObjectModel.ObservableCollection<Employee>)IgnoredRpnsViewSource.Source).Count;
        }

        private void UpdateHasUpdateFieldSelection()
        {
            // Any returns false for an empty collection, so the flag is false once every preview
            // has been applied and removed.
            HasUpdateFieldSelection = ((System.Collections.ObjectModel.ObservableCollection<RpnUpdateFieldActionPreview>)RpnUpdateFieldActionPreviewsViewSource.Source).Any(e => e.IsSelected);
        }

        private void UpdateHasAddEmployeeSelection()
        {
            HasAddEmployeeSelection = ((System.Collections.ObjectModel.ObservableCollection<RpnAddEmployeeActionPreview>)RpnAddEmployeeActionPreviewsViewSource.Source).Any(e => e.IsSelected);
        }
    }
}
