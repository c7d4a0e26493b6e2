using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.UI.Employees.AutoEnrolment;
using Belvovan.UK.BrightPay.UI.Employees.Calendar;
using Belvovan.Utilities.Documents;
using Belvovan.Windows;
using Belvovan.Windows.Documents;
using Belvovan.Windows.Navigation;

namespace Belvovan.UK.BrightPay.UI.Employees
{
    /// <summary>
    /// The details of the employee in the DataContext; saved or reverted as a whole.
    /// </summary>
    public partial class EmployeeControl : Belvovan.UK.BrightPay.Controls.StateTrackingUserControl
    {
        public EmployeeControl()
        {
            InitializeComponent();
        }

        public IPayslipOrEmployee PayslipOrEmployee => DataContext as IPayslipOrEmployee;

        public EntityCollection<StartingNationalInsuranceTableSummary> StartingNationalInsuranceTableSummaries => (DataContext as Employee)?.StartingNationalInsuranceTableSummaries;

        private Employee Employee => DataContext as Employee;

        #region Toolbar: the employee's forms and records

        private void ShowDialog(System.Windows.Window dialog)
        {
            dialog.Owner = Window.GetWindow(this);
            dialog.ShowDialog();
        }

        private void StarterAndLeaverButton_Click(object sender, RoutedEventArgs args) => ShowDialog(new StarterAndLeaverDialog { DataContext = Employee });

        private void P45Button_Click(object sender, RoutedEventArgs args) => ShowDialog(new P45Dialog { DataContext = Employee });

        private void Ssp1MenuItem_Click(object sender, RoutedEventArgs args) => ShowDialog(new Ssp1Dialog(Entities.Employer, Employee));

        private void Smp1MenuItem_Click(object sender, RoutedEventArgs args) => ShowDialog(new Smp1Dialog(Entities.Employer, Employee));

        private void Sap1MenuItem_Click(object sender, RoutedEventArgs args) => ShowDialog(new Sap1Dialog(Entities.Employer, Employee));

        private void Spp1MenuItem_Click(object sender, RoutedEventArgs args) => ShowDialog(new Spp1Dialog(Entities.Employer, Employee));

        private void CalendarButton_Click(object sender, RoutedEventArgs args) => ShowDialog(new CalendarDialog { DataContext = Employee });

        private void AdditionalEmploymentButton_Click(object sender, RoutedEventArgs args) => ShowDialog(new CreateAdditionalEmploymentDialog(new CreateAdditionalEmploymentSettings { Employee = Employee }));

        private void AuditLogButton_Click(object sender, RoutedEventArgs args) => ShowDialog(new PayslipAuditLogDialog(Employee));

        /// <summary>
        /// The automatic enrolment status is that of the employee's open payslip.
        /// </summary>
        private void AutoEnrolmentButton_Click(object sender, RoutedEventArgs args)
        {
            Payslip payslip = Employee?.GetOpenPayslip();
            if (payslip == null)
                return;

            ShowDialog(new AutoEnrolmentDialog { DataContext = payslip, NavigateCallback = path => this.FindNavigator().Navigate(Dispatcher, path) });
        }

        private void P11Button_Click(object sender, RoutedEventArgs args) => ShowDocument(new P11Document(Employee), "P11", "P11 Deductions Working Sheet", PageOrientation.Landscape);

        private void P11D_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = Employee != null && Employee.Benefits.Any(e => e.TaxAccountingMethod == BenefitTaxAccountingMethod.P11d);
        }

        private void P11D_Executed(object sender, ExecutedRoutedEventArgs args) => ShowDocument(new P11DDocument(Employee), "P11D", "P11D Expenses and Benefits", PageOrientation.Portrait);

        private void PBIK_CanExecute(object sender, CanExecuteRoutedEventArgs args)
        {
            args.CanExecute = Employee != null && Employee.Benefits.Any(e => e.TaxAccountingMethod == BenefitTaxAccountingMethod.Paye);
        }

        private void PBIK_Executed(object sender, ExecutedRoutedEventArgs args) => ShowDocument(new PBIKDocument(Employee), "PBIK", "Payrolled Benefits in Kind", PageOrientation.Portrait);

        private void ShowDocument(System.Windows.Documents.FlowDocument document, string name, string title, PageOrientation orientation)
        {
            this.FindWindow<MainWindow>().RegisterChildWindow(document.PrintPreview(Dispatcher, new DocumentInfo(new DocumentSettings(name, false), orientation, Entities.Employer.GetClientRecipientOptions(Employee))
            {
                Title = $"{Employee.FullName} - {title} - 2025/26",
                ExportPath = App.GetExportPath(Entities.FilePath, name)
            }));
        }

        #endregion

        /// <summary>
        /// Returns false, after telling the user why, at the first rule the employee breaks: a name
        /// and surname are entered, and no other employee has the National Insurance number entered.
        /// </summary>
        public static bool ValidateEmployeeLogic(Window owner, Entities entities, Employee employee)
        {
            string message = null;
            string additionalInformation = null;

            if (string.IsNullOrWhiteSpace(employee.Name) || string.IsNullOrWhiteSpace(employee.Surname))
            {
                message = "The employee's name and surname must be entered.";
                additionalInformation = "These fields are mandatory. Valid values must be entered before the employee details can be saved.";
            }
            else if (!string.IsNullOrEmpty(employee.NationalInsuranceNumber) && entities.Employees.ToList().Any(e => e != employee && string.Equals(e.NationalInsuranceNumber, employee.NationalInsuranceNumber, StringComparison.OrdinalIgnoreCase)))
            {
                message = string.Format("Another employee has the National Insurance number {0}.", employee.NationalInsuranceNumber);
                additionalInformation = "Please correct the details before they can be saved.";
            }

            if (message == null)
            {
                return true;
            }

            new MessageDialog { Title = "BrightPay", Message = message, AdditionalInformation = additionalInformation, Owner = owner }.ShowDialog();
            return false;
        }
    }
}
