using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Belvovan.UK.BrightPay.Controls;
using Window = System.Windows.Window;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Documents;
using Belvovan.Utilities.Documents;
using Belvovan.Windows;
using Belvovan.Windows.Documents;
using Belvovan.Windows.Navigation;

namespace Belvovan.UK.BrightPay.UI.Cis
{
    /// <summary>
    /// Interaction logic for SubmissionsControl.xaml
    /// </summary>
    public partial class SubmissionsControl : GatewaySubmissionsUserControl, INavigationPathHandler
    {
        #region SelectedSubmission Dependency Property

        /// <summary>
        /// The dependency property for the <see cref="SelectedSubmission" /> property.
        /// </summary>
        public static readonly DependencyProperty SelectedSubmissionProperty = DependencyProperty.Register("SelectedSubmission", typeof(GatewaySubmission),
            typeof(SubmissionsControl), null);

        /// <summary>
        /// Gets or sets the selected gateway submission.
        /// </summary>
        public GatewaySubmission SelectedSubmission
        {
            get { return (GatewaySubmission)GetValue(SelectedSubmissionProperty); }
            set { SetValue(SelectedSubmissionProperty, value); }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="SubmissionsControl" /> class.
        /// </summary>
        public SubmissionsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called when the user control is loaded.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs args)
        {
            // Detach so the binding below is set only once, even if the control is unloaded and
            // loaded again.
            Loaded -= UserControl_Loaded;

            // SelectedSubmission follows whatever GatewaySubmissionControl displays; OneWay means
            // setting SelectedSubmission never changes the displayed submission.
            SetBinding(SelectedSubmissionProperty, new Binding("DataContext") { Source = GatewaySubmissionControl, Mode = BindingMode.OneWay });
        }

        #endregion

        #region GatewaySubmissionsUserControl Methods

        /// <summary>
        /// Returns a value indicating whether the submission is accepted in this user control.
        /// </summary>
        /// <param name="submission">The submission.</param>
        /// <returns>
        /// <c>true</c> if the submission is a CIS300 or CIS verification request; otherwise <c>false</c>.
        /// </returns>
        protected override bool IsAccepted(GatewaySubmission submission)
        {
            // Only CIS300 returns and verification requests are listed here; every other
            // submission type is filtered out.
            return submission.Type == GatewaySubmissionType.Cis300 || submission.Type == GatewaySubmissionType.CisReq;
        }

        #endregion

        #region INavigationPathHandler Implementation

        /// <summary>
        /// Navigates to the specified navigation path.
        /// </summary>
        /// <param name="navigationPath">A <see cref="NavigationPath" /> that provides instructions on what to navigate to.</param>
        void INavigationPathHandler.Navigate(NavigationPath navigationPath)
        {
            // A path with no instructions leaves the current display unchanged.
            if (!navigationPath.HasInstructions())
                return;

            // Only the first instruction is read; any further instructions are ignored.
            var instruction = navigationPath.Instructions.First();

            if (instruction.Name == "New")
            {
                GatewaySubmission submission = null;
                Cis300Dialog cis300Dialog;
                CisReqDialog cisReqDialog;
                List<Subcontractor> cisReqSubcontractors;

                // The Type name must match a GatewaySubmissionType member, otherwise Enum.Parse
                // throws. New_Executed writes it with the enum's own name, so that path always
                // parses.
                var type = (GatewaySubmissionType)Enum.Parse(typeof(GatewaySubmissionType), instruction["Type"]);
                switch (type)
                {
                    case GatewaySubmissionType.Cis300:
                        // -1 is passed when the path gives no MonthNumber. A non-numeric
                        // MonthNumber makes int.Parse throw. Cancelling the dialog returns before
                        // anything is created.
                        if ((cis300Dialog = new Cis300Dialog(Entities, instruction.HasParameter("MonthNumber") ? int.Parse(instruction["MonthNumber"]) : -1) { Owner = Window.GetWindow(this) }).ShowDialog() != true)
                            return;

                        submission = Gateway.Cis300.Create(Entities, cis300Dialog.TaxMonth, cis300Dialog.EmploymentStatusDeclaration, cis300Dialog.VerificationDeclaration, cis300Dialog.InactivityDeclaration);
                        break;
                    case GatewaySubmissionType.CisReq:
                        Subcontractor selectedSubcontractor = null;
                        if (instruction.HasParameter("Subcontractor"))
                        {
                            // An id that does not parse, or matches no subcontractor, opens the
                            // dialog with nothing preselected.
                            if (long.TryParse(instruction["Subcontractor"], out var id))
                                selectedSubcontractor = Entities.Subcontractors.FirstOrDefault(e => e.Id == id);
                        }

                        if ((cisReqDialog = new CisReqDialog(selectedSubcontractor) { Owner = Window.GetWindow(this) }).ShowDialog() != true)
                            return;

                        // The selection is taken once as a list so the count and each Skip/Take
                        // batch read the same items. For example, 250 subcontractors give
                        // Ceiling(2.5) = 3 submissions of 100, 100 and 50. Only the last one is
                        // kept in submission and displayed. An empty selection creates none,
                        // leaving submission null.
                        cisReqSubcontractors = cisReqDialog.GetSelectedSubcontractors().ToList();

                        // Gateway submissions accept subcontractors in batches of 100, so split into batches of 100 subcontractors and create a new submission for each batch.
                        for (var batchIndex = 0; batchIndex < Math.Ceiling((decimal)cisReqSubcontractors.Count / 100); batchIndex++)
                            submission = Gateway.CisReq.Create(Entities, cisReqSubcontractors.Skip(batchIndex * 100).Take(100));
                        break;
                }

                // Null when nothing was created, so nothing is saved or displayed.
                if (submission != null)
                {
                    // One save persists every batch created above before the last one is shown.
                    Entities.SaveChanges();
                    GatewaySubmissionControl.DataContext = submission;
                }

                return;
            }

            // Navigating to an existing submission just displays it.
            GatewaySubmissionControl.DataContext = ((ObservableCollection<GatewaySubmission>)ViewSource.Source).FirstOrDefault(e => e.Id == int.Parse(instruction["Id"]));
        }

        #endregion

        #region Control Events

        /// <summary>
        /// Navigates to the selected submission.
        /// </summary>
        private void NavigateToSelectedItem_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            var submission = args.Parameter as GatewaySubmission;
            if (submission == null)
                return;

            // The Id parameter here is what the existing-submission branch of Navigate looks up.
            this.FindNavigator().Navigate(Dispatcher, $"Cis/Submissions/Submission[Id={submission.Id}]");
        }

        /// <summary>
        /// Navigates to a new submission of the given type.
        /// </summary>
        private void New_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            if (!(args.Parameter is GatewaySubmissionType))
                return;

            var type = (GatewaySubmissionType)args.Parameter;
            // The enum name is written into the path so Navigate can parse it back.
            this.FindNavigator().Navigate(Dispatcher, $"Cis/Submissions/New[Type={type}]");
        }

        /// <summary>
        /// Displays a print preview of the selected submission's HMRC receipt.
        /// </summary>
        private void HmrcReceipt_Executed(object sender, ExecutedRoutedEventArgs args)
        {
            var submission = args.Parameter as GatewaySubmission ?? GatewaySubmissionControl.DataContext as GatewaySubmission;
            if (submission == null)
                return;

            // The receipt is read from the submission's Gateway messages. With none, the user is
            // told why and no preview is built.
            if (!submission.Messages.Any())
            {
                new MessageDialog
                {
                    Title = "BrightPay 2025/26",
                    Message = "There are no Gateway message logs associated with this submission from which to read the receipt.",
                    AdditionalInformation = "This can happen if you manually mark a submission as being sent to and accepted by HMRC.",
                    Owner = Window.GetWindow(this)
                }.ShowDialog();

                return;
            }

            // The wait cursor is set before the receipt document and preview are built.
            Dispatcher.Invoke(() =>
            {
                Mouse.OverrideCursor = Cursors.Wait;
            });

            var document = new HmrcReceiptDocument(submission);
            // The preview is registered as a child window of the main window. Its exports default
            // to an "HMRC Receipts" path derived from the employer file.
            this.FindWindow<MainWindow>().RegisterChildWindow(document.GetPrintDocument().PrintPreview(Dispatcher, new DocumentInfo(new DocumentSettings("HMRC Receipt"), PageOrientation.Portrait, Entities.Employer.GetClientRecipientOptions())
            {
                Title = $"HMRC Receipt - {submission.Type.GetShortName()} - {submission.DateSubmitted:dd-MM-yyyy} - {Entities.Employer.Name}",
                ExportPath = App.GetExportPath(Entities.FilePath, "HMRC Receipts")
            }));
        }

        #endregion
    }
}
