using System.Windows.Input;

namespace Belvovan.UK.BrightPay.UI.Cis
{
    /// <summary>
    /// Routed commands of the CIS screens.
    /// </summary>
    public static class CisCommands
    {
        public static readonly RoutedUICommand VerifySubcontractors = new RoutedUICommand("Verify Subcontractors", "VerifySubcontractors", typeof(CisCommands));

        public static readonly RoutedUICommand HmrcReceipt = new RoutedUICommand("HMRC Receipt", "HmrcReceipt", typeof(CisCommands));
    }
}
