/*
 * A context-menu control that ticks subcontractors in bulk. Its targets are the items currently in
 * the view of SubcontractorsViewSource. The department, payment-method and trading-name-initial
 * submenus are rebuilt from that view each time they open. Clicking an entry sets IsSelected on
 * every item in the view, true for matches and false for all others, and then raises Selected.
 * Callers can also add and remove custom submenus whose entries carry a predicate over
 * Subcontractor. SubcontractorsViewSource must be set before any submenu opens or is clicked,
 * because every handler reads its View.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using Belvovan.Utilities;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.Controls
{
    /// <summary>
    /// Interaction logic for SubcontractorSelectByControl.xaml
    /// </summary>
    public partial class SubcontractorSelectByControl : UserControl
    {
        #region SubcontractorsViewSourceProperty

        public static readonly DependencyProperty SubcontractorsViewSourceProperty =
            DependencyProperty.Register("SubcontractorsViewSource", typeof(CollectionViewSource), typeof(SubcontractorSelectByControl));

        public CollectionViewSource SubcontractorsViewSource
        {
            get { return (CollectionViewSource)GetValue(SubcontractorsViewSourceProperty); }
            set { SetValue(SubcontractorsViewSourceProperty, value); }
        }

        #endregion

        /// <summary>
        /// Relays the menu's Opened event, passing the routed args on as the EventArgs.
        /// </summary>
        public event EventHandler ContextMenuOpened;
        /// <summary>
        /// Raised after every bulk selection change, once all items have been updated.
        /// </summary>
        public event EventHandler Selected;

        public SubcontractorSelectByControl()
        {
            this.InitializeComponent();
        }
        private void ContextMenu_Opened(object sender, RoutedEventArgs args)
        {
            ContextMenuOpened?.Invoke(this, args);
        }
        private void MenuItem_SubmenuOpened(object sender, RoutedEventArgs args)
        {
            MenuItem branch = sender as MenuItem;
            // Only branches tagged with a SubcontractorFilter are rebuilt. Custom branches carry
            // the string "Custom" and are left as they were built.
            if (branch == null || branch.Tag == null || branch.Tag.GetType() != typeof(SubcontractorFilter))
                return;
            // Cleared on each opening, so the entries match whatever the view holds at that
            // moment.
            branch.Items.Clear();
            // These built-in filters require every view item to be a Selectable<Subcontractor>.
            // Custom filters also accept Selectable<IPayee>.
            var subcontractors = SubcontractorsViewSource.View.Cast<Selectable<Subcontractor>>().Select(e => e.Item).ToList();
            switch ((SubcontractorFilter)branch.Tag)
            {
                case SubcontractorFilter.Department:
                    // Departments come from the last closed payslip or else the subcontractor. The
                    // "(No department)" entry appears only if at least one subcontractor has no
                    // associations, and its null Tag marks it for the click handler.
                    if (subcontractors.Any(e => !e.GetLastClosedPayslipOrSubcontractor().DepartmentAssociations.Any()))
                    {
                        MenuItem noDepartmentSubMenuItem = new MenuItem() { Header = "(No department)", Tag = null, Icon = GetTickImage() };
                        noDepartmentSubMenuItem.Click += DepartmentSubMenuItem_Click;
                        branch.Items.Add(noDepartmentSubMenuItem);
                    }
                    // Each entry's Tag holds the department Id, which the click handler compares
                    // against DepartmentId.
                    var departments = subcontractors.SelectMany(e => e.GetLastClosedPayslipOrSubcontractor().DepartmentAssociations.Select(f => f.Department)).Distinct().OrderBy(e => e.Name).ToList();
                    foreach (Department department in departments)
                    {
                        MenuItem subMenuItem = new MenuItem() { Header = department.Name, Tag = department.Id, Icon = GetTickImage() };
                        subMenuItem.Click += DepartmentSubMenuItem_Click;
                        branch.Items.Add(subMenuItem);
                    }
                    break;
                case SubcontractorFilter.PaymentMethod:
                    // Entries are ordered by the enum value, while the header shows its
                    // description text.
                    var paymentMethods = subcontractors.Select(e => e.PaymentMethod).Distinct().OrderBy(e => e).ToList();
                    foreach (var paymentMethod in paymentMethods)
                    {
                        MenuItem subMenuItem = new MenuItem() { Header = paymentMethod.GetDescription(), Tag = paymentMethod, Icon = GetTickImage() };
                        subMenuItem.Click += PaymentMethodSubMenuItem_Click;
                        branch.Items.Add(subMenuItem);
                    }
                    break;
                case SubcontractorFilter.TradingNameStartsWith:
                    // Only the first character is used, upper-cased, so "acme" and "Apex" share a
                    // single "A" entry.
                    var startsWith = subcontractors.Select(e => e.TradingName.Substring(0, 1).ToUpper()).Distinct().OrderBy(e => e).ToList();
                    foreach (var startsWithLetter in startsWith)
                    {
                        MenuItem subMenuItem = new MenuItem() { Header = startsWithLetter, Tag = startsWithLetter, Icon = GetTickImage() };
                        subMenuItem.Click += TradingNameStartsWithSubMenuItem_Click;
                        branch.Items.Add(subMenuItem);
                    }
                    break;
                default:
                    break;
            }
        }
        private void DepartmentSubMenuItem_Click(object sender, RoutedEventArgs args)
        {
            // A null Tag is the "(No department)" entry, which ticks exactly the subcontractors
            // with no department associations.
            if (((MenuItem)sender).Tag == null)
            {
                foreach (var selectable in SubcontractorsViewSource.View.Cast<Selectable<Subcontractor>>())
                {
                    selectable.IsSelected = !selectable.Item.GetLastClosedPayslipOrSubcontractor().DepartmentAssociations.Any();
                }
            }
            else
            {
                foreach (var selectable in SubcontractorsViewSource.View.Cast<Selectable<Subcontractor>>())
                {
                    // The boxed Id is unboxed as long. A subcontractor in several departments is
                    // ticked by any of them.
                    selectable.IsSelected = selectable.Item.GetLastClosedPayslipOrSubcontractor().DepartmentAssociations.Any(e => e.DepartmentId == (long)((MenuItem)sender).Tag);
                }
            }
            Selected?.Invoke(this, EventArgs.Empty);
        }
        private void PaymentMethodSubMenuItem_Click(object sender, RoutedEventArgs args)
        {
            foreach (var selectable in SubcontractorsViewSource.View.Cast<Selectable<Subcontractor>>())
            {
                // Exact enum match; every subcontractor with a different payment method is
                // unticked.
                selectable.IsSelected = (selectable.Item.PaymentMethod == (PaymentMethod)((MenuItem)sender).Tag);
            }
            Selected?.Invoke(this, EventArgs.Empty);
        }
        private void TradingNameStartsWithSubMenuItem_Click(object sender, RoutedEventArgs args)
        {
            foreach (var selectable in SubcontractorsViewSource.View.Cast<Selectable<Subcontractor>>())
            {
                // Uses the same upper-cased first-letter rule as the menu, so "acme" matches the
                // "A" entry.
                selectable.IsSelected = (selectable.Item.TradingName.Substring(0, 1).ToUpper() == (string)((MenuItem)sender).Tag);
            }
            Selected?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Built fresh on each call because a WPF element can have only one visual parent, so each
        /// menu item needs its own image.
        /// </summary>
        private static System.Windows.Controls.Image GetTickImage()
        {
            return new System.Windows.Controls.Image() { Source = new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/tick-16x16.png", UriKind.RelativeOrAbsolute)), Width = 16, Height = 16 };
        }
        /// <summary>
        /// The "Custom" Tag marks the branch for RemoveCustomFilter and keeps
        /// MenuItem_SubmenuOpened from clearing it. Each option's predicate is stored in its
        /// submenu item's Tag. Calling this twice with the same header adds two branches.
        /// </summary>
        public void AddCustomFilter(string header, Dictionary<string, Func<Subcontractor, bool>> options)
        {
            MenuItem customFilterMenuItem = new MenuItem() { Header = header, Icon = new System.Windows.Controls.Image() { Source = new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/tick-employee-16x16.png", UriKind.RelativeOrAbsolute)), Width = 16, Height = 16 }, Tag = "Custom" };
            _contextMenu.Items.Add(customFilterMenuItem);
            foreach (KeyValuePair<string, Func<Subcontractor, bool>> option in options)
            {
                MenuItem subMenuItem = new MenuItem() { Header = option.Key, Tag = option.Value, Icon = GetTickImage() };
                subMenuItem.Click += CustomSubMenuItem_Click;
                customFilterMenuItem.Items.Add(subMenuItem);
            }
        }
        public void RemoveCustomFilter(string header)
        {
            // Matches on both the "Custom" tag and the header text, taking only the first match;
            // if nothing matches, nothing happens.
            var customMenuItem = _contextMenu.Items.OfType<MenuItem>().FirstOrDefault(e => e.Tag != null && string.Equals(e.Tag.ToString(), "Custom") && string.Equals(e.Header.ToString(), header));
            if (customMenuItem == null) return;
            // The items are copied to a list first, because removing from Items while enumerating
            // it would break the loop.
            foreach (var subMenuItem in customMenuItem.Items.OfType<MenuItem>().ToList())
            {
                subMenuItem.Click -= CustomSubMenuItem_Click;
                customMenuItem.Items.Remove(subMenuItem);
            }
            _contextMenu.Items.Remove(customMenuItem);
        }
        private void CustomSubMenuItem_Click(object sender, RoutedEventArgs args)
        {
            // The predicate stored in the clicked item runs once per view item; true ticks the
            // item and false unticks it.
            foreach (var selectable in GetSubcontractors())
                selectable.IsSelected = ((Func<Subcontractor, bool>)((MenuItem)sender).Tag).Invoke(GetSubcontractor(selectable));
            Selected?.Invoke(this, EventArgs.Empty);
        }
        private IEnumerable<ISelectable> GetSubcontractors()
        {
            return SubcontractorsViewSource.View.Cast<ISelectable>();
        }
        /// <summary>
        /// Unwraps both wrapper kinds. A payee wrapper is cast to Subcontractor, and any other item
        /// type yields null, which is then passed to the predicate.
        /// </summary>
        private static Subcontractor GetSubcontractor(ISelectable selectable)
        {
            switch (selectable)
            {
                case Selectable<Subcontractor> selectableSubcontractor:
                    return selectableSubcontractor.Item;
                case Selectable<IPayee> selectablePayee:
                    return (Subcontractor)selectablePayee.Item;
            }
            return null;
        }
    }
}
