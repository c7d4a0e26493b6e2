/*
 * Runs a step-by-step window for building a CJRS claim report, moving through claim dates,
 * employee selection, per-employee amounts, optional previous-year amounts and an employer
 * summary. The State dependency property holds the current step, and the NextPage and PreviousPage
 * handlers move it. Each forward step first validates, then recalculates. The claim lives in
 * DataContext and draws its data from the Entities context it shares with the main window.
 * Entering Amounts widens the window, filters the list to selected employees and snapshots them
 * into _furloughedEmployees. Later steps, edit handlers, printing and CSV export all read that
 * snapshot.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity.Core.Objects;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Microsoft.Win32;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;
using Belvovan.Windows;
using Belvovan.Windows.Documents;
using Hyperlink = System.Windows.Documents.Hyperlink;
using Belvovan.Windows.Validation;
using Belvovan.UK.BrightPay.Controls;
using Window = System.Windows.Window;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Documents;
using Belvovan.UK.BrightPay.Properties;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.UI.Employees
{
	public partial class CjrsClaimReportWindow : Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
	{
		/// <summary>
		/// Supplies Entities and receives the print preview as a child window; cleared on closing.
		/// </summary>
		private MainWindow _mainWindow;

		/// <summary>
		/// Captured once, before the window makes any edits. When false, the window saves after the
		/// Dates step and reverts on closing. When true, neither happens, so the window never saves
		/// or reverts edits that were already pending.
		/// </summary>
		private readonly bool _contextHasChanges;

		/// <summary>
		/// Selected employees in view order, taken on entering Amounts. It is null before that and
		/// again after stepping back from Amounts. Totals, the printed document and the CSV all use
		/// it.
		/// </summary>
		private List<Employee> _furloughedEmployees;

		/// <summary>
		/// Target width for Amounts and later steps; NextPage caps it at the primary screen width.
		/// </summary>
		private const double ExpandedWidth = 1020d;

		/// <summary>
		/// Recorded on load and restored when stepping back from Amounts to Employees.
		/// </summary>
		private double _initialWidth;

		private double _initialLeft;

		/// <summary>
		/// Starts at Dates. The command CanExecute handlers and Window_Closing decide what is
		/// allowed from this value.
		/// </summary>
		public static readonly DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(CjrsClaimReportWindowState), typeof(CjrsClaimReportWindow), new PropertyMetadata(CjrsClaimReportWindowState.Dates));

		/// <summary>
		/// True only while Resize's storyboard runs; cleared after the completion callback.
		/// </summary>
		public static readonly DependencyProperty IsAnimatingProperty = DependencyProperty.Register("IsAnimating", typeof(bool), typeof(CjrsClaimReportWindow), new PropertyMetadata(false));

		/// <summary>
		/// Raised while the Employees-to-Amounts calculation is queued and running.
		/// </summary>
		public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register("IsBusy", typeof(bool), typeof(CjrsClaimReportWindow), new PropertyMetadata(false));

		public CjrsClaimReportWindowState State
		{
			get
			{
				return (CjrsClaimReportWindowState)GetValue(StateProperty);
			}
			set
			{
				SetValue(StateProperty, value);
			}
		}

		public bool IsAnimating
		{
			get
			{
				return (bool)GetValue(IsAnimatingProperty);
			}
			set
			{
				SetValue(IsAnimatingProperty, value);
			}
		}

		public bool IsBusy
		{
			get
			{
				return (bool)GetValue(IsBusyProperty);
			}
			set
			{
				SetValue(IsBusyProperty, value);
			}
		}

		public Entities Entities
		{
			get; set;
		}

		/// <summary>
		/// Null if DataContext ever holds something other than a CjrsClaim.
		/// </summary>
		public CjrsClaim Claim
		{
			get
			{
				return DataContext as CjrsClaim;
			}
		}

		/// <summary>
		/// Feeds the furlough pay method choices, sorted by each method's Order rather than by
		/// insertion order.
		/// </summary>
		public System.Windows.Data.CollectionViewSource CjrsFurloughPayCalculationMethodsViewSource { get; set; }

		/// <summary>
		/// Gets or sets the <see cref="CollectionViewSource"/> that is bound to the list of employees.
		/// </summary>
		public CollectionViewSource EmployeesViewSource { get; set; }

		/// <summary>
		/// DataContext and both view sources are built before InitializeComponent, so XAML bindings
		/// to them resolve on first load.
		/// </summary>
		internal CjrsClaimReportWindow(MainWindow mainWindow)
		{
			_mainWindow = mainWindow;
			Entities = mainWindow.Entities;
			_contextHasChanges = Entities.HasChanges(false);

			DataContext = new CjrsClaim(Entities);

			Title = Entities.Employer.Name + " - CJRS Claim Report Version 2 (BETA)";

			var methods = new ObservableCollection<CjrsFurloughPayCalculationMethod>();

			this.Claim.PopulateDefaultCjrsFurloughPayCalculationMethods(Entities, methods);

			// Proxy entries are placeholders. Picking one fires a SourceUpdated handler below,
			// which prompts for a value and swaps in a real method. The disabled entries are
			// separators that cannot be chosen.
			methods.Add(new CjrsFurloughPayProxyCalculationMethod("Other addition...", "11"));
			methods.Add(new CjrsFurloughPayProxyCalculationMethod("––––––––––––––––––––––––", "12") { IsEnabled = false });
			methods.Add(new CjrsFurloughPayProxyCalculationMethod("Other % of gross pay...", "21"));
			methods.Add(new CjrsFurloughPayProxyCalculationMethod("––––––––––––––––––––––––", "22") { IsEnabled = false });
			methods.Add(new CjrsFurloughPayProxyCalculationMethod("Other % of basic pay...", "31"));
			methods.Add(new CjrsFurloughPayProxyCalculationMethod("––––––––––––––––––––––––", "32") { IsEnabled = false });

			CjrsFurloughPayCalculationMethodsViewSource = new CollectionViewSource
			{
				Source = methods
			};
			CjrsFurloughPayCalculationMethodsViewSource.SortDescriptions.Add(new SortDescription("Order", ListSortDirection.Ascending));

			EmployeesViewSource = new CollectionViewSource
			{
				Source = new ObservableCollection<Selectable<Employee>>()
			};
			// The "Item." prefix is needed because each source item is a Selectable<Employee> that
			// wraps the employee in its Item property.
			App.ApplyEmployeeOrderingMethod(this.EmployeesViewSource, "Item.", false);

			InitializeComponent();
		}

		#region Window

		/// <summary>
		/// Unsubscribes first so this runs once. Width and Left are read here, after layout, so
		/// later restores return to the size and position actually shown.
		/// </summary>
		void Window_Loaded(object sender, RoutedEventArgs args)
		{
			Loaded -= Window_Loaded;

			_employeeSelectionListControl.UseCollecionViewSource(EmployeesViewSource);

			_initialWidth = this.ActualWidth;
			_initialLeft = Left;

			// Posted at Background priority so the notice opens after the window has appeared.
			// Close leaves the setting unchanged, so the notice shows again next time; only No
			// disables it and saves the setting.
			Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
			{
				if (!Settings.Default.IsCjrsPrpWarningDisabled)
				{
					var dialog = new YesNoCancelDialog
					{
						Title = "BrightPay 2020/21",
						Message = "CJRS calculations have changed in BrightPay.",
						AdditionalInformation = "To support the CJRS requirements from July 2020 onwards, changes have been made to how amounts are calculated. Depending on your scenario, you may need to check and ensure that all reclaimable amounts up to 30 June have been accounted for and sent to HMRC.",
						YesButtonLabel = "View More Details...",
						NoButtonLabel = "Don't Show This Again",
						CancelButtonLabel = "Close",
						Owner = this
					};

					dialog.ShowDialog();

					if (dialog.YesNoCancelResult == YesNoCancelResult.Yes)
					{
						App.NavigateToUrl("https://go.vendor.example/uk/brightpay/cjrs/july-2020-change");
					}
					else if (dialog.YesNoCancelResult == YesNoCancelResult.No)
					{
						Settings.Default.IsCjrsPrpWarningDisabled = true;
						Settings.Default.Save();
					}
				}
			}));
		}

		/// <summary>
		/// Asks for confirmation only past the Dates step, and skips it when Tag is "AUTOCLOSE". A
		/// declined prompt returns before any revert or cleanup happens.
		/// </summary>
		void Window_Closing(object sender, CancelEventArgs args)
		{
			if (State != CjrsClaimReportWindowState.Dates && !string.Equals(Tag as string, "AUTOCLOSE"))
			{
				var dialog = new YesNoDialog
				{
					Title = "BrightPay 2020/21",
					Message = "Are you sure you want to close this window?",
					AdditionalInformation = "If you have finished entering information, ensure you have exported your report document or CSV file before closing this window to ensure you don't lose your entered data.",
					Owner = this
				};

				if (dialog.ShowDialog() != true)
				{
					args.Cancel = true;
					return;
				}
			}

			// When the shared context had no pending changes on opening, every change made through
			// this window is discarded on close, whether or not the report was exported. That is
			// why the close prompt tells the user to export first.
			if (!_contextHasChanges)
			{
				Entities.RevertAllChanges();
			}
			_mainWindow = null;
			_furloughedEmployees = null;
			// Cleanup receives every employee in the source list, selected or not.
			Claim?.Cleanup((EmployeesViewSource.Source as ObservableCollection<Selectable<Employee>>).Select(e => e.Item));
		}

		#endregion Window

		#region Navigation

		/// <summary>
		/// Employer is the last step, so Next is disabled there.
		/// </summary>
		void NextPage_CanExecute(object sender, CanExecuteRoutedEventArgs args)
		{
			args.CanExecute = State != CjrsClaimReportWindowState.Employer;
		}

		/// <summary>
		/// Each step runs its checks in order. The first failing check shows a dialog and leaves
		/// State unchanged.
		/// </summary>
		void NextPage_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			if (State == CjrsClaimReportWindowState.Dates)
			{
				if (!this.Validate(true))
				{
					return;
				}

				// Reads the dates with .Value, so it relies on Validate(true) having rejected
				// empty dates.
				if (Claim.PeriodStartDate.Value > Claim.PeriodEndDate.Value)
				{
					var dialog = new MessageDialog
					{
						Title = "BrightPay 2020/21",
						Message = "Please enter or select a claim period end date that is not before the claim period start date.",
						AdditionalInformation = "A valid date range be entered or selected before continuing.",
						Owner = this,
					};

					dialog.ShowDialog();

					return;
				}

				if (Claim.PeriodEndDate.Value < Constants.StartOfPayrollCalendar)
				{
					var dialog = new MessageDialog
					{
						Title = "BrightPay 2020/21",
						Message = "The selected claim period is completely outside of the 2020/21 tax year.",
						AdditionalInformation = "A valid date range be entered or selected before continuing.",
						Owner = this,
					};

					dialog.ShowDialog();

					return;
				}

				// Nullable comparisons are false when a date is null. Once either end reaches the
				// flexible phase, both dates must fall in one calendar month.
				if (Claim.PeriodStartDate >= Constants.Cjrs.FlexiblePhaseStartDate ||
					Claim.PeriodEndDate >= Constants.Cjrs.FlexiblePhaseStartDate)
				{
					if (!Claim.IsPeriodInCalendarMonth())
					{
						var dialog = new MessageDialog
						{
							Title = "BrightPay 2020/21",
							Message = "Claim periods starting or ending on/after 1 July 2020 must start and end within the same calendar month.",
							AdditionalInformation = "A valid date range be entered or selected before continuing.",
							Owner = this,
						};

						dialog.ShowDialog();

						return;
					}
				}

				// The start date is only compared when an end date exists; an open-ended furlough
				// passes.
				if (Claim.DefaultFurloughEndDate != null && Claim.DefaultFurloughStartDate.Value > Claim.DefaultFurloughEndDate.Value)
				{
					var dialog = new MessageDialog
					{
						Title = "BrightPay 2020/21",
						Message = "Please enter or select a furlough end date that is not before the furlough start date.",
						AdditionalInformation = "A valid date range be entered or selected before continuing.",
						Owner = this,
					};

					dialog.ShowDialog();

					return;
				}

				// Fills the bound list in place; the emptiness check below reads the same list.
				Claim.RefreshEmployees(Entities, EmployeesViewSource.Source as IList<Selectable<Employee>>);

				if (!(EmployeesViewSource.Source as ObservableCollection<Selectable<Employee>>).Any())
				{
					var dialog = new MessageDialog
					{
						Title = "BrightPay 2020/21",
						Message = "There are no employees that have earnings within the selected claim period start and end dates.",
						AdditionalInformation = "Please ensure you have entered or selected correct claim period dates.",
						Owner = this,
					};

					dialog.ShowDialog();

					return;
				}

				// Warns only when all three employer identifiers are empty, and the user may still
				// continue.
				if (string.IsNullOrEmpty(Entities.Employer.Crn) && string.IsNullOrEmpty(Entities.Employer.Utr) && string.IsNullOrEmpty(Entities.Employer.CotaxReference))
				{
					var dialog = new YesNoDialog
					{
						Title = "BrightPay 2020/21",
						Message = "HMRC request that at least one of CRN, SA UTR and CT Reference is provided. Do you want to continue?",
						AdditionalInformation = "You should only leave these fields blank if none of them apply to you.",
						Owner = this
					};

					if (dialog.ShowDialog() != true)
					{
						return;
					}
				}

				if (!_contextHasChanges)
				{
					Entities.SaveChanges();
				}

				// Re-applies the employee ordering to the freshly populated list before it is
				// shown.
				EmployeesViewSource.View.Refresh();

				State = CjrsClaimReportWindowState.Employees;
			}
			else if (State == CjrsClaimReportWindowState.Employees)
			{
				// Selection is read before validation, and only the wrapped employees are kept.
				var selectedEmployees = (EmployeesViewSource.Source as ObservableCollection<Selectable<Employee>>).Where(e => e.IsSelected).Select(e => e.Item).ToList();

				if (!this.Validate(true))
				{
					return;
				}

				var employeeIds = selectedEmployees.Select(e => e.Id).ToList();

				// Uses strict overlap, so touching ranges do not count. With a claim of 1–30 Nov,
				// an open payslip whose period ends on 1 Nov is ignored, because 1 Nov > 1 Nov is
				// false.
				if (Entities.Payslips.Any(e => e.IsOpen && employeeIds.Contains(e.EmployeeId) && e.Period.EndDate > Claim.PeriodStartDate.Value && e.Period.StartDate < Claim.PeriodEndDate.Value))
				{
					var dialog = new YesNoDialog
					{
						Title = "BrightPay 2020/21",
						Message = "One or more employees have payslips in the claim period that are not yet finalised. Are you sure you want to continue?",
						AdditionalInformation = "To ensure the claim is accurate, you should either finalise all relevant payslips or narrow the date range of the claim.",
						Owner = this
					};

					if (dialog.ShowDialog() != true)
					{
						return;
					}
				}

				// Setting IsBusy and then posting the work at Background priority lets the UI show
				// the busy state first; the calculation still runs on the dispatcher thread.
				IsBusy = true;

				Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
				{
					foreach (var employee in selectedEmployees)
					{
						employee.CjrsEmployeeClaim?.UpdateAndCalculate(Claim);
					}

					// Totals are computed from the selection before the filter is applied.
					Claim.CalculateTotals(selectedEmployees);

					// Adds the filter so the view shows only selected employees. The snapshot is
					// then taken from that refreshed view, so it keeps the display order.
					EmployeesViewSource.Filter += EmployeesViewSource_Filter;
					EmployeesViewSource.View.Refresh();

					_furloughedEmployees = EmployeesViewSource.View.Cast<Selectable<Employee>>().Select(e => e.Item).ToList();

					// Centres the growth on the original position. With _initialLeft 200 and
					// ActualWidth 620, left becomes 200 - (1020 - 620) * 0.5 = 0. Only the width
					// is capped at the screen. State changes in the callback, after the animation
					// ends.
					Resize(_initialLeft - (ExpandedWidth - this.ActualWidth) * 0.5, Math.Min(ExpandedWidth, SystemParameters.PrimaryScreenWidth), () =>
					{
						State = CjrsClaimReportWindowState.Amounts;
					});

					// Runs as soon as the animation starts, not when it completes, unless the
					// window is maximised.
					IsBusy = false;
				}));
			}
			else if (State == CjrsClaimReportWindowState.Amounts)
			{
				if (!this.Validate(true))
				{
					return;
				}

				// The PreviousYearAmounts step appears only when the claim starts before the
				// payroll calendar. Otherwise totals are recalculated and the summary is shown
				// directly.
				if (Claim.PeriodStartDate != null && Claim.PeriodStartDate.Value < Constants.StartOfPayrollCalendar)
				{
					State = CjrsClaimReportWindowState.PreviousYearAmounts;
				}
				else
				{
					Claim.CalculateTotals(_furloughedEmployees);
					State = CjrsClaimReportWindowState.Employer;
				}
			}
			else if (State == CjrsClaimReportWindowState.PreviousYearAmounts)
			{
				if (!this.Validate(true))
				{
					return;
				}

				// Totals are recalculated before the summary so it reflects the last edits.
				Claim.CalculateTotals(_furloughedEmployees);
				State = CjrsClaimReportWindowState.Employer;
			}
		}

		void PreviousPage_CanExecute(object sender, CanExecuteRoutedEventArgs args)
		{
			// Dates is the first step, so Previous is disabled there.
			args.CanExecute = State != CjrsClaimReportWindowState.Dates;
		}

		void PreviousPage_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			if (State == CjrsClaimReportWindowState.Employees)
			{
				State = CjrsClaimReportWindowState.Dates;
			}
			else if (State == CjrsClaimReportWindowState.Amounts)
			{
				// Reverses the Amounts entry by removing the filter, dropping the snapshot and
				// shrinking back to the recorded geometry.
				EmployeesViewSource.Filter -= EmployeesViewSource_Filter;
				_furloughedEmployees = null;

				Resize(_initialLeft, _initialWidth, () =>
				{
					State = CjrsClaimReportWindowState.Employees;
				});
			}
			else if (State == CjrsClaimReportWindowState.PreviousYearAmounts)
			{
				State = CjrsClaimReportWindowState.Amounts;
			}
			else if (State == CjrsClaimReportWindowState.Employer)
			{
				// Uses the same condition as the forward path from Amounts, so Back returns to
				// whichever step was shown.
				if (Claim.PeriodStartDate != null && Claim.PeriodStartDate.Value < Constants.StartOfPayrollCalendar)
				{
					State = CjrsClaimReportWindowState.PreviousYearAmounts;
				}
				else
				{
					State = CjrsClaimReportWindowState.Amounts;
				}
			}
		}

		void EmployeesViewSource_Filter(object sender, FilterEventArgs args)
		{
			// Items that are not Selectable<Employee> are rejected.
			args.Accepted = (args.Item as Selectable<Employee>)?.IsSelected ?? false;
		}

		#endregion Navigation

		#region Amounts

		void Copy_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			// Finds the input control beside the clicked element. The property name is the binding
			// path with the "CjrsEmployeeClaim." prefix removed, so "CjrsEmployeeClaim.X" gives
			// "X".
			var element = (args.OriginalSource as FrameworkElement)?.Parent?.FindDescendant<FrameworkElement>(e => e is DatePicker || e is ComboBox || e is TextBox);
			var fromEmployee = element?.DataContext as Employee;
			string propertyName = null;

			if (element is DatePicker)
			{
				propertyName = (element as DatePicker).GetBindingExpression(DatePicker.SelectedDateProperty)?.ParentBinding.Path.Path.SubstringAfter("CjrsEmployeeClaim.", StringComparison.Ordinal);
			}
			else if (element is ComboBox)
			{
				propertyName = (element as ComboBox).GetBindingExpression(Selector.SelectedValueProperty)?.ParentBinding.Path.Path.SubstringAfter("CjrsEmployeeClaim.", StringComparison.Ordinal);
			}
			else if (element is TextBox)
			{
				propertyName = (element as TextBox).GetBindingExpression(TextBox.TextProperty)?.ParentBinding.Path.Path.SubstringAfter("CjrsEmployeeClaim.", StringComparison.Ordinal);
			}

			// Nothing is copied unless both the source employee and the property name were found.
			if (fromEmployee == null || propertyName == null)
			{
				return;
			}

			IEnumerable<Employee> toEmployees = null;

			// "All" targets every other employee in the view, which is filtered to the selection
			// at this step. Any other parameter leaves toEmployees null and copies nothing.
			if (string.Equals(args.Parameter as string, "All"))
			{
				toEmployees = EmployeesViewSource.View.Cast<Selectable<Employee>>().Where(e => e.Item != fromEmployee).Select(e => e.Item);
			}
			else if (string.Equals(args.Parameter as string, "Up"))
			{
				// LastOrDefault of the employees before the source gives the one above it. For the
				// first employee the array holds a single null.
				toEmployees = new[] { EmployeesViewSource.View.Cast<Selectable<Employee>>().TakeWhile(e => e.Item != fromEmployee).Select(e => e?.Item).LastOrDefault() };
			}
			else if (string.Equals(args.Parameter as string, "Down"))
			{
				// Gives the employee just below the source; for the last employee the array holds
				// a single null.
				toEmployees = new[] { EmployeesViewSource.View.Cast<Selectable<Employee>>().SkipWhile(e => e.Item != fromEmployee).Skip(1).Select(e => e?.Item).FirstOrDefault() };
			}

			if (toEmployees != null)
			{
				Claim.CopyValue(fromEmployee, toEmployees, propertyName);
				Claim.CalculateTotals(_furloughedEmployees);
			}
		}

		/// <summary>
		/// Does nothing unless the clicked row carries an Employee whose claim has payslip hours.
		/// </summary>
		void EditHoursButton_Click(object sender, MouseButtonEventArgs args)
		{
			var employee = (args.OriginalSource as FrameworkElement)?.DataContext as Employee;

			if (employee == null)
			{
				return;
			}

			var claim = employee.CjrsEmployeeClaim;

			if (claim?.PayslipHours == null)
			{
				return;
			}

			var window = new CjrsClaimPayslipHoursDialog(employee.FullName, claim.PayslipHours)
			{
				Owner = this
			};

			window.ShowDialog();

			// Recalculates after the dialog closes, whatever the dialog returned.
			claim.Calculate();

			Claim.CalculateTotals(_furloughedEmployees);
		}

		void Browse_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			var employee = (args.OriginalSource as Hyperlink)?.DataContext as Employee;

			if (employee == null)
			{
				return;
			}

			var claim = employee.CjrsEmployeeClaim;

			// Needs pro-rata payslips to open the top-up dialog; the employee and totals are
			// recalculated afterwards.
			if (claim?.ProRataPayslips == null)
			{
				return;
			}

			var window = new CjrsClaimTopupDialog(employee.FullName, claim.ProRataPayslips)
			{
				Owner = this
			};

			window.ShowDialog();

			claim.Calculate();

			Claim.CalculateTotals(_furloughedEmployees);
		}

		void DefaultFurloughPayCalculationMethod_SourceUpdated(object sender, DataTransferEventArgs args)
		{
			// Marked handled so the update does not bubble on to other SourceUpdated handlers.
			args.Handled = true;

			var method = Claim.DefaultFurloughPayCalculationMethod as CjrsFurloughPayProxyCalculationMethod;

			if (method == null)
			{
				return;
			}

			// Deferred so the prompt and the reassignment happen after the current binding update
			// has finished.
			Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
			{
				var methods = CjrsFurloughPayCalculationMethodsViewSource.Source as ObservableCollection<CjrsFurloughPayCalculationMethod>;

				// Matches on Description, so this text must equal the proxy label exactly.
				if (method.Description == "Other addition...")
				{
					var dialog = new TextPromptDialog
					{
						Title = "BrightPay 2020/21",
						Message = "Enter description of the addition being used to record furlough pay.",
						Owner = this
					};

					if (dialog.ShowDialog() == true && !string.IsNullOrEmpty(dialog.Value))
					{
						var newMethod = new CjrsFurloughPayAdditionCalculationMethod(dialog.Value);
						// A new method is added to the shared list, so it also appears in every
						// employee's choice list.
						methods.Add(newMethod);
						Claim.DefaultFurloughPayCalculationMethod = newMethod;
					}
					else
					{
						// On cancel or blank input, falls back to an existing addition method,
						// otherwise to the first enabled entry.
						Claim.DefaultFurloughPayCalculationMethod = methods.FirstOrDefault(e => e is CjrsFurloughPayAdditionCalculationMethod) ?? methods.FirstOrDefault(e => e.IsEnabled);
					}
				}
				else if (method.Description == "Other % of gross pay...")
				{
					var dialog = new TextPromptDialog
					{
						Title = "BrightPay 2020/21",
						Message = "Enter percentage of gross pay that represents furlough pay.",
						ValueSuffix = "%",
						ValidationPattern = @"-?\d+(\.\d*)?|\.\d+",
						Owner = this
					};

					if (dialog.ShowDialog() == true && !string.IsNullOrEmpty(dialog.Value))
					{
						// Parsing uses the current culture. The validation pattern admits forms
						// such as "12.5", "7" or ".5".
						var newMethod = new CjrsFurloughPayGrossCalculationMethod(decimal.Parse(dialog.Value));
						methods.Add(newMethod);
						Claim.DefaultFurloughPayCalculationMethod = newMethod;
					}
					else
					{
						// Falls back to an existing gross-pay method, or null if none has been
						// added yet.
						Claim.DefaultFurloughPayCalculationMethod = methods.FirstOrDefault(e => e is CjrsFurloughPayGrossCalculationMethod);
					}
				}
				else if (method.Description == "Other % of basic pay...")
				{
					var dialog = new TextPromptDialog
					{
						Title = "BrightPay 2020/21",
						Message = "Enter percentage of basic pay that represents furlough pay.",
						ValueSuffix = "%",
						ValidationPattern = @"-?\d+(\.\d*)?|\.\d+",
						Owner = this
					};

					if (dialog.ShowDialog() == true && !string.IsNullOrEmpty(dialog.Value))
					{
						var newMethod = new CjrsFurloughPayBasicCalculationMethod(decimal.Parse(dialog.Value));
						methods.Add(newMethod);
						Claim.DefaultFurloughPayCalculationMethod = newMethod;
					}
					else
					{
						// Falls back to an existing basic-pay method, or null if none exists.
						Claim.DefaultFurloughPayCalculationMethod = methods.FirstOrDefault(e => e is CjrsFurloughPayBasicCalculationMethod);
					}
				}
			}));
		}

		/// <summary>
		/// Same prompt-and-replace flow as the default handler, but it acts on one employee's claim
		/// and leaves the event unhandled.
		/// </summary>
		void FurloughPayCalculationMethod_SourceUpdated(object sender, DataTransferEventArgs args)
		{
			var employee = (args.OriginalSource as FrameworkElement).DataContext as Employee;

			if (employee == null)
			{
				return;
			}

			// Only proxy placeholders need a prompt; real methods pass through untouched.
			var method = employee.CjrsEmployeeClaim.FurloughPayCalculationMethod as CjrsFurloughPayProxyCalculationMethod;

			if (method == null)
			{
				return;
			}

			Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
			{
				var methods = CjrsFurloughPayCalculationMethodsViewSource.Source as ObservableCollection<CjrsFurloughPayCalculationMethod>;

				if (method.Description == "Other addition...")
				{
					var dialog = new TextPromptDialog
					{
						Title = "BrightPay 2020/21",
						Message = "Enter description of the addition being used for furlough pay.",
						Owner = this
					};

					if (dialog.ShowDialog() == true && !string.IsNullOrEmpty(dialog.Value))
					{
						var newMethod = new CjrsFurloughPayAdditionCalculationMethod(dialog.Value);
						methods.Add(newMethod);
						employee.CjrsEmployeeClaim.FurloughPayCalculationMethod = newMethod;
					}
					else
					{
						employee.CjrsEmployeeClaim.FurloughPayCalculationMethod = methods.FirstOrDefault(e => e is CjrsFurloughPayAdditionCalculationMethod) ?? methods.FirstOrDefault(e => e.IsEnabled);
					}
				}
				else if (method.Description == "Other % of gross pay...")
				{
					var dialog = new TextPromptDialog
					{
						Title = "BrightPay 2020/21",
						Message = "Enter percentage of gross pay to be used for furlough pay.",
						ValueSuffix = "%",
						ValidationPattern = @"-?\d+(\.\d*)?|\.\d+",
						Owner = this
					};

					if (dialog.ShowDialog() == true && !string.IsNullOrEmpty(dialog.Value))
					{
						var newMethod = new CjrsFurloughPayGrossCalculationMethod(decimal.Parse(dialog.Value));
						methods.Add(newMethod);
						employee.CjrsEmployeeClaim.FurloughPayCalculationMethod = newMethod;
					}
					else
					{
						employee.CjrsEmployeeClaim.FurloughPayCalculationMethod = methods.FirstOrDefault(e => e is CjrsFurloughPayGrossCalculationMethod);
					}
				}
				else if (method.Description == "Other % of basic pay...")
				{
					var dialog = new TextPromptDialog
					{
						Title = "BrightPay 2020/21",
						Message = "Enter percentage of basic pay to be used for furlough pay.",
						ValueSuffix = "%",
						ValidationPattern = @"-?\d+(\.\d*)?|\.\d+",
						Owner = this,
					};

					if (dialog.ShowDialog() == true && !string.IsNullOrEmpty(dialog.Value))
					{
						var newMethod = new CjrsFurloughPayBasicCalculationMethod(decimal.Parse(dialog.Value));
						methods.Add(newMethod);
						employee.CjrsEmployeeClaim.FurloughPayCalculationMethod = newMethod;
					}
					else
					{
						employee.CjrsEmployeeClaim.FurloughPayCalculationMethod = methods.FirstOrDefault(e => e is CjrsFurloughPayBasicCalculationMethod);
					}
				}
			}));
		}

		/// <summary>
		/// Any edited value in the amounts panel triggers a recalculation of the claim totals.
		/// </summary>
		void AmountsPanel_SourceUpdated(object sender, DataTransferEventArgs args)
		{
			args.Handled = true;
			Claim.CalculateTotals(_furloughedEmployees);
		}

		void PreviousAmountsPanel_SourceUpdated(object sender, DataTransferEventArgs args)
		{
			args.Handled = true;
			Claim.CalculateTotals(_furloughedEmployees);
		}

		#endregion Amounts

		#region Summary

		void PrintOrExport_CanExecute(object sender, CanExecuteRoutedEventArgs args)
		{
			// Printing and export are offered only on the final Employer step.
			args.CanExecute = State == CjrsClaimReportWindowState.Employer;
		}

		void Print_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			// The document is built from the snapshot, so only employees selected when Amounts was
			// entered are printed.
			var document = new CjrsClaimReportDocument(Entities, Claim, _furloughedEmployees);

			// The preview is registered with the main window rather than owned by this one.
			_mainWindow.RegisterChildWindow(document.GetPrintDocument().PrintPreview(Dispatcher, new DocumentInfo(new Data.DocumentSettings("CJRS Claim Report", false), PageOrientation.Landscape, Entities.Employer.GetClientRecipientOptions())
			{
				Title = Entities.Employer.Name + " - CJRS Claim Report (V2) - " + Claim.PeriodStartDate?.ToString("dd/MM/yyyy") + " to " + Claim.PeriodEndDate?.ToString("dd/MM/yyyy"),
				ExportPath = App.GetExportPath(Entities.FilePath, "CJRS")
			}));
		}

		void Export_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			// Export starts in the "Reports" folder, while print preview exports to the "CJRS"
			// folder. Invalid filename characters are stripped from the suggested name.
			var dialog = new SaveFileDialog
			{
				InitialDirectory = App.GetExportPath(Entities.FilePath, "Reports"),
				FileName = (Entities.Employer.Name + " - CJRS Claim Report - " + Claim.PeriodStartDate?.ToString("dd-MM-yyyy") + " to " + Claim.PeriodEndDate?.ToString("dd-MM-yyyy")).RemoveInvalidFilenameCharacters(string.Empty),
				Filter = "CSV Files (*.csv)|*.csv|Text Files (*.txt)|*.txt|All Files (*.*)|*.*",
				OverwritePrompt = true
			};

			if (dialog.ShowDialog() != true)
			{
				return;
			}

			try
			{
				// ISO-8859-1 cannot represent every character, and by default the encoder writes
				// '?' for any it cannot map.
				File.WriteAllText(dialog.FileName, this.Claim.GetCsv(this.Entities, this._furloughedEmployees), Encoding.GetEncoding("ISO-8859-1"));
			}
			catch
			{
				var error = new MessageDialog
				{
					Title = "BrightPay 2020/21",
					Message = "An error occurred while creating the CSV file.",
					AdditionalInformation = "Please ensure the selected file location is valid, not already in use by another process, and that you have the required permissions.",
					Owner = Window.GetWindow(this),
				};

				error.ShowDialog();

				return;
			}

			var success = new YesNoDialog
			{
				Title = "BrightPay 2020/21",
				Message = "The CSV file was successfully created.",
				YesButtonLabel = "Open File Location...",
				NoButtonLabel = "Close",
				Owner = Window.GetWindow(this)
			};

			if (success.ShowDialog() == true)
			{
				// Opens Explorer with the file selected; any failure to launch it is ignored.
				try { System.Diagnostics.Process.Start("explorer.exe", "/select,\"" + dialog.FileName + "\""); } catch (Exception) { }
			}
		}

		#endregion Summary

		#region Other

		#region Hyperlinks

		void Hyperlink_Click(object sender, RoutedEventArgs args)
		{
			App.NavigateToUrl((args.OriginalSource as Hyperlink)?.NavigateUri?.ToString());
		}

		void EaHyperlink_Click(object sender, RoutedEventArgs args)
		{
			var dialog = new MessageDialog
			{
				Title = "BrightPay 2020/21",
				Message = "Employment Allowance in Claim Period",
				AdditionalInformation =
$@"
<StackPanel>
	<TextBlock MaxWidth=""500"" Margin=""0 10 0 0"" TextWrapping=""Wrap"">HMRC guidelines state that the total amount of employer NICs in the CJRS claim should be reduced by any Employment Allowance in the CJRS claim period.</TextBlock>
	<TextBlock MaxWidth=""500"" Margin=""0 10 0 0"" TextWrapping=""Wrap"">Enter any Employment Allowance in the selected claim period here. The 'HMRC Payments' feature in BrightPay will be able to help you determine the amount to enter, though if the claim period is offset from the relevant tax month or quarter, and depending on your particular circumstances, you may need to apportion or adjust the amount as required.</TextBlock>
	<TextBlock MaxWidth=""500"" Margin=""0 10 0 0"" TextWrapping=""Wrap"" FontStyle=""Italic"">NOTE: Employer NICs are no longer claimable from {Constants.Cjrs.NoNicPhaseStartDate:d MMMM yyyy} onwards. For claims on/after this date, the Employment Allowance amount should be left as zero.</TextBlock>
</StackPanel>",
				Owner = this
			};

			dialog.ShowDialog();
		}

		#endregion Hyperlinks

		/// <summary>
		/// Animates the window's Left and Width together, then runs the callback. When maximised it
		/// runs the callback at once, without animating or touching IsAnimating.
		/// </summary>
		void Resize(double left, double width, Action callback)
		{
			if (WindowState == WindowState.Maximized)
			{
				callback();
				return;
			}

			// Invoke on the UI thread runs synchronously, so IsAnimating is already true before
			// the storyboard is built.
			Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => IsAnimating = true));

			var duration = new Duration(TimeSpan.FromMilliseconds(400));

			// Both animations start from the current values and share the same 400 ms duration and
			// quartic ease-in-out.
			var leftAnimation = new DoubleAnimation()
			{
				From = this.Left,
				To = left,
				EasingFunction = new QuarticEase { EasingMode = EasingMode.EaseInOut },
				Duration = duration
			};

			Storyboard.SetTargetProperty(leftAnimation, new PropertyPath(Window.LeftProperty));

			var widthAnimation = new DoubleAnimation()
			{
				From = this.ActualWidth,
				To = width,
				EasingFunction = new QuarticEase { EasingMode = EasingMode.EaseInOut },
				Duration = duration
			};

			Storyboard.SetTargetProperty(widthAnimation, new PropertyPath(FrameworkElement.WidthProperty));

			var storyboard = new Storyboard
			{
				Children = new TimelineCollection(new[] { widthAnimation, leftAnimation }),
				Duration = duration
			};

			// Completion is tied to the left animation. It ends at the same time as the width
			// animation, so the callback sees the final size.
			leftAnimation.Completed += (sender, args) =>
			{
				callback();
				IsAnimating = false;
			};

			storyboard.Begin(this);
		}

		#endregion Other
	}
}
