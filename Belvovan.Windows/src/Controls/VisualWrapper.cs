using System.Windows;
using System.Windows.Media;

namespace Belvovan.Windows.Controls
{
    /// <summary>
    /// Hosts a single visual (e.g. a HostVisual whose content is drawn on another thread).
    /// </summary>
    public class VisualWrapper : FrameworkElement
    {
        private Visual _child;

        public Visual Child
        {
            get => _child;
            set
            {
                if (_child != null) RemoveVisualChild(_child);
                _child = value;
                if (_child != null) AddVisualChild(_child);
            }
        }

        protected override int VisualChildrenCount => _child != null ? 1 : 0;

        protected override Visual GetVisualChild(int index)
        {
            return _child;
        }
    }
}
