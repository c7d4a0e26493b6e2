/*
 * Keeps an observable, UI-bound list of department associations in step with whichever entity is
 * set as the control's DataContext, and lets the user add a new association. When the DataContext
 * changes, handlers are moved from the old statement or payee to the new one, and the list is
 * rebuilt in department-name order. Later add and remove events from that entity are marshalled
 * onto the dispatcher thread, applied to the list, and then passed on through OnChanged. Every
 * change ends by recomputing the header and column properties, which switch on only when there is
 * more than one association.
 */
namespace Belvovan.UK.BrightPay.Controls
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using BrightPay.Data;
    using Data;
    using UI;
    using Utilities;
    using Windows;

    public partial class IEditableDepartmentAssociationsControl
    {
        /// <summary>
        /// Starts as Hidden, but UpdateHeaderVisibility only ever sets Visible or Collapsed, so
        /// Hidden holds only until a non-null DataContext or a change event triggers an update.
        /// </summary>
        public static readonly DependencyProperty HeaderVisibilityProperty = DependencyProperty.Register(
            "HeaderVisibility", typeof (Visibility), typeof (IEditableDepartmentAssociationsControl),
            new PropertyMetadata(Visibility.Hidden));

        /// <summary>
        /// Defaults to a zero-pixel width, matching what UpdateHeaderVisibility sets when there are
        /// fewer than two associations.
        /// </summary>
        public static readonly DependencyProperty ColumnGridLengthProperty = DependencyProperty.Register(
            "ColumnGridLength", typeof (GridLength), typeof (IEditableDepartmentAssociationsControl),
            new PropertyMetadata(new GridLength(0, GridUnitType.Pixel)));

        /// <summary>
        /// This group name and the next have no registered default; UpdateHeaderVisibility sets
        /// them to "d1" and "d2" only when there are two or more associations, and to null
        /// otherwise.
        /// </summary>
        public static readonly DependencyProperty SharedSizeGroup1Property =
            DependencyProperty.Register("SharedSizeGroup1", typeof (string),
                typeof (IEditableDepartmentAssociationsControl));

        public static readonly DependencyProperty SharedSizeGroup2Property =
            DependencyProperty.Register("SharedSizeGroup2", typeof (string),
                typeof (IEditableDepartmentAssociationsControl));

        public Visibility HeaderVisibility
        {
            get { return (Visibility) GetValue(HeaderVisibilityProperty); }
            set { SetValue(HeaderVisibilityProperty, value); }
        }

        public GridLength ColumnGridLength
        {
            get { return (GridLength) GetValue(ColumnGridLengthProperty); }
            set { SetValue(ColumnGridLengthProperty, value); }
        }

        public string SharedSizeGroup1
        {
            get { return (string) GetValue(SharedSizeGroup1Property); }
            set { SetValue(SharedSizeGroup1Property, value); }
        }

        public string SharedSizeGroup2
        {
            get { return (string) GetValue(SharedSizeGroup2Property); }
            set { SetValue(SharedSizeGroup2Property, value); }
        }


        /// <summary>
        /// Direct cast of DataContext, so any non-null DataContext must implement
        /// IEntityWithDepartmentAssociations or this getter throws InvalidCastException.
        /// </summary>
        private IEntityWithDepartmentAssociations EntityWithDepartmentAssociations
        {
            get { return (IEntityWithDepartmentAssociations) DataContext; }
        }

        public ObservableCollection<IDepartmentAssociation> DepartmentAssociations { get; set; }


        public IEditableDepartmentAssociationsControl()
        {
            // Set up observable lists
            DepartmentAssociations = new ObservableCollection<IDepartmentAssociation>();

            // The collection is assigned before this call, so anything the XAML binds to
            // DepartmentAssociations sees an existing, empty collection; this class later clears
            // and refills it rather than replacing it.
            InitializeComponent();
        }


        /// <summary>
        /// Handles a DataContext swap in a fixed order: detach from the old entity, clear, return
        /// early if the new one is null, attach to the new one, refill, then update headers.
        /// Detaching first stops events from the previous entity from adding items to the list that
        /// now belongs to the new one. Only IStatement and IPayee get live updates; any other
        /// entity type is listed once and not tracked afterwards.
        /// </summary>
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            if (args.OldValue != null)
            {
                // Unsubscribe from receiving any changes for the outgoing DataContext

                if (args.OldValue is IStatement)
                {
                    var statement = (IStatement) args.OldValue;
                    statement.DepartmentAssociationAdded -= Statement_DepartmentAssociationAdded;
                    statement.DepartmentAssociationRemoved -= Statement_DepartmentAssociationRemoved;
                }
                else if (args.OldValue is IPayee)
                {
                    var payee = (IPayee) args.OldValue;
                    payee.ItemAdded -= Payee_ItemAdded;
                    payee.ItemRemoved -= Payee_ItemRemoved;
                }
            }

            // Clear observable collections as source has changed

            DepartmentAssociations.Clear();

            // With no DataContext the list stays empty and the header properties keep their
            // current values, since UpdateHeaderVisibility is not reached.
            if (DataContext == null)
            {
                return;
            }

            // Statement is checked first, so an entity implementing both IStatement and IPayee is
            // tracked only through its statement events.
            if (EntityWithDepartmentAssociations is IStatement)
            {
                // Subscribe to receive changes for the incoming DataContext

                var statement = (IStatement) EntityWithDepartmentAssociations;
                statement.DepartmentAssociationAdded += Statement_DepartmentAssociationAdded;
                statement.DepartmentAssociationRemoved += Statement_DepartmentAssociationRemoved;
            }
            else if (EntityWithDepartmentAssociations is IPayee)
            {
                // Subscribe to receive changes for the incoming DataContext

                var payee = (IPayee) EntityWithDepartmentAssociations;
                payee.ItemAdded += Payee_ItemAdded;
                payee.ItemRemoved += Payee_ItemRemoved;
            }

            // Populate observable collections

            foreach (var departmentAssociation in
                EntityWithDepartmentAssociations.DepartmentAssociations.OrderBy(e => e.Department?.Name))
            {
                // The sort key uses the null-conditional, so an association without a department
                // sorts with a null name instead of throwing; items added later by the event
                // handlers are appended at the end rather than placed in name order.
                DepartmentAssociations.Add(departmentAssociation);
            }

            UpdateHeaderVisibility();
        }


        /// <summary>
        /// Payee events carry any payee item, so anything that is not a department association is
        /// ignored before touching the dispatcher.
        /// </summary>
        private void Payee_ItemAdded(object sender, ItemEventArgs<IPayeeItem> args)
        {
            if (!(args.Item is IDepartmentAssociation))
                return;

            // Dispatcher.Invoke runs the change synchronously on the thread that owns the control,
            // whichever thread raised the event; the raising thread waits until the update and
            // OnChanged have finished.
            Dispatcher.Invoke(() =>
            {
                // Add current department association to collection
                DepartmentAssociations.Add(args.Item as IDepartmentAssociation);

                OnChanged();
            });
        }

        private void Payee_ItemRemoved(object sender, ItemEventArgs<IPayeeItem> args)
        {
            if (!(args.Item is IDepartmentAssociation))
                return;

            // Remove leaves the list unchanged if the item is not present, but OnChanged still
            // runs in that case.
            Dispatcher.Invoke(() =>
            {
                // Remove current department association from collection
                DepartmentAssociations.Remove(args.Item as IDepartmentAssociation);

                OnChanged();
            });
        }

        /// <summary>
        /// Statement events are already typed as department associations, so unlike the payee
        /// handlers no type check is needed.
        /// </summary>
        private void Statement_DepartmentAssociationAdded(object sender, ItemEventArgs<IDepartmentAssociation> args)
        {
            Dispatcher.Invoke(() =>
            {
                // Add current department association to collection
                DepartmentAssociations.Add(args.Item);

                OnChanged();
            });
        }

        private void Statement_DepartmentAssociationRemoved(object sender, ItemEventArgs<IDepartmentAssociation> args)
        {
            Dispatcher.Invoke(() =>
            {
                // Remove current department association from collection
                DepartmentAssociations.Remove(args.Item);

                OnChanged();
            });
        }


        /// <summary>
        /// Runs after every live add or remove; header properties are always refreshed, but the
        /// enclosing tracking control is told only when this control's window exists and is active.
        /// </summary>
        private void OnChanged()
        {
            UpdateHeaderVisibility();

            // GetWindow returns null when the control is not in a window; the null-conditional
            // then yields null, which is not true, so the method returns.
            if (GetWindow(this)?.IsActive != true)
                return;

            var bindingStateTrackingUserControl = this.FindAncestor<BindingStateTrackingUserControl>();

            // FindAncestor may find nothing, in which case no notification is sent.
            bindingStateTrackingUserControl?.OnDataContextChanged();
        }

        /// <summary>
        /// Three outcomes: with no departments at all a dialog explains the prerequisite, with
        /// every department already used a dialog says so, otherwise the first unused department by
        /// name is chosen and a new association object is built for the entity's concrete type.
        /// </summary>
        private void AddDepartmentAssociation_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (!Entities.Departments.Any())
            {
                // Only in the main window is the user offered a button that navigates to the
                // new-department page; other windows get a plain message with no navigation.
                if (GetWindow(this) is MainWindow)
                {
                    var dialog = new YesNoDialog
                    {
                        Title = "BrightPay 2025/26",
                        Message = "No departments have been added.",
                        AdditionalInformation = "Before a department association can be added, one or more " +
                                                "departments must be set up.",
                        YesButtonLabel = "Add a Department",
                        NoButtonLabel = "Close",
                        Owner = GetWindow(this)
                    };

                    // ShowDialog returns a nullable bool; GetValueOrDefault treats a dialog closed
                    // without a choice (null) the same as No.
                    if (dialog.ShowDialog().GetValueOrDefault())
                    {
                        this.FindNavigator()
                            .Navigate(Dispatcher, "Employer/Departments/New");
                    }
                }
                else
                {
                    var dialog = new MessageDialog
                    {
                        Title = "BrightPay 2025/26",
                        Message = "No departments have been added.",
                        AdditionalInformation = "Before a department association can be added, one or more " +
                                                "departments must be set up.",
                        Owner = GetWindow(this)
                    };

                    dialog.ShowDialog();
                }

                return;
            }

            var usedDepartments = DepartmentAssociations.Select(e => e.Department).ToList();

            // Compares counts rather than contents, relying on each department appearing at most
            // once among the associations; this check is what keeps First below from finding no
            // unused department.
            if (usedDepartments.Count == Entities.Departments.Count())
            {
                var dialog = new MessageDialog
                {
                    Title = "BrightPay 2025/26",
                    Message = "All available departments have been associated with.",
                    AdditionalInformation = "There can only be one association for each available department, and " +
                                            "so no further associations can be added.",
                    Owner = GetWindow(this)
                };

                dialog.ShowDialog();

                return;
            }

            // Departments are ordered by name so the pick is predictable: for example with
            // departments A, B and C and A already used, B is chosen.
            var availableDepartment = Entities.Departments
                .OrderBy(e => e.Name).ToList()
                .First(e => !usedDepartments.Contains(e));

            if (EntityWithDepartmentAssociations is Payslip)
            {
                // Weighting is an equal share across the new total: with no existing associations
                // the new one is primary with weight 1; with two existing it is not primary and
                // gets 1 / (2 + 1) ≈ 0.3333. Existing weightings are not adjusted here, and the
                // same rules apply to each entity type below.
                var departmentAssociation = new PayslipDepartmentAssociation
                {
                    IsPrimary = DepartmentAssociations.Count == 0,
                    Weighting = DepartmentAssociations.Count == 0
                        ? 1m
                        : 1m / (DepartmentAssociations.Count + 1m),
                    Department = availableDepartment,
                    Payslip = (Payslip) EntityWithDepartmentAssociations
                };
            }
            else if (EntityWithDepartmentAssociations is Employee)
            {
                var departmentAssociation = new EmployeeDepartmentAssociation
                {
                    IsPrimary = DepartmentAssociations.Count == 0,
                    Weighting = DepartmentAssociations.Count == 0
                        ? 1m
                        : 1m / (DepartmentAssociations.Count + 1m),
                    Department = availableDepartment,
                    Employee = (Employee) EntityWithDepartmentAssociations
                };
            }
            else if (EntityWithDepartmentAssociations is Subcontractor)
            {
                var departmentAssociation = new SubcontractorDepartmentAssociation
                {
                    IsPrimary = DepartmentAssociations.Count == 0,
                    Weighting = DepartmentAssociations.Count == 0
                        ? 1m
                        : 1m / (DepartmentAssociations.Count + 1m),
                    Department = availableDepartment,
                    Subcontractor = (Subcontractor) EntityWithDepartmentAssociations
                };
            }
            else if (EntityWithDepartmentAssociations is SubcontractorPayslip)
            {
                var departmentAssociation = new SubcontractorPayslipDepartmentAssociation
                {
                    IsPrimary = DepartmentAssociations.Count == 0,
                    Weighting = DepartmentAssociations.Count == 0
                        ? 1m
                        : 1m / (DepartmentAssociations.Count + 1m),
                    Department = availableDepartment,
                    SubcontractorPayslip = (SubcontractorPayslip) EntityWithDepartmentAssociations
                };
            }
        }


        /// <summary>
        /// With 0 or 1 association the header is collapsed, the column width is zero and the shared
        /// size groups are null; with 2 or more they become Visible, Auto, "d1" and "d2".
        /// </summary>
        private void UpdateHeaderVisibility()
        {
            HeaderVisibility = DepartmentAssociations.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
            ColumnGridLength = DepartmentAssociations.Count > 1 ? GridLength.Auto : new GridLength(0);
            SharedSizeGroup1 = DepartmentAssociations.Count > 1 ? "d1" : null;
            SharedSizeGroup2 = DepartmentAssociations.Count > 1 ? "d2" : null;
        }
    }
}
