/*
 * Two named states; SelectEmployees, being first, is the default value.
 */
namespace Belvovan.IE.BrightPay.UI.Employees;

public enum CreateLabelsDialogState
{
    SelectEmployees,
    DefineLayout,
}
