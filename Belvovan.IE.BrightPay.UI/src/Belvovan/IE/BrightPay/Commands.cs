using System.Windows.Input;

namespace Belvovan.IE.BrightPay
{
    /// <summary>
    /// The IE program's commands. Those the shared library already has are the same commands, so
    /// a binding to either name handles both.
    /// </summary>
    public static class Commands
    {
        public static readonly RoutedUICommand Cancel = Belvovan.Windows.Commands.Cancel;
        public static readonly RoutedUICommand SelectNone = Belvovan.Windows.Commands.SelectNone;
        public static readonly RoutedUICommand Logs = Belvovan.Windows.Commands.Logs;
        public static readonly RoutedUICommand Send = Belvovan.Windows.Commands.Send;
        public static readonly RoutedUICommand AepnApplyUpdates = new RoutedUICommand("Apply Updates", "AepnApplyUpdates", typeof(Commands));
        public static readonly RoutedUICommand AepnViewDetails = new RoutedUICommand("View Details", "AepnViewDetails", typeof(Commands));
        public static readonly RoutedUICommand RpnApplyUpdates = new RoutedUICommand("Apply Updates", "RpnApplyUpdates", typeof(Commands));
        public static readonly RoutedUICommand RpnAddEmployees = new RoutedUICommand("Add Employees", "RpnAddEmployees", typeof(Commands));
        public static readonly RoutedUICommand RpnViewDetails = new RoutedUICommand("View Details", "RpnViewDetails", typeof(Commands));
        public static readonly RoutedUICommand Certificates = new RoutedUICommand("Certificates", "Certificates", typeof(Commands));
    }
}
