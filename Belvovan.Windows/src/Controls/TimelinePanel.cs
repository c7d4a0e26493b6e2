using System.Windows;
using System.Windows.Controls;

namespace Belvovan.Windows.Controls
{
    /// <summary>
    /// Stacks timeline rows and keeps the element the shared popup is placed against (the
    /// timeline button last hovered).
    /// </summary>
    public class TimelinePanel : StackPanel
    {
        public static readonly DependencyProperty PopupPlacementTargetProperty = DependencyProperty.Register(nameof(PopupPlacementTarget), typeof(UIElement), typeof(TimelinePanel), null);

        public UIElement PopupPlacementTarget
        {
            get => (UIElement)GetValue(PopupPlacementTargetProperty);
            set => SetValue(PopupPlacementTargetProperty, value);
        }
    }
}
