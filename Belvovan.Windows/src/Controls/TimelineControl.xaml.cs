/*
 * Builds one button per item of its DataContext list in a UniformGrid, one column per item. Each
 * button is created by reflection from the type given to the constructor, so that type must be
 * TimelineButton or a subclass with a public parameterless constructor. A DataContext change
 * rebuilds the grid from scratch.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Belvovan.Windows.Controls
{
    /// <summary>Interaction logic for TimelineControl.xaml</summary>
    public partial class TimelineControl : Border
    {
        public static readonly DependencyProperty IsTopProperty = DependencyProperty.Register("IsTop", typeof(bool), typeof(TimelineControl), null);

        public bool IsTop
        {
            get => (bool)GetValue(IsTopProperty);
            set => SetValue(IsTopProperty, value);
        }

        public static readonly DependencyProperty IsBottomProperty = DependencyProperty.Register("IsBottom", typeof(bool), typeof(TimelineControl), null);

        public bool IsBottom
        {
            get => (bool)GetValue(IsBottomProperty);
            set => SetValue(IsBottomProperty, value);
        }

        public Type TimelineButtonType { get; set; }

        public TimelineControl(Type timelineButtonType)
        {
            TimelineButtonType = timelineButtonType;
            InitializeComponent();
        }

        private void UniformGrid_DataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Clearing first means a null DataContext leaves the grid empty instead of keeping old
            // buttons.
            UniformGrid.Children.Clear();
            if (DataContext == null)
            {
                return;
            }
            // A non-null DataContext must be an IList, or the cast throws. For three items,
            // Columns becomes 3, and only index 0 is first and index 2 last.
            var list = (System.Collections.IList)DataContext;
            UniformGrid.Columns = list.Count;
            for (int i = 0; i < list.Count; i++)
            {
                var button = (TimelineButton)Activator.CreateInstance(TimelineButtonType);
                button.DataContext = list[i];
                button.IsFirst = i == 0;
                button.IsLast = i == UniformGrid.Columns - 1;
                UniformGrid.Children.Add(button);
            }
        }
    }
}
