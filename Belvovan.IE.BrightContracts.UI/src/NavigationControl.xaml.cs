using System.Windows;
using System.Windows.Media;
using Belvovan.Windows;

namespace Belvovan.IE.BrightContracts.UI
{
    /// <summary>
    /// The main window's bar of screens; each button navigates to the screen its Tag names. Over
    /// glass it is transparent, otherwise it has the control colour.
    /// </summary>
    internal partial class NavigationControl
    {
        public NavigationControl()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs args)
        {
            this.FindNavigator()?.Navigate(Dispatcher, (string) ((FrameworkElement) sender).Tag);
        }

        public void MakeTransparent()
        {
            Background = Brushes.Transparent;
        }

        public void MakeOpaque()
        {
            Background = SystemColors.ControlBrush;
        }
    }
}
