using System.Windows;

namespace Belvovan.Windows.Behaviors
{
    /// <summary>
    /// Attached navigation settings: IsNavigationRoot marks the element paths are resolved from,
    /// and NavigationPath names an element as one step of a path (compared ignoring case).
    /// </summary>
    public static class FrameworkElementBehavior
    {
        public static readonly DependencyProperty IsNavigationRootProperty = DependencyProperty.RegisterAttached("IsNavigationRoot", typeof(bool), typeof(FrameworkElementBehavior), new PropertyMetadata(false));

        public static readonly DependencyProperty NavigationPathProperty = DependencyProperty.RegisterAttached("NavigationPath", typeof(string), typeof(FrameworkElementBehavior), new PropertyMetadata(null));

        public static bool GetIsNavigationRoot(DependencyObject element)
        {
            return (bool)element.GetValue(IsNavigationRootProperty);
        }

        public static void SetIsNavigationRoot(DependencyObject element, bool value)
        {
            element.SetValue(IsNavigationRootProperty, value);
        }

        public static string GetNavigationPath(DependencyObject element)
        {
            return (string)element.GetValue(NavigationPathProperty);
        }

        public static void SetNavigationPath(DependencyObject element, string value)
        {
            element.SetValue(NavigationPathProperty, value);
        }
    }
}
