using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Belvovan.Windows.Controls
{
    /// <summary>
    /// A toggle button that opens its context menu below itself while checked, and unchecks when
    /// the menu closes.
    /// </summary>
    public class MenuToggleButton : ToggleButton
    {
        protected override void OnChecked(RoutedEventArgs args)
        {
            base.OnChecked(args);
            if (ContextMenu == null)
                return;
            ContextMenu.PlacementTarget = this;
            ContextMenu.Placement = PlacementMode.Bottom;
            ContextMenu.Closed -= ContextMenu_Closed;
            ContextMenu.Closed += ContextMenu_Closed;
            ContextMenu.IsOpen = true;
        }

        private void ContextMenu_Closed(object sender, RoutedEventArgs args)
        {
            IsChecked = false;
        }
    }
}
