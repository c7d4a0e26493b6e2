/*
 * Shows the settings popup for a statutory paternity pay item on a payslip. On first load the
 * control hooks its host Popup in two ways. The popup's data context is copied in only when it is
 * a StatutoryPaternityPayPayment. Each time the popup opens, IsOverridable is set from whether
 * Shift or Ctrl is held. The handlers treat the item as an IStatutoryParentingPayPayment and act
 * on its shared ParentingLeave: they edit the leave in a dialog, preview its statutory pay
 * document, or switch the amount override on or off.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.BrightPay.Cloud.Wpf;
using Belvovan.UK.BrightPay.Data;
using Belvovan.Utilities.Documents;
using Belvovan.Windows;
using Belvovan.Windows.Documents;
using Belvovan.UK.BrightPay.UI.Employees.Calendar;
using Belvovan.UK.BrightPay.Data.Documents;


namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips.Settings
{
    /// <summary>
    /// Interaction logic for PaternityLeaveSettingsControl.xaml
    /// </summary>
    public partial class PaternityLeaveSettingsControl : UserControl
    {
        public static readonly DependencyProperty IsOverridableProperty = DependencyProperty.Register(nameof(IsOverridable), typeof(bool), typeof(PaternityLeaveSettingsControl));

        public bool IsOverridable
        {
            get => (bool)GetValue(IsOverridableProperty);
            set => SetValue(IsOverridableProperty, value);
        }

        public PaternityLeaveSettingsControl()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // Loaded can fire again when the control re-enters the visual tree, so unsubscribing
            // keeps the popup handlers from being attached more than once.
            Loaded -= UserControl_Loaded;

            // Any other item type becomes null, so the bindings see nothing and the null checks
            // below exit early.
            this.FindAncestor<Popup>().DataContextChanged += (s, a) => DataContext = a.NewValue is StatutoryPaternityPayPayment ? a.NewValue : null;
            // The modifier keys are read only at the moment of opening; pressing them later has no
            // effect until the next open.
            this.FindAncestor<Popup>().Opened += (s, a) => IsOverridable = (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl));
        }

        private void Button_Click(object sender, RoutedEventArgs args)
        {
            MainWindow mainWindow = this.FindWindow<MainWindow>();
            // Pending entity changes are saved before the modal leave dialog runs against the same
            // leave.
            mainWindow.Entities.SaveChanges();

            ParentingLeaveDialog dialog = new ParentingLeaveDialog(false)
            {
                DataContext = ((IStatutoryParentingPayPayment)DataContext).ParentingLeave,
                Owner = mainWindow
            };

            dialog.ShowDialog();

            // The payslip's calendar events are refreshed after the dialog closes; outside a
            // PayslipControl the null-conditional makes this a no-op.
            this.FindAncestor<PayslipControl>()?.UpdateCalendarEvents();
        }

        private void UserControl_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            // The data context is null whenever the popup holds a non-paternity item, and no leave
            // is then notified.
            if (DataContext == null)
            {
                return;
            }

            ((IStatutoryParentingPayPayment)DataContext).ParentingLeave.OnChanged();
        }

        private void DocumentButton_Click(object sender, RoutedEventArgs args)
        {
            this.FindAncestor<Popup>().IsOpen = false;

            // A missing item, leave or employee ends the chain as null; the popup has already been
            // closed by then.
            Employee employee = (DataContext as IStatutoryParentingPayPayment)?.ParentingLeave?.Employee;

            if (employee == null)
            {
                return;
            }

            Dispatcher.Invoke(() => Mouse.OverrideCursor = Cursors.Wait);

            StatutoryPayDocument document = new StatutoryPayDocument(new[] { employee });

            // The preview window is registered as a child of the main window. Its export path is
            // built from the payslip data file's path and "Reports".
            this.FindWindow<MainWindow>().RegisterChildWindow(document.GetPrintDocument().PrintPreview(Dispatcher, new DocumentInfo(new DocumentSettings("Statutory Pay Calculation and Schedule", false), PageOrientation.Portrait, employee.Context.Employer.GetClientRecipientOptions(employee))
            {
                Title = employee.FullName + " - Statutory Pay Calculation and Schedule",
                ExportPath = App.GetExportPath(((IPayslipItem)DataContext).Payslip.Context.FilePath, "Reports")
            }));
        }

        private void OverrideAmountButton_Click(object sender, RoutedEventArgs args)
        {
            ((IStatutoryParentingPayPayment)DataContext).IsAmountOverridden = true;
            ((IStatutoryParentingPayPayment)DataContext).Description =
                null;
            this.FindAncestor<Popup>().IsOpen = false;
        }

        /// <summary>
        /// Clearing the override and then calling OnChanged on the leave lets the leave's change
        /// handling run again for the now non-overridden amount.
        /// </summary>
        private void UndoOverrideAmountButton_Click(object sender, RoutedEventArgs args)
        {
            ((IStatutoryParentingPayPayment)DataContext).IsAmountOverridden = false;
            ((IStatutoryParentingPayPayment)DataContext).ParentingLeave.OnChanged();
            this.FindAncestor<Popup>().IsOpen = false;
        }
    }
}
