using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Belvovan.Windows;
using Belvovan.Windows.Navigation;

namespace Belvovan.UK.BrightPay.UI
{
    /// <summary>
    /// The screens of an open employer file: Employees, Payroll, RTI, CIS and Reports, one shown
    /// at a time. It owns the file's <see cref="Navigator"/>; the first step of a path names the
    /// screen and the rest of the path goes to it.
    /// </summary>
    public partial class MainControl : Belvovan.UK.BrightPay.Controls.UserControl, INavigator, INavigationPathHandler, IDisposable
    {
        private readonly Navigator _navigator = new Navigator();
        private readonly Dictionary<string, FrameworkElement> _sections = new Dictionary<string, FrameworkElement>();

        public MainControl()
        {
            InitializeComponent();
        }

        public Navigator Navigator => _navigator;

        /// <summary>The first step of the current path, e.g. "Payroll".</summary>
        public string Path { get; private set; }

        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // Set up once, although Loaded fires again each time the control is re-attached.
            Loaded -= UserControl_Loaded;

            _sections["Employees"] = EmployeesControl;
            _sections["Payroll"] = PayrollControl;
            _sections["Rti"] = RtiControl;
            _sections["Cis"] = CisControl;
            _sections["Hmrc"] = HmrcControl;
            _sections["Analysis"] = AnalysisControl;

            Navigator.Allowed += Navigator_Allowed;
            Navigator.Navigate(Dispatcher, "Employees");
        }

        private void Navigator_Allowed(object sender, NavigationEventArgs args)
        {
            ((INavigationPathHandler) this).Navigate(args.NavigationPath);
        }

        void INavigationPathHandler.Navigate(NavigationPath navigationPath)
        {
            if (!navigationPath.HasInstructions())
                return;

            // A name with no screen (e.g. "Employer") changes nothing.
            string path = navigationPath.Instructions.First().Name;
            if (!_sections.ContainsKey(path))
                return;

            Path = path;
            foreach (KeyValuePair<string, FrameworkElement> section in _sections)
                section.Value.Visibility = section.Key == path ? Visibility.Visible : Visibility.Collapsed;

            (_sections[path] as INavigationPathHandler)?.Navigate(navigationPath.GetSubPath());
        }

        private void SectionButton_Click(object sender, RoutedEventArgs args)
        {
            Navigator.Navigate(Dispatcher, (string) ((FrameworkElement) sender).Tag);
        }

        /// <summary>
        /// Has the buttons bound to the given commands ask again whether they can run, e.g. after
        /// a change that shows the P11D button.
        /// </summary>
        public void InvalidateCommands(params RoutedCommand[] commands)
        {
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>Lets go of the Entities events the screens listen to.</summary>
        public void Dispose()
        {
            Navigator.Allowed -= Navigator_Allowed;
            foreach (IDisposable disposable in this.FindDescendants<IDisposable>().ToList())
                disposable.Dispose();
        }
    }
}
