/*
 * Shows a dashboard for the current employer. It counts current employees (those with no
 * DateOfP45), splits them by handbook status and contract status into donut charts, and lists
 * archived handbook versions and updated handbook sections. After the first Loaded event it binds
 * to Entities.Employer, refreshes, and then refreshes again when it becomes visible or, after a
 * one-second debounce, when an employee is added. Refresh rebuilds the archive and section lists
 * outright but syncs the four employee lists in place through IsViewSourceChanged. Counts and
 * charts are recomputed only when a list or the total has changed. Buttons open or delete an
 * archived handbook, or navigate to a section or employee.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Windows.Xps.Packaging;
using Belvovan.UK.BrightContracts.Data;
using Belvovan.Utilities;
using Belvovan.Windows;
using Belvovan.Windows.Controls;
using static Belvovan.Windows.Extensions;
using Belvovan.Windows.Navigation;

namespace Belvovan.UK.BrightContracts.UI.Employers
{
	internal partial class SummaryControl : Controls.UserControl, INavigationPathHandler
	{
		// -------------------------------------------------------------------
		public static readonly DependencyProperty NumberOfEmployeesProperty = DependencyProperty.Register("NumberOfEmployees", typeof(int), typeof(SummaryControl), null);
		/// <summary>
		/// These counts are registered with no metadata, so each defaults to 0 and has no change
		/// callback; only Refresh writes them, and the XAML can bind to them.
		/// </summary>
		public static readonly DependencyProperty NumberOfEmployeesWithHandbookProperty = DependencyProperty.Register("NumberOfEmployeesWithHandbook", typeof(int), typeof(SummaryControl), null);
		public static readonly DependencyProperty NumberOfEmployeesWithoutHandbookProperty = DependencyProperty.Register("NumberOfEmployeesWithoutHandbook", typeof(int), typeof(SummaryControl), null);
		public static readonly DependencyProperty NumberOfEmployeesWithOutOfDateHandbookProperty = DependencyProperty.Register("NumberOfEmployeesWithOutOfDateHandbook", typeof(int), typeof(SummaryControl), null);
		public static readonly DependencyProperty NumberOfEmployeesWithContractProperty = DependencyProperty.Register("NumberOfEmployeesWithContract", typeof(int), typeof(SummaryControl), null);
		public static readonly DependencyProperty NumberOfEmployeesWithoutContractProperty = DependencyProperty.Register("NumberOfEmployeesWithoutContract", typeof(int), typeof(SummaryControl), null);
		public static readonly DependencyProperty NumberOfEmployeesWithExpiringContractProperty = DependencyProperty.Register("NumberOfEmployeesWithExpiringContract", typeof(int), typeof(SummaryControl), null);

		/// <summary>
		/// Refresh compares the stored total with a freshly counted one, and that comparison
		/// decides whether both charts are redrawn even when no list changed.
		/// </summary>
		public int NumberOfEmployees
		{
			get { return (int)GetValue(NumberOfEmployeesProperty); }
			set { SetValue(NumberOfEmployeesProperty, value); }
		}

		/// <summary>
		/// This value is never counted directly: Refresh derives it as total minus employees
		/// without a handbook minus employees with an out-of-date one.
		/// </summary>
		public int NumberOfEmployeesWithHandbook
		{
			get { return (int)GetValue(NumberOfEmployeesWithHandbookProperty); }
			set { SetValue(NumberOfEmployeesWithHandbookProperty, value); }
		}

		public int NumberOfEmployeesWithoutHandbook
		{
			get { return (int)GetValue(NumberOfEmployeesWithoutHandbookProperty); }
			set { SetValue(NumberOfEmployeesWithoutHandbookProperty, value); }
		}

		public int NumberOfEmployeesWithOutOfDateHandbook
		{
			get { return (int)GetValue(NumberOfEmployeesWithOutOfDateHandbookProperty); }
			set { SetValue(NumberOfEmployeesWithOutOfDateHandbookProperty, value); }
		}

		/// <summary>
		/// Like the handbook figure, this is derived in Refresh as total minus employees without a
		/// contract minus employees with an expiring contract.
		/// </summary>
		public int NumberOfEmployeesWithContract
		{
			get { return (int)GetValue(NumberOfEmployeesWithContractProperty); }
			set { SetValue(NumberOfEmployeesWithContractProperty, value); }
		}

		public int NumberOfEmployeesWithoutContract
		{
			get { return (int)GetValue(NumberOfEmployeesWithoutContractProperty); }
			set { SetValue(NumberOfEmployeesWithoutContractProperty, value); }
		}

		public int NumberOfEmployeesWithExpiringContract
		{
			get { return (int)GetValue(NumberOfEmployeesWithExpiringContractProperty); }
			set { SetValue(NumberOfEmployeesWithExpiringContractProperty, value); }
		}
		// -------------------------------------------------------------------

		public string Path { get; set; }
		/// <summary>
		/// Each view source's Source is an ObservableCollection created in the constructor, and
		/// Refresh, IsViewSourceChanged and the click handlers cast it back to that exact type, so
		/// Source must not be replaced with another collection type.
		/// </summary>
		public CollectionViewSource ArchivedHandbooksViewSource { get; private set; }
		public CollectionViewSource HandbookSectionsViewSource { get; private set; }
		public CollectionViewSource EmployeesWithoutHandbookViewSource { get; private set; }
		public CollectionViewSource EmployeesWithOutOfDateHandbookViewSource { get; private set; }
		public CollectionViewSource EmployeesWithoutContractViewSource { get; private set; }
		public CollectionViewSource EmployeesWithExpiringContractViewSource { get; private set; }
		/// <summary>
		/// Created lazily on the first employee addition while visible and reused afterwards; it
		/// batches bursts of additions into one Refresh.
		/// </summary>
		private DispatcherTimer _refreshTimer;
		/// <summary>
		/// Only meaningful during an IsViewSourceChanged call: it is reset at the start and set by
		/// ObservableCollection_CollectionChanged if any item is added or removed.
		/// </summary>
		private bool _isCollectionChanged = false;

		//--------------------------------------------------------------------------

		public SummaryControl()
		{
			// ----- ArchivedHandbooksViewSource
			ArchivedHandbooksViewSource = new CollectionViewSource();
			ArchivedHandbooksViewSource.Source = new ObservableCollection<ArchivedHandbookItem>();
			// Newest archived handbook versions are listed first.
			ArchivedHandbooksViewSource.SortDescriptions.Add(new SortDescription("Date", ListSortDirection.Descending));
			// ----- HandbookSectionsViewSource
			HandbookSectionsViewSource = new CollectionViewSource();
			HandbookSectionsViewSource.Source = new ObservableCollection<HandbookSection>();
			// Sections are listed with the most recently updated first; Refresh only adds sections
			// that have a DateLastUpdated, so none sort as null.
			HandbookSectionsViewSource.SortDescriptions.Add(new SortDescription("DateLastUpdated", ListSortDirection.Descending));

			EmployeesWithoutHandbookViewSource = new CollectionViewSource();
			EmployeesWithoutHandbookViewSource.Source = new ObservableCollection<Employee>();
			// The same app-wide employee ordering is applied to all four employee lists here and
			// reapplied by RefreshListOrder when the ordering choice changes.
			App.ApplyEmployeeOrderingMethod(EmployeesWithoutHandbookViewSource);

			EmployeesWithOutOfDateHandbookViewSource = new CollectionViewSource();
			EmployeesWithOutOfDateHandbookViewSource.Source = new ObservableCollection<Employee>();
			App.ApplyEmployeeOrderingMethod(EmployeesWithOutOfDateHandbookViewSource);

			EmployeesWithoutContractViewSource = new CollectionViewSource();
			EmployeesWithoutContractViewSource.Source = new ObservableCollection<Employee>();
			App.ApplyEmployeeOrderingMethod(EmployeesWithoutContractViewSource);

			EmployeesWithExpiringContractViewSource = new CollectionViewSource();
			EmployeesWithExpiringContractViewSource.Source = new ObservableCollection<Employee>();
			App.ApplyEmployeeOrderingMethod(EmployeesWithExpiringContractViewSource);

			// InitializeComponent runs under the shared Locks.LoadComponentLock, so it cannot
			// overlap other code that holds the same lock.
			lock(Locks.LoadComponentLock)
			{
				InitializeComponent();
			}
		}

		//--------------------------------------------------------------------------

		private void UserControl_Loaded(object sender, RoutedEventArgs args)
		{
			// Unsubscribing makes this setup run once even if the control is loaded again, so the
			// AddedEmployee and IsVisibleChanged handlers are never attached twice.
			this.Loaded -= new RoutedEventHandler(UserControl_Loaded);
			this.DataContext = Entities.Employer;
			Refresh();
			Entities.AddedEmployee += new EventHandler<ItemEventArgs<Employee>>(Entities_AddedEmployee);
			this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(MainControl_IsVisibleChanged);
		}

		//--------------------------------------------------------------------------

		private void Entities_AddedEmployee(object sender, ItemEventArgs<Employee> args)
		{
			// Additions while hidden are ignored; MainControl_IsVisibleChanged refreshes when the
			// control becomes visible again, so the change still appears.
			if(!this.IsVisible)
				return;

			if(_refreshTimer == null)
			{
				// Background priority lets the tick wait behind input and rendering work on this
				// control's dispatcher.
				_refreshTimer = new DispatcherTimer(DispatcherPriority.Background, this.Dispatcher);
				_refreshTimer.Interval = TimeSpan.FromMilliseconds(1000.0);
				// The tick handler stops the timer after refreshing, so each burst produces
				// exactly one Refresh.
				_refreshTimer.Tick += (s, a) =>
				{
					Refresh();
					_refreshTimer.Stop();
				};
			}

			// Stopping before starting restarts the interval: five employees added 200 ms apart
			// lead to a single Refresh about one second after the last one.
			_refreshTimer.Stop();
			_refreshTimer.Start();
		}

		//--------------------------------------------------------------------------

		private void MainControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
		{
			// Refresh only on becoming visible; hiding the control does nothing.
			if(!this.IsVisible)
				return;

			Refresh();
		}

		//--------------------------------------------------------------------------

		internal void Refresh()
		{
			// -----
			var employees = Entities.Employees.Where(e => !e.DateOfP45.HasValue);

			// ----- ArchivedHandbookItem
			var archivedHandbookItems = (ObservableCollection<ArchivedHandbookItem>)ArchivedHandbooksViewSource.Source;
			// This list is cleared and refilled on every Refresh. Each item's NumberOfEmployees
			// counts current employees whose DateOfHandbook equals that archive's Date. Because
			// employees is a deferred query, it is evaluated again by each use below.
			archivedHandbookItems.Clear();

			foreach(var archivedHandbookItem in Entities.ArchivedHandbooks.Select(e => new ArchivedHandbookItem
			{
				Id = e.Id,
				Date = e.Date,
				NumberOfEmployees = employees.Count(f => f.DateOfHandbook == e.Date)
			}))
				archivedHandbookItems.Add(archivedHandbookItem);

			// ----- HandbookSectionItem
			var handbookSectionItems = (ObservableCollection<HandbookSection>)HandbookSectionsViewSource.Source;
			handbookSectionItems.Clear();

			// Sections never updated have no DateLastUpdated and are left out of the list.
			foreach(var handbookSectionItem in Entities.HandbookSections.Where(e => e.DateLastUpdated.HasValue))
				handbookSectionItems.Add(handbookSectionItem);

			// -----
			var numberOfEmployees = employees.Count();
			// A change in the total forces both blocks below to recompute and redraw, even when no
			// employee list changed.
			var isNumberOfEmployeesChanged = NumberOfEmployees != numberOfEmployees;

			if(isNumberOfEmployeesChanged)
				NumberOfEmployees = numberOfEmployees;

			// The non-short-circuit | runs both IsViewSourceChanged calls every time. With ||, a
			// change found in the first list would skip syncing the second, leaving it stale.
			if(IsViewSourceChanged(EmployeesWithoutHandbookViewSource, employees.Where(e => !e.DateOfHandbook.HasValue)) | IsViewSourceChanged(EmployeesWithOutOfDateHandbookViewSource, employees.Where(e => e.IsHandbookOutOfDate)) | isNumberOfEmployeesChanged)
			{
				// Counts come from the just-synced collections. For example, 10 employees with 2
				// without a handbook and 3 out of date give 5 with a handbook, and chart fractions
				// of 0.5 green, 0.3 orange and 0.2 red.
				NumberOfEmployeesWithOutOfDateHandbook = ((ObservableCollection<Employee>)EmployeesWithOutOfDateHandbookViewSource.Source).Count;
				// -----
				NumberOfEmployeesWithoutHandbook = ((ObservableCollection<Employee>)EmployeesWithoutHandbookViewSource.Source).Count;
				// -----
				NumberOfEmployeesWithHandbook = (NumberOfEmployees - NumberOfEmployeesWithoutHandbook) - NumberOfEmployeesWithOutOfDateHandbook;
				// -----
				EmployeesWithHandbooksDonutChart.SetData(new List<DonutChartDatum>() { new DonutChartDatum(string.Empty, (double)NumberOfEmployeesWithHandbook / (double)NumberOfEmployees, (System.Windows.Media.SolidColorBrush)FindResource("GreenChartBrush")), new DonutChartDatum(string.Empty, (double)NumberOfEmployeesWithOutOfDateHandbook / (double)NumberOfEmployees, (System.Windows.Media.SolidColorBrush)FindResource("OrangeChartBrush")), new DonutChartDatum(string.Empty, (double)NumberOfEmployeesWithoutHandbook / (double)NumberOfEmployees, (System.Windows.Media.SolidColorBrush)FindResource("RedChartBrush")) });
			}
			// -----
			if(IsViewSourceChanged(EmployeesWithoutContractViewSource, employees.Where(e => !e.CurrentContractId.HasValue)) | IsViewSourceChanged(EmployeesWithExpiringContractViewSource, employees.Where(e => e.Contracts.Any(f => f.IsExpiring))) | isNumberOfEmployeesChanged)
			{
				// Expiring means any of the employee's contracts reports IsExpiring, not only the
				// current one. For example, 8 employees with 1 without a contract and 2 expiring
				// give 5 with a contract, and fractions 0.625, 0.25 and 0.125.
				NumberOfEmployeesWithoutContract = ((ObservableCollection<Employee>)EmployeesWithoutContractViewSource.Source).Count;
				// -----
				NumberOfEmployeesWithExpiringContract = ((ObservableCollection<Employee>)EmployeesWithExpiringContractViewSource.Source).Count;
				// -----
				NumberOfEmployeesWithContract = (NumberOfEmployees - NumberOfEmployeesWithoutContract) - NumberOfEmployeesWithExpiringContract;
				// -----
				EmployeesWithContractsDonutChart.SetData(new List<DonutChartDatum>() { new DonutChartDatum(string.Empty, (double)NumberOfEmployeesWithContract / (double)NumberOfEmployees, (System.Windows.Media.SolidColorBrush)FindResource("GreenChartBrush")), new DonutChartDatum(string.Empty, (double)NumberOfEmployeesWithExpiringContract / (double)NumberOfEmployees, (System.Windows.Media.SolidColorBrush)FindResource("OrangeChartBrush")), new DonutChartDatum(string.Empty, (double)NumberOfEmployeesWithoutContract / (double)NumberOfEmployees, (System.Windows.Media.SolidColorBrush)FindResource("RedChartBrush")) });
			}
		}

		//--------------------------------------------------------------------------

		private bool IsViewSourceChanged(CollectionViewSource viewSource, IQueryable<Employee> employees)
		{
			// Syncs the collection to the query's ids by removing and adding items rather than
			// replacing the collection, so unchanged items and the view keep their state. It
			// returns true only if at least one item was added or removed.
			var items = (ObservableCollection<Employee>)viewSource.Source;
			// The ids are fetched once into a list, so the query runs a single time per call.
			var ids = employees.Select(e => e.Id).ToList();
			_isCollectionChanged = false;
			// The handler is attached only for this sync, so changes made elsewhere never set the
			// flag.
			items.CollectionChanged += new NotifyCollectionChangedEventHandler(ObservableCollection_CollectionChanged);

			// ToList snapshots the items to remove; removing while enumerating the live collection
			// would throw.
			foreach(var employee in items.Where(e => !ids.Contains(e.Id)).ToList())
				items.Remove(employee);

			// Each id not yet present is loaded with First from Entities.Employees, so the list
			// holds the same entity objects the rest of the app uses.
			foreach(var employee in ids.Where(e => !items.Any(f => f.Id == e)).Select(id => Entities.Employees.First(e => e.Id == id)))
				items.Add(employee);

			// Detaching with a new delegate works because delegates compare equal by target and
			// method.
			items.CollectionChanged -= new NotifyCollectionChangedEventHandler(ObservableCollection_CollectionChanged);

			return _isCollectionChanged;
		}

		//--------------------------------------------------------------------------

		private void ObservableCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
		{
			// Any add or remove during a sync sets the flag that IsViewSourceChanged returns.
			_isCollectionChanged = true;
		}

		//--------------------------------------------------------------------------

		private void HandbookVersionButton_Click(object sender, RoutedEventArgs args)
		{
			// The button's DataContext is the ArchivedHandbookItem from the archived list.
			var archivedHandbookItem = (ArchivedHandbookItem)((FrameworkElement)sender).DataContext;
			// -----
			var archivedHandbook = Entities.ArchivedHandbooks.First(e => e.Date == archivedHandbookItem.Date);
			// The archive is looked up by Date, not Id, so the first archive with that date is the
			// one shown.
			var fixedDocumentViewerWindow = new FixedDocumentViewerWindow();
			fixedDocumentViewerWindow.Title = string.Format("Handbook - {0}", archivedHandbook.Date.ToString("d MMMM, yyyy"));
			// Printing depends on whether the app reports a trial version; export is always
			// disabled for archived handbooks.
			fixedDocumentViewerWindow.IsPrintDisabled = ((App)Application.Current).IsTrialVersion(Entities);
			fixedDocumentViewerWindow.IsExportDisabled = true;
			// The loading indicator stays on until the XPS document is assigned in the callback
			// below.
			fixedDocumentViewerWindow.IsIndeterminateLoading = true;
			fixedDocumentViewerWindow.IsPrintLandscape = false;
			// -----
			this.FindWindow<MainWindow>().RegisterChildWindow(fixedDocumentViewerWindow);
			// The window is shown before the document is generated, so the user sees the loading
			// state while it is created.
			fixedDocumentViewerWindow.Show();
			// -----
			archivedHandbook.CreateTemporaryXpsDocument(this.Dispatcher, filePath =>
			{
				((App)Application.Current).TrackTemporaryFile(filePath);

				// If the window was closed before the file was ready, the file is deleted at once
				// and nothing is opened.
				if(!fixedDocumentViewerWindow.IsLoaded)
				{
					try
					{
						File.Delete(filePath);
					}
					catch
					{
						/* File will be removed by app, hopefully next time it starts */
					}

					return;
				}

				// The document is opened read-only and kept open while the viewer displays it.
				var xpsDocument = new XpsDocument(filePath, FileAccess.Read);
				// -----
				fixedDocumentViewerWindow.Closed += (s, a) =>
				{
					// Closing the XpsDocument first releases the file so the delete that follows
					// can succeed.
					xpsDocument.Close();

					try
					{
						File.Delete(filePath);
					}
					catch
					{
						/* File will be removed by app, hopefully next time it starts */
					}
				};
				// -----
				fixedDocumentViewerWindow.IsIndeterminateLoading = false;
				// Assigning the sequence after clearing the loading flag replaces the indicator
				// with the pages.
				fixedDocumentViewerWindow.Document = xpsDocument.GetFixedDocumentSequence();
			},
			false);
		}

		//--------------------------------------------------------------------------

		private void DeleteHandbookVersionButton_Click(object sender, RoutedEventArgs args)
		{
			// The button's DataContext is the archived item to delete.
			var archivedHandbookItem = (ArchivedHandbookItem)((FrameworkElement)sender).DataContext;
			// -----
			var dialog = new YesNoDialog();
			dialog.Title = "Bright Contracts";
			dialog.Message = "Are you sure you want to delete this handbook version?";
			dialog.AdditionalInformation = "This action cannot be undone.";

			// ShowDialog returns bool?, so only an explicit Yes (true) continues; false or null
			// aborts.
			if(dialog.ShowDialog() != true)
				return;

			((ObservableCollection<ArchivedHandbookItem>)ArchivedHandbooksViewSource.Source).Remove(archivedHandbookItem);
			// The item is removed from the list first, then the entity is deleted and the change
			// saved.
			Entities.ArchivedHandbooks.First(e => e.Id == archivedHandbookItem.Id).Delete(Entities);
			Entities.SaveChanges();
		}

		//--------------------------------------------------------------------------

		private void HandbookSectionButton_Click(object sender, RoutedEventArgs args)
		{
			var handbookSection = (HandbookSection)((FrameworkElement)sender).DataContext;
			// Navigation uses a path string that selects the section by Id.
			this.FindNavigator().Navigate(Dispatcher, string.Format("Handbook/Section[Id={0}]", handbookSection.Id));
		}

		//--------------------------------------------------------------------------

		private void EmployeeButton_Click(object sender, RoutedEventArgs args)
		{
			var employee = (Employee)((FrameworkElement)sender).DataContext;
			// Navigation uses a path string that selects the employee by Id.
			this.FindNavigator().Navigate(Dispatcher, string.Format("Employees/Employee/Employee[Id={0}]", employee.Id));
		}

		//--------------------------------------------------------------------------

		public void Navigate(NavigationPath path)
		{}

		//--------------------------------------------------------------------------

		public void RefreshListOrder()
		{
			// Each source is set in the constructor. Here the ordering is reapplied, and
			// View.Refresh re-sorts the existing items without reloading them.
			if(EmployeesWithoutHandbookViewSource != null)
			{
				App.ApplyEmployeeOrderingMethod(EmployeesWithoutHandbookViewSource);
				EmployeesWithoutHandbookViewSource.View.Refresh();
			}

			if(EmployeesWithOutOfDateHandbookViewSource != null)
			{
				App.ApplyEmployeeOrderingMethod(EmployeesWithOutOfDateHandbookViewSource);
				EmployeesWithOutOfDateHandbookViewSource.View.Refresh();
			}

			if(EmployeesWithoutContractViewSource != null)
			{
				App.ApplyEmployeeOrderingMethod(EmployeesWithoutContractViewSource);
				EmployeesWithoutContractViewSource.View.Refresh();
			}

			if(EmployeesWithExpiringContractViewSource != null)
			{
				App.ApplyEmployeeOrderingMethod(EmployeesWithExpiringContractViewSource);
				EmployeesWithExpiringContractViewSource.View.Refresh();
			}
		}

		//--------------------------------------------------------------------------

		private void GridSplitter_DragCompleted(object sender, DragCompletedEventArgs args)
		{
			// Properties.Settings.Default is saved whenever a splitter drag ends, so any setting
			// values changed by the drag are stored.
			Properties.Settings.Default.Save();
		}
	}
}
