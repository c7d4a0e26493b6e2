/*
 * Shows a report as a scrolling list of records under a header row of resizable columns. Refresh
 * clears the header and the item source, sets IsBusy, and builds the report on a new thread. It
 * then returns to the UI thread to save the context, detach entities, collect garbage and call
 * Populate. Populate builds the header cells and parses row templates whose columns share size
 * groups with the header, so the cells follow the header widths. ScrollViewer_ScrollChanged keeps
 * the header scrolled with the body and padded for the vertical scrollbar.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Shapes;
using Belvovan.UK.BrightPay.Data;

using ObjectContext = System.Data.Entity.Core.Objects.ObjectContext;

namespace Belvovan.UK.BrightPay.UI.Analysis
{
    public partial class ReportControl : UserControl
    {
        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so IsBusy starts as false.
        /// </summary>
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register("IsBusy", typeof(bool), typeof(ReportControl));

        /// <summary>
        /// The report is the DataContext itself; a DataContext of another type makes this cast
        /// throw.
        /// </summary>
        public Report Report { get { return (Report)DataContext; } }

        private Style _leftBevelStyle;
        /// <summary>
        /// These styles are looked up once and then cached; FindResource throws if the key cannot
        /// be found.
        /// </summary>
        private Style LeftBevelStyle { get { return _leftBevelStyle ?? (_leftBevelStyle = (Style)FindResource("LeftBevel")); } }

        private Style _rightBevelStyle;
        private Style RightBevelStyle { get { return _rightBevelStyle ?? (_rightBevelStyle = (Style)FindResource("RightBevel")); } }

        private Style _reportHeaderGridSplitterStyle;
        private Style ReportHeaderGridSplitterStyle { get { return _reportHeaderGridSplitterStyle ?? (_reportHeaderGridSplitterStyle = (Style)FindResource("ReportHeaderGridSplitter")); } }

        public ReportControl()
        {
            InitializeComponent();
        }


        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribing makes the first Refresh run only once, even if the control is unloaded
            // and loaded again.
            Loaded -= UserControl_Loaded;
            Refresh();
        }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public void Refresh()
        {
            //null out the header
            HeaderGrid.ColumnDefinitions.Clear();
            // Both the columns and the children must be cleared, because Populate only appends to
            // them.
            HeaderGrid.Children.Clear();

            //null out the report's data source to avoid binding errors as report's data is replaced
            ReportItemsControl.ItemsSource = null;

            IsBusy = true;

            // The report is read here, on the UI thread, because DataContext cannot be read from
            // the worker thread; the lambda uses only this captured value.
            var currentReport = Report;
            var thread = new Thread(() =>
            {
                // Dispatcher.Invoke blocks the worker until the UI thread has written the report,
                // so this log comes before Build starts.
                if (Debugger.IsAttached) Dispatcher.Invoke((Action)(() => Console.WriteLine("* START BUILD REPORT\r\n" + currentReport.Context.GetMaterialisationReport("\t", true))));

                // Build runs on the worker, so the UI stays responsive while IsBusy is true.
                currentReport.Build();

                // BeginInvoke queues the rest on the UI thread in a fixed order: save, detach,
                // collect, then Populate, so the records are bound only after the context work is
                // done.
                Dispatcher.BeginInvoke((Action)(() =>
                {
                    var localContext = (ObjectContext)currentReport.Context;

                    localContext.SaveChanges();

                    if (Debugger.IsAttached) Console.WriteLine("* END BUILD REPORT\r\n" + currentReport.Context.GetMaterialisationReport("\t", false));
                    currentReport.Context.AutoDetach();

                    //triggers garbage collection
                    ((App)Application.Current).CollectGarbage();

                    if (Debugger.IsAttached) Console.WriteLine("* AUTO DETACH\r\n" + currentReport.Context.GetMaterialisationReport("\t", false));

                    Populate();
                }));
            })
            {
                // Setting both cultures makes any formatting during Build use App.CultureInfo
                // instead of the thread default.
                CurrentCulture = App.CultureInfo,
                CurrentUICulture = App.CultureInfo,
            };

            thread.Start();
        }

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs args)
        {
            // The header follows the body's horizontal offset so the captions stay above their
            // cells.
            HeaderScrollViewer.ScrollToHorizontalOffset(args.HorizontalOffset);

            //if changing whether or not the scrollbar is visible or not
            if ((args.ViewportHeight < args.ExtentHeight) != _isVerticalScrollingEnabled)
            {
                // The flag changes only when the scrollbar's visibility changes. For example, an
                // extent of 800 with a viewport of 600 turns it on, and resizing to a viewport of
                // 900 turns it off.
                _isVerticalScrollingEnabled = !_isVerticalScrollingEnabled;

                var scrollViewer = (ScrollViewer)sender;
                // While the vertical bar is shown, the header gets right padding equal to its
                // width, so the header columns line up with the narrower body.
                HeaderScrollViewer.Padding = new Thickness(0, 0, _isVerticalScrollingEnabled ? ((ScrollBar)scrollViewer.Template.FindName("PART_VerticalScrollBar", scrollViewer)).ActualWidth : 0, 0);
            }
        }

        #region || Page Population ||
        /// <summary>
        /// Builds the header in Report.ColumnAssociations order and puts each association i in grid
        /// column i+1, with a star column on each side. The same loop gathers the XAML fragments
        /// for the row templates.
        /// </summary>
        private void Populate()
        {

            //build the item templates
            const string format = "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"><Border Style=\"{{Binding Converter={{StaticResource ReportRecordToBorderStyleConverter}}{1}, Mode=OneTime}}\"><Grid><Grid.ColumnDefinitions><ColumnDefinition Width=\"*\" />{0}<ColumnDefinition Width=\"*\" /></Grid.ColumnDefinitions>{2}</Grid></Border></DataTemplate>";

            // These strings collect the row template's column definitions and cells, one of each
            // per association.
            var columnDefinitions = string.Empty;
            var columnTextBlocks = string.Empty;

            // Leading star column, index 0, which holds a right bevel.
            HeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            HeaderGrid.Children.Add(new Rectangle { Style = RightBevelStyle });
            var i = 0;
            foreach (var association in Report.ColumnAssociations.OrderBy(e => e.Order))
            {
                var column = ReportColumn.GetColumn(association.ColumnName);

                // The group name "g"+i links this header column to column i+1 of each row
                // template, so within a shared size scope they keep the same width.
                HeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(association.Width), SharedSizeGroup = "g" + i });
                // If no column is found for the name, the cell gets no caption, but its bevels and
                // splitter are still added.
                if (column != null)
                {
                    var textBlock = new TextBlock { Text = column.FriendlyName, Style = GetHeaderTextBlockStyle(column.DataType) };
                    Grid.SetColumn(textBlock, i + 1);
                    HeaderGrid.Children.Add(textBlock);
                }

                var leftBevelRectangle = new Rectangle { Style = LeftBevelStyle };
                Grid.SetColumn(leftBevelRectangle, i + 1);
                HeaderGrid.Children.Add(leftBevelRectangle);

                var rightBevelRectangle = new Rectangle { Style = RightBevelStyle };
                Grid.SetColumn(rightBevelRectangle, i + 1);
                HeaderGrid.Children.Add(rightBevelRectangle);

                //attach clicking this element to resizing the column
                var splitter = new GridSplitter { Tag = association, Style = ReportHeaderGridSplitterStyle };
                // A drag adds its horizontal change to the stored width; for example, 120 dragged
                // by +30 becomes 150, and the tooltip then shows 150.
                splitter.DragCompleted += (s, a) =>
                {
                    ((ReportColumnAssociation)((GridSplitter)s).Tag).Width += a.HorizontalChange;
                    ((GridSplitter)s).ToolTip = ((ReportColumnAssociation)((GridSplitter)s).Tag).Width;
                };
                Grid.SetColumn(splitter, i + 1);
                HeaderGrid.Children.Add(splitter);

                columnDefinitions += "<ColumnDefinition SharedSizeGroup=\"g" + i + "\" />";
                // Each cell binds to indexer [i] of its record for the value and its style, and to
                // ColumnSpan[i] for its span; all bindings are one-time.
                columnTextBlocks += "<TextBlock Grid.Column=\"" + (i + 1) + "\" Grid.ColumnSpan=\"{Binding Path=ColumnSpan[" + i + "], Mode=OneTime}\" Text=\"{Binding Path=[" + i + "], Converter={StaticResource ReportingValueToStringConverter}, Mode=OneTime}\" Style=\"{Binding Path=[" + i + "], Converter={StaticResource ReportingValueToTextBlockStyleConverter}, Mode=OneTime}\" />";
                i++;
            }
            // Trailing star column, balancing the leading one.
            HeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            var rectangle = new Rectangle { Style = LeftBevelStyle };
            Grid.SetColumn(rectangle, Report.ColumnAssociations.Count);
            HeaderGrid.Children.Add(rectangle);


            var dataTemplate = (ReportItemTemplateSelector)FindResource("ReportItemTemplateSelector");

            // In the format, {0} is the column definitions and {2} the cells. {1} adds an empty
            // ConverterParameter only when the report shows items; a null argument formats as
            // nothing. Doubled braces escape the markup extensions inside string.Format.
            dataTemplate.ReportDataRecordDataTemplate =
                (DataTemplate)
                XamlReader.Parse(
                    string.Format(
                        format,
                        columnDefinitions,
                        Report.ShowResultsFor == ReportShowResultsFor.Items ? ", ConverterParameter=''" : null,
                        columnTextBlocks));

            // The section title spans Count+2 columns, which covers both star columns and every
            // data column.
            dataTemplate.ReportSectionTitleRecordDataTemplate =
                (DataTemplate)
                XamlReader.Parse(
                    string.Format(
                        format,
                        columnDefinitions,
                        Report.ShowResultsFor == ReportShowResultsFor.Items ? ", ConverterParameter=''" : null,
                        "<TextBlock Grid.ColumnSpan=\"" + (Report.ColumnAssociations.Count + 2) + "\" Style=\"{StaticResource ReportSectionTitleTextBlock}\"><Run Text=\"{Binding Path=Title, Mode=OneTime}\" /> <Run Text=\"{Binding Path=Subtitle, Mode=OneTime}\" Style=\"{StaticResource ThinRun}\" /></TextBlock>"));

            // The selector is a shared resource, so this fallback template is loaded only the
            // first time; later refreshes replace only the two parsed templates.
            if (dataTemplate.ReportRecordDataTemplate == null)
                dataTemplate.ReportRecordDataTemplate = (DataTemplate)FindResource("ReportRecordDataTemplate");

            // The records are bound only after the templates are in place, and only then is the
            // busy state cleared.
            ReportItemsControl.ItemsSource = Report.Records;

            IsBusy = false;
        }
        private Style _numericStyle;
        private Style _booleanStyle;
        private Style _stringStyle;
        /// <summary>
        /// Decimal, Double and Int32 share the numeric header style, Boolean has its own style, and
        /// any other type gets the plain one; each style is cached after its first lookup.
        /// </summary>
        private Style GetHeaderTextBlockStyle(ReportColumnDataType type)
        {
            switch (type)
            {
                case ReportColumnDataType.Decimal:
                case ReportColumnDataType.Double:
                case ReportColumnDataType.Int32:
                    return _numericStyle ?? (_numericStyle = (Style)FindResource("ReportHeaderNumericTextBlock"));
                case ReportColumnDataType.Boolean:
                    return _booleanStyle ?? (_booleanStyle = (Style)FindResource("ReportHeaderBooleanTextBlock"));
                default:
                    return _stringStyle ?? (_stringStyle = (Style)FindResource("ReportHeaderTextBlock"));
            }
        }
        #endregion
        /// <summary>
        /// Records whether the vertical scrollbar was last seen as needed; it starts false, meaning
        /// no padding.
        /// </summary>
        private bool _isVerticalScrollingEnabled;
    }
}
