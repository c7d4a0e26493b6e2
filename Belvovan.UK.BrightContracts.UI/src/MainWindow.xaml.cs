using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Belvovan.UK.BrightContracts.Data;
using Belvovan.Utilities;
using Belvovan.Windows.Navigation;

namespace Belvovan.UK.BrightContracts.UI
{
    /// <summary>
    /// The main window of an open data file: the employer's summary, the employees, the handbook and
    /// the privacy policy, reached by navigation paths ("Summary", "Employees/Employee/Employee[Id=n]",
    /// "Handbook/Section[Id=n]", "PrivacyPolicy"), and the windows opened from the screens, closed
    /// with it.
    /// </summary>
    internal partial class MainWindow : Belvovan.UK.BrightContracts.Controls.Window, INavigator, INavigationPathHandler
    {
        public static readonly DependencyProperty PathProperty = DependencyProperty.Register("Path", typeof(string), typeof(MainWindow), null);

        private readonly Dictionary<string, INavigationPathHandler> _pathHandlers = new Dictionary<string, INavigationPathHandler>();
        private readonly List<System.Windows.Window> _childWindows = new List<System.Windows.Window>();

        public MainWindow(Entities entities, string filePath)
        {
            Entities = entities;
            Entities.CreatedTemporaryFile += Entities_CreatedTemporaryFile;
            DataFilePath = filePath;

            InitializeComponent();
        }

        public Navigator Navigator { get; } = new Navigator();

        public string DataFilePath { get; private set; }

        public string Path
        {
            get { return (string) GetValue(PathProperty); }
            set { SetValue(PathProperty, value); }
        }

        private void Window_Loaded(object sender, RoutedEventArgs args)
        {
            Loaded -= Window_Loaded;

            Title = string.Concat(Entities.Employer.Name, ((App) Application.Current).Licence.IsExpired() ? " (LICENCE EXPIRED)" : ((App) Application.Current).IsTrialVersion(Entities) ? " (TRIAL MODE)" : null, " - ", "Bright Contracts");

            _pathHandlers["Summary"] = SummaryControl;
            _pathHandlers["Employees"] = EmployeesControl;
            _pathHandlers["Handbook"] = HandbookControl;
            _pathHandlers["PrivacyPolicy"] = PrivacyPolicyControl;

            Navigator.Allowed += Navigator_Allowed;
            Navigator.Navigate(Dispatcher, "Summary");
        }

        private void Navigator_Allowed(object sender, NavigationEventArgs args)
        {
            Navigate(args.NavigationPath);
        }

        private void NavigationButton_Click(object sender, RoutedEventArgs args)
        {
            Navigator.Navigate(Dispatcher, (string) ((FrameworkElement) sender).Tag);
        }

        public void Navigate(NavigationPath navigationPath)
        {
            Path = navigationPath.Instructions.First().Name;

            if (_pathHandlers.ContainsKey(Path))
                _pathHandlers[Path].Navigate(navigationPath.GetSubPath());
        }

        /// <summary>
        /// A window opened from a screen: closed with the main window.
        /// </summary>
        internal void RegisterChildWindow(System.Windows.Window window)
        {
            window.Closed += (s, a) =>
                {
                    window.DataContext = null;
                    _childWindows.Remove(window);
                };

            _childWindows.Add(window);
        }

        private void Entities_CreatedTemporaryFile(object sender, ItemEventArgs<string> args)
        {
            ((App) Application.Current).TrackTemporaryFile(args.Item);
        }

        private void Window_Closed(object sender, EventArgs args)
        {
            foreach (var window in _childWindows.ToList())
                window.Close();

            Navigator.Allowed -= Navigator_Allowed;

            Entities.CreatedTemporaryFile -= Entities_CreatedTemporaryFile;
            Entities.Shutdown();
            Entities.Dispose();
            Entities = null;
        }
    }
}
