/*
 * Keeps an observable list of department associations in step with the payslip or employee set as
 * DataContext, and sets header and column layout from how many there are. When the DataContext
 * changes, handlers move from the old object's events to the new one, the list is rebuilt sorted
 * by department name, and for a payslip IsReadOnly is bound to the inverse of its IsOpen. Add and
 * remove events then update the list and header, and ask an enclosing
 * BindingStateTrackingUserControl to refresh. The add command checks that a free department exists
 * and picks the first free one by name.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Belvovan.UK.BrightPay.Controls;
using Window = System.Windows.Window;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips
{
    /// <summary>
    /// Interaction logic for IPayslipOrEmployeeDepartmentAssociationsControl.xaml
    /// </summary>
    public partial class IPayslipOrEmployeeDepartmentAssociationsControl : Controls.UserControl
    {
        public IPayslipOrEmployeeDepartmentAssociationsControl()
        {
            // Created before InitializeComponent so the collection already exists when the XAML
            // that may bind to it is loaded.
            DepartmentAssociations = new ObservableCollection<IPayslipOrEmployeeDepartmentAssociation>();

            // Every instance takes the same shared lock, so loading this control's XAML never runs
            // at the same time as other loads that use this lock.
            lock (Locks.LoadComponentLock)
            {
                InitializeComponent();
            }
        }

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(IPayslipOrEmployeeDepartmentAssociationsControl));

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Defaults to Hidden until the first UpdateHeaderVisibility call, which only ever sets
        /// Visible or Collapsed.
        /// </summary>
        public static readonly DependencyProperty HeaderVisibilityProperty = DependencyProperty.Register("HeaderVisibility", typeof(Visibility), typeof(IPayslipOrEmployeeDepartmentAssociationsControl), new PropertyMetadata(Visibility.Hidden));

        public Visibility HeaderVisibility
        {
            get { return (Visibility)GetValue(HeaderVisibilityProperty); }
            set { SetValue(HeaderVisibilityProperty, value); }
        }

        public static readonly DependencyProperty ColumnGridLengthProperty = DependencyProperty.Register("ColumnGridLength", typeof(GridLength), typeof(IPayslipOrEmployeeDepartmentAssociationsControl), new PropertyMetadata(new GridLength(0, GridUnitType.Pixel)));

        public GridLength ColumnGridLength
        {
            get { return (GridLength)GetValue(ColumnGridLengthProperty); }
            set { SetValue(ColumnGridLengthProperty, value); }
        }

        public static readonly DependencyProperty SharedSizeGroup1Property = DependencyProperty.Register("SharedSizeGroup1", typeof(string), typeof(IPayslipOrEmployeeDepartmentAssociationsControl));

        public string SharedSizeGroup1
        {
            get { return (string)GetValue(SharedSizeGroup1Property); }
            set { SetValue(SharedSizeGroup1Property, value); }
        }

        public static readonly DependencyProperty SharedSizeGroup2Property = DependencyProperty.Register("SharedSizeGroup2", typeof(string), typeof(IPayslipOrEmployeeDepartmentAssociationsControl));

        public string SharedSizeGroup2
        {
            get { return (string)GetValue(SharedSizeGroup2Property); }
            set { SetValue(SharedSizeGroup2Property, value); }
        }

        /// <summary>
        /// A direct cast, so a DataContext that is not an IPayslipOrEmployee throws here instead of
        /// giving null.
        /// </summary>
        private IPayslipOrEmployee PayslipOrEmployee { get { return (IPayslipOrEmployee)DataContext; } }

        public ObservableCollection<IPayslipOrEmployeeDepartmentAssociation> DepartmentAssociations { get; set; }

        #region ...Events

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Removed first so that, after a switch from a payslip to an employee, IsReadOnly does
            // not stay tied to the old payslip's IsOpen and goes back to its default of false.
            BindingOperations.ClearBinding(this, IsReadOnlyProperty);

            // Unsubscribing from the old object stops its later add or remove events from changing
            // this control's list after it has moved to another object.
            if (args.OldValue != null)
            {
                if (args.OldValue is Payslip)
                {
                    Payslip payslip = (Payslip)args.OldValue;
                    payslip.DepartmentAssociationAdded -= Payslip_DepartmentAssociationAdded;
                    payslip.DepartmentAssociationRemoved -= Payslip_DepartmentAssociationRemoved;
                }
                else if (args.OldValue is Employee)
                {
                    Employee employee = (Employee)args.OldValue;
                    employee.ItemAdded -= Employee_ItemAdded;
                    employee.ItemRemoved -= Employee_ItemRemoved;
                }
            }

            // Cleared even when the new DataContext is null, so the control never shows the
            // previous object's associations.
            DepartmentAssociations.Clear();
            
            if (DataContext == null)
            {
                return;
            }
            else
            if (PayslipOrEmployee is Payslip)
            {
                Payslip payslip = (Payslip)PayslipOrEmployee;
                payslip.DepartmentAssociationAdded += Payslip_DepartmentAssociationAdded;
                payslip.DepartmentAssociationRemoved += Payslip_DepartmentAssociationRemoved;

                // One-way, with the inverse converter, so an open payslip can be edited and a
                // closed one is read-only; the resource must exist or FindResource throws.
                SetBinding(IsReadOnlyProperty, new Binding("IsOpen") { Converter = (IValueConverter)FindResource("BooleanToInverseConverter"), Mode = BindingMode.OneWay });
            }
            else
            if (PayslipOrEmployee is Employee)
            {
                Employee employee = (Employee)PayslipOrEmployee;
                employee.ItemAdded += Employee_ItemAdded;
                employee.ItemRemoved += Employee_ItemRemoved;
            }

            // Only this initial fill is sorted by department name; associations added later by
            // events go to the end of the list.
            foreach (IDepartmentAssociation departmentAssociation in PayslipOrEmployee.DepartmentAssociations.OrderBy(e => e.Department.Name))
            {
                DepartmentAssociations.Add((IPayslipOrEmployeeDepartmentAssociation)departmentAssociation);
            }

            UpdateHeaderVisibility();
        }

        private void Payslip_DepartmentAssociationAdded(object sender, ItemEventArgs<IDepartmentAssociation> args)
        {
            DepartmentAssociations.Add((IPayslipOrEmployeeDepartmentAssociation)args.Item);

            UpdateHeaderVisibility();

            // Asks the nearest enclosing tracking control, if there is one, to refresh its binding
            // state after the list has changed.
            BindingStateTrackingUserControl bindingStateTrackingUserControl = this.FindAncestor<BindingStateTrackingUserControl>();
            if (bindingStateTrackingUserControl != null)
            {
                bindingStateTrackingUserControl.OnDataContextChanged();
            }
        }

        private void Payslip_DepartmentAssociationRemoved(object sender, ItemEventArgs<IDepartmentAssociation> args)
        {
            DepartmentAssociations.Remove((IPayslipOrEmployeeDepartmentAssociation)args.Item);

            UpdateHeaderVisibility();

            // Unlike the add handlers, removal only notifies the ancestor when the control sits in
            // the active window; with no window or an inactive one, only the list and header are
            // updated.
            if (Window.GetWindow(this)?.IsActive != true)
            {
                return;
            }

            BindingStateTrackingUserControl bindingStateTrackingUserControl = this.FindAncestor<BindingStateTrackingUserControl>();
            if (bindingStateTrackingUserControl != null)
            {
                bindingStateTrackingUserControl.OnDataContextChanged();
            }
        }

        private void Employee_ItemAdded(object sender, ItemEventArgs<IPayeeItem> args)
        {
            // Employee events cover all payee items, so any item that is not a department
            // association is ignored.
            if (!(args.Item is EmployeeDepartmentAssociation))
            {
                return;
            }

            DepartmentAssociations.Add(args.Item as EmployeeDepartmentAssociation);

            UpdateHeaderVisibility();

            BindingStateTrackingUserControl bindingStateTrackingUserControl = this.FindAncestor<BindingStateTrackingUserControl>();
            if (bindingStateTrackingUserControl != null)
            {
                bindingStateTrackingUserControl.OnDataContextChanged();
            }
        }

        private void Employee_ItemRemoved(object sender, ItemEventArgs<IPayeeItem> args)
        {
            if (!(args.Item is EmployeeDepartmentAssociation))
            {
                return;
            }

            DepartmentAssociations.Remove(args.Item as EmployeeDepartmentAssociation);

            UpdateHeaderVisibility();

            if (Window.GetWindow(this)?.IsActive != true)
            {
                return;
            }

            BindingStateTrackingUserControl bindingStateTrackingUserControl = this.FindAncestor<BindingStateTrackingUserControl>();
            if (bindingStateTrackingUserControl != null)
            {
                bindingStateTrackingUserControl.OnDataContextChanged();
            }
        }

        private void AddEmployeeDepartmentAssociation_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs args)
        {
            // With no departments at all, the main window offers to go to the new-department page,
            // while any other window only shows a message; in both cases nothing is added.
            if (!Entities.Departments.Any())
            {
                if (Window.GetWindow(this) is MainWindow)
                {
                    YesNoDialog yesNoDialog = new YesNoDialog()
                    {
                        Title = "BrightPay 2013/14",
                        Message = "No departments have been added.",
                        AdditionalInformation = "Before a department association can be added, one or more departments must be set up.",
                        YesButtonLabel = "Add a Department",
                        NoButtonLabel = "Close",
                        Owner = Window.GetWindow(this)
                    };

                    if (yesNoDialog.ShowDialog() == true)
                    {
                        this.FindNavigator().Navigate(Dispatcher, "Employer/Departments/New", null, null);
                    }
                }
                else
                {
                    MessageDialog messageDialog = new MessageDialog()
                    {
                        Title = "BrightPay 2013/14",
                        Message = "No departments have been added.",
                        AdditionalInformation = "Before a department association can be added, one or more departments must be set up.",
                        Owner = Window.GetWindow(this)
                    };

                    messageDialog.ShowDialog();
                }

                return;
            }

            var usedDepartments = DepartmentAssociations.Select(e => e.Department).ToList();

            // Compares counts, not contents: when there are as many associations as departments,
            // the add is refused with a message.
            if (usedDepartments.Count == Entities.Departments.Count())
            {
                MessageDialog messageDialog = new MessageDialog()
                {
                    Title = "BrightPay 2013/14",
                    Message = "All available departments have been associated with.",
                    AdditionalInformation = "There can only be one association for each available department, and so no further associations can be added.",
                    Owner = Window.GetWindow(this)
                };

                messageDialog.ShowDialog();
                return;
            }

            // Chooses the first unused department by name; for example, with departments A, B and
            // C and only A already used, B is chosen.
            Department department = Entities.Departments.OrderBy(e => e.Name).ToList().First(e => !usedDepartments.Contains(e));

            if (this.PayslipOrEmployee is Payslip)
            {
                // The first association is primary with weighting 1; later ones get 1 / (count +
                // 1), so with two existing associations the new one gets 1/3, about 0.333.
                var payslipDepartmentAssociation = new PayslipDepartmentAssociation
                {
                    IsPrimary = DepartmentAssociations.Count == 0,
                    Weighting = DepartmentAssociations.Count == 0 ? 1 : 1 / (decimal)(DepartmentAssociations.Count + 1),
                    Department = department,
                    Payslip = (Payslip)this.PayslipOrEmployee
                };
            }
            else
            if (this.PayslipOrEmployee is Employee)
            {
                var employeeDepartmentAssociation = new EmployeeDepartmentAssociation
                {
                    IsPrimary = DepartmentAssociations.Count == 0,
                    Weighting = DepartmentAssociations.Count == 0 ? 1 : 1 / (decimal)(DepartmentAssociations.Count + 1),
                    Department = department,
                    Employee = (Employee)this.PayslipOrEmployee
                };
            }
        }

        #endregion

        #region ...Methods

        /// <summary>
        /// With zero or one association the header collapses, the column width becomes zero pixels
        /// and both shared size groups are null; from two upwards the header shows, the column
        /// sizes to its content and the groups "d1" and "d2" line up the columns across rows.
        /// </summary>
        private void UpdateHeaderVisibility()
        {
            HeaderVisibility = DepartmentAssociations.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
            ColumnGridLength = DepartmentAssociations.Count > 1 ? GridLength.Auto : new GridLength(0, GridUnitType.Pixel);
            SharedSizeGroup1 = DepartmentAssociations.Count > 1 ? "d1" : null;
            SharedSizeGroup2 = DepartmentAssociations.Count > 1 ? "d2" : null;
        }

        #endregion
    }
}
