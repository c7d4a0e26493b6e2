/*
 * Shows one timeline item as a toggle button with a title, a subtitle and popup copies of both.
 * Its enabled state follows its own DataContext through a converter resource, and its look comes
 * from the "TimelineButton" style resource. Once checked, it ignores left-button presses. On
 * mouse-over, it copies its texts into the popup properties and makes itself the popup anchor of
 * the nearest enclosing TimelinePanel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.Windows.Converters;

namespace Belvovan.Windows.Controls
{
    public class TimelineButton : ToggleButton
    {
        #region "Public Properties"

        /// <summary>
        /// This is filled from Title on mouse-over. It is registered without metadata, so its
        /// default is null.
        /// </summary>
        public static readonly DependencyProperty PopupTitleProperty = DependencyProperty.Register("PopupTitle", typeof(string), typeof(TimelineButton), null);

        public string PopupTitle
        {
            get => (string)GetValue(PopupTitleProperty);
            set => SetValue(PopupTitleProperty, value);
        }

        public static readonly DependencyProperty PopupSubtitleProperty = DependencyProperty.Register("PopupSubtitle", typeof(string), typeof(TimelineButton), null);

        public string PopupSubtitle
        {
            get => (string)GetValue(PopupSubtitleProperty);
            set => SetValue(PopupSubtitleProperty, value);
        }

        /// <summary>
        /// TimelineControl sets this to true only for the button at index 0, and sets IsLast for
        /// the final index, so a lone button gets both.
        /// </summary>
        public static readonly DependencyProperty IsFirstProperty = DependencyProperty.Register("IsFirst", typeof(bool), typeof(TimelineButton), null);

        public bool IsFirst
        {
            get => (bool)GetValue(IsFirstProperty);
            set => SetValue(IsFirstProperty, value);
        }

        public static readonly DependencyProperty IsLastProperty = DependencyProperty.Register("IsLast", typeof(bool), typeof(TimelineButton), null);

        public bool IsLast
        {
            get => (bool)GetValue(IsLastProperty);
            set => SetValue(IsLastProperty, value);
        }

        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(TimelineButton), null);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public static readonly DependencyProperty SubtitleProperty = DependencyProperty.Register("Subtitle", typeof(string), typeof(TimelineButton), null);

        public string Subtitle
        {
            get => (string)GetValue(SubtitleProperty);
            set => SetValue(SubtitleProperty, value);
        }

        public TimelineButton()
        {
            // Binds IsEnabled one way to this button's own DataContext, through the converter
            // resource with a null parameter. FindResource throws if a key cannot be found.
            this.SetBinding(IsEnabledProperty, new Binding("DataContext") { RelativeSource = new RelativeSource(RelativeSourceMode.Self), Converter = (IValueConverter)FindResource("ValueToNotEqualsParameterConverter"), ConverterParameter = null, Mode = BindingMode.OneWay });
            Style = (Style)FindResource("TimelineButton");
            PreviewMouseLeftButtonDown += ToggleButton_PreviewMouseLeftButtonDown;
            MouseEnter += ToggleButton_MouseEnter;
        }

        #endregion

        #region "Private Properties"

        private TimelinePanel _timelinePanel;

        private void ToggleButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs args)
        {
            if (IsChecked.GetValueOrDefault())
            {
                // Handling the preview press keeps a checked button from toggling back off, so a
                // click can only check it.
                args.Handled = true;
            }
        }

        private TimelinePanel TimelinePanel
        {
            get
            {
                // The ancestor is searched once and then cached. A null result is not stored, so
                // the search repeats on later reads until a panel is found.
                return _timelinePanel ?? (_timelinePanel = Extensions.FindAncestor<TimelinePanel>(this));
            }
        }

        private void ToggleButton_MouseEnter(object sender, MouseEventArgs args)
        {
            PopupTitle = Title;
            PopupSubtitle = Subtitle;
            TimelinePanel.PopupPlacementTarget = this;
        }

        #endregion
    }
}
