using System;
using System.Linq;
using System.Windows;
using System.Diagnostics.CodeAnalysis;
using Belvovan.Windows.Behaviors;

namespace Belvovan.Windows.Navigation
{
    /// <summary>
    /// Navigation extensions for UI controls.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Method to perform UI navigation from the supplied path.
        /// </summary>
        /// <param name="frameworkElement">
        /// UI FrameworkElement that started the navigation.
        /// </param>
        /// <param name="path">
        /// Hierarchical path instruction that defines the view e.g. Parent/Child/GrandChild.
        /// </param>
        public static void Navigate(this FrameworkElement frameworkElement, string path)
        {
            // determine the root element, which is the item that has IsNavigationRoot = true...
            FrameworkElement rootElement = frameworkElement.FindAncestor<FrameworkElement>(e => FrameworkElementBehavior.GetIsNavigationRoot(e));
            // Navigation needs an ancestor marked IsNavigationRoot. Without one, nothing happens.
            if (rootElement == null)
            {
                return;
            }

            // determine if the navigation is absolute (from the root i.e. starts with '/'), a hierarchical search (from the closest navigation path i.e. starts with '../') or relative (from the current element)...
            FrameworkElement startingElement;
            // "/a/b" starts at the root, "../a" at the nearest ancestor with a NavigationPath, and
            // "a" or "./a" at this element.
            if (path.StartsWith("/"))
            {
                // search from the ROOT...
                startingElement = rootElement;
                path = path.Substring(1);
            }
            else if (path.StartsWith("../"))
            {
                // search from the enclosing NavigationPath start position, this is the parent element with a NavigationPath...
                startingElement = frameworkElement.FindAncestor<FrameworkElement>(e => (FrameworkElementBehavior.GetNavigationPath(e) != null));
                path = path.Substring(3);
            }
            else
            {
                // search from the current element position, dropping any leading ./...
                startingElement = frameworkElement;
                if (path.StartsWith("./"))
                {
                    path = path.Substring(2);
                }
            }

            // Only a "../" path can find no starting element.
            if (startingElement == null)
            {
                return;
            }

            // Split always returns at least one element, so an empty path gives one empty token
            // and the lookup for it ends navigation.
            string[] pathTokens = path.Split(new[] {'/'});
            if (pathTokens.Length == 0)
            {
                return;
            }

            // determine if it can navigate and cancel if not...
            if (rootElement.FindDescendants<FrameworkElement>(e => e.IsVisible && (e is INavigationRequestedHandler), true).Any(e => !((INavigationRequestedHandler)e).IsNavigationAllowed()))
            {
                return;
            }

            // Each token narrows the search to the descendants of the element found for the
            // previous token. A missing segment stops navigation midway, leaving the earlier
            // segments already shown.
            foreach (string pathToken in pathTokens)
            {
                // take the next navigation path element...
                FrameworkElement nextElement = startingElement.FindDescendant<FrameworkElement>(e => FrameworkElementBehavior.GetNavigationPath(e)?.Equals(pathToken, StringComparison.OrdinalIgnoreCase) == true);
                if (nextElement == null)
                {
                    return;
                }

                // set the other path components to invisible if not on the same path...
                foreach (FrameworkElement component in startingElement.FindDescendants<FrameworkElement>(e => ((e != nextElement) && (FrameworkElementBehavior.GetNavigationPath(e) != null)), false))
                {
                    component.Visibility = Visibility.Collapsed;
                }

                startingElement = nextElement;

                // set the component to be shown...
                startingElement.Visibility = Visibility.Visible;

                // any token handling built into the control?
                if (startingElement is INavigationAllowedHandler)
                {
                    ((INavigationAllowedHandler) startingElement).HandleNavigationToken(pathToken);
                }
            }
        }
    }
}
