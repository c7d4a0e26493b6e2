using System.Windows.Input;

namespace Belvovan.IE.BrightContracts.UI.Handbooks
{
    /// <summary>
    /// The commands of the handbook screen, as its markup names them. Those the application's
    /// <see cref="Commands"/> holds are the same instances, so a command sent from elsewhere (e.g.
    /// the summary) reaches the handbook screen's bindings; printing and exporting the whole
    /// handbook are the handbook screen's own.
    /// </summary>
    internal static class HandbookCommands
    {
        public static readonly RoutedCommand HandbookCoverPage = Commands.HandbookCoverPage;
        public static readonly RoutedCommand HeaderAndFooter = Commands.HeaderAndFooter;
        public static readonly RoutedCommand SignaturePage = Commands.SignaturePage;
        public static readonly RoutedCommand StylesAndFonts = Commands.StylesAndFonts;
        public static readonly RoutedCommand PageSetup = Commands.PageSetup;
        public static readonly RoutedCommand PrintPreview = Commands.PrintPreview;
        public static readonly RoutedCommand AddHandbookSection = Commands.AddHandbookSection;
        public static readonly RoutedCommand OptionalHandbookSections = Commands.OptionalHandbookSections;
        public static readonly RoutedCommand DeleteHandbookSection = Commands.DeleteHandbookSection;
        public static readonly RoutedCommand EditHandbookSection = Commands.EditHandbookSection;
        public static readonly RoutedCommand RevertHandbookSection = Commands.RevertHandbookSection;
        public static readonly RoutedCommand ViewOriginalHandbookSection = Commands.ViewOriginalHandbookSection;
        public static readonly RoutedCommand UnflagHandbookSection = Commands.UnflagHandbookSection;
        public static readonly RoutedCommand PrintHandbookSection = Commands.PrintHandbookSection;
        public static readonly RoutedCommand MoveToFirstHandbookSection = Commands.MoveToFirstHandbookSection;
        public static readonly RoutedCommand MoveUpHandbookSection = Commands.MoveUpHandbookSection;
        public static readonly RoutedCommand MoveDownHandbookSection = Commands.MoveDownHandbookSection;
        public static readonly RoutedCommand MoveToLastHandbookSection = Commands.MoveToLastHandbookSection;
        public static readonly RoutedCommand ExpandAllNodes = Commands.ExpandAllNodes;
        public static readonly RoutedCommand CollapseAllNodes = Commands.CollapseAllNodes;
        public static readonly RoutedCommand Revert = Commands.Revert;

        public static readonly RoutedCommand Print = new RoutedCommand("Print", typeof(HandbookCommands));
        public static readonly RoutedCommand ExportPdf = new RoutedCommand("ExportPdf", typeof(HandbookCommands));
        public static readonly RoutedCommand ExportXps = new RoutedCommand("ExportXps", typeof(HandbookCommands));
    }
}
