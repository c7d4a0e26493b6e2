/*
 * Picks a DataTemplate by the item's runtime type, resolving resource keys through the container's
 * FindResource; other item types, or a container that is not a FrameworkElement, get null.
 */
using System.Windows;
using System.Windows.Controls;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Payroll
{
    internal class PayslipOrEmployeeDataTemplateSelector : DataTemplateSelector
    {
        #region Public Properties

        /// <summary>
        /// Prepended to "PayslipTemplate" or "EmployeeTemplate"; when null the key is the bare
        /// suffix, since string concatenation treats null as empty.
        /// </summary>
        public string ResourcePrefix { get; set; }

        #endregion

        #region Public Methods

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;

            if (element != null)
            {
                if (item is Payslip)
                {
                    return (DataTemplate)element.FindResource(ResourcePrefix + "PayslipTemplate");
                }

                if (item is Employee)
                {
                    return (DataTemplate)element.FindResource(ResourcePrefix + "EmployeeTemplate");
                }
            }

            return null;
        }

        #endregion
    }
}
