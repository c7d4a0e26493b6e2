/*
 * Backs the popup for a statutory parental bereavement pay line on a payslip. It only takes that
 * payment type from the popup and calls OnChanged on the parenting leave whenever a bound field is
 * edited. It also opens the leave dialog, previews the statutory pay schedule and sets or clears
 * the amount override. IsOverridable is recomputed on every popup open.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.BrightPay.Cloud.Common;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Documents;
using Belvovan.UK.BrightPay.UI.Employees.Calendar;
using Belvovan.Utilities.Documents;
using Belvovan.Windows;
using Belvovan.Windows.Documents;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips.Settings
{
    public partial class ParentalBereavementLeaveSettingsControl : UserControl
    {
        /// <summary>
        /// With no metadata given, the value starts as false.
        /// </summary>
        public static readonly DependencyProperty IsOverridableProperty = DependencyProperty.Register(nameof(IsOverridable), typeof(bool), typeof(ParentalBereavementLeaveSettingsControl), null);

        public bool IsOverridable
        {
            get => (bool)GetValue(IsOverridableProperty);
            set => SetValue(IsOverridableProperty, value);
        }

        public ParentalBereavementLeaveSettingsControl() => InitializeComponent();

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;
            // DataContext becomes null unless the popup holds a
            // StatutoryParentalBereavementPayPayment, and the source update handler returns early
            // on that null.
            this.FindAncestor<Popup>().DataContextChanged += (s, a) => DataContext = a.NewValue is StatutoryParentalBereavementPayPayment ? a.NewValue : null;
            // Holding Left or Right Shift or Left or Right Ctrl while the popup opens gives true.
            // Opening with no modifier gives false.
            this.FindAncestor<Popup>().Opened += (s, a) => IsOverridable = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
        }

        private void Button_Click(object sender, RoutedEventArgs args)
        {
            var mainWindow = this.FindWindow<MainWindow>();
            // Saves pending entity changes before the modal leave dialog opens.
            mainWindow.Entities.SaveChanges();

            var dialog = new ParentingLeaveDialog(true)
            {
                DataContext = ((IStatutoryParentingPayPayment)DataContext).ParentingLeave,
                Owner = mainWindow
            };

            dialog.ShowDialog();
            // Once the dialog returns, the enclosing payslip refreshes its calendar events, and
            // this is skipped when no payslip is found.
            this.FindAncestor<PayslipControl>()?.UpdateCalendarEvents();
        }

        private void UserControl_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            // Each binding write-back notifies the leave through OnChanged. A null DataContext
            // means another item type is shown.
            if (DataContext == null) return;
            ((IStatutoryParentingPayPayment)DataContext).ParentingLeave.OnChanged();
        }

        private void DocumentButton_Click(object sender, RoutedEventArgs args)
        {
            this.FindAncestor<Popup>().IsOpen = false;

            var employee = (DataContext as IStatutoryParentingPayPayment)?.ParentingLeave?.Employee;

            // The popup was closed above, so a missing leave or employee quietly ends the click.
            if (employee == null) return;

            Dispatcher.Invoke(new Action(() => Mouse.OverrideCursor = Cursors.Wait));
            var document = new StatutoryPayDocument(new[] { employee });
            // The title prefixes the employee's full name, and the export path comes from the
            // payslip context's file path and Reports.
            var documentInfo = new DocumentInfo(new DocumentSettings("Statutory Pay Calculation and Schedule", false), PageOrientation.Portrait, employee.Context.Employer.GetClientRecipientOptions(employee)) { Title = $"{employee.FullName} - Statutory Pay Calculation and Schedule", ExportPath = App.GetExportPath(((IPayslipItem)DataContext).Payslip.Context.FilePath, "Reports") };
            this.FindWindow<MainWindow>().RegisterChildWindow(document.GetPrintDocument().PrintPreview(Dispatcher, documentInfo));
        }

        /// <summary>
        /// Sets the override, clears the description, then closes the popup.
        /// </summary>
        private void OverrideAmountButton_Click(object sender, RoutedEventArgs args)
        {
            ((IStatutoryParentingPayPayment)DataContext).IsAmountOverridden = true;
            ((IStatutoryParentingPayPayment)DataContext).Description = null;
            this.FindAncestor<Popup>().IsOpen = false;
        }

        /// <summary>
        /// Removes the override and calls OnChanged on the leave before closing.
        /// </summary>
        private void UndoOverrideAmountButton_Click(object sender, RoutedEventArgs args)
        {
            ((IStatutoryParentingPayPayment)DataContext).IsAmountOverridden = false;
            ((IStatutoryParentingPayPayment)DataContext).ParentingLeave.OnChanged();
            this.FindAncestor<Popup>().IsOpen = false;
        }
    }
}
