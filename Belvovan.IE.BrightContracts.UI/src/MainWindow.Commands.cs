using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using Belvovan.IE.BrightContracts.Data;
using Belvovan.Windows;

namespace Belvovan.IE.BrightContracts.UI
{
    /// <summary>
    /// The employee, contract and import commands of the main window; each screen's buttons pass
    /// the employee or contract they act on as the parameter.
    /// </summary>
    internal partial class MainWindow
    {
        private void NewEmployee_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // The gender a BrightPay import gives an employee whose gender is not known.
            var employee = new Employee { Name = "New", Surname = "Employee", GenderId = GenderId.Female };
            Entities.Employees.AddObject(employee);
            employee.UpdateIsFlagged();
            Entities.SaveChanges();

            Navigator.Navigate(Dispatcher, string.Format("Employees/Employee/Employee[Id={0}]", employee.Id));
        }

        private void DeleteEmployee_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            var employee = args.Parameter as Employee;
            if (employee == null) return;

            var dialog = new YesNoDialog { Title = "Bright Contracts", Message = string.Format("Are you sure you want to delete {0} {1}?", employee.Name, employee.Surname), AdditionalInformation = "Their contracts will be deleted too.", Owner = this };
            if (dialog.ShowDialog() != true) return;

            employee.Delete(Entities);
            Entities.SaveChanges();
        }

        private void NewContract_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            var employee = args.Parameter as Employee;
            if (employee == null) return;

            // A contract names the job, which nothing else here sets.
            var jobDialog = new TextPromptDialog { Title = "Bright Contracts", Message = "Enter the job title.", Owner = this };
            if (jobDialog.ShowDialog() != true) return;

            // Made from the newest contract sections definition, with the employee's and the
            // employer's details; it becomes current once signed.
            var contract = new Contract(Entities, null, employee) { JobType = jobDialog.Value };
            contract.Populate();
            Entities.SaveChanges();
        }

        private void SignContract_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            var contract = args.Parameter as Contract;
            if (contract == null || contract.DateOfSignature.HasValue) return;

            contract.DateOfSignature = DateTime.Now;
            Entities.SaveChanges();
        }

        private void ImportBrightPay_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            var dialog = new OpenFileDialog { Filter = "BrightPay Files (*.bpie*)|*.bpie*", CheckFileExists = true };
            if (dialog.ShowDialog(this) != true) return;

            ((App) Application.Current).OpenFile(dialog.FileName);
        }
    }
}
