/*
 * Declares the application's routed commands as static fields, so XAML can reach them through
 * x:Static and code-behind can attach handlers to them. Each field is a separate RoutedCommand
 * instance, created once when the class is first used, with a name string and this class as owner
 * type. A RoutedCommand holds no logic of its own. Executing it raises routed events from the
 * target element up the tree, and the first CommandBinding registered for that exact instance
 * handles it. The regions group the commands by area, and all of them except the last carry no
 * input gestures.
 */
using System.Windows.Input;

namespace Belvovan.IE.BrightContracts.UI
{
    /// <summary>
    /// Contains a set of useful application commands to be used in XAML as command bindings.
    /// </summary>
    public static class Commands
    {
        #region General
        /// <summary>
        /// NavigateUri and NavigateUrl in the Menu region are two separate instances. A
        /// CommandBinding matches by instance and not by name, so a handler bound to one never runs
        /// for the other.
        /// </summary>
        public static readonly RoutedCommand NavigateUri = new RoutedCommand("NavigateUri", typeof(Commands));
        public static readonly RoutedCommand Navigate = new RoutedCommand("Navigate", typeof(Commands));
        public static readonly RoutedCommand NavigateToHandbook = new RoutedCommand("NavigateToHandbook", typeof(Commands));
        public static readonly RoutedCommand PageSetup = new RoutedCommand("PageSetup", typeof(Commands));
        public static readonly RoutedCommand PrintPreview = new RoutedCommand("PrintPreview", typeof(Commands));
        /// <summary>
        /// Revert is separate from RevertHandbookSection and RevertPrivacyPolicySection below, so a
        /// control bound here reaches only handlers bound to this instance.
        /// </summary>
        public static readonly RoutedCommand Revert = new RoutedCommand("Revert", typeof(Commands));
        #endregion

        #region Menu
        /// <summary>
        /// A menu item bound to one of these commands is enabled only when an element on its route
        /// has a binding whose CanExecute handler allows it, because RoutedCommand.CanExecute
        /// returns false when no binding handles the query.
        /// </summary>
        public static readonly RoutedCommand OpenEmployer = new RoutedCommand("OpenEmployer", typeof(Commands));
        public static readonly RoutedCommand AddEmployer = new RoutedCommand("AddEmployer", typeof(Commands));

        /// <summary>
        /// Snapshots is its own instance, separate from CreateSnapshot and RestoreSnapshot further
        /// down, and each needs its own binding.
        /// </summary>
        public static readonly RoutedCommand Snapshots = new RoutedCommand("Snapshots", typeof(Commands));

            /// <summary>
            /// The import and export commands sit side by side. ImportBelvovan, at the end of this
            /// region, is a further independent instance with its own binding.
            /// </summary>
            public static readonly RoutedCommand ImportCsv = new RoutedCommand("ImportCsv", typeof(Commands));
            public static readonly RoutedCommand ImportTpm = new RoutedCommand("ImportTpm", typeof(Commands));
            public static readonly RoutedCommand ImportBrightPay = new RoutedCommand("ImportBrightPay", typeof(Commands));
            public static readonly RoutedCommand ExportCsv = new RoutedCommand("ExportCsv", typeof(Commands));

        public static readonly RoutedCommand CloseEmployer = new RoutedCommand("CloseEmployer", typeof(Commands));
        public static readonly RoutedCommand Preferences = new RoutedCommand("Preferences", typeof(Commands));
        
        /// <summary>
        /// These are separate commands and not a single command with a parameter, so each one is
        /// enabled or disabled on its own through its binding's CanExecute.
        /// </summary>
        public static readonly RoutedCommand CreateSnapshot = new RoutedCommand("CreateSnapshot", typeof(Commands));
        public static readonly RoutedCommand RestoreSnapshot = new RoutedCommand("RestoreSnapshot", typeof(Commands));
        public static readonly RoutedCommand ChangePassword = new RoutedCommand("ChangePassword", typeof(Commands));

        public static readonly RoutedCommand Checklist = new RoutedCommand("Checklist", typeof(Commands));
        public static readonly RoutedCommand CheckForUpdates = new RoutedCommand("CheckForUpdates", typeof(Commands));
        public static readonly RoutedCommand About = new RoutedCommand("About", typeof(Commands));
        public static readonly RoutedCommand NavigateUrl = new RoutedCommand("NavigateUrl", typeof(Commands));
        
        public static readonly RoutedCommand ImportBelvovan = new RoutedCommand("ImportBelvovan", typeof(Commands));
        
        #endregion

        #region JobContractHandbook
        /// <summary>
        /// This region keeps parallel command sets for handbook sections, privacy policy sections,
        /// contract sections and note sections. Each set is made of its own instances, so a list
        /// bound to one set never triggers the handlers of another.
        /// </summary>
        public static readonly RoutedCommand EmployerSummary = new RoutedCommand("EmployerSummary", typeof(Commands));
        public static readonly RoutedCommand EmployerDetails = new RoutedCommand("EmployerDetails", typeof(Commands));
        public static readonly RoutedCommand JlcAgreements = new RoutedCommand("JlcAgreements", typeof(Commands));

        public static readonly RoutedCommand HandbookCoverPage = new RoutedCommand("HandbookCoverPage", typeof(Commands));

        public static readonly RoutedCommand StylesAndFonts = new RoutedCommand("StylesAndFonts", typeof(Commands));
        public static readonly RoutedCommand HeaderAndFooter = new RoutedCommand("HeaderAndFooter", typeof(Commands));
        
        public static readonly RoutedCommand SignaturePage = new RoutedCommand("SignaturePage", typeof(Commands));

        /// <summary>
        /// Expand and collapse are two commands and not one toggle, so both can be enabled at the
        /// same time.
        /// </summary>
        public static readonly RoutedCommand ExpandAllNodes = new RoutedCommand("ExpandAllNodes", typeof(Commands));
        public static readonly RoutedCommand CollapseAllNodes = new RoutedCommand("CollapseAllNodes", typeof(Commands));
        public static readonly RoutedCommand AddHandbookSection = new RoutedCommand("AddHandbookSection", typeof(Commands));
        /// <summary>
        /// The field is named OptionalHandbookSections, but the command's Name property is
        /// "AddPredefinedHandbookSection". XAML that uses x:Static refers to the field name, while
        /// the Name string is what the command object itself reports.
        /// </summary>
        public static readonly RoutedCommand OptionalHandbookSections = new RoutedCommand("AddPredefinedHandbookSection", typeof(Commands));
        /// <summary>
        /// Handbook sections get four move commands (first, up, down, last). The privacy policy set
        /// below has its own four instances.
        /// </summary>
        public static readonly RoutedCommand MoveToFirstHandbookSection = new RoutedCommand("MoveToFirstHandbookSection", typeof(Commands));
        public static readonly RoutedCommand MoveUpHandbookSection = new RoutedCommand("MoveUpHandbookSection", typeof(Commands));
        public static readonly RoutedCommand MoveDownHandbookSection = new RoutedCommand("MoveDownHandbookSection", typeof(Commands));
        public static readonly RoutedCommand MoveToLastHandbookSection = new RoutedCommand("MoveToLastHandbookSection", typeof(Commands));
        public static readonly RoutedCommand DeleteHandbookSection = new RoutedCommand("DeleteHandbookSection", typeof(Commands));
        public static readonly RoutedCommand EditHandbookSection = new RoutedCommand("EditHandbookSection", typeof(Commands));
        public static readonly RoutedCommand RevertHandbookSection = new RoutedCommand("RevertHandbookSection", typeof(Commands));
        public static readonly RoutedCommand PrintHandbookSection = new RoutedCommand("PrintHandbookSection", typeof(Commands));
        public static readonly RoutedCommand ViewOriginalHandbookSection = new RoutedCommand("ViewOriginalHandbookSection", typeof(Commands));
        public static readonly RoutedCommand UnflagHandbookSection = new RoutedCommand("UnflagHandbookSection", typeof(Commands));

        /// <summary>
        /// The privacy policy commands mirror the handbook section set, with separate instances
        /// throughout.
        /// </summary>
        public static readonly RoutedCommand NewPrivacyPolicy = new RoutedCommand("NewPrivacyPolicy", typeof(Commands));
        public static readonly RoutedCommand PrivacyPolicyCoverPage = new RoutedCommand("PrivacyPolicyCoverPage", typeof(Commands));
        public static readonly RoutedCommand OptionalPrivacyPolicySections = new RoutedCommand("OptionalPrivacyPolicySections", typeof(Commands));
        public static readonly RoutedCommand MoveToFirstPrivacyPolicySection = new RoutedCommand("MoveToFirstPrivacyPolicySection", typeof(Commands));
        public static readonly RoutedCommand MoveUpPrivacyPolicySection = new RoutedCommand("MoveUpPrivacyPolicySection", typeof(Commands));
        public static readonly RoutedCommand MoveDownPrivacyPolicySection = new RoutedCommand("MoveDownPrivacyPolicySection", typeof(Commands));
        /// <summary>
        /// MoveToLastHPrivacyPolicySection and MoveToLastPrivacyPolicySection further down are two
        /// distinct instances. A binding for one does not respond when a control raises the other.
        /// </summary>
        public static readonly RoutedCommand MoveToLastHPrivacyPolicySection = new RoutedCommand("MoveToLastHPrivacyPolicySection", typeof(Commands));
        public static readonly RoutedCommand DeletePrivacyPolicySection = new RoutedCommand("DeletePrivacyPolicySection", typeof(Commands));
        public static readonly RoutedCommand EditPrivacyPolicySection = new RoutedCommand("EditPrivacyPolicySection", typeof(Commands));
        public static readonly RoutedCommand RevertPrivacyPolicySection = new RoutedCommand("RevertPrivacyPolicySection", typeof(Commands));
        public static readonly RoutedCommand PrintPrivacyPolicySection = new RoutedCommand("PrintPrivacyPolicySection", typeof(Commands));
        public static readonly RoutedCommand ViewOriginalPrivacyPolicySection = new RoutedCommand("ViewOriginalPrivacyPolicySection", typeof(Commands));
        public static readonly RoutedCommand UnflagPrivacyPolicySection = new RoutedCommand("UnflagPrivacyPolicySection", typeof(Commands));
        public static readonly RoutedCommand AddPrivacyPolicySection = new RoutedCommand("AddPrivacyPolicySection", typeof(Commands));
        public static readonly RoutedCommand MoveToLastPrivacyPolicySection = new RoutedCommand("MoveToLastPrivacyPolicySection", typeof(Commands));
        /// <summary>
        /// PrivacyPolicyEmployerDetails is independent of EmployerDetails in the handbook group, so
        /// the two views can handle their employer details separately.
        /// </summary>
        public static readonly RoutedCommand PrivacyPolicyEmployerDetails = new RoutedCommand("PrivacyPolicyEmployerDetails", typeof(Commands));
        
        /// <summary>
        /// Employee commands; adding an email address or a phone number are separate commands
        /// rather than one command with a parameter.
        /// </summary>
        public static readonly RoutedCommand NewEmployee = new RoutedCommand("NewEmployee", typeof(Commands));
        public static readonly RoutedCommand DeleteEmployee = new RoutedCommand("DeleteEmployee", typeof(Commands));
        public static readonly RoutedCommand AddEmailAddress = new RoutedCommand("AddEmailAddress", typeof(Commands));
        public static readonly RoutedCommand AddPhoneNumber = new RoutedCommand("AddPhoneNumber", typeof(Commands));

        public static readonly RoutedCommand NewContract = new RoutedCommand("NewContract", typeof(Commands));
        public static readonly RoutedCommand DeleteContract = new RoutedCommand("DeleteContract", typeof(Commands));
        /// <summary>
        /// Signing and unsigning are a pair of commands and not a toggle. Their bindings can enable
        /// each one on its own, for example allowing only the one that fits the contract's current
        /// state.
        /// </summary>
        public static readonly RoutedCommand SignContract = new RoutedCommand("SignContract", typeof(Commands));
        public static readonly RoutedCommand UnsignContract = new RoutedCommand("UnsignContract", typeof(Commands));

        /// <summary>
        /// Contract sections have only up and down moves, with no first or last commands like the
        /// handbook and privacy policy sets.
        /// </summary>
        public static readonly RoutedCommand AddContractSection = new RoutedCommand("AddContractSection", typeof(Commands));
        public static readonly RoutedCommand MoveUpContractSection = new RoutedCommand("MoveUpContractSection", typeof(Commands));
        public static readonly RoutedCommand MoveDownContractSection = new RoutedCommand("MoveDownContractSection", typeof(Commands));
        public static readonly RoutedCommand DeleteContractSection = new RoutedCommand("DeleteContractSection", typeof(Commands));

        /// <summary>
        /// Note sections use the same add, up, down and delete shape as contract sections, with
        /// their own instances.
        /// </summary>
        public static readonly RoutedCommand AddNoteSection = new RoutedCommand("AddNoteSection", typeof(Commands));
        public static readonly RoutedCommand MoveUpNoteSection = new RoutedCommand("MoveUpNoteSection", typeof(Commands));
        public static readonly RoutedCommand MoveDownNoteSection = new RoutedCommand("MoveDownNoteSection", typeof(Commands));
        public static readonly RoutedCommand DeleteNoteSection = new RoutedCommand("DeleteNoteSection", typeof(Commands));

        public static readonly RoutedCommand JlcInformation = new RoutedCommand("JlcInformation", typeof(Commands));
        #endregion

        #region Debugging

        /// <summary>
        /// This region holds only a debugging command with no gesture, so it runs only where a
        /// control or code raises it.
        /// </summary>
        public static readonly RoutedCommand WriteChangesToConsole = new RoutedCommand("WriteChangesToConsole", typeof(Commands));

        #endregion

        /// <summary>
        /// The only command with an input gesture. Pressing Ctrl+Shift+F12 raises it through the
        /// focused element's route, so a handler runs only if a binding for it sits on that route.
        /// </summary>
        public static readonly RoutedCommand CollectGarbage = new RoutedCommand("CollectGarbage", typeof(Commands),
            new InputGestureCollection { new KeyGesture(Key.F12, ModifierKeys.Control | ModifierKeys.Shift) });
    }
}
