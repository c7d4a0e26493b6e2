using System.IO;
using System.Windows;
using System.Windows.Xps.Packaging;
using Belvovan.IE.BrightContracts.Data;
using Belvovan.Windows;
using Belvovan.Windows.Controls;

namespace Belvovan.IE.BrightContracts.UI.EmployeesAndContracts
{
    /// <summary>
    /// The selected employee's contracts (the employee is the DataContext) and the user-defined
    /// sections of the one chosen.
    /// </summary>
    internal partial class ContractControl
    {
        public ContractControl()
        {
            InitializeComponent();
            Loaded += (s, a) => this.InitializeTips();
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
