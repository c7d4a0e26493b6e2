/*
 * Lets the user bulk-select subcontractor payslips in a bound collection view by a chosen
 * criterion. Each time a criterion submenu opens, it reads the view's current items and converts
 * each one to a SubcontractorPayslip. It then rebuilds the submenu with one entry per distinct
 * value found. Clicking an entry sets IsSelected on every item in the view to whether that item
 * matches, then raises Selected. Callers can also add and remove named submenus of predicate-based
 * filters. PayslipsViewSource must be set before any submenu opens or any entry is clicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities;
using Belvovan.UK.BrightPay.Support;

namespace Belvovan.UK.BrightPay.Controls
{
    /// <summary>
    /// Interaction logic for SubcontractorPayslipSelectByControl.xaml
    /// </summary>
    public partial class SubcontractorPayslipSelectByControl
    {
        /// <summary>
        /// Items enumerated from this source's View are cast to ISelectable, so the bound
        /// collection must hold ISelectable wrappers.
        /// </summary>
        public static readonly DependencyProperty PayslipsViewSourceProperty =
            DependencyProperty.Register(nameof(PayslipsViewSource), typeof(CollectionViewSource), typeof(SubcontractorPayslipSelectByControl), null);
        public CollectionViewSource PayslipsViewSource { get { return (CollectionViewSource)GetValue(PayslipsViewSourceProperty); } set { SetValue(PayslipsViewSourceProperty, value); } }

        public static readonly DependencyProperty IsIsPaidFilterEnabledProperty =
            DependencyProperty.Register(nameof(IsIsPaidFilterEnabled), typeof(bool), typeof(SubcontractorPayslipSelectByControl), new PropertyMetadata(false));
        public bool IsIsPaidFilterEnabled { get { return (bool)GetValue(IsIsPaidFilterEnabledProperty); } set { SetValue(IsIsPaidFilterEnabledProperty, value); } }

        public SubcontractorPayslipSelectByControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Forwarded from the context menu's Opened event with the original routed args, so owners
        /// can react before a criterion is chosen.
        /// </summary>
        public event EventHandler ContextMenuOpened;

        /// <summary>
        /// Raised once per filter click, after IsSelected has been reassigned on every item in the
        /// view.
        /// </summary>
        public event EventHandler Selected;

        private void ContextMenu_Opened(object sender, RoutedEventArgs args)
        {
            ContextMenuOpened?.Invoke(this, args);
        }

        private void MenuItem_SubmenuOpened(object sender, RoutedEventArgs args)
        {
            var source = sender as MenuItem;

            // Only submenus whose Tag is exactly a SubcontractorFilter value are rebuilt. Custom
            // submenus are tagged with the string "Custom", so they keep the entries
            // AddCustomFilter gave them.
            if (source?.Tag == null || source.Tag.GetType() != typeof(SubcontractorFilter)) return;

            // This runs on every opening, so clearing first makes the entries reflect the view's
            // contents at that moment.
            source.Items.Clear();

            // The list is built once, so each item's conversion happens once per opening rather
            // than once per query below. For delegate items, that conversion creates a payslip.
            var payslips = GetPayslips().Select(GetPayslip).ToList();

            if ((SubcontractorFilter) source.Tag == SubcontractorFilter.Department)
            {
                // The "(No department)" entry appears only if some payslip has no department
                // associations. Its null Tag is what DepartmentSubMenuItem_Click tests for.
                if (payslips.Any(e => !e.DepartmentAssociations.Any()))
                {
                    var menuItem = new MenuItem { Header = "(No department)", Tag = null, Icon = GetTickImage() };
                    menuItem.Click += DepartmentSubMenuItem_Click;
                    source.Items.Add(menuItem);
                }

                // The Tag holds the department's Id, which the click handler compares against each
                // association's DepartmentId after casting the Tag to long.
                var departments = payslips.SelectMany(e => e.DepartmentAssociations.Select(f => f.Department)).Distinct().OrderBy(e => e.Name).ToList();

                foreach (var department in departments)
                {
                    var menuItem = new MenuItem { Header = department.Name, Tag = department.Id, Icon = GetTickImage() };
                    menuItem.Click += DepartmentSubMenuItem_Click;
                    source.Items.Add(menuItem);
                }
            }
            else if ((SubcontractorFilter) source.Tag == SubcontractorFilter.IsPaid)
            {
                // A payslip counts as paid when its NetPay is nonzero. Descending order puts true
                // first. For example, NetPay values 120, 0 and 55 yield [true, false], shown as
                // Yes then No.
                var results = payslips.Select(e => e.NetPay != 0).Distinct().OrderByDescending(e => e).ToList();

                foreach (var result in results)
                {
                    var menuItem = new MenuItem { Header = result ? "Yes" : "No", Tag = result, Icon = GetTickImage() };
                    menuItem.Click += IsPaidSubMenuItem_Click;
                    source.Items.Add(menuItem);
                }
            }
            else if ((SubcontractorFilter) source.Tag == SubcontractorFilter.PaymentMethod)
            {
                // Entries are ordered by enum value and labelled with GetDescription. The enum
                // value itself is kept in the Tag for the click handler.
                var paymentMethods = payslips.Select(e => e.Subcontractor.PaymentMethod).Distinct().OrderBy(e => e).ToList();

                foreach (var paymentMethod in paymentMethods)
                {
                    var menuItem = new MenuItem { Header = paymentMethod.GetDescription(), Tag = paymentMethod, Icon = GetTickImage() };
                    menuItem.Click += PaymentMethodSubMenuItem_Click;
                    source.Items.Add(menuItem);
                }
            }
            else if ((SubcontractorFilter) source.Tag == SubcontractorFilter.TradingNameStartsWith)
            {
                // Trading names are grouped by their uppercased first character, so "acme" and
                // "Apex" share a single "A" entry.
                var startLetters = payslips.Select(e => e.Subcontractor.TradingName.Substring(0, 1).ToUpper()).Distinct().OrderBy(e => e).ToList();

                foreach (var startLetter in startLetters)
                {
                    var menuItem = new MenuItem { Header = startLetter, Tag = startLetter, Icon = GetTickImage() };
                    menuItem.Click += TradingNameStartsWithSubMenuItem_Click;
                    source.Items.Add(menuItem);
                }
            }
        }

        private void DepartmentSubMenuItem_Click(object sender, RoutedEventArgs args)
        {
            // A null Tag marks the "(No department)" entry. It selects items with no department
            // associations and deselects all others.
            if (((MenuItem)sender).Tag == null)
            {
                foreach (var selectable in GetPayslips())
                {
                    // Every item in the view is assigned, so the click replaces the previous
                    // selection rather than adding to it.
                    selectable.IsSelected = !GetPayslip(selectable).DepartmentAssociations.Any();
                }
            }
            else
            {
                foreach (var selectable in GetPayslips())
                {
                    selectable.IsSelected = GetPayslip(selectable).DepartmentAssociations.Any(e => e.DepartmentId == (long)((MenuItem)sender).Tag);
                }
            }

            Selected?.Invoke(this, EventArgs.Empty);
        }

        private void IsPaidSubMenuItem_Click(object sender, RoutedEventArgs args)
        {
            foreach (var selectable in GetPayslips())
            {
                // Compares each item's paid state with the entry's Tag. For example, the "No"
                // entry (false) selects exactly the items whose NetPay is 0.
                selectable.IsSelected = (GetPayslip(selectable).NetPay != 0) == (bool)((MenuItem)sender).Tag;
            }

            Selected?.Invoke(this, EventArgs.Empty);
        }

        private void PaymentMethodSubMenuItem_Click(object sender, RoutedEventArgs args)
        {
            foreach (var selectable in GetPayslips())
            {
                selectable.IsSelected = GetPayslip(selectable).Subcontractor.PaymentMethod == (PaymentMethod)((MenuItem)sender).Tag;
            }

            Selected?.Invoke(this, EventArgs.Empty);
        }

        private void TradingNameStartsWithSubMenuItem_Click(object sender, RoutedEventArgs args)
        {
            foreach (var selectable in GetPayslips())
            {
                // Uses the same uppercased-first-character rule that built the headers, so
                // clicking "A" selects names starting with either "a" or "A".
                selectable.IsSelected = GetPayslip(selectable).Subcontractor.TradingName.Substring(0, 1).ToUpper() == (string)((MenuItem)sender).Tag;
            }

            Selected?.Invoke(this, EventArgs.Empty);
        }

        private static Image GetTickImage()
        {
            // A new Image is created on each call because a WPF element can have only one parent,
            // and each menu item needs its own icon.
            return new Image { Source = new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/tick-16x16.png")), Width = 16, Height = 16 };
        }

        /// <summary>
        /// Appends a submenu tagged "Custom" whose entries are the dictionary's keys, each storing
        /// its predicate in its Tag. Adding the same header twice creates two submenus, and
        /// RemoveCustomFilter removes only the first match per call.
        /// </summary>
        public void AddCustomFilter(string header, Dictionary<string, Func<ISubcontractorPayslipDelegate, bool>> options)
        {
            var subMenuItem = new MenuItem
            {
                Header = header,
                Icon = new Image
                {
                    Source = new BitmapImage(new Uri("pack://application:,,,/Resources/Images/Icons/tick-employee-16x16.png")),
                    Width  = 16,
                    Height = 16
                },
                Tag = "Custom"
            };

            _contextMenu.Items.Add(subMenuItem);

            foreach (var option in options)
            {
                var menuItem = new MenuItem { Header = option.Key, Tag = option.Value, Icon = GetTickImage() };
                menuItem.Click += CustomSubMenuItem_Click;
                subMenuItem.Items.Add(menuItem);
            }
        }

        public void RemoveCustomFilter(string header)
        {
            // A custom submenu is found by its "Custom" tag together with an exact match on its
            // header text.
            var menuItem =
                _contextMenu.Items.OfType<MenuItem>()
                                  .FirstOrDefault(
                                       e => e.Tag != null && string.Equals(e.Tag.ToString(), "Custom") && string.Equals(e.Header.ToString(), header));

            if (menuItem == null) return;

            // The entries are copied to a list first, so they can be removed while looping. Each
            // Click handler is detached as its entry is removed.
            foreach (var subMenuItem in menuItem.Items.OfType<MenuItem>().ToList())
            {
                subMenuItem.Click -= CustomSubMenuItem_Click;
                menuItem.Items.Remove(subMenuItem);
            }

            _contextMenu.Items.Remove(menuItem);
        }

        private void CustomSubMenuItem_Click(object sender, RoutedEventArgs args)
        {
            foreach (var selectable in GetPayslips())
            {
                // The stored predicate gets the converted payslip. This compiles only because
                // SubcontractorPayslip is usable as an ISubcontractorPayslipDelegate.
                selectable.IsSelected = ((Func<ISubcontractorPayslipDelegate, bool>)((MenuItem)sender).Tag).Invoke(GetPayslip(selectable));
            }

            Selected?.Invoke(this, EventArgs.Empty);
        }

        private IEnumerable<ISelectable> GetPayslips()
        {
            // Enumerating the View yields only the items that pass the view's current filter, in
            // its current sort order. Both menu building and selection therefore apply to the
            // visible items only.
            return PayslipsViewSource.View.Cast<ISelectable>();
        }

        private static SubcontractorPayslip GetPayslip(ISelectable selectable)
        {
            // Unwraps each supported Selectable type into a SubcontractorPayslip. Delegates
            // produce a new payslip through CreatePayslip, while payslip instances are returned as
            // they are. Any other wrapper type gives null.
            if (selectable is Selectable<ISubcontractorPayslipDelegate> selectableType)
            {
                var payslipDelegate = selectableType.Item; 
                
                // A concrete SubcontractorPayslipDelegate is converted. Any other implementation
                // is cast directly, and that cast throws if the item is not a
                // SubcontractorPayslip.
                if (payslipDelegate is SubcontractorPayslipDelegate) return ((SubcontractorPayslipDelegate)payslipDelegate).CreatePayslip();

                return (SubcontractorPayslip)payslipDelegate;
            }

            if (selectable is Selectable<SubcontractorPayslipDelegate>)
            {
                return ((Selectable<SubcontractorPayslipDelegate>)selectable).Item.CreatePayslip();
            }

            if (selectable is Selectable<SubcontractorPayslip>)
            {
                return ((Selectable<SubcontractorPayslip>)selectable).Item;
            }

            if (selectable is Selectable<IStatement>)
            {
                var item = ((Selectable<IStatement>)selectable).Item;
                // A hard cast, so it throws if the statement is not a SubcontractorPayslip.
                return (SubcontractorPayslip)item;
            }

            if (selectable is Selectable<IBankPayment>)
            {
                var bankPaymentSelectable = (Selectable<IBankPayment>)selectable;
                // Uses "as", so a bank payment that is not a SubcontractorPayslip gives null
                // instead of throwing.
                return bankPaymentSelectable.Item as SubcontractorPayslip;
            }
            
            return null;
        }
    }
}
