/*
 * Holds the code behind several payslip item settings popups, plus a converter that sizes a
 * rectangle. The pension and period payment controls follow one pattern. On first load they
 * subscribe to the host Popup's DataContextChanged and take its data context only when it is their
 * own item type; otherwise they take null. Their buttons close the popup, then navigate away or
 * open modal dialogs that share the control's data context. The mid-period pay raise is applied
 * through PayslipPaymentUI, and the payslip's context is saved only when that call reports
 * success.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Belvovan.BrightPay.Cloud.Wpf;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips.Settings
{
    /// <summary>
    /// Interaction logic for PayslipItemDepartmentAssociationControl.xaml
    /// </summary>
    public partial class PayslipItemDepartmentAssociationControl : UserControl
    {
        public PayslipItemDepartmentAssociationControl()
        {
            InitializeComponent();
        }
    }

    public class RectangleConverter : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Both inputs must be boxed doubles. Each size grows by 2 and is clamped at zero. For
            // example, 100 and 40 give Rect(14.5, 14.5, 102, 42), and -5 gives a width of 0.
            return new Rect(14.5, 14.5, Math.Max(0, (double)values[0] + 2), Math.Max(0, (double)values[1] + 2));
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns null, so the converter serves source-to-target bindings only.
            return null;
        }
    }

    public partial class PensionSchemeDeductionSettingsControl : UserControl
    {
        public PensionSchemeDeductionSettingsControl()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // Removing the handler keeps repeated Loaded events from stacking popup subscriptions.
            Loaded -= UserControl_Loaded;
            this.FindAncestor<Popup>().DataContextChanged += (s, a) => DataContext = a.NewValue is PensionSchemeDeduction ? a.NewValue : null;
        }

        /// <summary>
        /// Null whenever the popup's item is not a PensionSchemeDeduction.
        /// </summary>
        private PensionSchemeDeduction Deduction => DataContext as PensionSchemeDeduction;

        private void EditSchemeButton_Click(object sender, RoutedEventArgs args)
        {
            this.FindAncestor<Popup>().IsOpen = false;
            // The path selects the scheme by Id; for example, Id 7 gives
            // "Pensions/PensionScheme[Id=7]".
            this.FindNavigator().Navigate(Dispatcher, $@"Pensions/PensionScheme[Id={Deduction.PensionScheme.Id}]");
        }
    }

    public partial class PeriodPaymentSettingsControl : UserControl
    {
        /// <summary>
        /// Null whenever the popup's item is not a PeriodPayment.
        /// </summary>
        public PeriodPayment PeriodPayment => DataContext as PeriodPayment;

        public PeriodPaymentSettingsControl()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;
            this.FindAncestor<Popup>().DataContextChanged += (s, a) => DataContext = a.NewValue is PeriodPayment ? a.NewValue : null;
        }

        private void FromAnnualSalaryButton_Click(object sender, RoutedEventArgs args)
        {
            this.FindAncestor<Popup>().IsOpen = false;

            FromAnnualSalaryDialog dialog = new FromAnnualSalaryDialog()
            {
                DataContext = DataContext,
                Owner = this.FindWindow<MainWindow>()
            };

            dialog.ShowDialog();
        }

        private void MidPeriodPayRaiseButton_Click(object sender, RoutedEventArgs args)
        {
            this.FindAncestor<Popup>().IsOpen = false;

            // The popup closes before this check, so a non-period item simply closes it.
            if (PeriodPayment == null)
            {
                return;
            }

            MidPeriodPayRaiseDialog dialog = new MidPeriodPayRaiseDialog()
            {
                DataContext = DataContext,
                Owner = this.FindWindow<MainWindow>()
            };

            // Stops if the dialog is cancelled or either amount was left empty, so the Value reads
            // below are safe.
            if (dialog.ShowDialog() != true
                || dialog.ThisPeriodAmount == null
                || dialog.NewPeriodPayAmount == null)
            {
                return;
            }

            bool success = Support.PayslipPaymentUI.DoMidPeriodPayRaise(PeriodPayment, dialog.ThisPeriodAmount.Value, dialog.NewPeriodPayAmount.Value);

            // Changes reach the payslip's data context, and are saved there, only when the raise
            // was applied.
            if (success)
            {
                PeriodPayment.Payslip.Context.SaveChanges();
            }
        }

        private void NetToGrossButton_Click(object sender, RoutedEventArgs args)
        {
            MainWindow mainWindow = this.FindWindow<MainWindow>();
            // Pending changes are saved before the popup closes and the target net pay dialog
            // opens on the same item.
            mainWindow.Entities.SaveChanges();

            this.FindAncestor<Popup>().IsOpen = false;

            TargetNetPayDialog dialog = new TargetNetPayDialog()
            {
                DataContext = DataContext,
                Owner = mainWindow
            };

            dialog.ShowDialog();
        }
    }
}
