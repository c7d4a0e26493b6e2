/*
 * Named WPF routed commands for start, cancel, retry and show log. Each has display text and a
 * name, and is owned by this class.
 */
using System.Windows.Input;

namespace Belvovan.UK.GovTalk.UI {
    public static class Commands {
        public static readonly RoutedUICommand Start = new RoutedUICommand("Start", "StartCommand", typeof(Commands));
        public static readonly RoutedUICommand Cancel = new RoutedUICommand("Cancel", "CancelCommand", typeof(Commands));

        public static readonly RoutedUICommand Retry = new RoutedUICommand("Retry", "RetryCommand", typeof(Commands));

        public static readonly RoutedUICommand ShowLog = new RoutedUICommand("ShowLog", "ShowLogCommand", typeof(Commands));
    }
}
