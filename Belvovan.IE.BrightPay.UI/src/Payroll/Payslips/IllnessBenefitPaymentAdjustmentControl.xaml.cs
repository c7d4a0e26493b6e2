/*
 * Code-behind for a control whose constructor only loads its XAML, holding
 * `Locks.LoadComponentLock` while it does so.
 */
using System.Windows;
using System.Windows.Controls;
using Belvovan.Windows;

namespace Belvovan.IE.BrightPay.UI.Payroll.Payslips
{
    /// <summary>
    /// Interaction logic for IllnessBenefitPaymentAdjustmentControl.xaml
    /// </summary>
    public partial class IllnessBenefitPaymentAdjustmentControl
    {
        public IllnessBenefitPaymentAdjustmentControl()
        {
            // Other views here take the same lock around `InitializeComponent`, so their component
            // loading does not overlap.
            lock (Locks.LoadComponentLock)
            {
               InitializeComponent();
            }
        }
      }
}
