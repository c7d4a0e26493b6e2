/*
 * Callbacks that a payslip item settings popup makes to its owner, to show the popup, reorder
 * items, or report a deletion.
 */
using System.Windows;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Payroll.Payslips.Settings
{
    internal interface IPayslipItemSettingsPopupParent
    {
        void ShowItemPopup(UIElement placementTarget, IPayslipItem dataContext);

        void MoveItemUp(FrameworkElement element);

        void MoveItemDown(FrameworkElement element);

        void OnItemDeleted(IPayslipItem payslipItem);
    }
}
