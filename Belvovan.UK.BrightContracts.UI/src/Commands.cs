using System.Windows.Input;

namespace Belvovan.UK.BrightContracts.UI
{
    /// <summary>
    /// The application's routed commands, handled by the screen that binds them.
    /// </summary>
    public static class Commands
    {
        public static readonly RoutedCommand Revert = new RoutedCommand("Revert", typeof(Commands));

        public static readonly RoutedCommand AddContractSection = new RoutedCommand("AddContractSection", typeof(Commands));
        public static readonly RoutedCommand MoveUpContractSection = new RoutedCommand("MoveUpContractSection", typeof(Commands));
        public static readonly RoutedCommand MoveDownContractSection = new RoutedCommand("MoveDownContractSection", typeof(Commands));
        public static readonly RoutedCommand DeleteContractSection = new RoutedCommand("DeleteContractSection", typeof(Commands));

        public static readonly RoutedCommand EditPrivacyPolicySection = new RoutedCommand("EditPrivacyPolicySection", typeof(Commands));
        public static readonly RoutedCommand RevertPrivacyPolicySection = new RoutedCommand("RevertPrivacyPolicySection", typeof(Commands));
        public static readonly RoutedCommand ViewOriginalPrivacyPolicySection = new RoutedCommand("ViewOriginalPrivacyPolicySection", typeof(Commands));
        public static readonly RoutedCommand UnflagPrivacyPolicySection = new RoutedCommand("UnflagPrivacyPolicySection", typeof(Commands));

        public static readonly RoutedCommand NewEmployee = new RoutedCommand("NewEmployee", typeof(Commands));
        public static readonly RoutedCommand DeleteEmployee = new RoutedCommand("DeleteEmployee", typeof(Commands));
        public static readonly RoutedCommand NewContract = new RoutedCommand("NewContract", typeof(Commands));
        public static readonly RoutedCommand SignContract = new RoutedCommand("SignContract", typeof(Commands));

        public static readonly RoutedCommand EmployeeMarkLatestPrivacyPolicy = new RoutedCommand("EmployeeMarkLatestPrivacyPolicy", typeof(Commands));
        public static readonly RoutedCommand EmployeeViewPrivacyPolicy = new RoutedCommand("EmployeeViewPrivacyPolicy", typeof(Commands));
        public static readonly RoutedCommand EmployeeRevertPrivacyPolicy = new RoutedCommand("EmployeeRevertPrivacyPolicy", typeof(Commands));
    }
}
