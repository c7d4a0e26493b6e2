/*
 * A modal dialog that lets the user choose which illness benefit payment a payslip adjustment
 * refers to, and returns that choice through `DialogResult` and `IllnessBenefitPaymentAdjustment`.
 * The constructor keeps the payslip. The `Loaded` handler fills the choice list with the
 * employee's benefit-entitled payments from earlier periods, then adds two proxy entries for cases
 * with no recorded payment. Save validates the dialog, builds the adjustment from the selected
 * item and closes with true. Close returns false and leaves the adjustment unset.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Belvovan.IE.BrightPay.Data;
using Belvovan.Windows;
using Belvovan.Windows.Validation;

namespace Belvovan.IE.BrightPay.UI.Payroll.Payslips
{
    ///
    /// Interaction logic for IllnessBenefitPaymentAdjustmentDialog.xaml
    ///
    public partial class IllnessBenefitPaymentAdjustmentDialog
    {
        private readonly Payslip                _payslip;

        public ObservableCollection<object> IllnessBenefitPayments  { get; set; }
        public object                              SelectedItem              { get; set; }
        public IllnessBenefitPaymentAdjustment     IllnessBenefitPaymentAdjustment       { get; private set; }

        public IllnessBenefitPaymentAdjustmentDialog(Payslip payslip)
        {
            IllnessBenefitPayments      = new ObservableCollection<object>();
            _payslip                    = payslip;
            lock (Locks.LoadComponentLock)
            {
               InitializeComponent();
            }
        }

        private void IllnessBenefitPaymentAdjustmentDialog_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribing makes the list fill only once, even if the window raises `Loaded`
            // again.
            Loaded -= IllnessBenefitPaymentAdjustmentDialog_Loaded;

            // Only payments from the same employee in a strictly earlier period number are listed,
            // and the most recent period comes first.
            foreach (var illnessBenefitPayment in (from e in Entities.IllnessBenefitPayments.Where (e =>
                                                                e.Payslip.EmployeeId  == _payslip.EmployeeId   &&
                                                                e.IsEntitledToIllnessBenefit  &&
                                                                e.Payslip.Period.Number < _payslip.Period.Number).OrderByDescending (e => e.Payslip.Period.Number)
                                                  select e))
            {
                IllnessBenefitPayments.Add (illnessBenefitPayment);
            }

            // The two proxy entries always come last, after any real payments.
            IllnessBenefitPayments.Add (new ProxyIllnessBenefitPayment { Description = "Other (in which benefit was paid directly to employer)", IsBenefitKeptByEmployer = true});
            IllnessBenefitPayments.Add (new ProxyIllnessBenefitPayment { Description = "Other (in which benefit was not paid directly to employer)", IsBenefitKeptByEmployer = false});

            // The most recent earlier payment is selected by default, or the first proxy entry
            // when there is none.
            SelectedItem  = IllnessBenefitPayments.FirstOrDefault();
        }

        private void Save_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (!this.Validate())
            {
                return;
            }

            // For a proxy selection the `as` cast gives null, so `Payment` is null and only the
            // kept-by-employer flag below carries the choice.
            IllnessBenefitPaymentAdjustment  = new IllnessBenefitPaymentAdjustment
            {
                Payment = SelectedItem as IllnessBenefitPayment
            };
            
            if (SelectedItem is ProxyIllnessBenefitPayment)
            {
                IllnessBenefitPaymentAdjustment.WasBenefitKeptByEmployer  = (SelectedItem as ProxyIllnessBenefitPayment).IsBenefitKeptByEmployer;
            }

            // Setting `DialogResult` to true is what tells the caller to read
            // `IllnessBenefitPaymentAdjustment`.
            DialogResult  = true;
            Close();
        }

        private void Close_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            DialogResult  = false;
            Close();
        }
    }

    public class ProxyIllnessBenefitPayment
    {
        public bool     IsBenefitKeptByEmployer  { get; set; }
        public string   Description              { get; set; }
    }
}
