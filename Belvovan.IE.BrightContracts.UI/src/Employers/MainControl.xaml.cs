using Belvovan.Windows.Navigation;

namespace Belvovan.IE.BrightContracts.UI.Employers
{
    /// <summary>
    /// The employer screen: the employer's details.
    /// </summary>
    internal partial class MainControl : INavigationPathHandler
    {
        public MainControl()
        {
            InitializeComponent();
        }

        public void Navigate(NavigationPath path)
        {
            EmployerDetailsControl.Navigate(path);
        }
    }
}
