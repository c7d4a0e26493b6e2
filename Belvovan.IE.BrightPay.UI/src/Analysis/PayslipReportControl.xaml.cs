/*
 * Hosts a payslip report by building it off the UI thread, then generating a header row and row
 * templates from the report's column associations. Refresh clears the view and marks the control
 * busy, and a worker thread calls Build. Populate then runs back on the dispatcher to add header
 * cells, splitters and bevels, and to parse XAML row templates that share size groups with the
 * header. It hands those templates to the item template selector before binding the records. A
 * scroll handler keeps the header aligned with the rows and padded for the vertical scrollbar.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Shapes;
using Belvovan.IE.BrightPay.Data;

namespace Belvovan.IE.BrightPay.UI.Analysis
{
    public partial class PayslipReportControl : UserControl
	{
        /// <summary>
        /// Set by Refresh and cleared at the end of Populate, so it stays true while the worker
        /// thread builds the report.
        /// </summary>
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register("IsBusy", typeof(Boolean), typeof(PayslipReportControl));

        public Boolean IsBusy { get { return (Boolean)GetValue(IsBusyProperty); } set { SetValue(IsBusyProperty, value); } }

        /// <summary>
        /// Reads DataContext, so it must be called on the UI thread and the context must be a
        /// PayslipReport.
        /// </summary>
        public PayslipReport Report { get { return (PayslipReport)DataContext; } }

        /// <summary>
        /// Styles are looked up in resources on first use and cached in these fields.
        /// </summary>
        Style _leftBevelStyle, _rightBevelStyle, _reportHeaderGridSplitterStyle, _numericStyle, _booleanStyle, _stringStyle;
        Style LeftBevelStyle { get { return _leftBevelStyle ?? (_leftBevelStyle = (Style)FindResource("LeftBevel")); } }
        Style RightBevelStyle { get { return _rightBevelStyle ?? (_rightBevelStyle = (Style)FindResource("RightBevel")); } }
        Style ReportHeaderGridSplitterStyle { get { return _reportHeaderGridSplitterStyle ?? (_reportHeaderGridSplitterStyle = (Style)FindResource("ReportHeaderGridSplitter")); } }

        /// <summary>
        /// Tracks whether the rows currently overflow vertically, so the header padding changes
        /// only when that state flips.
        /// </summary>
        Boolean _isVerticalScrollingEnabled;

        public PayslipReportControl()
        {
            // Loads the XAML while holding the shared load lock, so loading never overlaps other
            // code that takes the same lock.
            lock (Belvovan.Windows.Locks.LoadComponentLock)
                InitializeComponent();
        }

        void UserControl_Loaded(Object sender, RoutedEventArgs args)
        {
            // Unsubscribing means only the first Loaded triggers a build; later reloads into the
            // visual tree leave the report as it is.
            Loaded -= UserControl_Loaded;

            Refresh();
        }

        public void Refresh()
        {
            HeaderGrid.ColumnDefinitions.Clear();
            HeaderGrid.Children.Clear();

            ReportItemsControl.ItemsSource = null;

            IsBusy = true;

            // The report is captured here on the UI thread because the worker thread cannot read
            // DataContext from a dependency object.
            var report = Report;

            new Thread(() =>
            {
                report.Build();

                // Populate touches UI elements, so it is queued back on the dispatcher once Build
                // returns.
                Dispatcher.BeginInvoke(new Action(Populate));
            })
            .Start();
        }

        void Populate()
        {
            // Doubled braces come through string.Format as literal braces, while {0} receives the
            // per-column definitions and {1} the cell content. For Totals an empty
            // ConverterParameter is added to the border style binding; otherwise null concatenates
            // as nothing.
            var dataTemplateXamlFormat = "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"><Border Style=\"{{Binding Converter={{StaticResource ReportRecordToBorderStyleConverter}}" + (Report.ShowResultsFor == PayslipReportShowResultsFor.Totals ? ", ConverterParameter=''" : null) + ", Mode=OneWay}}\"><Grid><Grid.ColumnDefinitions><ColumnDefinition Width=\"*\" />{0}<ColumnDefinition Width=\"*\" /></Grid.ColumnDefinitions>{1}</Grid></Border></DataTemplate>";

            var columnDefinitions = string.Empty;
            var columns = string.Empty;

            // Header column 0 and the final column are star-sized fillers, so data column i sits
            // at grid column i + 1.
            HeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            HeaderGrid.Children.Add(new Rectangle { Style = RightBevelStyle });

            var i = 0;

            foreach (var columnAssociation in Report.ColumnAssociations.OrderBy(e => e.Order))
            {
                // The shared size group ties this fixed-width header column to the matching
                // unsized column in each row template, so rows follow the header width, including
                // after a splitter drag.
                HeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(columnAssociation.Width), SharedSizeGroup = "g" + i });

                var textBlock = new TextBlock { Text = columnAssociation.Column.FriendlyName, Style = GetHeaderTextBlockStyle(columnAssociation.Column.DataType.AsType()) };
                
                Grid.SetColumn(textBlock, i + 1);

                HeaderGrid.Children.Add(textBlock);

                var leftBevelRectangle = new Rectangle { Style = LeftBevelStyle };
                
                Grid.SetColumn(leftBevelRectangle, i + 1);

                HeaderGrid.Children.Add(leftBevelRectangle);
                
                var rightBevelRectangle = new Rectangle { Style = RightBevelStyle };
                
                Grid.SetColumn(rightBevelRectangle, i + 1);
                
                HeaderGrid.Children.Add(rightBevelRectangle);

                var gridSplitter = new GridSplitter { Tag = columnAssociation, Style = ReportHeaderGridSplitterStyle };
                
                // Adds the drag distance to the association's stored width so a later Refresh
                // rebuilds the column at the new width. For example, 120 dragged by 35 becomes
                // 155, which also becomes the splitter's tooltip.
                gridSplitter.DragCompleted += (sender, args) =>
                {
                    ((PayslipReportColumnAssociation)((GridSplitter)sender).Tag).Width += args.HorizontalChange;
                    ((GridSplitter)sender).ToolTip = ((PayslipReportColumnAssociation)((GridSplitter)sender).Tag).Width;
                };
                
                Grid.SetColumn(gridSplitter, i + 1);
                
                HeaderGrid.Children.Add(gridSplitter);

                columnDefinitions += "<ColumnDefinition SharedSizeGroup=\"g" + i + "\" />";
                // Each cell binds to the record's indexer at position i for its text and style,
                // and to ColumnSpan[i] so one record can span several columns.
                columns += "<TextBlock Grid.Column=\"" + (i + 1) + "\" Grid.ColumnSpan=\"{Binding Path=ColumnSpan[" + i + "], Mode=OneWay}\" Text=\"{Binding Path=[" + i + "], Converter={StaticResource ReportingValueToStringConverter}, Mode=OneWay}\" Style=\"{Binding Path=[" + i + "], Converter={StaticResource ReportingValueToTextBlockStyleConverter}, Mode=OneWay}\" />";

                i++;
            }

            HeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var lastLeftBevelRectangle = new Rectangle { Style = LeftBevelStyle };

            // With n columns this is grid column n, which is the last data column, or the leading
            // filler when there are none.
            Grid.SetColumn(lastLeftBevelRectangle, Report.ColumnAssociations.Count);

            HeaderGrid.Children.Add(lastLeftBevelRectangle);

            var itemTemplateSelector = (PayslipReportItemTemplateSelector)FindResource("PayslipReportItemTemplateSelector");

            itemTemplateSelector.ReportDataRecordDataTemplate = (DataTemplate)XamlReader.Parse(string.Format(dataTemplateXamlFormat, columnDefinitions, columns));
            // Section titles use the same column layout but a single border spanning all n + 2
            // columns, showing Title and a thinner Subtitle.
            itemTemplateSelector.ReportSectionTitleRecordDataTemplate = (DataTemplate)XamlReader.Parse(string.Format(dataTemplateXamlFormat, columnDefinitions, "<Border Grid.ColumnSpan=\"" + (Report.ColumnAssociations.Count + 2) + "\" Style=\"{StaticResource ReportSectionTitleRecordBorder}\"><TextBlock Style=\"{StaticResource ReportSectionTitleTextBlock}\"><Run Text=\"{Binding Path=Title, Mode=OneWay}\" /> <Run Text=\"{Binding Path=Subtitle, Mode=OneWay}\" Style=\"{StaticResource ThinRun}\" /></TextBlock></Border>"));

            // The generic record template is taken from resources only once, while the two
            // generated templates are replaced on every Populate to match the current columns.
            if (itemTemplateSelector.ReportRecordDataTemplate == null)
                itemTemplateSelector.ReportRecordDataTemplate = (DataTemplate)FindResource("ReportRecordDataTemplate");

            // Records are bound only after the selector holds the new templates, so the items are
            // generated with them.
            ReportItemsControl.ItemsSource = Report.Records;

            IsBusy = false;
        }

        Style GetHeaderTextBlockStyle(Type type)
        {
            // Numeric CLR types get the numeric header style and Boolean gets its own; any other
            // type falls through to the text style.
            if (type == typeof(int) || type == typeof(decimal) || type == typeof(long) || type == typeof(short) || type == typeof(byte) || type == typeof(double) || type == typeof(float))
                return _numericStyle ?? (_numericStyle = (Style)FindResource("ReportHeaderNumericTextBlock"));

            if (type == typeof(Boolean))
                return _booleanStyle ?? (_booleanStyle = (Style)FindResource("ReportHeaderBooleanTextBlock"));

            return _stringStyle ?? (_stringStyle = (Style)FindResource("ReportHeaderTextBlock"));
        }

        void ScrollViewer_ScrollChanged(Object sender, ScrollChangedEventArgs args)
        {
            // Mirrors the rows' horizontal scroll so the header cells stay over their columns.
            HeaderScrollViewer.ScrollToHorizontalOffset(args.HorizontalOffset);

            // Work out if the vertical scrollbar has appeared or disappeared for our purposes of adding right padding to the header scroll viewer. We can't just switch this bit on when the vertical scrollbar is visible because the scrollbar takes a while to disappear or reappear, thus screwing up this calculation.

            if ((args.ViewportHeight < args.ExtentHeight) != _isVerticalScrollingEnabled)
            {
                // The flag flips only when the overflow state changes; for example, a viewport 400
                // high over an extent of 900 turns it on. The header is then padded by the
                // scrollbar's width so its usable width matches the rows'.
                _isVerticalScrollingEnabled = !_isVerticalScrollingEnabled;

                var scrollViewer = ((ScrollViewer)sender);

                HeaderScrollViewer.Padding = new Thickness(0, 0, _isVerticalScrollingEnabled ? ((ScrollBar)scrollViewer.Template.FindName("PART_VerticalScrollBar", scrollViewer)).ActualWidth : 0, 0);
            }
        }
    }
}
