/*
 * Edits the user-defined sections of the contract in DataContext as an ordered list. When the data
 * context changes, the list is refilled with the contract's user-defined sections sorted by Order,
 * and the first is selected. The add, move up, move down and delete handlers change the list,
 * renumber every section's Order from 1 to match its position, and then notify the enclosing
 * ContractControl.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Belvovan.UK.BrightContracts.Data;
using Belvovan.Windows;
using Belvovan.Windows.Controls;

namespace Belvovan.UK.BrightContracts.UI.EmployeesAndContracts
{
    /// <summary>
    /// Interaction logic for UserDefinedContractSectionsControl.xaml
    /// </summary>
    internal partial class UserDefinedContractSectionsControl : Controls.UserControl
    {
        #region Constructors

        public UserDefinedContractSectionsControl()
        {
            // Created before InitializeComponent so it is already non-null when the markup loads.
            ContractSections = new ObservableCollection<ContractSection>();
            lock (Locks.LoadComponentLock)
            {
                InitializeComponent();
            }
        }

        #endregion

        #region Properties

        public Contract Contract { get { return (Contract)DataContext; } }

        public ObservableCollection<ContractSection> ContractSections { get; set; }

        #endregion

        #region Event Handlers

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Clearing first means a null DataContext leaves an empty list rather than the
            // previous contract's sections.
            ContractSections.Clear();

            if (DataContext == null) return;

            foreach (var contractSection in Contract.UserDefinedContractSections.OrderBy(e => e.Order))
                ContractSections.Add(contractSection);

            if (ContractSections.Count > 0)
                _listBox.SelectedIndex = 0;
        }

        #endregion

        #region Command Handlers

        private void AddContractSection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            // The new section has an empty title and is appended, so UpdateOrders numbers it last.
            var contractSection = new ContractSection { Contract = Contract, IsUserDefined = true, Title = string.Empty };
            ContractSections.Add(contractSection);
            UpdateOrders();
            _listBox.SelectedItem = contractSection;

            this.FindAncestor<ContractControl>().OnUserDefinedContractSectionsChanged();
        }

        private void MoveUpContractSection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            var contractSection = _listBox.SelectedItem as ContractSection;
            if (contractSection == null) return;
            int originalIndex = ContractSections.IndexOf(contractSection);
            // An item already at the top has nothing to move; the move-down handler applies the
            // same check to the last index.
            if (originalIndex == 0) return;
            // For example, with sections A, B, C and B selected, Move(1, 0) gives B, A, C, and
            // UpdateOrders sets their Order to 1, 2, 3.
            ContractSections.Move(originalIndex, originalIndex - 1);
            UpdateOrders();

            this.FindAncestor<ContractControl>().OnUserDefinedContractSectionsChanged();
        }

        private void MoveDownContractSection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            var contractSection = _listBox.SelectedItem as ContractSection;
            if (contractSection == null) return;
            int originalIndex = ContractSections.IndexOf(contractSection);
            if (originalIndex == ContractSections.Count - 1) return;
            ContractSections.Move(originalIndex, originalIndex + 1);
            UpdateOrders();

            this.FindAncestor<ContractControl>().OnUserDefinedContractSectionsChanged();
        }

        private void DeleteContractSection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            var contractSection = _listBox.SelectedItem as ContractSection;
            if (contractSection == null) return;
            var dialog = new YesNoDialog { Title = "Bright Contracts" };
            dialog.Message = string.Format("Are you sure you wish to delete {0}?", string.IsNullOrEmpty(contractSection.Title) ? "this section" : "'" + contractSection.Title + "'");
            dialog.Owner = Window.GetWindow(this);
            var result = dialog.ShowDialog();
            // A dialog closed without an answer (null) counts as No.
            if (result == null || !result.Value) return;

            ContractSections.Remove(contractSection);
            // The section is renumbered out of the list before it is deleted from Entities, which
            // keeps the remaining Order values contiguous.
            UpdateOrders();

            Entities.DeleteObject(contractSection);

            this.FindAncestor<ContractControl>().OnUserDefinedContractSectionsChanged();
        }

        #endregion

        #region Methods

        private void UpdateOrders()
        {
            // Numbering restarts at 1 in list order, which closes gaps; for example, after
            // deleting the second of four sections, the rest become 1, 2, 3.
            int order = 1;
            foreach (var contractSection in ContractSections)
                contractSection.Order = order++;
        }

        #endregion
    }
}
