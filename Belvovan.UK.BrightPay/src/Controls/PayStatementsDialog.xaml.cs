/*
 * Builds a dialog that sorts a period's closed payslips into three tickable lists by payment
 * method (cash, cheque and credit transfer) and keeps a count and total for each list as ticks
 * change. One public constructor fills the lists from an employee pay period and the other from a
 * tax period's subcontractor payslips. Both chain to the private constructor so the collections
 * and view sources exist before they are filled. Path names the active list and steers select all,
 * select none, the select-by controls and printing. The ticked credit transfers feed the bank
 * payments file dialog, and credit transfer payslips left modified are saved when the window
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Belvovan.UK.BrightPay.Controls.Payments;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Documents;
using Belvovan.UK.BrightPay.Properties;
using Belvovan.UK.BrightPay.UI;
using Belvovan.Utilities;
using Belvovan.Utilities.Documents;
using Belvovan.Windows;
using Belvovan.Windows.Documents;
using Belvovan.Windows.Validation;
using Extensions = Belvovan.Windows.Documents.PrintDocumentExtensions;

namespace Belvovan.UK.BrightPay.Controls
{
	/// <summary>
	/// Interaction logic for PayStatementsDialog.xaml
	/// </summary>
	public partial class PayStatementsDialog
	{
		/// <summary>
		/// Defaults to "CreditTransfer"; Window_Loaded moves it to "Cheque" or "Cash" when the
		/// earlier lists are empty. Handlers compare it with exactly "Cash", "Cheque" and
		/// "CreditTransfer", so any other value makes them do nothing.
		/// </summary>
		public static readonly DependencyProperty PathProperty = DependencyProperty.Register("Path", typeof(string), typeof(PayStatementsDialog), new PropertyMetadata("CreditTransfer"));
		public string Path
		{
			get { return (string)GetValue(PathProperty); }
			set { SetValue(PathProperty, value); }
		}

		/// <summary>
		/// Set by each public constructor to tell the two sources apart: Payslip for an employee
		/// period, SubcontractorPayslip for a tax period's subcontractors.
		/// </summary>
		public static readonly DependencyProperty StatementTypeProperty = DependencyProperty.Register("StatementType", typeof(Type), typeof(PayStatementsDialog));
		public Type StatementType
		{
			get { return (Type)GetValue(StatementTypeProperty); }
			set { SetValue(StatementTypeProperty, value); }
		}

		public static readonly DependencyProperty PayeeTypeProperty = DependencyProperty.Register("PayeeType", typeof(Type), typeof(PayStatementsDialog));
		public Type PayeeType
		{
			get { return (Type)GetValue(PayeeTypeProperty); }
			set { SetValue(PayeeTypeProperty, value); }
		}

		/// <summary>
		/// Counts ticked items in the filtered cash view and is recomputed by
		/// CashStatementsItemsControl_OnSourceUpdated; the cheque and credit transfer counts work
		/// the same way.
		/// </summary>
		public static readonly DependencyProperty NumberOfCashPaymentsProperty = DependencyProperty.Register("NumberOfCashPayments", typeof(int), typeof(PayStatementsDialog), new PropertyMetadata(0));
		public int NumberOfCashPayments
		{
			get { return (int)GetValue(NumberOfCashPaymentsProperty); }
			set { SetValue(NumberOfCashPaymentsProperty, value); }
		}

		/// <summary>
		/// Rebuilt by UpdateSummaryCashRequirement whenever cash ticks or cash requirement edits
		/// change.
		/// </summary>
		public static readonly DependencyProperty SummaryCashRequirementProperty = DependencyProperty.Register("SummaryCashRequirement", typeof(CashRequirement), typeof(PayStatementsDialog));
		public CashRequirement SummaryCashRequirement
		{
			get { return (CashRequirement)GetValue(SummaryCashRequirementProperty); }
			set { SetValue(SummaryCashRequirementProperty, value); }
		}

		public static readonly DependencyProperty CashTotalProperty = DependencyProperty.Register("CashTotal", typeof(decimal), typeof(PayStatementsDialog));
		public decimal CashTotal
		{
			get { return (decimal)GetValue(CashTotalProperty); }
			set { SetValue(CashTotalProperty, value); }
		}

		/// <summary>
		/// Backing store for CashStatementsViewSource; each entry pairs a statement with its tick
		/// state, and the view layers filtering and ordering over it.
		/// </summary>
		private readonly System.Collections.ObjectModel.ObservableCollection<Selectable<IStatement>> _cashStatements;
		public CollectionViewSource CashStatementsViewSource { get; set; }

		public static readonly DependencyProperty NumberOfChequePaymentsProperty = DependencyProperty.Register("NumberOfChequePayments", typeof(int), typeof(PayStatementsDialog), new PropertyMetadata(0));
		public int NumberOfChequePayments
		{
			get { return (int)GetValue(NumberOfChequePaymentsProperty); }
			set { SetValue(NumberOfChequePaymentsProperty, value); }
		}

		public static readonly DependencyProperty ChequesTotalProperty = DependencyProperty.Register("ChequesTotal", typeof(decimal), typeof(PayStatementsDialog));
		public decimal ChequesTotal
		{
			get { return (decimal)GetValue(ChequesTotalProperty); }
			set { SetValue(ChequesTotalProperty, value); }
		}

		private readonly System.Collections.ObjectModel.ObservableCollection<Selectable<IStatement>> _chequeStatements;
		public CollectionViewSource ChequeStatementsViewSource { get; set; }

		public static readonly DependencyProperty NumberOfCreditTransfersProperty = DependencyProperty.Register("NumberOfCreditTransfers", typeof(int), typeof(PayStatementsDialog), new PropertyMetadata(0));
		public int NumberOfCreditTransfers
		{
			get { return (int)GetValue(NumberOfCreditTransfersProperty); }
			set { SetValue(NumberOfCreditTransfersProperty, value); }
		}

		public static readonly DependencyProperty CreditTransfersTotalProperty = DependencyProperty.Register("CreditTransfersTotal", typeof(decimal), typeof(PayStatementsDialog));
		public decimal CreditTransfersTotal
		{
			get { return (decimal)GetValue(CreditTransfersTotalProperty); }
			set { SetValue(CreditTransfersTotalProperty, value); }
		}

		private readonly System.Collections.ObjectModel.ObservableCollection<Selectable<IStatement>> _creditTransferStatements;
		public CollectionViewSource CreditTransferStatementsViewSource { get; set; }

		/// <summary>
		/// Assigned only by the employee constructor; null, or a null Function, lets
		/// ViewSource_Filter accept every item.
		/// </summary>
		public Filter Filter { get; set; }

		/// <summary>
		/// Holds the Period or TaxPeriod the dialog was built from; used in the leaver message and
		/// the printed report titles.
		/// </summary>
		private readonly IPeriod _period;
		/// <summary>
		/// Set by the employee constructor when any listed payslip is a leaver or falls after
		/// leaving; it decides whether the re-tick prompt appears on load.
		/// </summary>
		private readonly bool _hasLeavers;

		/// <summary>
		/// Creates the three observable collections and wraps each in its view source. The public
		/// constructors chain here so the lists exist before they are filled.
		/// </summary>
		private PayStatementsDialog()
		{
			CashStatementsViewSource = new CollectionViewSource
			{
				Source = _cashStatements = new System.Collections.ObjectModel.ObservableCollection<Selectable<IStatement>>()
			};

			ChequeStatementsViewSource = new CollectionViewSource
			{
				Source = _chequeStatements = new System.Collections.ObjectModel.ObservableCollection<Selectable<IStatement>>()
			};

			CreditTransferStatementsViewSource = new CollectionViewSource
			{
				Source = _creditTransferStatements = new System.Collections.ObjectModel.ObservableCollection<Selectable<IStatement>>()
			};
		}

		public PayStatementsDialog(Period period, Filter filter) : this()
		{
			StatementType = typeof(Payslip);
			PayeeType = typeof(Employee);
			Filter = filter;
			// Takes only closed payslips that are not pre-paying another period and whose employee
			// is paid in cash.
			foreach (var payslip in period.Payslips.Where(e => !e.IsOpen && !e.PrePayingPeriodNumber.HasValue && e.Employee.PaymentMethod == PaymentMethod.Cash))
			{
				// Pre-ticks a payslip only when it has a nonzero payment and the employee is
				// neither a leaver nor paid after leaving. For example, 0.00 is unticked, a leaver
				// paid 500.00 is unticked, and a current employee paid 500.00 is ticked.
				_cashStatements.Add(new Selectable<IStatement>(payslip, payslip.PaymentAmount != decimal.Zero && !payslip.IsLeaver && !payslip.IsAfterLeaving));
				// Once one leaver is found, the check is skipped for the remaining payslips.
				if (_hasLeavers) continue;
				if (payslip.IsLeaver || payslip.IsAfterLeaving) _hasLeavers = true;
			}
			// Ordering paths start with "Item." because each view entry is a Selectable whose Item
			// is the payslip.
			CashStatementsViewSource.Filter += ViewSource_Filter;
			App.ApplyEmployeeOrderingMethod(CashStatementsViewSource, "Item.Employee.");
			foreach (var payslip in period.Payslips.Where(e => !e.IsOpen && !e.PrePayingPeriodNumber.HasValue && e.Employee.PaymentMethod == PaymentMethod.Cheque))
			{
				_chequeStatements.Add(new Selectable<IStatement>(payslip, payslip.PaymentAmount != decimal.Zero && !payslip.IsLeaver && !payslip.IsAfterLeaving));
				if (_hasLeavers) continue;
				if (payslip.IsLeaver || payslip.IsAfterLeaving) _hasLeavers = true;
			}
			ChequeStatementsViewSource.Filter += ViewSource_Filter;
			App.ApplyEmployeeOrderingMethod(ChequeStatementsViewSource, "Item.Employee.");
			// Materialised into a list before the loop, which writes to each payslip.
			foreach (var payslip in period.Payslips.Where(e => !e.IsOpen && !e.PrePayingPeriodNumber.HasValue && e.Employee.PaymentMethod == PaymentMethod.CreditTransfer).ToList())
			{
				// Starts the editable transfer amount at the payment floored at zero, so -20.00
				// becomes 0.00 and 350.00 stays 350.00. The credit transfer total sums this value,
				// not PaymentAmount.
				payslip.OverridingPaymentAmount = Math.Max(decimal.Zero, payslip.PaymentAmount);
				_creditTransferStatements.Add(new Selectable<IStatement>(payslip, payslip.PaymentAmount != decimal.Zero && !payslip.IsLeaver && !payslip.IsAfterLeaving));
				if (_hasLeavers) continue;
				if (payslip.IsLeaver || payslip.IsAfterLeaving) _hasLeavers = true;
			}
			CreditTransferStatementsViewSource.Filter += ViewSource_Filter;
			App.ApplyEmployeeOrderingMethod(CreditTransferStatementsViewSource, "Item.Employee.");
			_period = period;
			InitializeComponent();
		}

		/// <summary>
		/// Subcontractor lists have no leaver handling and no filter: ViewSource_Filter is never
		/// attached, so every item is shown.
		/// </summary>
		public PayStatementsDialog(Entities context, TaxPeriod period) : this()
		{
			StatementType = typeof(SubcontractorPayslip);
			PayeeType = typeof(Subcontractor);
			// Fetched once and split three ways by the payee's payment method.
			var closedPayslips = period.GetClosedSubcontractorPayslips(context);
			foreach (var payslip in closedPayslips.Where(e => e.Payee.PaymentMethod == PaymentMethod.Cash))
			{
				// Pre-ticked only when the payment is nonzero.
				_cashStatements.Add(new Selectable<IStatement>(payslip, payslip.PaymentAmount != decimal.Zero));
			}
			App.ApplySubcontractorOrderingMethod(CashStatementsViewSource, "Item.Subcontractor.");
			foreach (var payslip in closedPayslips.Where(e => e.Payee.PaymentMethod == PaymentMethod.Cheque))
			{
				_chequeStatements.Add(new Selectable<IStatement>(payslip, payslip.PaymentAmount != decimal.Zero));
			}
			App.ApplySubcontractorOrderingMethod(ChequeStatementsViewSource, "Item.Subcontractor.");
			foreach (var payslip in closedPayslips.Where(e => e.Payee.PaymentMethod == PaymentMethod.CreditTransfer).ToList())
			{
				payslip.OverridingPaymentAmount = Math.Max(decimal.Zero, payslip.PaymentAmount);
				_creditTransferStatements.Add(new Selectable<IStatement>(payslip, payslip.PaymentAmount != decimal.Zero));
			}
			App.ApplySubcontractorOrderingMethod(CreditTransferStatementsViewSource, "Item.Subcontractor.");
			_period = period;
			InitializeComponent();
		}

		private void Window_Loaded(object sender, RoutedEventArgs args)
		{
			// Unsubscribes first so the setup runs only on the first load.
			Loaded -= Window_Loaded;
			// Called with null arguments so the handlers compute the initial counts and totals
			// without marking any event handled.
			CashStatementsItemsControl_OnSourceUpdated(null, null);
			ChequeStatementsItemsControl_OnSourceUpdated(null, null);
			CreditTransferStatementsItemsControl_OnSourceUpdated(null, null);
			// Picks the first non-empty list in the order credit transfer, cheque, cash; cash is
			// chosen even when it is empty.
			if (!CreditTransferStatementsViewSource.View.OfType<Selectable<IStatement>>().Any())
			{
				if (!ChequeStatementsViewSource.View.OfType<Selectable<IStatement>>().Any())
				{
					Path = "Cash";
				}
				else
				{
					Path = "Cheque";
				}
			}
			// Asks WPF to re-run CanExecute so the bank file command reflects the initial ticks.
			CommandManager.InvalidateRequerySuggested();
			// Queued at Background priority so the prompt or promo appears only after the window
			// has finished loading.
			Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
			{
				// The casts to Payslip below hold because only the employee constructor can set
				// _hasLeavers.
				if (_hasLeavers)
				{
					var yesNoDialog = new YesNoDialog
					{
						Title = "BrightPay 2025/26",
						Message = string.Format("Employees who left in {0} {1} are unticked by default.", _period.Type.Name.ToLower(), _period.Number),
						AdditionalInformation = @"This is done in case you had already made a final payment to these employees, to help prevent inadvertently paying them again. If you have not yet paid the employees who left, re-tick them.",
						YesButtonLabel = "Re-tick All Leavers",
						NoButtonLabel = "Close",
						Owner = this
					};
					// Yes re-ticks the leavers visible in each filtered view, then recomputes that
					// list's count and total.
					if (yesNoDialog.ShowDialog().GetValueOrDefault())
					{
						foreach (var payslip in CashStatementsViewSource.View.Cast<Selectable<IStatement>>().Where(e => ((Payslip)e.Item).IsLeaver || ((Payslip)e.Item).IsAfterLeaving))
						{
							payslip.IsSelected = true;
						}
						CashStatementsItemsControl_OnSourceUpdated(null, null);
						foreach (var payslip in ChequeStatementsViewSource.View.Cast<Selectable<IStatement>>().Where(e => ((Payslip)e.Item).IsLeaver || ((Payslip)e.Item).IsAfterLeaving))
						{
							payslip.IsSelected = true;
						}
						ChequeStatementsItemsControl_OnSourceUpdated(null, null);
						foreach (var payslip in CreditTransferStatementsViewSource.View.Cast<Selectable<IStatement>>().Where(e => ((Payslip)e.Item).IsLeaver || ((Payslip)e.Item).IsAfterLeaving))
						{
							payslip.IsSelected = true;
						}
						CreditTransferStatementsItemsControl_OnSourceUpdated(null, null);
					}
				}
				else if (!Settings.Default.IsPaymentsServicePromoDisabled)
				{
					// Shown only when there are no leavers and the promo is not disabled in
					// settings, after a half-second delay.
					DispatcherTimeout.Timeout(DispatcherPriority.Background, TimeSpan.FromSeconds(0.5), () =>
					{
						var aidWindow = new PaymentsServicePromoDialog { Owner = GetWindow(this) };
						aidWindow.ShowDialog();
					});
				}
			}));
		}

		/// <summary>
		/// The filter is the only test, so with a Filter present its function alone decides what
		/// each list shows.
		/// </summary>
		private void ViewSource_Filter(object sender, FilterEventArgs args) => args.Accepted = Filter == null || Filter.Function == null || Filter.Function(args.Item);

		/// <summary>
		/// Uses every ticked cash item in the backing collection, whereas CashTotal sums only the
		/// ticked items in the filtered view.
		/// </summary>
		private void UpdateSummaryCashRequirement() => SummaryCashRequirement = new CashRequirement(_cashStatements.Where(e => e.IsSelected).Select(e => e.Item).ToList());

		/// <summary>
		/// Serves both as the binding SourceUpdated handler and as a direct recalculation with null
		/// arguments. The null check lets it mark only real events as handled.
		/// </summary>
		private void CashStatementsItemsControl_OnSourceUpdated(object sender, DataTransferEventArgs args)
		{
			if (args != null)
				args.Handled = true;
			// Unticked items have their cash requirement zeroised and ticked ones invalidated, so
			// the breakdown reflects only ticked payslips.
			foreach (var payslip in _cashStatements.Where(e => !e.IsSelected))
			{
				payslip.Item.ZeroiseCashRequirement();
			}
			foreach (var payslip in _cashStatements.Where(e => e.IsSelected))
			{
				payslip.Item.InvalidateCashRequirement();
			}
			NumberOfCashPayments = CashStatementsViewSource.View.Cast<Selectable<IStatement>>().Count(e => e.IsSelected);
			// Sums PaymentAmount over ticked items in the filtered view, so ticks of 120.50 and
			// 80.00 give 200.50. The cast requires every cash item to implement IBankPayment.
			CashTotal = CashStatementsViewSource.View.Cast<Selectable<IStatement>>().Where(e => e.IsSelected).Sum(e => ((IBankPayment)e.Item).PaymentAmount);
			UpdateSummaryCashRequirement();
		}

		private void ChequeStatementsItemsControl_OnSourceUpdated(object sender, DataTransferEventArgs args)
		{
			if (args != null)
				args.Handled = true;
			NumberOfChequePayments = ChequeStatementsViewSource.View.Cast<Selectable<IStatement>>().Count(e => e.IsSelected);
			ChequesTotal = ChequeStatementsViewSource.View.Cast<Selectable<IStatement>>().Where(e => e.IsSelected).Sum(e => ((IBankPayment)e.Item).PaymentAmount);
		}

		private void CreditTransferStatementsItemsControl_OnSourceUpdated(object sender, DataTransferEventArgs args)
		{
			if (args != null)
				args.Handled = true;
			NumberOfCreditTransfers = CreditTransferStatementsViewSource.View.Cast<Selectable<IStatement>>().Count(e => e.IsSelected);
			// Sums the editable OverridingPaymentAmount rather than PaymentAmount, so amounts
			// edited in the list show up in the total.
			CreditTransfersTotal = CreditTransferStatementsViewSource.View.Cast<Selectable<IStatement>>().Where(e => e.IsSelected).Sum(e => ((IBankPayment)e.Item).OverridingPaymentAmount);
		}

		/// <summary>
		/// Ticks only the items the active view shows, so items hidden by the filter keep their
		/// state. The active list's counts and totals are then recomputed.
		/// </summary>
		private void SelectAll_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			if (Path == "Cash")
			{
				foreach (var selectable in CashStatementsViewSource.View.Cast<Selectable<IStatement>>())
				{
					selectable.IsSelected = true;
				}
				CashStatementsItemsControl_OnSourceUpdated(null, null);
			}
			else if (Path == "Cheque")
			{
				foreach (var selectable in ChequeStatementsViewSource.View.Cast<Selectable<IStatement>>())
				{
					selectable.IsSelected = true;
				}
				ChequeStatementsItemsControl_OnSourceUpdated(null, null);
			}
			else if (Path == "CreditTransfer")
			{
				foreach (var selectable in CreditTransferStatementsViewSource.View.Cast<Selectable<IStatement>>())
				{
					selectable.IsSelected = true;
				}
				CreditTransferStatementsItemsControl_OnSourceUpdated(null, null);
			}
		}

		/// <summary>
		/// Same as SelectAll_Executed but unticks, and again leaves items hidden by the filter
		/// untouched.
		/// </summary>
		private void SelectNone_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			if (Path == "Cash")
			{
				foreach (var selectable in CashStatementsViewSource.View.Cast<Selectable<IStatement>>())
				{
					selectable.IsSelected = false;
				}
				CashStatementsItemsControl_OnSourceUpdated(null, null);
			}
			else if (Path == "Cheque")
			{
				foreach (var selectable in ChequeStatementsViewSource.View.Cast<Selectable<IStatement>>())
				{
					selectable.IsSelected = false;
				}
				ChequeStatementsItemsControl_OnSourceUpdated(null, null);
			}
			else if (Path == "CreditTransfer")
			{
				foreach (var selectable in CreditTransferStatementsViewSource.View.Cast<Selectable<IStatement>>())
				{
					selectable.IsSelected = false;
				}
				CreditTransferStatementsItemsControl_OnSourceUpdated(null, null);
			}
		}

		/// <summary>
		/// Points the select-by control at the active list's view source each time its menu opens,
		/// so its choices act on the visible list.
		/// </summary>
		private void PayslipOrEmployeeSelectByControl_ContextMenuOpened(object sender, EventArgs args)
		{
			if (Path == "Cash")
			{
				_payslipOrEmployeeSelectByControl.PayslipsViewSource = CashStatementsViewSource;
			}
			else if (Path == "Cheque")
			{
				_payslipOrEmployeeSelectByControl.PayslipsViewSource = ChequeStatementsViewSource;
			}
			else if (Path == "CreditTransfer")
			{
				_payslipOrEmployeeSelectByControl.PayslipsViewSource = CreditTransferStatementsViewSource;
			}
		}

		/// <summary>
		/// Reuses the employee handler to pick the source, then hands the same view source to the
		/// subcontractor control.
		/// </summary>
		private void SubcontractorPayslipSelectByControl_ContextMenuOpened(object sender, EventArgs args)
		{
			PayslipOrEmployeeSelectByControl_ContextMenuOpened(sender, args);
			_subcontractorPayslipSelectByControl.PayslipsViewSource = _payslipOrEmployeeSelectByControl.PayslipsViewSource;
		}

		/// <summary>
		/// The select-by control changes ticks directly, so the active list's count and total are
		/// recomputed here.
		/// </summary>
		private void PayslipOrEmployeeSelectByControl_SelectionChanged(object sender, EventArgs args)
		{
			if (Path == "Cash")
			{
				CashStatementsItemsControl_OnSourceUpdated(null, null);
			}
			else if (Path == "Cheque")
			{
				ChequeStatementsItemsControl_OnSourceUpdated(null, null);
			}
			else if (Path == "CreditTransfer")
			{
				CreditTransferStatementsItemsControl_OnSourceUpdated(null, null);
			}
		}

		/// <summary>
		/// Each branch sets a wait cursor, builds a report from the ticked items in the active
		/// filtered view with that list's current total, and registers the print preview as a child
		/// of the owning window. Owner must be a MainWindow or the cast throws. The cash report
		/// also takes the summary cash requirement and prints in landscape; the other two print in
		/// portrait.
		/// </summary>
		private void Print_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			if (Path == "CreditTransfer")
			{
				Dispatcher.Invoke(() => { Mouse.OverrideCursor = Cursors.Wait; });
				var oCreditTransfersDocument = new CreditTransfersDocument(Entities, _period, CreditTransferStatementsViewSource.View.Cast<Selectable<IStatement>>().Where(e => e.IsSelected).Select(e => e.Item), CreditTransfersTotal);
				((MainWindow)Owner).RegisterChildWindow(Extensions.GetPrintDocument(oCreditTransfersDocument).PrintPreview(Dispatcher, new DocumentInfo(new DocumentSettings("Credit Transfers"), PageOrientation.Portrait, Entities.Employer.GetClientRecipientOptions())
				{
					Title = string.Format("{0} - Credit Transfers - {1} {2} (ending {3:dd/MM/yyyy})", Entities.Employer.Name, _period.Type.Name, _period.Number, _period.EndDate),
					ExportPath = App.GetExportPath(Entities.FilePath, "Reports"),
				}));
			}
			else if (Path == "Cash")
			{
				Dispatcher.Invoke(() => { Mouse.OverrideCursor = Cursors.Wait; });
				var oCashRequirementDocument = new CashRequirementDocument(Entities, _period, CashStatementsViewSource.View.Cast<Selectable<IStatement>>().Where(e => e.IsSelected).Select(e => e.Item), SummaryCashRequirement, CashTotal);
				((MainWindow)Owner).RegisterChildWindow(Extensions.GetPrintDocument(oCashRequirementDocument).PrintPreview(Dispatcher, new DocumentInfo(new DocumentSettings("Cash Requirement"), PageOrientation.Landscape, Entities.Employer.GetClientRecipientOptions())
				{
					Title = string.Format("{0} - Cash Requirement - {1} {2} (ending {3:dd/MM/yyyy})", Entities.Employer.Name, _period.Type.Name, _period.Number, _period.EndDate),
					ExportPath = App.GetExportPath(Entities.FilePath, "Reports"),
				}));
			}
			else if (Path == "Cheque")
			{
				Dispatcher.Invoke(() => { Mouse.OverrideCursor = Cursors.Wait; });
				var oChequePaymentsDocument = new ChequePaymentsDocument(Entities, _period, ChequeStatementsViewSource.View.Cast<Selectable<IStatement>>().Where(e => e.IsSelected).Select(e => e.Item), ChequesTotal);
				((MainWindow)Owner).RegisterChildWindow(Extensions.GetPrintDocument(oChequePaymentsDocument).PrintPreview(Dispatcher, new DocumentInfo(new DocumentSettings("Cheque Payments"), PageOrientation.Portrait, Entities.Employer.GetClientRecipientOptions())
				{
					Title = string.Format("{0} - Cheque Payments - {1} {2} (ending {3:dd/MM/yyyy})", Entities.Employer.Name, _period.Type.Name, _period.Number, _period.EndDate),
					ExportPath = App.GetExportPath(Entities.FilePath, "Reports"),
				}));
			}
		}

		private void Print_CanExecute(object sender, CanExecuteRoutedEventArgs args)
		{
			args.CanExecute = true;
		}

		private void Export_Executed(object sender, ExecutedRoutedEventArgs args)
		{
		}

		private void Export_CanExecute(object sender, CanExecuteRoutedEventArgs args)
		{
		}

		/// <summary>
		/// Checks run in order: an employer bank account must exist, then the credit transfer list
		/// must validate. Payees with zero pay or missing bank details only trigger a warning and
		/// do not stop the dialog.
		/// </summary>
		private void CreateBacsFile_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			if (!Entities.BankAccounts.Any())
			{
				var messageDialog = new MessageDialog
				{
					Title = "BrightPay 2025/26",
					Message = @"No employer bank accounts have been added.",
					AdditionalInformation = @"You must add an employer bank account before creating a bank payments file. Bank accounts can be added under the main employer tab.",
					Owner = this
				};
				messageDialog.ShowDialog();
				return;
			}
			if (!_creditTransferStatementsItemsControl.Validate())
			{
				return;
			}
			var statements = CreditTransferStatementsViewSource.View.Cast<Selectable<IStatement>>().Where(e => e.IsSelected).Select(e => e.Item).ToList();
			if (statements.Any(e => e.PaymentAmount == decimal.Zero || string.IsNullOrEmpty(e.Payee.PaymentBankSortCode) || string.IsNullOrEmpty(e.Payee.PaymentBankAccountNumber)))
			{
				var messageDialog = new MessageDialog
				{
					Title = "BrightPay 2025/26",
					Message = @"One or more of the selected payees have zero pay, or do not have a bank sort code or account number set.",
					AdditionalInformation = @"They will not be included in the bank payments file.",
					Owner = this
				};
				messageDialog.ShowDialog();
			}
			// Min needs at least one ticked statement; CreateBacsFile_CanExecute enables the
			// command only when one is ticked. The earliest pay date among them is passed to the
			// file dialog.
			var window = new CreateBacsFileDialog(statements, statements.Min(e => e.PayDate.Value)) { Owner = this };
			window.ShowDialog();
		}

		private void CreateBacsFile_CanExecute(object sender, CanExecuteRoutedEventArgs args)
		{
			args.CanExecute = CreditTransferStatementsViewSource.View.Cast<Selectable<IStatement>>().Any(e => e.IsSelected);
		}

		/// <summary>
		/// Handles edits to cash requirement values. It invalidates the ticked items and rebuilds
		/// the summary, leaving the count and total unchanged. Unlike the other handlers it expects
		/// non-null arguments.
		/// </summary>
		private void CashRequirement_SourceUpdated(object sender, DataTransferEventArgs args)
		{
			args.Handled = true;
			foreach (var payslip in _cashStatements.Where(e => e.IsSelected))
			{
				payslip.Item.InvalidateCashRequirement();
			}
			UpdateSummaryCashRequirement();
		}

		/// <summary>
		/// Saves the context only when a credit transfer payslip is in the Modified state, for
		/// example after its transfer amount changed; closing is never cancelled.
		/// </summary>
		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs args)
		{
			var payslips = _creditTransferStatements.Select(e => e.Item).Where(e => e.EntityState == EntityState.Modified).ToList();
			if (payslips.Any())
			{
				Mouse.OverrideCursor = Cursors.Wait;
				Entities.SaveChanges();
				Mouse.OverrideCursor = null;
			}
		}
	}
}
