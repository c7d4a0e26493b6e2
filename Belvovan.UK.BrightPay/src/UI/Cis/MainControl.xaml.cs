/*
 * Hosts the CIS section and routes navigation paths under "Cis/" to its Payments, Subcontractors,
 * Submissions and ContractorDetails pages. The Loaded handler binds the employer and registers
 * three child controls as handlers for the first path segment. Navigate stores that segment in
 * Path, shows only the matching page and its buttons, and passes the rest of the path to the child
 * handler. Toolbar buttons call into PaymentsControl. The verify command navigates to a new
 * submission. A child is handed its part of the path only once Loaded has filled the handler
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Belvovan.Windows;
using Belvovan.Windows.Navigation;

namespace Belvovan.UK.BrightPay.UI.Cis
{
	/// <summary>
	/// Interaction logic for MainControl.xaml
	/// </summary>
	public partial class MainControl : INavigationPathHoldingHandler
	{
		#region PATH

		/// <summary>
		/// Identifies the <see cref="Path"/> property. This field is read-only.
		/// </summary>
		public static readonly DependencyProperty PathProperty =
			DependencyProperty.Register(nameof(Path), typeof(string), typeof(MainControl));

		/// <summary>
		/// Navigate sets this to the first segment's name. It stays null until the first
		/// navigation, and Navigate uses that null to choose the default page.
		/// </summary>
		public string? Path
		{
			get => (string?)GetValue(PathProperty);
			set => SetValue(PathProperty, value);
		}
		
		/// <summary>
		/// Matches the "Cis/" prefix that the page buttons and the verify command build into their
		/// paths.
		/// </summary>
		string INavigationPathHoldingHandler.PathPrefix => "Cis/";

		#endregion
		
		/// <summary>
		/// Maps a page name to the child that handles the rest of the path. It is empty until
		/// Loaded runs, and ContractorDetails has no entry, so any deeper segments for it are
		/// dropped.
		/// </summary>
		private readonly Dictionary<string, INavigationPathHandler> _pathHandlers = new Dictionary<string, INavigationPathHandler>();

		public MainControl()
		{
			InitializeComponent();
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs args)
		{
			// Loaded can fire again whenever the control re-enters the visual tree, so
			// unsubscribing keeps this setup to a single run.
			Loaded -= UserControl_Loaded;

			DataContext = Entities.Employer;

			_pathHandlers["Payments"] = PaymentsControl;
			_pathHandlers["Subcontractors"] = SubcontractorsControl;
			_pathHandlers["Submissions"] = SubmissionsControl;
		}

		/// <summary>
		/// An empty path with no page yet defaults to Payments, so "Cis/" opens Payments. An empty
		/// path when a page is already shown leaves everything unchanged.
		/// </summary>
		void INavigationPathHandler.Navigate(NavigationPath navigationPath)
		{
                        if (!navigationPath.Instructions.Any())
                        {
                                if (Path == null)
                                {
                                        navigationPath.Instructions.Add(new NavigationInstruction("Payments"));
                                }
                                else
                                {
                                        return;
                                }
                        }

                        Path = navigationPath.Instructions.First().Name;
			// The page of the path shows, with its buttons; "Cis/ContractorDetails" shows the
			// contractor (employer) details the CIS submissions need.
			PaymentsControl.Visibility = _paymentsContent.Visibility = Path == "Payments" ? Visibility.Visible : Visibility.Collapsed;
			SubcontractorsControl.Visibility = _subcontractorsContent.Visibility = Path == "Subcontractors" ? Visibility.Visible : Visibility.Collapsed;
			SubmissionsControl.Visibility = _submissionsContent.Visibility = Path == "Submissions" ? Visibility.Visible : Visibility.Collapsed;
			ContractorDetailsPage.Visibility = Path == "ContractorDetails" ? Visibility.Visible : Visibility.Collapsed;
			// For "Cis/Submissions/New[...]", Path becomes "Submissions" and SubmissionsControl
			// receives the "New[...]" sub path.
			if (_pathHandlers.ContainsKey(Path))
			{
				_pathHandlers[Path].Navigate(navigationPath.GetSubPath());
			}
		}

		private void PageButton_Click(object sender, RoutedEventArgs args)
		{
			// The clicked element's Tag names the page: a Tag of "Subcontractors" navigates to
			// "Cis/Subcontractors", which comes back through Navigate.
			this.FindNavigator().Navigate(Dispatcher, $"Cis/{((FrameworkElement) sender).Tag}");
		}

		private void FinaliseButton_Click(object sender, RoutedEventArgs args) => PaymentsControl.Finalise();

		private void ZeroiseButton_Click(object sender, RoutedEventArgs args) => PaymentsControl.Zeroise();

		private void EmailStatementsButton_Click(object sender, RoutedEventArgs args) => PaymentsControl.ShowPeriodDialog(new EmailStatementsDialog());

		private void ExportStatementsButton_Click(object sender, RoutedEventArgs args) => PaymentsControl.ShowPeriodDialog(new ExportStatementsDialog());

		private void PrintStatementsButton_Click(object sender, RoutedEventArgs args) => PaymentsControl.ShowPeriodDialog(new PrintStatementsDialog());

		private void PaymentsButton_Click(object sender, RoutedEventArgs args) => PaymentsControl.ShowPayments();

		private void PayByPaymentServiceButton_Click(object sender, RoutedEventArgs args) => PaymentsControl.PayByPaymentService();

		private void VerifySubcontractors_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			var navigator = this.FindNavigator();
			// If the navigator refuses, for example while another page blocks leaving, nothing
			// happens.
			if (!navigator.CanNavigate())
			{
				return;
			}
			
			// A parameter that is not a subcontractor becomes null and so verifies all
			// subcontractors.
			var subcontractor = args.Parameter as Data.Subcontractor;

			// With subcontractor Id 5 this gives
			// "Cis/Submissions/New[Type=CisReq&Subcontractor=5]". Without a subcontractor
			// the null adds nothing, so all subcontractors are verified.
			navigator.Navigate(Dispatcher, $"Cis/Submissions/New[Type={Data.GatewaySubmissionType.CisReq}{(subcontractor != null ? $"&Subcontractor={subcontractor.Id}" : null)}]");
		}
		
		private void VerifySubcontractors_CanExecuted(object sender, CanExecuteRoutedEventArgs args)
		{
			// The null check stops this query from throwing while SubcontractorsControl is not yet
			// set.
			args.CanExecute = SubcontractorsControl != null && SubcontractorsControl.HasSubcontractors();
		}

		private void FillWithRandomData_Executed(object sender, ExecutedRoutedEventArgs args)
		{
			// The command is marked handled even when the subcontractors page is hidden, so it
			// routes no further and nothing is filled.
			args.Handled = true;

			if (SubcontractorsControl.IsVisible)
			{
				SubcontractorsControl.FillWithRandomData_Executed(sender, args);
			}
		}

		private void SendContextMenu_Opened(object sender, RoutedEventArgs args)
		{
			// The unmark item appears only if Shift or Ctrl is held at the moment the menu opens.
			_unmarkAsSentMenuItem.Visibility = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift) || Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl) ? Visibility.Visible : Visibility.Collapsed;
		}

		private void IsExcludedFromUnsentSubmissionCountMenuItem_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs args)
		{
			// Stops the event from bubbling, then saves each exclusion change as soon as the
			// binding writes it to the entity.
			args.Handled = true;

			Entities.SaveChanges();
		}
	}
}
