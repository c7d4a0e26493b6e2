using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Xps.Packaging;
using Belvovan.UK.BrightContracts.Data;
using Belvovan.Windows;
using Belvovan.Windows.Controls;

namespace Belvovan.UK.BrightContracts.UI.EmployeesAndContracts
{
    /// <summary>
    /// The selected employee's contracts (the employee is the DataContext), new and signed here,
    /// and the user-defined sections of the one chosen.
    /// </summary>
    internal partial class ContractControl
    {
        public ContractControl()
        {
            InitializeComponent();
        }

        private void NewContract_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            var employee = args.Parameter as Employee;
            if (employee == null) return;

            // A contract names the job and the line manager, which nothing else here sets.
            var jobDialog = new TextPromptDialog { Title = "Bright Contracts", Message = "Enter the job title.", Owner = Window.GetWindow(this) };
            if (jobDialog.ShowDialog() != true) return;
            var lineManagerDialog = new TextPromptDialog { Title = "Bright Contracts", Message = "Enter the line manager's name.", Owner = Window.GetWindow(this) };
            if (lineManagerDialog.ShowDialog() != true) return;

            // Made from the newest contract sections definition, with the employee's and the
            // employer's details; it becomes current once signed.
            var contract = new Contract(Entities, employee) { JobType = jobDialog.Value, LineManager = lineManagerDialog.Value };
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

        /// <summary>
        /// Shows the chosen contract as a document; in trial mode most of its sections are cut
        /// short and it can be neither printed nor exported.
        /// </summary>
        private void ViewContractButton_Click(object sender, RoutedEventArgs args)
        {
            var contract = ContractsComboBox.SelectedItem as Contract;
            if (contract == null) return;

            var isTrial = ((App) Application.Current).IsTrialVersion(Entities);
            string filePath = contract.CreateTemporaryXpsDocument(isTrial, true);
            ((App) Application.Current).TrackTemporaryFile(filePath);

            var document = new XpsDocument(filePath, FileAccess.Read);
            var window = new FixedDocumentViewerWindow { Title = string.Format("Contract - {0} {1}", contract.Name, contract.Surname), Document = document.GetFixedDocumentSequence(), IsPrintDisabled = isTrial, IsExportDisabled = isTrial };
            this.FindWindow<MainWindow>().RegisterChildWindow(window);
            window.Closed += (s, a) => document.Close();
            window.Show();
        }

        /// <summary>
        /// Told by the user-defined sections control of every section added, moved or deleted:
        /// the changes are kept.
        /// </summary>
        public void OnUserDefinedContractSectionsChanged()
        {
            Entities.SaveChanges();
        }
    }
}
