using System.Windows.Input;

namespace Belvovan.BrightPay.Cloud.Wpf
{
    /// <summary>
    /// Routed commands of the cloud (BrightPay Connect) windows and controls.
    /// </summary>
    public static class Commands
    {
        public static readonly RoutedUICommand CloudAddToSelfService = new RoutedUICommand("Add to Self Service", "CloudAddToSelfService", typeof(Commands));
        public static readonly RoutedUICommand CloudClosedSessionContinueWorking = new RoutedUICommand("Continue Working", "CloudClosedSessionContinueWorking", typeof(Commands));
        public static readonly RoutedUICommand CloudForceOpenSession = new RoutedUICommand("Continue Anyway", "CloudForceOpenSession", typeof(Commands));
        public static readonly RoutedUICommand CloudRequestSessionNotification = new RoutedUICommand("Notify Me", "CloudRequestSessionNotification", typeof(Commands));
        public static readonly RoutedUICommand CloudUseLatestVersion = new RoutedUICommand("Use Latest Version", "CloudUseLatestVersion", typeof(Commands));
        public static readonly RoutedUICommand CloudUseMyVersion = new RoutedUICommand("Use My Version", "CloudUseMyVersion", typeof(Commands));
    }
}
