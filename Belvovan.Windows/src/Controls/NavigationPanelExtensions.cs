using Belvovan.Windows.Navigation;

namespace Belvovan.Windows.Controls
{
    public static class NavigationPanelExtensions
    {
        /// <summary>
        /// Takes the navigation of the panel's screen back to <paramref name="pathPrefix"/> (e.g. the
        /// list after one of its items was added or dropped), unless nothing navigates it.
        /// </summary>
        public static void MatchPathPrefix(this NavigationPanel navigationPanel, string pathPrefix)
        {
            navigationPanel.FindNavigator()?.Navigate(navigationPanel.Dispatcher, pathPrefix);
        }
    }
}
