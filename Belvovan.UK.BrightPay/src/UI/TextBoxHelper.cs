using System.Windows;

namespace Belvovan.UK.BrightPay.UI
{
    /// <summary>
    /// The caption of a field text box (the FieldTextBox style shows it above the box).
    /// </summary>
    public static class TextBoxHelper
    {
        public static readonly DependencyProperty LabelProperty = DependencyProperty.RegisterAttached("Label", typeof(string), typeof(TextBoxHelper), null);

        public static string GetLabel(DependencyObject element)
        {
            return (string)element.GetValue(LabelProperty);
        }

        public static void SetLabel(DependencyObject element, string value)
        {
            element.SetValue(LabelProperty, value);
        }
    }
}
