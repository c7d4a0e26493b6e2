/*
 * Edits the ordered list of user-defined sections of the Contract in the data context. On a
 * data-context change, the sections are copied, sorted by Order, into an observable collection
 * that the list box shows. Add, move and delete commands change that collection, then renumber
 * each section's Order from 1 to match its position. Each command then tells the enclosing
 * ContractControl that the sections changed. Deleting asks for confirmation and also removes the
 * section from the entity context.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Belvovan.IE.BrightContracts.Data;
using Belvovan.Windows;
using Belvovan.Windows.Controls;

namespace Belvovan.IE.BrightContracts.UI.EmployeesAndContracts
{
    internal partial class UserDefinedContractSectionsControl
    {
        public Contract Contract
        {
            get { return (Contract)DataContext; }
        }

        public ObservableCollection<ContractSection> ContractSections { get; set; }

        /// <summary>
        /// Create a new instance.
        /// </summary>
        public UserDefinedContractSectionsControl()
        {
            ContractSections = new ObservableCollection<ContractSection>();
            InitializeComponent();
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Clearing first means a null data context leaves an empty list rather than sections
            // from the previous contract.
            ContractSections.Clear();
            if (DataContext == null)
            {
                return;
            }
            foreach (ContractSection section in Contract.UserDefinedContractSections.OrderBy(e => e.Order))
            {
                ContractSections.Add(section);
            }
            if (ContractSections.Count > 0)
            {
                // Selects the first section so the editor has an item to show after a contract is
                // loaded.
                _listBox.SelectedIndex = 0;
            }
        }

        private void AddContractSection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            var section = new ContractSection { Contract = Contract, IsUserDefined = true, Title = String.Empty };
            ContractSections.Add(section);
            // Renumbering after the add gives the new section the last Order. With three sections
            // it gets 4.
            UpdateOrders();
            _listBox.SelectedItem = section;
            this.FindAncestor<ContractControl>().OnUserDefinedContractSectionsChanged();
        }

        private void MoveUpContractSection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            var section = _listBox.SelectedItem as ContractSection;
            if (section == null)
                return;
            int oldIndex = ContractSections.IndexOf(section);
            // The first item cannot move up, so the command does nothing and sends no change
            // notice.
            if (oldIndex == 0)
                return;
            int newIndex = oldIndex - 1;
            // Moving index 2 to 1 swaps those two sections, and UpdateOrders then sets their
            // Orders to 2 and 3.
            ContractSections.Move(oldIndex, newIndex);
            UpdateOrders();
            this.FindAncestor<ContractControl>().OnUserDefinedContractSectionsChanged();
        }

        private void MoveDownContractSection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            var section = _listBox.SelectedItem as ContractSection;
            if (section == null)
                return;
            int oldIndex = ContractSections.IndexOf(section);
            // The last item cannot move down, so the command returns without change.
            if (oldIndex == ContractSections.Count - 1)
                return;
            int newIndex = oldIndex + 1;
            ContractSections.Move(oldIndex, newIndex);
            UpdateOrders();
            this.FindAncestor<ContractControl>().OnUserDefinedContractSectionsChanged();
        }

        private void DeleteContractSection_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            var section = _listBox.SelectedItem as ContractSection;
            if (section == null)
                return;
            // An empty or null title makes the prompt say "this section" instead of a quoted
            // title.
            var dialog = new YesNoDialog { Title = "Bright Contracts", Message = String.Format("Are you sure you wish to delete {0}?", !String.IsNullOrEmpty(section.Title) ? "'" + section.Title + "'" : "this section"), Owner = Window.GetWindow(this) };
            bool? result = dialog.ShowDialog();
            if (!result.GetValueOrDefault())
                return;
            // Removing before renumbering closes the gap. Deleting the second of three leaves
            // Orders 1 and 2.
            ContractSections.Remove(section);
            UpdateOrders();
            Entities.DeleteObject(section);
            this.FindAncestor<ContractControl>().OnUserDefinedContractSectionsChanged();
        }

        private void UpdateOrders()
        {
            // Orders are 1-based and follow collection order, so list position and stored Order
            // always match after a call.
            int i = 1;
            foreach (ContractSection section in ContractSections)
            {
                section.Order = i++;
            }
        }
    }
}
