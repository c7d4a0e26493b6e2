using System.Windows.Input;

namespace Belvovan.UK.BrightContracts.UI.Handbooks
{
    /// <summary>
    /// The commands of the handbook screens, as their markup names them.
    /// </summary>
    internal static class HandbookCommands
    {
        public static readonly RoutedCommand EditHandbookSection = new RoutedCommand("EditHandbookSection", typeof(HandbookCommands));
        public static readonly RoutedCommand RevertHandbookSection = new RoutedCommand("RevertHandbookSection", typeof(HandbookCommands));
        public static readonly RoutedCommand ViewOriginalHandbookSection = new RoutedCommand("ViewOriginalHandbookSection", typeof(HandbookCommands));
        public static readonly RoutedCommand UnflagHandbookSection = new RoutedCommand("UnflagHandbookSection", typeof(HandbookCommands));
        public static readonly RoutedCommand Revert = Commands.Revert;
    }
}
