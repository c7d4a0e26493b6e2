/*
 * Hosts and runs a batch operation over the application's recent files. The constructor builds a
 * filtered, sorted view of those files and binds IsExecuting to the DataContext's State. The first
 * time the control is shown and loaded, a new BatchOperation becomes its DataContext.
 * DataContextChanged then hooks that operation's events and disposes any previous one. Play, Stop
 * and Rewind command handlers drive the operation, and the selection commands change IsSelected on
 * the files and then resync the three-state check-all box.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.BrightPay.Cloud.Client.Async;
using Belvovan.BrightPay.Cloud.Wpf;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Batch;
using Belvovan.UK.BrightPay.Properties;
using Belvovan.Utilities;
using Belvovan.Windows;

namespace Belvovan.UK.BrightPay.UI.Startup {
	/// <summary>
	/// Interaction logic for BatchOperationControl.xaml
	/// </summary>
	public partial class BatchOperationControl : UserControl, IDisposable {
		/// <summary>
		/// Becomes true while a Shift key is held, through the key handlers below.
		/// </summary>
		public static readonly DependencyProperty IsAdvancedOperationsEnabledProperty = DependencyProperty.Register ("IsAdvancedOperationsEnabled", typeof (bool), typeof (BatchOperationControl));
		/// <summary>
		/// Bound one-way in the constructor, so it is true only while the DataContext's State
		/// equals Executing.
		/// </summary>
		public static readonly DependencyProperty IsExecutingProperty = DependencyProperty.Register ("IsExecuting", typeof (bool), typeof (BatchOperationControl));

		public bool IsAdvancedOperationsEnabled {
			get { return (bool) GetValue (IsAdvancedOperationsEnabledProperty); }
			set { SetValue (IsAdvancedOperationsEnabledProperty, value); }
		}
		public bool IsExecuting {
			get { return (bool) GetValue (IsExecutingProperty); }
			set { SetValue (IsExecutingProperty, value); }
		}

		/// <summary>
		/// Null until UserControl_Loaded assigns a BatchOperation, and null again if DataContext
		/// holds anything else.
		/// </summary>
		BatchOperation Operation { get { return DataContext as BatchOperation; } }

		/// <summary>
		/// Set once the BatchOperation exists; after that, showing the control again only resyncs
		/// the sort order.
		/// </summary>
		bool _isInitialised;

		public CollectionViewSource ViewSource { get; set; }

		public BatchOperationControl () {
			// The view wraps the App's own RecentFiles collection, so selection changes on those
			// items appear here.
			ViewSource = new CollectionViewSource { Source = ((App) Application.Current).RecentFiles };
			// The filter is evaluated again only when View.Refresh is called.
			ViewSource.Filter += ViewSource_Filter;
			ViewSource.SortDescriptions.Add (new SortDescription (Settings.Default.RecentFilesOrderBy, Settings.Default.RecentFilesOrderDirection));

			SetBinding (IsExecutingProperty, new Binding ("State") {
				Converter = (IValueConverter) FindResource ("ValueToEqualsParameterConverter"),
				ConverterParameter = BatchOperationState.Executing,
				Mode = BindingMode.OneWay
			});

			InitializeComponent ();

			// The handlers are attached to the bubbling KeyDown and KeyUp events despite their
			// names, and Dispose detaches them again.
			KeyDown += BatchOperationControl_PreviewKeyDown;
			KeyUp += BatchOperationControl_PreviewKeyUp;
		}
		public void Dispose () {
			KeyDown -= BatchOperationControl_PreviewKeyDown;
			KeyUp -= BatchOperationControl_PreviewKeyUp;
		}

		void BatchOperationControl_PreviewKeyDown (object sender, KeyEventArgs args) {
			// Any non-Shift key press turns advanced mode off; for example, Shift followed by A
			// leaves it false.
			IsAdvancedOperationsEnabled = args.Key == Key.LeftShift || args.Key == Key.RightShift;
		}
		void BatchOperationControl_PreviewKeyUp (object sender, KeyEventArgs args) {
			IsAdvancedOperationsEnabled = false;
		}

		void ViewSource_Filter (object sender, FilterEventArgs args) {
			// Each item must implement IBatchTaskTarget, or the cast throws.
			args.Accepted = ((IBatchTaskTarget) args.Item).IsSelectable;
		}

		void UserControl_IsVisibleChanged (object sender, DependencyPropertyChangedEventArgs args) {
			// Becoming hidden is ignored; the work below runs only when the control is shown.
			if (args.NewValue is bool && !(bool) args.NewValue) return;

			if (_isInitialised) {
				// The sort settings may have changed while the control was hidden, so the sort is
				// rebuilt and the view refreshed only when its single description no longer
				// matches them.
				if (ViewSource.SortDescriptions.Count != 1 || ViewSource.SortDescriptions[0].PropertyName != Settings.Default.RecentFilesOrderBy || ViewSource.SortDescriptions[0].Direction != Settings.Default.RecentFilesOrderDirection) {
					ViewSource.SortDescriptions.Clear ();
					ViewSource.SortDescriptions.Add (new SortDescription (Settings.Default.RecentFilesOrderBy, Settings.Default.RecentFilesOrderDirection));
					ViewSource.View.Refresh ();
				}
			} else {
				// If the control is not loaded yet, creation waits for Loaded, and that handler
				// unsubscribes itself so it runs only once.
				if (IsLoaded) UserControl_Loaded (this, null);
				else Loaded += UserControl_Loaded;
			}
		}
		void UserControl_Loaded (object sender, RoutedEventArgs routedEventArgs) {
			Loaded -= UserControl_Loaded;

			// Assigning DataContext raises DataContextChanged, which hooks the new operation and
			// disposes the old one.
			DataContext = new BatchOperation (((App) Application.Current).RecentFiles);
			_isInitialised = true;
		}
		void UserControl_DataContextChanged (object sender, DependencyPropertyChangedEventArgs args) {
			// Unhooks the old operation before disposing it, so it can no longer call back into
			// this control.
			if (args.OldValue is BatchOperation) {
				((BatchOperation) args.OldValue).Initialised -= BatchOperation_Initialised;
				((BatchOperation) args.OldValue).TargetCompleted -= BatchOperation_TargetCompleted;
				((BatchOperation) args.OldValue).Dispose ();
			}

			if (args.NewValue is BatchOperation) {
				Operation.Initialised += BatchOperation_Initialised;
				Operation.TargetCompleted += BatchOperation_TargetCompleted;
				// A new operation can change each target's IsSelectable value, so the filter is
				// applied again.
				ViewSource.View.Refresh ();
			}
		}
		/// <summary>
		/// Targets that are not RecentFile are ignored, and a completed file is synchronised by its
		/// path only when it has a CloudId.
		/// </summary>
		void BatchOperation_TargetCompleted (object sender, ItemEventArgs<IBatchTaskTarget> args) {
			var file = args.Item as RecentFile;
			if (file == null) return;

			if (!string.IsNullOrEmpty (file.CloudId)) {
				((IApplicationWithCloudClient) Application.Current).SynchroniseFile (file.FilePath);
			}
		}

		void BatchOperation_Initialised (object sender, EventArgs args) {
			ViewSource.View.Refresh ();
			UpdateCheckAllCheckBoxIsChecked ();
		}

		async void Play_Executed (object sender, ExecutedRoutedEventArgs args) {
			args.Handled = true;

			// A batch cannot start while any MainWindow is open.
			if (((App) Application.Current).Windows.OfType<MainWindow> ().Any ()) {
				new MessageDialog {
					Title = "BrightPay 2025/26",
					MaxContentWidth = 560,
					Message = "Before you can run a batch operation, you must close all open employers.",
					AdditionalInformation = "Please close all employer windows in BrightPay and try again.",
					Owner = Window.GetWindow (this)
				}.ShowDialog ();
				return;
			}

			// Groups the selected visible files by EmployerReference, ignoring case, and takes the
			// first group with more than one file. The message names the group's most recently
			// opened file. For example, "ab1" and "AB1" form one group of two.
			var duplicateFiles = ViewSource.View.Cast<RecentFile> ().Where (e => ((IBatchTaskTarget) e).IsSelected).GroupBy (e => e.EmployerReference, StringComparer.OrdinalIgnoreCase).FirstOrDefault (e => e.Count () > 1)?.OrderByDescending (e => e.LastOpenedDate).FirstOrDefault ();
			if (duplicateFiles != null) {
				var dialog = new YesNoDialog {
					Title = "BrightPay 2025/26",
					Message = $"The employer {duplicateFiles.EmployerName} ({duplicateFiles.EmployerReference}) appears more than once in the selection. Do you want to continue?",
					AdditionalInformation = "Duplicate employers can appear if you have opened multiple copies of an employer file in BrightPay. To avoid issues, it is recommended that you do not process payroll or send submissions for multiple copies of the same employer (especially where one of the copies may not contain correct or up-to-date data).",
					Owner = Window.GetWindow (this)
				};
				// ShowDialog returns a nullable bool, so both null and false abandon the run.
				if (dialog.ShowDialog () != true) {
					return;
				}
			}

			// Numbers the targets 0, 1, 2 in the view's current sort order, so the run follows the
			// order the user sees. Targets hidden by the filter keep their previous Order.
			int order = 0;
			foreach (IBatchTaskTarget target in ViewSource.View) {
				target.Order = order++;
			}

			// After the run, the code raises the recent-files change and requeries commands so
			// that Play, Stop and Rewind update their enabled state.
			await Operation.Execute ();
			((App) Application.Current).OnRecentFilesChanged ();
			CommandManager.InvalidateRequerySuggested ();
		}
		void Play_CanExecute (object sender, CanExecuteRoutedEventArgs args) {
			args.Handled = true;
			// Play needs a chosen Type, at least one selected target and the Ready state.
			args.CanExecute = Operation?.Type != null && Operation.HasSelectedTargets && Operation.State == BatchOperationState.Ready;
		}
		void Stop_Executed (object sender, ExecutedRoutedEventArgs args) {
			args.Handled = true;
			Operation?.Cancel ();
		}
		void Stop_CanExecute (object sender, CanExecuteRoutedEventArgs args) {
			args.Handled = true;
			args.CanExecute = Operation != null && Operation.State == BatchOperationState.Executing;
		}
		void Rewind_Executed (object sender, ExecutedRoutedEventArgs args) {
			args.Handled = true;
			Operation.Reset ();
			UpdateCheckAllCheckBoxIsChecked ();
		}
		void Rewind_CanExecute (object sender, CanExecuteRoutedEventArgs args) {
			args.Handled = true;
			// Rewind is enabled only after a cancelled run.
			args.CanExecute = Operation != null && Operation.State == BatchOperationState.Cancelled;
		}

		void Delete_Executed (object sender, ExecutedRoutedEventArgs args) {
			args.Handled = true;

			var file = args.Parameter as RecentFile;
			// Only files whose Status is Error are deselected by this command; other files are
			// left as they are.
			if (file == null || ((IBatchTaskTarget) file).Status != BatchTaskStatus.Error) return;
			((IBatchTaskTarget) file).IsSelected = false;
		}

		void SelectAll_Executed (object sender, ExecutedRoutedEventArgs args) {
			// Goes through every recent file, including files the filter hides.
			foreach (RecentFile target in((App) Application.Current).RecentFiles) {
				((IBatchTaskTarget) target).IsSelected = true;
			}
			UpdateCheckAllCheckBoxIsChecked ();
		}
		void SelectNone_Executed (object sender, ExecutedRoutedEventArgs args) {
			foreach (RecentFile target in((App) Application.Current).RecentFiles) {
				((IBatchTaskTarget) target).IsSelected = false;
			}
			UpdateCheckAllCheckBoxIsChecked ();
		}
		void Select_Executed (object sender, ExecutedRoutedEventArgs args) {
			foreach (RecentFile target in((App) Application.Current).RecentFiles) {
				((IBatchTaskTarget) target).IsSelected = target.ClientLabelColour == args.Parameter.ToString ();
			}
			UpdateCheckAllCheckBoxIsChecked ();
		}

		void ItemsControl_SourceUpdated (object sender, DataTransferEventArgs args) {
			UpdateCheckAllCheckBoxIsChecked ();
		}
		/// <summary>
		/// The box is false when nothing is selected and true when every selectable target is
		/// selected; otherwise it is null, so 3 of 5 selected gives the indeterminate state.
		/// </summary>
		void UpdateCheckAllCheckBoxIsChecked () {
			if (Operation == null) return;

			// The box sits inside the items control's visual tree, so it is found by name and may
			// be absent until it is rendered.
			var checkAllCheckBox = _itemsControl.FindVisualDescendant<CheckBox> (e => e.Name == "_checkAllCheckBox");
			if (checkAllCheckBox == null) return;

			if (!Operation.HasSelectedTargets) {
				checkAllCheckBox.IsChecked = false;
			} else if (Operation.SelectedTargetCount == Operation.SelectableTargetCount) {
				checkAllCheckBox.IsChecked = true;
			} else {
				checkAllCheckBox.IsChecked = null;
			}
		}
	}
}
