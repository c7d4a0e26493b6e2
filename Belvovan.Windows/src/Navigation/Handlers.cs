namespace Belvovan.Windows.Navigation
{
    public delegate void NavigationRequestedEventHandler(object sender, NavigationCancelEventArgs args);

    public delegate void NavigationEventHandler(object sender, NavigationEventArgs args);

    /// <summary>An element (usually a window) that owns a <see cref="Navigator"/>.</summary>
    public interface INavigator
    {
        Navigator Navigator { get; }
    }

    /// <summary>A screen that shows the part of the application a path names.</summary>
    public interface INavigationPathHandler
    {
        void Navigate(NavigationPath navigationPath);
    }

    /// <summary>A path handler that holds the screens under a path prefix, e.g. "Cis/".</summary>
    public interface INavigationPathHoldingHandler : INavigationPathHandler
    {
        string PathPrefix { get; }
    }

    /// <summary>A visible element that can stop a navigation, e.g. to ask for unsaved changes.</summary>
    public interface INavigationRequestedHandler
    {
        bool IsNavigationAllowed();
    }

    /// <summary>An element shown by a navigation that handles the path token that named it.</summary>
    public interface INavigationAllowedHandler
    {
        void HandleNavigationToken(string token);
    }
}
