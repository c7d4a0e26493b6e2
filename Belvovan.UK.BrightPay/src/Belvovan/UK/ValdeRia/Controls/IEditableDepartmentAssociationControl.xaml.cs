/*
 * A user control edits one department association taken from its DataContext. The user picks a
 * department from a popup list or deletes the association. The list is built from
 * Entities.Departments on first load, sorted by name and filtered to the departments the
 * association reports as potential. It is filtered again each time the popup opens. Picking a
 * department writes its Id back through a two-way binding. Deleting asks for confirmation, then
 * removes the association through the context of the payslip, employee, subcontractor or
 * subcontractor payslip that owns it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Belvovan.UK.ValdeRia.Data;
using Belvovan.Windows;
namespace Belvovan.UK.ValdeRia.Controls
{
  /// <summary>
  /// Interaction logic for IEditableDepartmentAssociationControl.xaml
  /// </summary>
  public partial class IEditableDepartmentAssociationControl : UserControl
  {
    public static readonly DependencyProperty IsPopupOpenProperty =
      DependencyProperty.Register(nameof(IsPopupOpen), typeof(bool), typeof(IEditableDepartmentAssociationControl));

    public bool IsPopupOpen
    {
      get { return (bool)GetValue(IsPopupOpenProperty); }
      set { SetValue(IsPopupOpenProperty, value); }
    }

    public static readonly DependencyProperty DepartmentIdProperty =
      DependencyProperty.Register(nameof(DepartmentId), typeof(long), typeof(IEditableDepartmentAssociationControl));

    public long DepartmentId
    {
      get { return (long)GetValue(DepartmentIdProperty); }
      set { SetValue(DepartmentIdProperty, value); }
    }


    public CollectionViewSource DepartmentsViewSource { get; set; }

    public IEditableDepartmentAssociation DepartmentAssociation => (IEditableDepartmentAssociation)DataContext;

    public IEditableDepartmentAssociationControl()
    {
      DepartmentsViewSource = new CollectionViewSource();
      DepartmentsViewSource.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
      DepartmentsViewSource.Filter += DepartmentsViewSource_Filter;

      // This binding is set in code before the XAML loads. It is two-way, so setting DepartmentId
      // in SelectDepartment_Executed writes back to the association.
      SetBinding(DepartmentIdProperty, new Binding("DepartmentId") { NotifyOnSourceUpdated = true, Mode = BindingMode.TwoWay });
      InitializeComponent();
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs args)
    {
      // Loaded can fire again if the control re-enters the tree; unhooking here keeps the list
      // built only once.
      Loaded -= UserControl_Loaded;
      DepartmentsViewSource.Source = new ObservableCollection<Department>(Entities.Departments);
    }

    private void DepartmentsViewSource_Filter(object sender, FilterEventArgs args)
    {
      var department = (Department)args.Item;
      // DataContext must already be an IEditableDepartmentAssociation when the view filters, or
      // this cast fails.
      args.Accepted = DepartmentAssociation.IsPotential(department);
    }

    private void SelectDepartment_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      var department = args.Parameter as Department;
      // A command fired without a Department parameter does nothing.
      if (department is null)
      {
        return;
      }
      DepartmentId = department.Id;
      IsPopupOpen = false;
    }

    private void Delete_Executed(object sender, ExecutedRoutedEventArgs args)
    {
      args.Handled = true;
      var dialog = new YesNoDialog() { Title = "ValdeRia 2025/26" };
      dialog.Message = "Are you sure you wish to delete this department association?";
      dialog.Owner = Window.GetWindow(this);
      if (!dialog.ShowDialog().GetValueOrDefault())
      {
        return;
      }

      // The flag is raised before DeleteObject so it is already set when the deletion runs.
      DepartmentAssociation.IsUpdateSiblingsAfterDeleteEnabled = true;

      if (DepartmentAssociation.Entity is Payslip)
      {
        var payslip = (Payslip)DepartmentAssociation.Entity;
        payslip.Context.DeleteObject(DepartmentAssociation);
      }
      else if (DepartmentAssociation.Entity is Employee)
      {
        var employee = (Employee)DepartmentAssociation.Entity;
        employee.Context.DeleteObject(DepartmentAssociation);
      }
      else if (DepartmentAssociation.Entity is Subcontractor)
      {
        var subcontractor = (Subcontractor)DepartmentAssociation.Entity;
        subcontractor.Context.DeleteObject(DepartmentAssociation);
      }
      else if (DepartmentAssociation.Entity is SubcontractorPayslip)
      {
        var subcontractorPayslip = (SubcontractorPayslip)DepartmentAssociation.Entity;
        subcontractorPayslip.Context.DeleteObject(DepartmentAssociation);
      }
    }

    private void Popup_Opened(object sender, EventArgs args)
    {
      // Refreshing re-runs the filter, because the potential departments may have changed since
      // the source was set.
      DepartmentsViewSource.View.Refresh();
    }
  }
}
