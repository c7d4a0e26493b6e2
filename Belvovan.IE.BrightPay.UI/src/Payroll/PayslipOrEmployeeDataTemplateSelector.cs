/*
 * Chooses a data template for an item that is either a Payslip or an Employee by looking a keyed
 * template up through the container's resources.
 */
using System.Windows;
using System.Windows.Controls;
using Belvovan.IE.BrightPay.Data;

namespace Belvovan.IE.BrightPay.UI.Payroll
{
    class PayslipOrEmployeeDataTemplateSelector : DataTemplateSelector
    {
        #region Properties (1)

        /// <summary>
        /// Put in front of both resource keys, so that a prefix of "Grid" looks up
        /// "GridPayslipTemplate" or "GridEmployeeTemplate".
        /// </summary>
        public string ResourcePrefix { get; set; }

        #endregion Properties

        #region Methods (1)

        // Public Methods (1)

        public override DataTemplate SelectTemplate(
            object item, DependencyObject container)
        {
            FrameworkElement frameworkElement = container as FrameworkElement;
            if (frameworkElement != null)
            {
                if (item is Payslip)
                {
                    // FindResource throws if no resource has the built key.
                    return (DataTemplate)frameworkElement.FindResource(this.ResourcePrefix + "PayslipTemplate");
                }
                else
                {
                    if (item is Employee)
                    {
                        return (DataTemplate)frameworkElement.FindResource(this.ResourcePrefix + "EmployeeTemplate");
                    }
                }
            }
            // Reached for any other item type, or when the container is not a FrameworkElement.
            return null;
        }

        #endregion Methods
    }
}
