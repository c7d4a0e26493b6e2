using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Controls;

namespace Belvovan.UK.BrightPay.Controls
{
    /// <summary>
    /// What the create documents dialog asks of any of its selection lists.
    /// </summary>
    public interface ISelectionListControl
    {
        /// <summary>Only the items the filter's function accepts are listed; null lists all.</summary>
        Filter Filter { get; set; }

        bool HasSelection { get; }
    }

    /// <summary>
    /// A list of items, each with a tick box, with Select All / Select None buttons and a "Select
    /// By" menu of quick selections (e.g. by department). The items' order is the user's employee
    /// or subcontractor ordering unless disabled. ListHeaderTemplate and ListDataTemplate draw the
    /// header and the rows; a row's tick box binds IsSelected with NotifyOnSourceUpdated.
    /// </summary>
    public abstract class SelectionListControl<T> : System.Windows.Controls.UserControl, ISelectionListControl where T : class
    {
        public static readonly DependencyProperty HasSelectionProperty = DependencyProperty.Register("HasSelection", typeof(bool), typeof(SelectionListControl<T>));
        public static readonly DependencyProperty ListHeaderTemplateProperty = DependencyProperty.Register("ListHeaderTemplate", typeof(DataTemplate), typeof(SelectionListControl<T>));
        public static readonly DependencyProperty ListDataTemplateProperty = DependencyProperty.Register("ListDataTemplate", typeof(DataTemplate), typeof(SelectionListControl<T>), new PropertyMetadata(CreateDefaultDataTemplate()));

        private readonly ItemsControlWithContainerStyle _itemsControl;
        private readonly MenuItem _selectByMenuItem;
        /// <summary>The Select All / Select None / Select By buttons above the list.</summary>
        protected readonly StackPanel Toolbar;
        private Filter _filter;

        public event EventHandler SelectionChanged;

        public bool HasSelection
        {
            get { return (bool) GetValue(HasSelectionProperty); }
            set { SetValue(HasSelectionProperty, value); }
        }

        public DataTemplate ListHeaderTemplate
        {
            get { return (DataTemplate) GetValue(ListHeaderTemplateProperty); }
            set { SetValue(ListHeaderTemplateProperty, value); }
        }

        public DataTemplate ListDataTemplate
        {
            get { return (DataTemplate) GetValue(ListDataTemplateProperty); }
            set { SetValue(ListDataTemplateProperty, value); }
        }

        /// <summary>Items added without a selection of their own start ticked.</summary>
        public bool IsAutoSelect { get; set; }

        public Filter Filter
        {
            get { return _filter; }
            set
            {
                _filter = value;
                ViewSource.View.Refresh();
                OnSelectionChanged();
            }
        }

        /// <summary>Its source is an ObservableCollection of Selectable items.</summary>
        public CollectionViewSource ViewSource { get; private set; }

        protected SelectionListControl()
        {
            ViewSource = new CollectionViewSource { Source = new ObservableCollection<Selectable<T>>() };
            ViewSource.Filter += (sender, args) => args.Accepted = _filter?.Function == null || _filter.Function(((Selectable<T>) args.Item).Item);

            CommandBindings.Add(new CommandBinding(ApplicationCommands.SelectAll, (sender, args) => SetIsSelected(e => true)));
            CommandBindings.Add(new CommandBinding(Belvovan.Windows.Commands.SelectNone, (sender, args) => SetIsSelected(e => false)));

            _selectByMenuItem = new MenuItem { Header = "Select By", Visibility = Visibility.Collapsed };
            var toolbar = new StackPanel { Orientation = Orientation.Horizontal };
            toolbar.Children.Add(new Button { Content = "Select All", Command = ApplicationCommands.SelectAll });
            toolbar.Children.Add(new Button { Content = "Select None", Command = Belvovan.Windows.Commands.SelectNone });
            toolbar.Children.Add(new Menu { Items = { _selectByMenuItem } });
            DockPanel.SetDock(toolbar, Dock.Top);
            Toolbar = toolbar;

            var header = new ContentPresenter();
            header.SetBinding(ContentPresenter.ContentTemplateProperty, new Binding(nameof(ListHeaderTemplate)) { Source = this });
            DockPanel.SetDock(header, Dock.Top);

            _itemsControl = new ItemsControlWithContainerStyle();
            _itemsControl.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("View") { Source = ViewSource });
            _itemsControl.SetBinding(ItemsControl.ItemTemplateProperty, new Binding(nameof(ListDataTemplate)) { Source = this });
            _itemsControl.AddHandler(Binding.SourceUpdatedEvent, new EventHandler<DataTransferEventArgs>((sender, args) => OnSelectionChanged()));

            var panel = new DockPanel();
            panel.Children.Add(toolbar);
            panel.Children.Add(header);
            panel.Children.Add(new ScrollViewer { Content = _itemsControl, VerticalScrollBarVisibility = ScrollBarVisibility.Auto });
            Content = panel;
        }

        /// <summary>
        /// Lists the items of the caller's view source (also an ObservableCollection of Selectable
        /// items, sorted and filtered by the caller) in place of its own.
        /// </summary>
        public void UseCollecionViewSource(CollectionViewSource viewSource)
        {
            ViewSource = viewSource;
            _itemsControl.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("View") { Source = viewSource });
            OnSelectionChanged();
        }

        private static DataTemplate CreateDefaultDataTemplate()
        {
            var checkBox = new FrameworkElementFactory(typeof(CheckBox));
            checkBox.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsSelected") { NotifyOnSourceUpdated = true });
            checkBox.SetBinding(ContentControl.ContentProperty, new Binding("Item"));
            return new DataTemplate { VisualTree = checkBox };
        }

        private ObservableCollection<Selectable<T>> Items => (ObservableCollection<Selectable<T>>) ViewSource.Source;

        /// <summary>Whether an item added without a selection of its own starts ticked.</summary>
        protected virtual bool IsAutoSelected(T item)
        {
            return IsAutoSelect;
        }

        public void Add(T item, bool isSelected)
        {
            AddRange(new[] { new Selectable<T>(item, isSelected) }, true);
        }

        public void AddRange(IEnumerable<T> items, bool disableAutoScroll = false)
        {
            AddRange(items, (IEnumerable<T>) null, disableAutoScroll);
        }

        public void AddRange(IEnumerable<T> items, T selectedItem, bool disableAutoScroll = false)
        {
            AddRange(items, selectedItem != null ? new[] { selectedItem } : null, disableAutoScroll);
        }

        /// <summary>
        /// Adds the items, ticking those in <paramref name="selectedItems"/>, or, when it is null,
        /// as IsAutoSelect says.
        /// </summary>
        public void AddRange(IEnumerable<T> items, IEnumerable<T> selectedItems, bool disableAutoScroll = false)
        {
            AddRange(items.Select(e => new Selectable<T>(e, selectedItems != null ? selectedItems.Contains(e) : IsAutoSelected(e))).ToList(), disableAutoScroll);
        }

        public void AddRange(IEnumerable<Selectable<T>> items, bool disableAutoScroll = false)
        {
            foreach (Selectable<T> item in items)
                Items.Add(item);
            OnSelectionChanged();
            if (!disableAutoScroll)
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    Selectable<T> first = ViewSource.View.Cast<Selectable<T>>().FirstOrDefault(e => e.IsSelected);
                    if (first != null && _itemsControl.ItemContainerGenerator.ContainerFromItem(first) is FrameworkElement container)
                        container.BringIntoView();
                }));
        }

        public void Remove(T item)
        {
            foreach (Selectable<T> selectable in Items.Where(e => e.Item == item).ToList())
                Items.Remove(selectable);
            OnSelectionChanged();
        }

        public void Clear()
        {
            Items.Clear();
            OnSelectionChanged();
        }

        /// <summary>The ticked items the filter lists, in the list's order.</summary>
        protected IEnumerable<T> GetSelectedItems()
        {
            return ViewSource.View.Cast<Selectable<T>>().Where(e => e.IsSelected).Select(e => e.Item);
        }

        protected T GetItem(Func<T, bool> predicate)
        {
            return Items.Select(e => e.Item).FirstOrDefault(predicate);
        }

        /// <summary>
        /// Adds a quick selection to the "Select By" menu: choosing one of its options ticks the
        /// listed items it accepts and unticks the others.
        /// </summary>
        public void AddSelectByFilter(string name, Dictionary<string, Func<T, bool>> options)
        {
            var menuItem = new MenuItem { Header = name };
            foreach (KeyValuePair<string, Func<T, bool>> option in options)
            {
                Func<T, bool> function = option.Value;
                var optionMenuItem = new MenuItem { Header = option.Key };
                optionMenuItem.Click += (sender, args) => SetIsSelected(function);
                menuItem.Items.Add(optionMenuItem);
            }
            _selectByMenuItem.Items.Add(menuItem);
            _selectByMenuItem.Visibility = Visibility.Visible;
        }

        private void SetIsSelected(Func<T, bool> predicate)
        {
            foreach (Selectable<T> item in ViewSource.View.Cast<Selectable<T>>())
                item.IsSelected = predicate(item.Item);
            OnSelectionChanged();
        }

        protected void OnSelectionChanged()
        {
            HasSelection = ViewSource.View.Cast<Selectable<T>>().Any(e => e.IsSelected);
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Payslips, ordered by their employees unless IsEmployeeOrderingDisabled.</summary>
    public class PayslipSelectionListControl : SelectionListControl<Payslip>
    {
        private bool _isEmployeeOrderingDisabled;

        public PayslipSelectionListControl()
        {
            App.ApplyEmployeeOrderingMethod(ViewSource, "Item.Employee.");
        }

        public CollectionViewSource PayslipsViewSource => ViewSource;

        /// <summary>For the payslips of one employee, which keep the order they are added in.</summary>
        public bool IsEmployeeOrderingDisabled
        {
            get { return _isEmployeeOrderingDisabled; }
            set
            {
                _isEmployeeOrderingDisabled = value;
                if (value) ViewSource.SortDescriptions.Clear();
                else App.ApplyEmployeeOrderingMethod(ViewSource, "Item.Employee.");
            }
        }

        public IEnumerable<Payslip> GetSelectedPayslips() => GetSelectedItems();

        public Payslip GetPayslip(Employee employee) => GetItem(e => e.Employee == employee);

        public void Remove(Employee employee)
        {
            foreach (Payslip payslip in ((IEnumerable<Selectable<Payslip>>) ViewSource.Source).Where(e => e.Item.Employee == employee).Select(e => e.Item).ToList())
                Remove(payslip);
        }
    }

    /// <summary>
    /// Employees, in the user's employee ordering. Leavers are shown apart unless
    /// IsDisplayLeaversAsNormal, and with IsPreventAutoSelectPastEmployees they are not ticked
    /// by IsAutoSelect.
    /// </summary>
    public class EmployeeSelectionListControl : SelectionListControl<Employee>
    {
        public EmployeeSelectionListControl()
        {
            App.ApplyEmployeeOrderingMethod(ViewSource, "Item.");
        }

        public bool IsPreventAutoSelectPastEmployees { get; set; }

        public bool IsDisplayLeaversAsNormal { get; set; }

        protected override bool IsAutoSelected(Employee employee)
        {
            return IsAutoSelect && !(IsPreventAutoSelectPastEmployees && employee.LeaveDate != null && employee.LeaveDate < DateTime.Today);
        }

        public IEnumerable<Employee> GetSelectedEmployees() => GetSelectedItems();
    }

    /// <summary>Subcontractors, in the user's subcontractor ordering.</summary>
    public class SubcontractorSelectionListControl : SelectionListControl<Subcontractor>
    {
        public SubcontractorSelectionListControl()
        {
            App.ApplySubcontractorOrderingMethod(ViewSource, "Item.");
            var selectByControl = new SubcontractorSelectByControl();
            selectByControl.ContextMenuOpened += (sender, args) => selectByControl.SubcontractorsViewSource = ViewSource;
            selectByControl.Selected += (sender, args) => OnSelectionChanged();
            Toolbar.Children.Add(selectByControl);
        }

        public IEnumerable<Subcontractor> GetSelectedSubcontractors() => GetSelectedItems();
    }

    /// <summary>
    /// Subcontractors' payment and deduction statements, ordered by their subcontractors unless
    /// IsSubcontractorOrderingDisabled.
    /// </summary>
    public class SubcontractorPayslipSelectionListControl : SelectionListControl<ISubcontractorPayslipDelegate>
    {
        private bool _isSubcontractorOrderingDisabled;

        public SubcontractorPayslipSelectionListControl()
        {
            App.ApplySubcontractorOrderingMethod(ViewSource, "Item.Subcontractor.");
            var selectByControl = new SubcontractorPayslipSelectByControl();
            selectByControl.ContextMenuOpened += (sender, args) => selectByControl.PayslipsViewSource = ViewSource;
            selectByControl.Selected += (sender, args) => OnSelectionChanged();
            Toolbar.Children.Add(selectByControl);
        }

        public bool IsSubcontractorOrderingDisabled
        {
            get { return _isSubcontractorOrderingDisabled; }
            set
            {
                _isSubcontractorOrderingDisabled = value;
                if (value) ViewSource.SortDescriptions.Clear();
                else App.ApplySubcontractorOrderingMethod(ViewSource, "Item.Subcontractor.");
            }
        }

        public IEnumerable<ISubcontractorPayslipDelegate> GetSelectedPayslips() => GetSelectedItems();
    }
}
