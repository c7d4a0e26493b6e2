using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Linq.Expressions;
using Belvovan.UK.BrightPay.Data;
using NLog;
using Belvovan.UK.BrightPay.Support;
using Belvovan.UK.BrightPay.UI.Payroll.Payslips.Settings;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips
{
    /// <summary>
    /// Interaction logic for DeductionControl.xaml
    /// </summary>
    public partial class DeductionControl : UserControl, IExpendablePayslipItemControl
    {

        #region Initialize

        /// <summary>
        /// Sets up a <see cref="DeductionControl"/>.
        /// </summary>
        public DeductionControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the deduction.
        /// </summary>
        public Deduction Deduction
        {
            // Unlike an as-cast, this direct cast throws if DataContext holds another type; a null
            // context returns null.
            get { return (Deduction)DataContext; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Checks whether the amount is zero or not.
        /// </summary>
        public bool IsExpendable()
        {
            // Only an amount of exactly zero qualifies, so a small nonzero amount such as 0.01
            // does not.
            return Deduction.Amount == 0M;
        }

        #endregion

    }

}
