using System.Windows.Input;

namespace Belvovan.Windows
{
    /// <summary>
    /// Routed commands shared by the windows and controls of the applications.
    /// </summary>
    public static class Commands
    {
        public static readonly RoutedUICommand Cancel = new RoutedUICommand("Cancel", "Cancel", typeof(Commands));
        public static readonly RoutedUICommand Delete = new RoutedUICommand("Delete", "Delete", typeof(Commands));
        public static readonly RoutedUICommand Edit = new RoutedUICommand("Edit", "Edit", typeof(Commands));
        public static readonly RoutedUICommand Export = new RoutedUICommand("Export", "Export", typeof(Commands));
        public static readonly RoutedUICommand ExportPdf = new RoutedUICommand("Export PDF", "ExportPdf", typeof(Commands));
        public static readonly RoutedUICommand Info = new RoutedUICommand("Info", "Info", typeof(Commands));
        public static readonly RoutedUICommand Logs = new RoutedUICommand("Logs", "Logs", typeof(Commands));
        public static readonly RoutedUICommand NavigateUrl = new RoutedUICommand("Navigate URL", "NavigateUrl", typeof(Commands));
        public static readonly RoutedUICommand Print = new RoutedUICommand("Print", "Print", typeof(Commands));
        public static readonly RoutedUICommand Revert = new RoutedUICommand("Revert", "Revert", typeof(Commands));
        public static readonly RoutedUICommand SelectNone = new RoutedUICommand("Select None", "SelectNone", typeof(Commands));
        public static readonly RoutedUICommand Send = new RoutedUICommand("Send", "Send", typeof(Commands));
        public static readonly RoutedUICommand SendAsEmail = new RoutedUICommand("Send as Email", "SendAsEmail", typeof(Commands));
    }
}
