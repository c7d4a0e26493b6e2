using System.Collections.Generic;
using System.Windows;
using Belvovan.IE.BrightPay.Data;

namespace Belvovan.IE.BrightPay.Controls
{
    /// <summary>
    /// Asks which of the given payslips an action is for.
    /// </summary>
    public partial class GenericPayslipSelectionListDialog
    {
        private readonly IEnumerable<Payslip> _payslips;

        public string Instructions { get; set; }

        /// <summary>
        /// Whether every payslip starts selected.
        /// </summary>
        public bool IsAutoSelectAll { get; set; }

        public GenericPayslipSelectionListDialog(IEnumerable<Payslip> payslips)
        {
            _payslips = payslips;

            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= Window_Loaded;

            _payslipSelectionListControl.IsAutoSelect = IsAutoSelectAll;
            _payslipSelectionListControl.AddRange(_payslips, false);
        }

        public IEnumerable<Payslip> GetSelectedPayslips()
        {
            return _payslipSelectionListControl.GetSelectedPayslips();
        }

        private void OkButton_Click(object sender, RoutedEventArgs args)
        {
            DialogResult = true;
            Close();
        }
    }
}
