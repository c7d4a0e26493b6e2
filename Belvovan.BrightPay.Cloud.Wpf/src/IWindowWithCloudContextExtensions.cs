/*
 * Finds the nearest window with a cloud context by starting at an element's own window and
 * climbing its chain of owner windows. It returns the first window that implements
 * IWindowWithCloudContext, or null if none in the chain does.
 */
using System.Windows;
using Belvovan.BrightPay.Cloud.Client.Async;

namespace Belvovan.BrightPay.Cloud.Wpf
{
  public static class IWindowWithCloudContextExtensions
  {
    public static IWindowWithCloudContext FindWindowWithCloudContext(this DependencyObject dependencyObject)
    {
      // If the object is itself a window, the search starts there. Window.GetWindow yields null
      // for an element outside any window, and the loop then ends at once.
      for (Window window = (dependencyObject as Window) ?? Window.GetWindow(dependencyObject); window != null; window = window.Owner)
      {
        if (window is IWindowWithCloudContext)
        {
          return (IWindowWithCloudContext)window;
        }
      }
      return null;
    }
  }

}
