/*
 * Shows a summary dashboard of current employees' handbook and contract status, together with
 * lists of archived handbook versions and handbook sections that have an update date. Refresh
 * rebuilds the archived and section lists from scratch each time. It updates the four employee
 * lists in place through IsViewSourceChanged, and recomputes the counts and redraws a donut chart
 * only when one of those lists or the total has changed. Refresh runs when the control becomes
 * visible, and also, while it is visible, once after a burst of employee additions settles.
 * Buttons in the lists open an archived handbook in a viewer window, delete a version after
 * confirmation, or navigate to a section or an employee by path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Xps.Packaging;
using Belvovan.IE.BrightContracts.Data;
using Belvovan.Windows;
using Belvovan.Windows.Controls;
using Belvovan.Windows.Navigation;

namespace Belvovan.IE.BrightContracts.UI.Summary
{
    /// Interaction logic for MainControl.xaml
    internal partial class MainControl : BrightContracts.Controls.UserControl, INavigationPathHandler
    {
        /// <summary>
        /// Created on the first employee addition seen while the control is visible, and reused
        /// after that; it debounces refreshes so that a burst of additions leads to one Refresh.
        /// </summary>
        private DispatcherTimer _refreshTimer;
        
        #region Dependency properties
        
        /// <summary>
        /// The counts below are set in this class only by Refresh; as dependency properties they
        /// raise change notification whenever they are set to a new value.
        /// </summary>
        public static readonly DependencyProperty NumberOfEmployeesProperty
            = DependencyProperty.Register("NumberOfEmployees", typeof(int), typeof(MainControl));
        
        public int NumberOfEmployees
        {
            get
            {
                return (int)GetValue(NumberOfEmployeesProperty);
            }
            set
            {
                SetValue(NumberOfEmployeesProperty, value);
            }
        }
        
        public static readonly DependencyProperty NumberOfEmployeesWithHandbookProperty
            = DependencyProperty.Register("NumberOfEmployeesWithHandbook", typeof(int), typeof(MainControl));
        
        public int NumberOfEmployeesWithHandbook
        {
            get
            {
                return (int)GetValue(NumberOfEmployeesWithHandbookProperty);
            }
            set
            {
                SetValue(NumberOfEmployeesWithHandbookProperty, value);
            }
        }
        
        public static readonly DependencyProperty NumberOfEmployeesWithoutHandbookProperty
            = DependencyProperty.Register("NumberOfEmployeesWithoutHandbook", typeof(int), typeof(MainControl));
        
        public int NumberOfEmployeesWithoutHandbook
        {
            get
            {
                return (int)GetValue(NumberOfEmployeesWithoutHandbookProperty);
            }
            set
            {
                SetValue(NumberOfEmployeesWithoutHandbookProperty, value);
            }
        }
        
        public static readonly DependencyProperty NumberOfEmployeesWithOutOfDateHandbookProperty
            = DependencyProperty.Register("NumberOfEmployeesWithOutOfDateHandbook", typeof(int), typeof(MainControl));
        
        public int NumberOfEmployeesWithOutOfDateHandbook
        {
            get
            {
                return (int)GetValue(NumberOfEmployeesWithOutOfDateHandbookProperty);
            }
            set
            {
                SetValue(NumberOfEmployeesWithOutOfDateHandbookProperty, value);
            }
        }
        
        public static readonly DependencyProperty NumberOfEmployeesWithContractProperty
            = DependencyProperty.Register("NumberOfEmployeesWithContract", typeof(int), typeof(MainControl));
        
        public int NumberOfEmployeesWithContract
        {
            get
            {
                return (int)GetValue(NumberOfEmployeesWithContractProperty);
            }
            set
            {
                SetValue(NumberOfEmployeesWithContractProperty, value);
            }
        }
        
        public static readonly DependencyProperty NumberOfEmployeesWithoutContractProperty
            = DependencyProperty.Register("NumberOfEmployeesWithoutContract", typeof(int), typeof(MainControl));
        
        public int NumberOfEmployeesWithoutContract
        {
            get
            {
                return (int)GetValue(NumberOfEmployeesWithoutContractProperty);
            }
            set
            {
                SetValue(NumberOfEmployeesWithoutContractProperty, value);
            }
        }
        
        public static readonly DependencyProperty NumberOfEmployeesWithExpiringContractProperty
            = DependencyProperty.Register("NumberOfEmployeesWithExpiringContract", typeof(int), typeof(MainControl));
        
        public int NumberOfEmployeesWithExpiringContract
        {
            get
            {
                return (int)GetValue(NumberOfEmployeesWithExpiringContractProperty);
            }
            set
            {
                SetValue(NumberOfEmployeesWithExpiringContractProperty, value);
            }
        }
        #endregion

        public string Path
        {
            get;
            set;
        }
        
        #region View sources
        
        /// <summary>
        /// Each view source wraps an ObservableCollection that the constructor creates once.
        /// Refresh and IsViewSourceChanged edit those collections in place and cast Source back to
        /// that type, so giving Source a different type would make those casts throw.
        /// </summary>
        public CollectionViewSource ArchivedHandbooksViewSource
        {
            get;
            private set;
        }
        
        public CollectionViewSource HandbookSectionsViewSource
        {
            get;
            private set;
        }
        
        public CollectionViewSource EmployeesWithoutHandbookViewSource
        {
            get;
            private set;
        }
         
        public CollectionViewSource EmployeesWithOutOfDateHandbookViewSource
        {
            get;
            private set;
        }
        
        public CollectionViewSource EmployeesWithoutContractViewSource
        {
            get;
            private set;
        }
        
        public CollectionViewSource EmployeesWithExpiringContractViewSource
        {
            get;
            private set;
        }
        
        #endregion
        
        public MainControl()
        {
            // Archived versions are sorted with the newest Date first.
            ArchivedHandbooksViewSource = new CollectionViewSource { Source = new System.Collections.ObjectModel.ObservableCollection<ArchivedHandbookItem>() };
            ArchivedHandbooksViewSource.SortDescriptions.Add(new System.ComponentModel.SortDescription("Date", System.ComponentModel.ListSortDirection.Descending));
            
            // Sections with the most recent DateLastUpdated come first.
            HandbookSectionsViewSource = new CollectionViewSource { Source = new System.Collections.ObjectModel.ObservableCollection<HandbookSection>() };
            HandbookSectionsViewSource.SortDescriptions.Add(new System.ComponentModel.SortDescription("DateLastUpdated", System.ComponentModel.ListSortDirection.Descending));
            
            // The four employee lists use the application's employee ordering; RefreshListOrder
            // applies it again later.
            EmployeesWithoutHandbookViewSource = new CollectionViewSource { Source = new System.Collections.ObjectModel.ObservableCollection<Employee>() };
            App.ApplyEmployeeOrderingMethod(EmployeesWithoutHandbookViewSource, null);
            EmployeesWithOutOfDateHandbookViewSource = new CollectionViewSource { Source = new System.Collections.ObjectModel.ObservableCollection<Employee>() };
            App.ApplyEmployeeOrderingMethod(EmployeesWithOutOfDateHandbookViewSource, null);
            EmployeesWithoutContractViewSource = new CollectionViewSource { Source = new System.Collections.ObjectModel.ObservableCollection<Employee>() };
            App.ApplyEmployeeOrderingMethod(EmployeesWithoutContractViewSource, null);
            EmployeesWithExpiringContractViewSource = new CollectionViewSource { Source = new System.Collections.ObjectModel.ObservableCollection<Employee>() };
            App.ApplyEmployeeOrderingMethod(EmployeesWithExpiringContractViewSource, null);

            // The view sources are assigned before InitializeComponent, so they already exist when
            // the markup is loaded.
            InitializeComponent();
        }
        
        #region Event handlers
        
        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // Unsubscribing makes this setup run only once, even if the control is unloaded and
            // loaded again, so the handlers below are never attached twice.
            Loaded -= UserControl_Loaded;
            
            DataContext = Entities.Employer;
            
            // The refresh-on-visibility hook is attached only here, after the data context is set,
            // so no refresh runs before the first load.
            Entities.AddedEmployee += Entities_AddedEmployee;
            
            IsVisibleChanged += MainControl_IsVisibleChanged;
        }
        
        private void Entities_AddedEmployee(object sender, Belvovan.Utilities.ItemEventArgs<Employee> args)
        {
            // Additions made while the control is hidden are ignored, because the next change to
            // visible refreshes anyway.
            if (!IsVisible)
            {
                return;
            }
            
            if (_refreshTimer == null)
            {
                // Background priority lets each tick wait behind pending input and rendering work.
                // The tick refreshes and then stops the timer, so it fires only once per restart.
                _refreshTimer = new DispatcherTimer(DispatcherPriority.Background, Dispatcher) { Interval = TimeSpan.FromMilliseconds(1000) };
                _refreshTimer.Tick += delegate(object s, EventArgs a)
                {
                    Refresh();
                    
                    _refreshTimer.Stop();
                };
            }
            
            // Stop followed by Start restarts the 1000 ms interval: three additions 300 ms apart
            // give one Refresh about 1 s after the third.
            _refreshTimer.Stop();
            _refreshTimer.Start();
        }
        
        private void MainControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // The event also fires when the control becomes hidden; only the change to visible
            // leads to a refresh.
            if (!IsVisible)
            {
                return;
            }
            
            Refresh();
        }
        
        /// <summary>
        /// Runs on the UI thread: it sets dependency properties, which only the owning thread may
        /// do, and the timer is created on this control's Dispatcher.
        /// </summary>
        internal void Refresh()
        {
            // Current employees are those without a DateOfLeaving. This is a deferred query, so
            // each Count and Where on it below runs the query again.
            var employees = Entities.Employees.Where(e => !e.DateOfLeaving.HasValue);
            
            // Each archived item counts all employees, leavers included, whose DateOfHandbook
            // equals that version's Date.
            var items = (System.Collections.ObjectModel.ObservableCollection<ArchivedHandbookItem>)ArchivedHandbooksViewSource.Source;
            items.Clear();
            
            foreach (var item in Entities.ArchivedHandbooks.Select(e => new ArchivedHandbookItem
            {
                Id = e.Id,
                Date = e.Date,
                NumberOfEmployees = Entities.Employees.Count(f => f.DateOfHandbook == e.Date)
            }))
            {
                items.Add(item);
            }
            
            var sectionItems = (System.Collections.ObjectModel.ObservableCollection<HandbookSection>)HandbookSectionsViewSource.Source;
            sectionItems.Clear();
            
            // Only sections that have a DateLastUpdated are listed.
            foreach (var section in Entities.HandbookSections.Where(e => e.DateLastUpdated != null))
            {
                sectionItems.Add(section);
            }
            
            int numberOfEmployees = employees.Count();
            // A change in the total is tracked separately because it alters every chart fraction
            // even when none of the lists changed.
            bool isNumberOfEmployeesChanged = NumberOfEmployees != numberOfEmployees;
            if (isNumberOfEmployeesChanged)
            {
                NumberOfEmployees = numberOfEmployees;
            }
            
            // Both calls run before the if because each one updates its own list; putting them in
            // the condition with || would skip the second update whenever the first returned true.
            bool hasEmployeesWithoutHandbookViewSourceChanged = IsViewSourceChanged(EmployeesWithoutHandbookViewSource, employees.Where(e => !e.DateOfHandbook.HasValue));
            bool hasEmployeesWithOutOfDateHandbookViewSourceChanged = IsViewSourceChanged(EmployeesWithOutOfDateHandbookViewSource, employees.Where(e => e.IsHandbookOutOfDate));
            
            if (hasEmployeesWithoutHandbookViewSourceChanged || hasEmployeesWithOutOfDateHandbookViewSourceChanged || isNumberOfEmployeesChanged)
            {
                NumberOfEmployeesWithOutOfDateHandbook = ((System.Collections.ObjectModel.ObservableCollection<Employee>)(EmployeesWithOutOfDateHandbookViewSource).Source).Count;
                NumberOfEmployeesWithoutHandbook = ((System.Collections.ObjectModel.ObservableCollection<Employee>)(EmployeesWithoutHandbookViewSource).Source).Count;
                // The with-handbook figure is the remainder. For example, 10 current employees
                // with 2 lacking a handbook and 3 out of date give 5, and the chart slices are 0.5
                // green, 0.3 orange and 0.2 red.
                NumberOfEmployeesWithHandbook = NumberOfEmployees - NumberOfEmployeesWithoutHandbook - NumberOfEmployeesWithOutOfDateHandbook;
                
                EmployeesWithHandbooksDonutChart.SetData(
                    new List<DonutChartDatum>
                    {
                        new DonutChartDatum("", (double)NumberOfEmployeesWithHandbook / (double)NumberOfEmployees, (SolidColorBrush)FindResource("GreenChartBrush")),
                        new DonutChartDatum("", (double)NumberOfEmployeesWithOutOfDateHandbook / (double)NumberOfEmployees, (SolidColorBrush)FindResource("OrangeChartBrush")),
                        new DonutChartDatum("", (double)NumberOfEmployeesWithoutHandbook / (double)NumberOfEmployees, (SolidColorBrush)FindResource("RedChartBrush"))
                    }
                );
            }
            
            // Without a contract means no CurrentContractId; expiring means any of the employee's
            // contracts has IsExpiring set.
            bool hasEmployeesWithoutContractViewSourceChanged = IsViewSourceChanged(EmployeesWithoutContractViewSource, employees.Where(e => !e.CurrentContractId.HasValue));
            bool hasEmployeesWithExpiringContractViewSourceChanged = IsViewSourceChanged(EmployeesWithExpiringContractViewSource, employees.Where(e => e.Contracts.Any(f => f.IsExpiring)));
            
            if (hasEmployeesWithoutContractViewSourceChanged || hasEmployeesWithExpiringContractViewSourceChanged || isNumberOfEmployeesChanged)
            {
                NumberOfEmployeesWithoutContract = ((System.Collections.ObjectModel.ObservableCollection<Employee>)(EmployeesWithoutContractViewSource).Source).Count;
                NumberOfEmployeesWithExpiringContract = ((System.Collections.ObjectModel.ObservableCollection<Employee>)(EmployeesWithExpiringContractViewSource).Source).Count;
                // The same remainder rule applies as for the handbook chart: 8 employees, with 1
                // lacking a contract and 2 expiring, give 5 with a contract and slices of 0.625,
                // 0.25 and 0.125.
                NumberOfEmployeesWithContract = NumberOfEmployees - NumberOfEmployeesWithoutContract - NumberOfEmployeesWithExpiringContract;
                
                EmployeesWithContractsDonutChart.SetData(
                    new List<DonutChartDatum>
                    {
                        new DonutChartDatum("", (double)NumberOfEmployeesWithContract / (double)NumberOfEmployees, (SolidColorBrush)FindResource("GreenChartBrush")),
                        new DonutChartDatum("", (double)NumberOfEmployeesWithExpiringContract / (double)NumberOfEmployees, (SolidColorBrush)FindResource("OrangeChartBrush")),
                        new DonutChartDatum("", (double)NumberOfEmployeesWithoutContract / (double)NumberOfEmployees, (SolidColorBrush)FindResource("RedChartBrush"))
                    }
                );
            }
        }
        
        /// <summary>
        /// Set by ObservableCollection_CollectionChanged while IsViewSourceChanged is subscribed,
        /// and only meaningful during that call.
        /// </summary>
        bool _isCollectionChanged;
        
        /// <summary>
        /// Makes the view source's collection hold exactly the employees the query returns, matched
        /// by Id, and reports whether any item was removed or added. Existing objects stay where
        /// they are, so an unchanged list sends no change notifications. For a list holding Ids 1,
        /// 2 and 3 and a query giving 2, 3 and 4, it removes 1, adds 4 and returns true.
        /// </summary>
        private bool IsViewSourceChanged(CollectionViewSource viewSource, IQueryable<Employee> employees)
        {
            var items = (System.Collections.ObjectModel.ObservableCollection<Employee>)viewSource.Source;
            
            var ids = employees.Select(e => e.Id).ToList();
            
            // Reset before subscribing so that a true left from an earlier call cannot leak into
            // this result.
            _isCollectionChanged = false;
            
            items.CollectionChanged += ObservableCollection_CollectionChanged;
            
            // The items to remove are copied with ToList first, because removing from items while
            // enumerating it would throw.
            foreach (var item in items.Where(e => !ids.Contains(e.Id)).ToList())
            {
                items.Remove(item);
            }
            
            // New Ids are loaded as full Employee objects from Entities.Employees. The filter is
            // evaluated lazily while items grows, so an Id that appears twice in ids is added only
            // once.
            foreach (var item in ids.Where(e => !items.Any(f => f.Id == e)).Select(id => Entities.Employees.First(e => e.Id == id)))
            {
                items.Add(item);
            }
            
            // Unsubscribing keeps edits made to this collection elsewhere from setting the flag.
            items.CollectionChanged -= ObservableCollection_CollectionChanged;
            
            return _isCollectionChanged;
        }
        
        private void ObservableCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            _isCollectionChanged = true;
        }
        
        private void HandbookVersionButton_Click(object sender, RoutedEventArgs args)
        {
            // The button's DataContext is the list item it was generated for.
            var item = ((ArchivedHandbookItem)((FrameworkElement)sender).DataContext);
            
            // The stored version is found by Date rather than by Id and written to a temporary XPS
            // file, whose path is also registered with the application.
            string filePath = Entities.ArchivedHandbooks.First(e => e.Date == item.Date).CreateTemporaryXpsDocument();
            
            ((App)Application.Current).TrackTemporaryFile(filePath);
            
            XpsDocument document = new XpsDocument(filePath, FileAccess.Read);
            
            // Printing and export are turned off when the application reports a trial version.
            var fixedDocumentViewerWindow = new FixedDocumentViewerWindow
            {
                Document = document.GetFixedDocumentSequence(),
                IsPrintDisabled = ((App)Application.Current).IsTrialVersion(Entities),
                IsExportDisabled = ((App)Application.Current).IsTrialVersion(Entities)
            };
            
            // The viewer is registered as a child of the main window and shown modeless, so this
            // handler returns at once.
            this.FindWindow<MainWindow>().RegisterChildWindow(fixedDocumentViewerWindow);
            // On close the XPS document is closed first, which releases the file so it can be
            // deleted; a failed delete is ignored so that closing the viewer does not throw from
            // here.
            fixedDocumentViewerWindow.Closed += delegate(object s, EventArgs a)
            {
                document.Close();
                try
                {
                    File.Delete(filePath);
                }
                catch
                {}
            };
            fixedDocumentViewerWindow.Show();
        }
        
        private void DeleteHandbookVersionButton_Click(object sender, RoutedEventArgs args)
        {
            var item = ((ArchivedHandbookItem)((FrameworkElement)sender).DataContext);
            
            var dialog = new YesNoDialog
            {
                Title = "Bright Contracts",
                Message = "Are you sure you want to delete this handbook version?",
                AdditionalInformation = "This action cannot be undone."
            };
            var result = dialog.ShowDialog();
            // A null result, such as closing the dialog without choosing, counts as No.
            if ((!result.HasValue) || !result.Value)
            {
                return;
            }
            
            ((System.Collections.ObjectModel.ObservableCollection<ArchivedHandbookItem>)ArchivedHandbooksViewSource.Source).Remove(item);
            // The list item is removed first; then the stored version is found by Id, deleted and
            // saved. If saving throws, the item stays missing from the list until the next
            // Refresh.
            var archivedHandbook = Entities.ArchivedHandbooks.First(e => e.Id == item.Id);
            archivedHandbook.Delete(Entities);
            Entities.SaveChanges();
        }
        
        private void HandbookSectionButton_Click(object sender, RoutedEventArgs args)
        {
            var section = (HandbookSection)((FrameworkElement)sender).DataContext;
            
            // Navigation uses a path string with the section Id as a filter, for example
            // Handbook/Section[Id=7].
            this.FindNavigator().Navigate(Dispatcher, string.Format("Handbook/Section[Id={0}]", section.Id));
        }
        
        private void EmployeeButton_Click(object sender, RoutedEventArgs args)
        {
            var employee = (Employee)((FrameworkElement)sender).DataContext;
            
            // Employees use the same path form, such as Employees/Employee/Employee[Id=42].
            this.FindNavigator().Navigate(Dispatcher, string.Format("Employees/Employee/Employee[Id={0}]", employee.Id));
        }
        #endregion
        
        #region INavigationPathHandler implementation
        
        /// <summary>
        /// Required by INavigationPathHandler; this control acts on no path, so the call does
        /// nothing.
        /// </summary>
        public void Navigate(NavigationPath path)
        {}
        
        #endregion
        
        /// <summary>
        /// Reapplies the employee ordering to the four employee lists and refreshes their views so
        /// existing items are sorted again. The archived and section lists keep the fixed sorts set
        /// in the constructor.
        /// </summary>
        public void RefreshListOrder()
        {
            if (EmployeesWithoutHandbookViewSource != null)
            {
                App.ApplyEmployeeOrderingMethod(EmployeesWithoutHandbookViewSource, null);
                EmployeesWithoutHandbookViewSource.View.Refresh();
            }
            
            if (EmployeesWithOutOfDateHandbookViewSource != null)
            {
                App.ApplyEmployeeOrderingMethod(EmployeesWithOutOfDateHandbookViewSource, null);
                EmployeesWithOutOfDateHandbookViewSource.View.Refresh();
            }
            
            if (EmployeesWithoutContractViewSource != null)
            {
                App.ApplyEmployeeOrderingMethod(EmployeesWithoutContractViewSource, null);
                EmployeesWithoutContractViewSource.View.Refresh();
            }
            
            if (EmployeesWithExpiringContractViewSource != null)
            {
                App.ApplyEmployeeOrderingMethod(EmployeesWithExpiringContractViewSource, null);
                EmployeesWithExpiringContractViewSource.View.Refresh();
            }
        }
    }
}
