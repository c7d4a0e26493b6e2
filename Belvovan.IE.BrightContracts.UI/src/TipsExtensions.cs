using System.Windows;
using System.Windows.Controls;
using Belvovan.Windows;

namespace Belvovan.IE.BrightContracts.UI
{
    /// <summary>
    /// The field tips of the detail screens: their elements' tool tips show at once, also on
    /// disabled fields, and stay while pointed at; they are closed when the screen goes.
    /// </summary>
    internal static class TipsExtensions
    {
        public static void InitializeTips(this FrameworkElement element)
        {
            foreach (var descendant in element.FindThisOrDescendants<FrameworkElement>(e => e.ToolTip != null))
            {
                ToolTipService.SetInitialShowDelay(descendant, 0);
                ToolTipService.SetShowDuration(descendant, int.MaxValue);
                ToolTipService.SetShowOnDisabled(descendant, true);
            }
        }

        public static void DeinitializeTips(this FrameworkElement element)
        {
            foreach (var descendant in element.FindThisOrDescendants<FrameworkElement>(e => e.ToolTip is ToolTip))
                ((ToolTip) descendant.ToolTip).IsOpen = false;
        }
    }
}
