namespace Belvovan.UK.BrightContracts.UI.EmployeesAndContracts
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
