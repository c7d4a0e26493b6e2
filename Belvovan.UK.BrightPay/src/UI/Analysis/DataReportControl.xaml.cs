/*
 * Lays out a DataSet as a WPF grid of header and item cells, then reads the rendered TextBlocks
 * back to export the same layout as delimited text, clipboard text or a paginated fixed document
 * saved as XPS. RenderOnScreen builds one header row from the first table's columns and then
 * appends rows for every table. As it does so, _rowIndex and _columnIndex act as a cursor that
 * StartRow, EndRow and AddElement move. The exports use each TextBlock's position relative to Grid
 * and its actual size, so they need a report that has been rendered and laid out.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Xps.Packaging;
using Belvovan.UK.BrightPay.Controls;
using Window = System.Windows.Window;
using Belvovan.UK.BrightPay.Data.Reporting;
using Belvovan.UK.BrightPay.Properties;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Documents;

namespace Belvovan.UK.BrightPay.UI.Analysis {
    /// <summary>
    /// Interaction logic for DataReportControl.xaml
    /// </summary>
    public partial class DataReportControl {

        #region Header Column Resize Completed Event
        public delegate void HeaderColumnResizeCompletedHandler(object sender, DragCompletedEventArgs args);
        
        /// <summary>
        /// Backing delegate for the event below; the add and remove accessors combine handlers into
        /// it, and OnHeaderColumnResizeCompletedHandler is the only place it is invoked.
        /// </summary>
        HeaderColumnResizeCompletedHandler _headerColumnResizeCompleted;
        public event HeaderColumnResizeCompletedHandler HeaderColumnResizeCompleted {
            add { _headerColumnResizeCompleted += value; }
            remove { _headerColumnResizeCompleted -= value; }
        }
        #endregion

        #region Etc...
        public bool IsLoadingReport {
            get { return (bool)GetValue(IsLoadingReportProperty); }
            set { SetValue(IsLoadingReportProperty, value); }
        }
        /// <summary>
        /// Registered without metadata, so the property's default is false.
        /// </summary>
        public static readonly DependencyProperty IsLoadingReportProperty = DependencyProperty.Register("IsLoadingReport", typeof(bool), typeof(DataReportControl));

        /// <summary>
        /// ClearReport sets this to false, and RenderOnScreen sets it to true once every row has
        /// been added.
        /// </summary>
        public bool HasReport {
            get { return (bool) GetValue(HasReportProperty); }
            set { SetValue(HasReportProperty, value); }
        }
        public static readonly DependencyProperty HasReportProperty = DependencyProperty.Register("HasReport", typeof (bool), typeof (DataReportControl));

        /// <summary>
        /// Must hold at least one table before RenderOnScreen runs; the columns of table 0 alone
        /// define the header row and the grid column widths for every table.
        /// </summary>
        public DataSet DataSet { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// When true, an extra leading auto-width column shows each table's name and any aggregate
        /// row labels.
        /// </summary>
        public bool IsTableNameVisible { get; set; }
        /// <summary>
        /// When not null, it is attached to the header cell of every data column, but not to the
        /// table-name header or the trailing spacer header.
        /// </summary>
        protected ContextMenu HeaderContextMenu { get; set; }
        #endregion

        #region Properties...

        IEnumerable<TextBlock> _textBlocks;
        IEnumerable<TextBlock> TextBlocks {
            // Only TextBlocks whose Tag is null or a boxed false are kept, so a TextBlock tagged
            // true or with any non-bool tag is left out of both exports; the result is stored in
            // _textBlocks on first read.
            get { return _textBlocks ?? (_textBlocks = Grid.FindDescendants<TextBlock>(e => e.Tag == null || (e.Tag.GetType() == typeof(bool) && !(bool)e.Tag))); }
        }
        #endregion

        /// <summary>Structure to help us in our work of setting the padding for each row and column independantly</summary>
        struct Coordinate {
            /// <summary>
            /// X counts pages across and Y counts pages down; the struct's default value equality
            /// lets two Coordinates with the same X and Y find the same page in
            /// ExportFixedDocument's dictionary.
            /// </summary>
            public int X { get; set; }
            public int Y { get; set; }

            /// <summary>
            /// Chaining to this() zero-initialises the auto-property backing fields, which a struct
            /// constructor must do before it can call the property setters.
            /// </summary>
            public Coordinate(int x, int y) : this() {
                X = x;
                Y = y;
            }
        }

        /// <summary>
        /// Cursor for the next AddElement: _columnIndex is the grid column and _rowIndex is the
        /// grid row being filled.
        /// </summary>
        int _columnIndex;
        int _rowIndex;

        public DataReportControl() {
            InitializeComponent();
        }

        /// <summary>
        /// Clears the current report from the control.
        /// </summary>
        public void ClearReport() {
            Grid.Children.Clear();
            Grid.ColumnDefinitions.Clear();
            Grid.RowDefinitions.Clear();
            HasReport = false;
        }

        /// <summary>
        /// Renders the current data (<see cref="DataSet"/>) on to the screen.
        /// </summary>
        public void RenderOnScreen() {
            // Resetting the cursor makes grid row 0 the header row on every render.
            ClearReport();
            _columnIndex = 0;
            _rowIndex = 0;
            // With two or more tables, each table, including the first, is preceded by blank
            // separator rows.
            var isMoreThanOneTable = DataSet.Tables.Count > 1;

            Grid.RowDefinitions.Add(new RowDefinition());

            // The table-name header and its splitter share column 0, because the header is added
            // without advancing the column; the splitter then moves the cursor on to column 1.
            if (IsTableNameVisible) {
                Grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                AddElement(new HeaderCell(true, false), true);
                AddElement(new HeaderCellSplitter());
            }

            for (int i = 0; i < DataSet.Tables[0].Columns.Count; i++) {
                DataColumn column = DataSet.Tables[0].Columns[i];
                // A column carrying a ReportColumnAssociation takes its width and header content
                // from that association, and its splitter is given the association too.
                if (column.ExtendedProperties.ContainsKey("ReportColumnAssociation")) {
                    IReportColumnAssociation reportColumnAssociation = (IReportColumnAssociation)column.ExtendedProperties["ReportColumnAssociation"];
                    Grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(reportColumnAssociation.Width) });
                    HeaderCell headerCell = new HeaderCell(reportColumnAssociation.GetReportColumn(), false, i == DataSet.Tables[0].Columns.Count - 1);
                    if (HeaderContextMenu != null) headerCell.AddButtonMenu(HeaderContextMenu);
                    AddElement(headerCell, true);
                    AddElement(new HeaderCellSplitter(reportColumnAssociation));
                } else {
                    // The Width extended property must hold a boxed double, or the cast throws;
                    // without it the column sizes to its content.
                    Grid.ColumnDefinitions.Add(new ColumnDefinition { Width = column.ExtendedProperties.ContainsKey("Width") ? new GridLength((double)column.ExtendedProperties["Width"]) : GridLength.Auto });
                    HeaderCell headerCell = new HeaderCell(column.DataType, column.ColumnName, false, i == DataSet.Tables[0].Columns.Count - 1);
                    if (HeaderContextMenu != null) {
                        headerCell.AddButtonMenu(HeaderContextMenu);
                    }

                    AddElement(headerCell, true);
                    AddElement(new HeaderCellSplitter());
                }
            }
            // A trailing 1-unit column holds an ignorable header cell. For example, with table
            // names shown and three data columns, there are five column definitions: name, three
            // data columns and this spacer.
            Grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1) });
            AddElement(new HeaderCell(false,true) { IsIgnorable = true });

            foreach (DataTable dataTable in DataSet.Tables) {
                DataColumnCollection columns = dataTable.Columns;
                // AggregateRows maps a row position within this table to a label shown in the name
                // column, and it also flags that row's data cells.
                Dictionary<int, string> tableNameAsignedBetweenTables = dataTable.ExtendedProperties.ContainsKey("AggregateRows") ? (Dictionary<int, string>)dataTable.ExtendedProperties["AggregateRows"] : null;
                // Makes the first data row of each table carry the table name.
                bool tableNameAsignedForDataRows = true;
                if (isMoreThanOneTable) {
                    // Defaults to one blank row when the DataSet does not set
                    // NumberOfBlankRowsBetweenTables.
                    int numberOfBlankRows = DataSet.ExtendedProperties.ContainsKey("NumberOfBlankRowsBetweenTables") ? (int)DataSet.ExtendedProperties["NumberOfBlankRowsBetweenTables"] : 1;
                    for (int j = 0; j < numberOfBlankRows; j++) {
                        // Each blank row has an empty cell per column of this table, and EndRow
                        // closes it with a spacer cell.
                        StartRow();
                        if (IsTableNameVisible) {
                            AddElement(new ItemCell(IsAlternate(), true, false));
                        }
                        for (int i = 0; i < columns.Count; i++) {
                            AddElement(new ItemCell(IsAlternate(), false, i == columns.Count - 1));
                        }
                        EndRow();
                    }
                }
                // Counts rows within this table only, for the AggregateRows lookup, while
                // _rowIndex keeps counting grid rows across all tables.
                int rowIndex = 0;
                foreach (DataRow dataRow in dataTable.Rows) {
                    bool tableNameAssignedBetweenRow = tableNameAsignedBetweenTables != null && tableNameAsignedBetweenTables.ContainsKey(rowIndex);
                    StartRow();
                    if (IsTableNameVisible) {
                        // The table name wins over an aggregate label. For example, with
                        // AggregateRows {0:"Total", 5:"Subtotal"}, row 0 shows the table name,
                        // though its cells are still flagged, and row 5 shows "Subtotal".
                        if (tableNameAsignedForDataRows) {
                            AddElement(new ItemCell(dataTable.TableName, IsAlternate(), false));
                            tableNameAsignedForDataRows = false;
                        }
                        else if (tableNameAssignedBetweenRow) {
                            AddElement(new ItemCell(tableNameAsignedBetweenTables[rowIndex], IsAlternate(), true));
                        }
                        else {
                            AddElement(new ItemCell(IsAlternate(), true, false));
                        }
                    }
                    for (int i = 0; i < columns.Count; i++) {
                        // Values are read by column name, and an optional StringFormat extended
                        // property is passed through as text.
                        AddElement(new ItemCell(columns[i].DataType, dataRow[columns[i].ColumnName], columns[i].ExtendedProperties.ContainsKey("StringFormat") ? columns[i].ExtendedProperties["StringFormat"].ToString() : null, IsAlternate(), tableNameAssignedBetweenRow, false, i == columns.Count - 1));
                    }
                    EndRow();
                    rowIndex++;
                }
            }
            HasReport = true;
        }
        /// <summary>
        /// Because StartRow increments _rowIndex before any cells are added, the first row after
        /// the header (row 1) is not alternate and row 2 is. The pattern runs on through blank rows
        /// and across tables.
        /// </summary>
        bool IsAlternate() {
            return _rowIndex % 2 == 0;
        }
        /// <summary>
        /// The header's RowDefinition was added with _rowIndex at 0. Adding a definition before
        /// incrementing keeps the definition count one above _rowIndex, so the first StartRow gives
        /// row 1 two definitions.
        /// </summary>
        void StartRow() {
            _columnIndex = 0;
            Grid.RowDefinitions.Add(new RowDefinition());
            _rowIndex++;
        }
        /// <summary>
        /// Every data or blank row ends with an ignorable spacer cell placed after the cursor has
        /// moved one column further.
        /// </summary>
        void EndRow() {
            _columnIndex++;
            AddRightSpacerItemCell();
        }
        void AddRightSpacerItemCell() {
            AddElement(new ItemCell(IsAlternate(), false, true) { IsIgnorable = true });
        }
        /// <summary>
        /// Places the element at the cursor; passing doNotIncrementColumn lets a header cell and
        /// the splitter that follows it occupy the same column.
        /// </summary>
        void AddElement(UIElement uiElement, bool doNotIncrementColumn = false) {
            Grid.SetColumn(uiElement, _columnIndex);
            Grid.SetRow(uiElement, _rowIndex);
            Grid.Children.Add(uiElement);
            if (!doNotIncrementColumn) _columnIndex++;
        }

        /// <summary>Called when a header column resize is completed.
        /// </summary>
        /// <param name="args">The related <see cref="DragCompletedEventArgs"/></param>
        public void OnHeaderColumnResizeCompletedHandler(DragCompletedEventArgs args) {
            // Raises the event with this control as sender, and does nothing when no handler is
            // attached.
            if (_headerColumnResizeCompleted != null) _headerColumnResizeCompleted(this, args);
        }

        #region Export/Printing


        /// <summary>Shows the export report dialog.</summary>
        public void ShowExportDialog(string subtitle = null) {
            // The suggested file name is the report Title, with AppendDateTime set on the dialog.
            var dlg = new ExportDialog { FileName = Title, AppendDateTime = true, OwnerControl = this };

            var result = dlg.ShowDialog();

            // Returns when the dialog is cancelled or closed without a result, or when no file
            // name was chosen.
            if (!result.GetValueOrDefault() || !result.HasValue || string.IsNullOrEmpty(dlg.FileName)) 
                return;

            // Deleting first means the XpsDocument below, opened for read-write, starts a new
            // package instead of opening an earlier file at that path.
            if (!string.IsNullOrEmpty(dlg.FileName) && File.Exists(dlg.FileName))
                File.Delete(dlg.FileName);

            // The xls choice writes tab-separated, unquoted text rather than a binary workbook.
            if (string.CompareOrdinal(dlg.FileType, "xls") == 0) {
                using (var streamWriter = File.CreateText(dlg.FileName)) {
                    streamWriter.Write(this.ExportDelimitedText("\t", true));
                    streamWriter.Close();
                }
            }
            else if (string.CompareOrdinal(dlg.FileType, "csv") == 0) {
                using (var streamWriter = File.CreateText(dlg.FileName)) {
                    // CSV output uses commas, with every value wrapped in double quotes.
                    streamWriter.Write(this.ExportDelimitedText(","));
                    streamWriter.Close();
                }
            }
            else if (string.CompareOrdinal(dlg.FileType, "xps") == 0) {
                var xpsDocument = new XpsDocument(dlg.FileName, FileAccess.ReadWrite);
                var docWriter = XpsDocument.CreateXpsDocumentWriter(xpsDocument);
                // The pages come from ExportFixedDocument, and closing the XpsDocument afterwards
                // finishes the package on disk.
                docWriter.Write(this.ExportFixedDocument(subtitle).DocumentPaginator);

                xpsDocument.Close();
            }
            else if (string.CompareOrdinal(dlg.FileType, "clipboard") == 0) {
                // The clipboard gets the same tab-separated, unquoted text as the xls export,
                // followed by a confirmation dialog owned by this control's window.
                Clipboard.SetText(this.ExportDelimitedText("\t", true));
                var messageDialog = new MessageDialog {
                    Owner = Window.GetWindow(this),
                    Title = "BrightPay 2012/13",
                    Message = "The report text was successfully copied to the clipboard."
                };
                messageDialog.ShowDialog();
            }
        }


        /// <summary>Generates a print document.</summary>
        /// <returns>A print document.</returns>
        public FixedDocument ExportFixedDocument(string subtitle = null) {
            // Page size and margins are stored in inches in Settings and converted at 96 per inch,
            // WPF's device-independent unit.
            Size pageSize = new Size(MeasurementUnitUtilities.ConvertToPixels(Settings.Default.PrintPageWidth, 96, MeasurementUnit.Inch), MeasurementUnitUtilities.ConvertToPixels(Settings.Default.PrintPageHeight, 96, MeasurementUnit.Inch));
            Thickness pageMargin = new Thickness(MeasurementUnitUtilities.ConvertToPixels(Settings.Default.PrintLeftMargin, 96, MeasurementUnit.Inch), MeasurementUnitUtilities.ConvertToPixels(Settings.Default.PrintTopMargin, 96, MeasurementUnit.Inch), MeasurementUnitUtilities.ConvertToPixels(Settings.Default.PrintRightMargin, 96, MeasurementUnit.Inch), MeasurementUnitUtilities.ConvertToPixels(Settings.Default.PrintBottomMargin, 96, MeasurementUnit.Inch));

            // A scale of 0 means auto-scale, which is worked out once the printable width is
            // known.
            var scaleFactor = Settings.Default.PrintIsAutoScale ? 0 : Settings.Default.PrintScale;
            #region - FixedDocument Code -

            var fixedDocumentBuilder = new FixedDocumentBuilder(pageSize, 1);
            fixedDocumentBuilder.PushBorderBrush((Brush)FindResource("MediumBorderBrush"));
            fixedDocumentBuilder.PushBorderThickness(new Thickness(.5));

            // The printable area is the page minus all four margins, and every page-index
            // calculation below divides by it.
            var actualPageSize = new Size(pageSize.Width - pageMargin.Left - pageMargin.Right, pageSize.Height - pageMargin.Top - pageMargin.Bottom);
            if(scaleFactor == 0)
                scaleFactor = actualPageSize.Width < Grid.ActualWidth + 1 ? actualPageSize.Width / (Grid.ActualWidth + 1) : 1;
            // Pages are keyed by their across/down position and created only when a cell first
            // falls on them.
            var fixedPages = new Dictionary<Coordinate, FixedPage>();
            fixedPages[new Coordinate(0,0)] = fixedDocumentBuilder.GetPage(0);
            var lastPage = new Coordinate(0, 0);
            // sizeMoved is the offset added to each scaled grid position; its Y starts by pushing
            // the grid below the title and subtitle.
            var sizeMoved = new Point(0, 0);

            fixedDocumentBuilder.PushFontFamily(new System.Windows.Media.FontFamily(new Uri("pack://application:,,,/Belvovan.Windows;component/Resources/Fonts/Swiss 721 Medium BT.ttf"), "Swis721 Md BT"));
            fixedDocumentBuilder.PushFontSize(32);
            fixedDocumentBuilder.AddText(Title, new Point(pageMargin.Left, pageMargin.Top), new Size(actualPageSize.Width, double.NaN));
            fixedDocumentBuilder.PopFontSize();
            fixedDocumentBuilder.PopFontFamily();
            // The grid starts 25 units below the title's measured height.
            sizeMoved.Y = sizeMoved.Y + fixedDocumentBuilder.PreviousChildHeight + 25;

            if (!string.IsNullOrEmpty(subtitle)) {
                fixedDocumentBuilder.PushFontSize(12);
                fixedDocumentBuilder.AddText(subtitle, new Point(pageMargin.Left, sizeMoved.Y + pageMargin.Top), new Size(actualPageSize.Width, double.NaN));
                fixedDocumentBuilder.PopFontSize();
                sizeMoved.Y = sizeMoved.Y + fixedDocumentBuilder.PreviousChildHeight + 25;
            }

            foreach (TextBlock textBlock in TextBlocks) {
                // The cell's top-left corner in grid coordinates, before scaling and paging.
                var origin = textBlock.TransformToAncestor(Grid).Transform(new System.Windows.Point(0, 0));

                //Multiple by scalefactor.
                if(scaleFactor != 1) {
                    origin.X = origin.X * scaleFactor;
                    origin.Y = origin.Y * scaleFactor;
                }

                var size = new Size(textBlock.ActualWidth * scaleFactor, textBlock.ActualHeight * scaleFactor);

                // The page is chosen from the cell's bottom-right corner. For example, with a
                // printable height of 1000, sizeMoved.Y of 80, origin.Y of 900 and a height of 30,
                // floor(1010 / 1000) = 1 puts the cell on the second page down.
                var newPage = new Coordinate((int)System.Math.Floor((sizeMoved.X + origin.X + size.Width) / actualPageSize.Width), (int)System.Math.Floor((sizeMoved.Y + origin.Y + size.Height) / actualPageSize.Height));


                if (!fixedPages.ContainsKey(newPage))
                    fixedPages[newPage] = fixedDocumentBuilder.AddPage(pageSize);


                // Returning to page column 0 drops the horizontal offset. Moving right sets it so
                // the triggering cell starts at the new page's left edge: with a width of 700 and
                // origin.X of 650, sizeMoved.X is 50, and 650 + 50 − 700 = 0.
                if (newPage.X != lastPage.X) {
                    if (newPage.X == 0) {
                        sizeMoved.X = 0;
                        lastPage.X = 0;
                    }
                    else if (newPage.X > lastPage.X) {
                        sizeMoved.X = newPage.X * actualPageSize.Width - origin.X;
                        lastPage.X = newPage.X;
                    }
                }

                // Vertical paging only moves forward. A cell that spills down sets the offset so
                // it starts at the top of the new page, and later cells keep their spacing
                // relative to it.
                if (newPage.Y > lastPage.Y) {
                    sizeMoved.Y = newPage.Y * actualPageSize.Height - origin.Y;
                    lastPage.Y = newPage.Y;
                }

                // Later Add calls on the builder draw on this page.
                fixedDocumentBuilder.CurrentPage = fixedPages[newPage];

                origin.X += sizeMoved.X;
                origin.Y += sizeMoved.Y;


                // Subtracting the page's offset turns the document-wide position into a position
                // on that page.
                if (newPage.X > 0) {
                    origin.X -= actualPageSize.Width * newPage.X;
                }
                if (newPage.Y > 0) {
                    origin.Y -= actualPageSize.Height * newPage.Y;
                }

                origin.X += pageMargin.Left;
                origin.Y += pageMargin.Top;

                // Each border is half a unit larger than the cell, matching the 0.5 border
                // thickness pushed earlier.
                fixedDocumentBuilder.AddBorder(origin, new Size(size.Width + 0.5, size.Height + 0.5));
                // Padding is scaled and then cut to 90 percent.
                fixedDocumentBuilder.PushTextPadding(new Thickness(textBlock.Padding.Left * scaleFactor * .90, textBlock.Padding.Top * scaleFactor * .90, textBlock.Padding.Right * scaleFactor * .90, textBlock.Padding.Bottom * scaleFactor * .90));
                // Each style is pushed for this cell alone and popped in reverse order afterwards,
                // so nothing carries over to the next cell.
                fixedDocumentBuilder.PushFontSize(textBlock.FontSize * scaleFactor);
                fixedDocumentBuilder.PushTextAlignment(textBlock.TextAlignment);
                fixedDocumentBuilder.PushFontWeight(textBlock.FontWeight);
                fixedDocumentBuilder.PushFontStyle(textBlock.FontStyle);
                fixedDocumentBuilder.AddText(textBlock.Text, origin, size);
                fixedDocumentBuilder.PopFontStyle();
                fixedDocumentBuilder.PopFontWeight();
                fixedDocumentBuilder.PopTextAlignment();
                fixedDocumentBuilder.PopFontSize();
                fixedDocumentBuilder.PopTextPadding();
            }
           
            return fixedDocumentBuilder.FixedDocument;
            #endregion
        }
        
        /// <summary>Generates a delimited text document.</summary>
        /// <param name="delimeter">The delimeter to use within the document.</param>
        /// <param name="doNotQuoteValues">A value indicating whether values should be left unquoted.</param>
        /// <returns>A delimited text document.</returns>
        public string ExportDelimitedText (string delimeter, bool doNotQuoteValues = false) {
            // A new line starts whenever a TextBlock lies left of the previous one, which assumes
            // TextBlocks come row by row. For example, cells at x = 0, 120, 240 and then 0 put the
            // fourth cell on a new line.
            var result = new System.Text.StringBuilder();
            double lastX = 0;
            var firstValue = true;
            foreach (TextBlock textBlock in TextBlocks) {
                var point = textBlock.TransformToAncestor(Grid);
                var transform = point.Transform(new System.Windows.Point(0, 0));
                var x = transform.X;
                if (x < lastX) {
                    result.AppendLine();
                }
                else if (!firstValue)
                    result.Append(delimeter);
                else
                    firstValue = false;

                if (!doNotQuoteValues)
                    result.Append("\"");

                // A cell showing only an en dash is exported as an empty value.
                result.Append(textBlock.Text == "–" ? "" : textBlock.Text);

                if (!doNotQuoteValues)
                    result.Append("\"");
                // Remembering this X lets the next TextBlock tell whether it starts a new row.
                lastX = x;
            }

            return result.ToString();
        }

        #endregion
    }
}
