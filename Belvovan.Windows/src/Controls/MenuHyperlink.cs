using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Belvovan.Windows.Controls
{
    /// <summary>
    /// Link text that opens a menu when clicked: its own context menu, or one built from
    /// ItemsSource whose items run Command with the item's value as parameter and this link as
    /// the source.
    /// </summary>
    public class MenuHyperlink : ContentControl
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(MenuHyperlink), null);
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(MenuHyperlink), null);

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public MenuHyperlink()
        {
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Text and inlines are shown underlined, as a link.
        /// </summary>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            if (newContent is string || newContent is Inline)
                Content = new TextBlock(newContent as Inline ?? new Run((string)newContent)) { TextDecorations = TextDecorations.Underline, Foreground = SystemColors.HotTrackBrush };
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs args)
        {
            base.OnMouseLeftButtonUp(args);
            args.Handled = true;
            if (ItemsSource != null)
            {
                ContextMenu = new ContextMenu();
                foreach (object item in ItemsSource)
                {
                    var menuItem = new MenuItem { Header = item.ToString() };
                    object parameter = item is ComboBoxData data ? data.Value : item;
                    menuItem.Click += (s, a) =>
                    {
                        if (Command is RoutedCommand routedCommand) routedCommand.Execute(parameter, this);
                        else Command?.Execute(parameter);
                    };
                    ContextMenu.Items.Add(menuItem);
                }
            }
            if (ContextMenu == null)
                return;
            ContextMenu.PlacementTarget = this;
            ContextMenu.IsOpen = true;
        }
    }
}
