using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.IE.BrightPay.Data;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Controls
{
    /// <summary>
    /// A list of payslips, each with a check box, from which a submission takes the selected ones.
    /// </summary>
    public partial class PayslipSelectionListControl : System.Windows.Controls.UserControl
    {
        public static readonly DependencyProperty HasSelectionProperty = DependencyProperty.Register(nameof(HasSelection), typeof(bool), typeof(PayslipSelectionListControl));

        public bool HasSelection
        {
            get { return (bool)GetValue(HasSelectionProperty); }
            set { SetValue(HasSelectionProperty, value); }
        }

        /// <summary>
        /// Whether payslips added from now on start selected.
        /// </summary>
        public bool IsAutoSelect { get; set; }

        public CollectionViewSource PayslipsViewSource { get; set; }

        private ObservableCollection<Selectable<Payslip>> Payslips
        {
            get { return (ObservableCollection<Selectable<Payslip>>)PayslipsViewSource.Source; }
        }

        public PayslipSelectionListControl()
        {
            PayslipsViewSource = new CollectionViewSource { Source = new ObservableCollection<Selectable<Payslip>>() };
            PayslipsViewSource.SortDescriptions.Add(new SortDescription("Item.Employee.Surname", ListSortDirection.Ascending));
            PayslipsViewSource.SortDescriptions.Add(new SortDescription("Item.Employee.Name", ListSortDirection.Ascending));

            InitializeComponent();
        }

        /// <summary>
        /// Adds the payslips. A payslip already listed keeps its entry and selection, unless
        /// overrideExisting replaces it with a new entry.
        /// </summary>
        public void AddRange(IEnumerable<Payslip> payslips, bool overrideExisting)
        {
            foreach (var payslip in payslips)
            {
                var existing = Payslips.FirstOrDefault(e => e.Item == payslip);

                if (existing != null)
                {
                    if (!overrideExisting)
                    {
                        continue;
                    }

                    Payslips.Remove(existing);
                }

                Payslips.Add(new Selectable<Payslip>(payslip, IsAutoSelect));
            }

            UpdateHasSelection();
        }

        public IEnumerable<Payslip> GetSelectedPayslips()
        {
            return Payslips.Where(e => e.IsSelected).Select(e => e.Item);
        }

        private void SelectAll_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            foreach (var payslip in Payslips)
            {
                payslip.IsSelected = true;
            }

            UpdateHasSelection();
        }

        private void SelectNone_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            args.Handled = true;

            foreach (var payslip in Payslips)
            {
                payslip.IsSelected = false;
            }

            UpdateHasSelection();
        }

        private void ItemsControl_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            UpdateHasSelection();
        }

        private void UpdateHasSelection()
        {
            HasSelection = Payslips.Any(e => e.IsSelected);
        }
    }
}
