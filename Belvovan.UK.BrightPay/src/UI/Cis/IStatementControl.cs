using System.Windows;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.UI.Cis;

/// <summary>
/// A control showing a payment and deduction statement, whose items open their settings in a
/// popup placed by the item.
/// </summary>
internal interface IStatementControl
{
    void ShowItemPopup(UIElement placementTarget, IPayslipItem dataContext);
}
