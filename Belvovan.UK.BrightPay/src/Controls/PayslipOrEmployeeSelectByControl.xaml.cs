using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Controls
{
    /// <summary>
    /// Ticks the statements of a list (PayslipsViewSource, of Selectable&lt;IStatement&gt;) by
    /// department; the owner sets the list when the menu opens (ContextMenuOpened) and updates
    /// its totals once the ticks have changed (SelectionChanged).
    /// </summary>
    public partial class PayslipOrEmployeeSelectByControl
    {
        public static readonly DependencyProperty PayslipsViewSourceProperty =
            DependencyProperty.Register(nameof(PayslipsViewSource), typeof(CollectionViewSource), typeof(PayslipOrEmployeeSelectByControl), null);

        public CollectionViewSource PayslipsViewSource { get { return (CollectionViewSource)GetValue(PayslipsViewSourceProperty); } set { SetValue(PayslipsViewSourceProperty, value); } }

        public event EventHandler ContextMenuOpened;

        public event EventHandler SelectionChanged;

        public PayslipOrEmployeeSelectByControl()
        {
            InitializeComponent();
        }

        private List<Selectable<IStatement>> GetStatements()
        {
            return PayslipsViewSource?.View.Cast<Selectable<IStatement>>().ToList() ?? new List<Selectable<IStatement>>();
        }

        private void Button_Click(object sender, RoutedEventArgs args)
        {
            _contextMenu.PlacementTarget = this;
            _contextMenu.IsOpen = true;
        }

        private void ContextMenu_Opened(object sender, RoutedEventArgs args)
        {
            ContextMenuOpened?.Invoke(this, args);
        }

        private void DepartmentMenuItem_SubmenuOpened(object sender, RoutedEventArgs args)
        {
            var source = (MenuItem)sender;
            source.Items.Clear();

            var statements = GetStatements().Select(e => e.Item).ToList();
            if (statements.Any(e => !e.DepartmentAssociations.Any()))
            {
                var menuItem = new MenuItem { Header = "(No department)", Tag = null };
                menuItem.Click += DepartmentSubMenuItem_Click;
                source.Items.Add(menuItem);
            }

            foreach (var department in statements.SelectMany(e => e.DepartmentAssociations.Select(f => f.Department)).Distinct().OrderBy(e => e.Name))
            {
                var menuItem = new MenuItem { Header = department.Name, Tag = department.Id };
                menuItem.Click += DepartmentSubMenuItem_Click;
                source.Items.Add(menuItem);
            }
        }

        private void DepartmentSubMenuItem_Click(object sender, RoutedEventArgs args)
        {
            var tag = ((MenuItem)sender).Tag;
            foreach (var selectable in GetStatements())
            {
                // Every row in the view is set, so a click replaces the previous ticks.
                selectable.IsSelected = tag == null
                    ? !selectable.Item.DepartmentAssociations.Any()
                    : selectable.Item.DepartmentAssociations.Any(e => e.DepartmentId == (long)tag);
            }

            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
