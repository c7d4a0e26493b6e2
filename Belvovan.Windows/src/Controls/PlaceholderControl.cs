using System;
using System.Windows;
using System.Windows.Controls;

namespace Belvovan.Windows.Controls
{
    /// <summary>
    /// Holds the place (and shows its content) until the control of type ForType is created to
    /// take it.
    /// </summary>
    public class PlaceholderControl : Grid
    {
        public static readonly DependencyProperty ForTypeProperty = DependencyProperty.Register(nameof(ForType), typeof(Type), typeof(PlaceholderControl), null);

        public Type ForType
        {
            get => (Type)GetValue(ForTypeProperty);
            set => SetValue(ForTypeProperty, value);
        }
    }
}
