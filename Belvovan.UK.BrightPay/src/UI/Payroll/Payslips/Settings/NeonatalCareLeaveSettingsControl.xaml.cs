/*
 * Backs the popup for a statutory neonatal care pay line. It accepts only that payment type from
 * the popup and notifies the parenting leave after edits. It can also open the leave dialog,
 * preview the statutory pay schedule, or switch the amount between overridden and not.
 * IsOverridable is set again each time the popup opens.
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
    public partial class NeonatalCareLeaveSettingsControl : UserControl
    {
        public static readonly DependencyProperty IsOverridableProperty = DependencyProperty.Register(nameof(IsOverridable), typeof(bool), typeof(NeonatalCareLeaveSettingsControl), null);

        public bool IsOverridable
        {
            get => (bool)GetValue(IsOverridableProperty);
            set => SetValue(IsOverridableProperty, value);
        }

        public NeonatalCareLeaveSettingsControl() => InitializeComponent();

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= UserControl_Loaded;
            // Any item that is not a StatutoryNeonatalCarePayPayment leaves DataContext null,
            // which UserControl_SourceUpdated checks for.
            this.FindAncestor<Popup>().DataContextChanged += (s, a) => DataContext = a.NewValue is StatutoryNeonatalCarePayPayment ? a.NewValue : null;
            // True if either Shift or either Ctrl key is held as the popup opens. For example,
            // Right Shift held gives true, and a plain click gives false.
            this.FindAncestor<Popup>().Opened += (s, a) => IsOverridable = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
        }

        private void Button_Click(object sender, RoutedEventArgs args)
        {
            var mainWindow = this.FindWindow<MainWindow>();
            mainWindow.Entities.SaveChanges();

            var dialog = new ParentingLeaveDialog(true)
            {
                DataContext = ((IStatutoryParentingPayPayment)DataContext).ParentingLeave,
                Owner = mainWindow
            };

            dialog.ShowDialog();
            // After the modal dialog closes, the enclosing payslip, if any, refreshes its calendar
            // events.
            this.FindAncestor<PayslipControl>()?.UpdateCalendarEvents();
        }

        private void UserControl_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            // Fires on every binding write-back, so each edited field calls OnChanged on the
            // leave.
            if (DataContext == null) return;
            ((IStatutoryParentingPayPayment)DataContext).ParentingLeave.OnChanged();
        }

        private void DocumentButton_Click(object sender, RoutedEventArgs args)
        {
            this.FindAncestor<Popup>().IsOpen = false;

            var employee = (DataContext as IStatutoryParentingPayPayment)?.ParentingLeave?.Employee;

            // The popup is already closed, so a missing leave or employee ends the click with
            // nothing shown.
            if (employee == null) return;

            Dispatcher.Invoke(new Action(() => Mouse.OverrideCursor = Cursors.Wait));
            var document = new StatutoryPayDocument(new[] { employee });
            // The title starts with the employee's full name, and the export path comes from the
            // payslip context's file path together with Reports.
            var documentInfo = new DocumentInfo(new DocumentSettings("Statutory Pay Calculation and Schedule", false), PageOrientation.Portrait, employee.Context.Employer.GetClientRecipientOptions(employee)) { Title = $"{employee.FullName} - Statutory Pay Calculation and Schedule", ExportPath = App.GetExportPath(((IPayslipItem)DataContext).Payslip.Context.FilePath, "Reports") };
            this.FindWindow<MainWindow>().RegisterChildWindow(document.GetPrintDocument().PrintPreview(Dispatcher, documentInfo));
        }

        /// <summary>
        /// Marks the amount as overridden, clears the description and closes the popup.
        /// </summary>
        private void OverrideAmountButton_Click(object sender, RoutedEventArgs args)
        {
            ((IStatutoryParentingPayPayment)DataContext).IsAmountOverridden = true;
            ((IStatutoryParentingPayPayment)DataContext).Description = null;
            this.FindAncestor<Popup>().IsOpen = false;
        }

        /// <summary>
        /// Drops the override, calls OnChanged on the leave and closes the popup.
        /// </summary>
        private void UndoOverrideAmountButton_Click(object sender, RoutedEventArgs args)
        {
            ((IStatutoryParentingPayPayment)DataContext).IsAmountOverridden = false;
            ((IStatutoryParentingPayPayment)DataContext).ParentingLeave.OnChanged();
            this.FindAncestor<Popup>().IsOpen = false;
        }
    }
}
