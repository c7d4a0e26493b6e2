/*
 * Picks a tree view item container style by item type, looking up the named style from the
 * container's resources.
 */
using System.Windows;
using System.Windows.Controls;
using Belvovan.IE.BrightContracts.Data;

namespace Belvovan.IE.BrightContracts.UI.EmployeesAndContracts
{
    public class EmployeeOrContractTreeViewItemContainerStyleSelector : StyleSelector
    {
        public override Style SelectStyle(object item,
                                           DependencyObject container)
        {
            // Any item that is not an Employee, null included, gets the contract style.
            // FindResource throws if the key is missing.
            if (item is Employee)
            {
                return (Style)((FrameworkElement)container).
                    FindResource("EmployeeItemContainerStyle");
            }
            else
            {
                return (Style)((FrameworkElement)container).
                    FindResource("ContractItemContainerStyle");
            }
        }
    }
}
