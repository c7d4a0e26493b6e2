namespace Belvovan.Utilities.Documents
{
    /// <summary>
    /// Label sheet layout on top of the page setup; all lengths are in mm.
    /// </summary>
    public class LabelsPageSetup : PageSetup
    {
        private int _numberOfColumns;
        private double _columnSpacing;
        private int _numberOfRows;
        private double _rowSpacing;

        /// <summary>
        /// Number of label columns on 1 paper.
        /// </summary>
        public int NumberOfColumns
        {
            get { return _numberOfColumns; }
            // Change events fire even when the value is the same.
            set { OnPropertyChanging(nameof(NumberOfColumns)); _numberOfColumns = value; OnPropertyChanged(nameof(NumberOfColumns)); }
        }

        /// <summary>
        /// Spacing between columns in mm.
        /// </summary>
        public double ColumnSpacing
        {
            get { return _columnSpacing; }
            set { OnPropertyChanging(nameof(ColumnSpacing)); _columnSpacing = value; OnPropertyChanged(nameof(ColumnSpacing)); }
        }

        /// <summary>
        /// Number of label rows on 1 paper.
        /// </summary>
        public int NumberOfRows
        {
            get { return _numberOfRows; }
            set { OnPropertyChanging(nameof(NumberOfRows)); _numberOfRows = value; OnPropertyChanged(nameof(NumberOfRows)); }
        }

        /// <summary>
        /// Spacing between rows in mm.
        /// </summary>
        public double RowSpacing
        {
            get { return _rowSpacing; }
            set { OnPropertyChanging(nameof(RowSpacing)); _rowSpacing = value; OnPropertyChanged(nameof(RowSpacing)); }
        }

        /// <summary>
        /// Total width / columns
        /// </summary>
        public double ColumnWidth
        {
            // Example: 210 mm paper, 10 mm side margins, 3 columns and 5 mm spacing give (210 - 20
            // - 2 * 5) / 3 = 60 mm. With zero columns the double division gives Infinity or NaN
            // rather than throwing.
            get { return (PaperWidth - LeftMargin - RightMargin - ((NumberOfColumns - 1) * ColumnSpacing)) / NumberOfColumns; }
        }

        /// <summary>
        /// Total height / rows
        /// </summary>
        public double RowHeight
        {
            // Recomputed on each read and raises no change event of its own. Example: 297 mm, 10
            // mm margins, 8 rows, no spacing give 277 / 8 = 34.625 mm.
            get { return (PaperHeight - TopMargin - BottomMargin - ((NumberOfRows - 1) * RowSpacing)) / NumberOfRows; }
        }
    }
}
