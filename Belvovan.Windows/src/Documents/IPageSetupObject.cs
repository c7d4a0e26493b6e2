namespace Belvovan.Windows.Documents
{
    /// <summary>
    /// An object holding a page setup: paper size, margins and orientation.
    /// </summary>
    public interface IPageSetupObject
    {
        double PaperWidth { get; set; }
        double PaperHeight { get; set; }
        double LeftMargin { get; set; }
        double TopMargin { get; set; }
        double RightMargin { get; set; }
        double BottomMargin { get; set; }
        bool IsLandscape { get; set; }
    }

    /// <summary>
    /// A page setup laid out in columns.
    /// </summary>
    public interface IPageSetupColumnsObject
    {
        int NumberOfColumns { get; set; }
        double ColumnSpacing { get; set; }
    }
}
