namespace Belvovan.UK.BrightPay.Controls
{
    /// <summary>
    /// A BrightPay dialog holding one record's screen (a state tracking control): saving or
    /// reverting the record closes it.
    /// </summary>
    public class StateTrackingDialog : Belvovan.Windows.Controls.StateTrackingDialog
    {
    }
}
