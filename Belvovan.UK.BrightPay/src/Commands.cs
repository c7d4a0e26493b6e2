using System.Windows.Input;

namespace Belvovan.UK.BrightPay
{
    /// <summary>
    /// Routed commands of the BrightPay screens. SelectNone is the shared one of Belvovan.Windows,
    /// which this class hides inside the BrightPay namespaces.
    /// </summary>
    public static class Commands
    {
        public static readonly RoutedUICommand AddAddition = new RoutedUICommand("Add Addition", "AddAddition", typeof(Commands));
        public static readonly RoutedUICommand AddDailyPayment = new RoutedUICommand("Add Daily Payment", "AddDailyPayment", typeof(Commands));
        public static readonly RoutedUICommand AddDeduction = new RoutedUICommand("Add Deduction", "AddDeduction", typeof(Commands));
        public static readonly RoutedUICommand AddHourlyPayment = new RoutedUICommand("Add Hourly Payment", "AddHourlyPayment", typeof(Commands));
        public static readonly RoutedUICommand AddPeriodPayment = new RoutedUICommand("Add Period Payment", "AddPeriodPayment", typeof(Commands));
        public static readonly RoutedUICommand AddPiecePayment = new RoutedUICommand("Add Piece Payment", "AddPiecePayment", typeof(Commands));
        public static readonly RoutedUICommand AeBeginCanEnrolLetter = new RoutedUICommand("AE Begin Can Enrol Letter", "AeBeginCanEnrolLetter", typeof(Commands));
        public static readonly RoutedUICommand AeBeginCease = new RoutedUICommand("AE Begin Cease", "AeBeginCease", typeof(Commands));
        public static readonly RoutedUICommand AeBeginEnrol = new RoutedUICommand("AE Begin Enrol", "AeBeginEnrol", typeof(Commands));
        public static readonly RoutedUICommand AeBeginEnrolledLetter = new RoutedUICommand("AE Begin Enrolled Letter", "AeBeginEnrolledLetter", typeof(Commands));
        public static readonly RoutedUICommand AeBeginExempt = new RoutedUICommand("AE Begin Exempt", "AeBeginExempt", typeof(Commands));
        public static readonly RoutedUICommand AeBeginMarkAsOptedOutOrCeased = new RoutedUICommand("AE Begin Mark As Opted Out Or Ceased", "AeBeginMarkAsOptedOutOrCeased", typeof(Commands));
        public static readonly RoutedUICommand AeBeginOptOut = new RoutedUICommand("AE Begin Opt Out", "AeBeginOptOut", typeof(Commands));
        public static readonly RoutedUICommand AeBeginPostpone = new RoutedUICommand("AE Begin Postpone", "AeBeginPostpone", typeof(Commands));
        public static readonly RoutedUICommand AeBeginPostponedLetter = new RoutedUICommand("AE Begin Postponed Letter", "AeBeginPostponedLetter", typeof(Commands));
        public static readonly RoutedUICommand AeConfirmEnrol = new RoutedUICommand("AE Confirm Enrol", "AeConfirmEnrol", typeof(Commands));
        public static readonly RoutedUICommand AeConfirmExempt = new RoutedUICommand("AE Confirm Exempt", "AeConfirmExempt", typeof(Commands));
        public static readonly RoutedUICommand AeConfirmMarkAsOptedOutOrCeased = new RoutedUICommand("AE Confirm Mark As Opted Out Or Ceased", "AeConfirmMarkAsOptedOutOrCeased", typeof(Commands));
        public static readonly RoutedUICommand AeConfirmPostpone = new RoutedUICommand("AE Confirm Postpone", "AeConfirmPostpone", typeof(Commands));
        public static readonly RoutedUICommand AeContributionsSubmission = new RoutedUICommand("AE Contributions Submission", "AeContributionsSubmission", typeof(Commands));
        public static readonly RoutedUICommand AeEnrolmentSubmission = new RoutedUICommand("AE Enrolment Submission", "AeEnrolmentSubmission", typeof(Commands));
        public static readonly RoutedUICommand AeMarkLetterAsDelivered = new RoutedUICommand("AE Mark Letter As Delivered", "AeMarkLetterAsDelivered", typeof(Commands));
        public static readonly RoutedUICommand AePollSubmission = new RoutedUICommand("AE Poll Submission", "AePollSubmission", typeof(Commands));
        public static readonly RoutedUICommand AeResetSubmission = new RoutedUICommand("AE Reset Submission", "AeResetSubmission", typeof(Commands));
        public static readonly RoutedUICommand AeTurnOffLetterReminder = new RoutedUICommand("AE Turn Off Letter Reminder", "AeTurnOffLetterReminder", typeof(Commands));
        public static readonly RoutedUICommand AeUnmarkLetterAsDelivered = new RoutedUICommand("AE Unmark Letter As Delivered", "AeUnmarkLetterAsDelivered", typeof(Commands));
        public static readonly RoutedUICommand AeValidateSetup = new RoutedUICommand("AE Validate Setup", "AeValidateSetup", typeof(Commands));
        public static readonly RoutedUICommand AeViewChanges = new RoutedUICommand("AE View Changes", "AeViewChanges", typeof(Commands));
        public static readonly RoutedUICommand AeViewSubmissionErrors = new RoutedUICommand("AE View Submission Errors", "AeViewSubmissionErrors", typeof(Commands));
        public static readonly RoutedUICommand AeViewSubmissionLogs = new RoutedUICommand("AE View Submission Logs", "AeViewSubmissionLogs", typeof(Commands));
        public static readonly RoutedUICommand BatchAddRandomEmployees = new RoutedUICommand("Batch Add Random Employees", "BatchAddRandomEmployees", typeof(Commands));
        public static readonly RoutedUICommand CloudProcessEmployeeRequests = new RoutedUICommand("Cloud Process Employee Requests", "CloudProcessEmployeeRequests", typeof(Commands));
        public static readonly RoutedUICommand CollectGarbage = new RoutedUICommand("Collect Garbage", "CollectGarbage", typeof(Commands));
        public static readonly RoutedUICommand CopyPayments = new RoutedUICommand("Copy Payments", "CopyPayments", typeof(Commands));
        public static readonly RoutedUICommand EditPayslipSettings = new RoutedUICommand("Edit Payslip Settings", "EditPayslipSettings", typeof(Commands));
        public static readonly RoutedUICommand FillWithRandomData = new RoutedUICommand("Fill With Random Data", "FillWithRandomData", typeof(Commands));
        public static readonly RoutedUICommand IPayslipItemSettings = new RoutedUICommand("IPayslip Item Settings", "IPayslipItemSettings", typeof(Commands));
        public static readonly RoutedUICommand MarkAsSent = new RoutedUICommand("Mark As Sent", "MarkAsSent", typeof(Commands));
        public static readonly RoutedUICommand MaterialisationReport = new RoutedUICommand("Materialisation Report", "MaterialisationReport", typeof(Commands));
        public static readonly RoutedUICommand NavigateToPayee = new RoutedUICommand("Navigate To Payee", "NavigateToPayee", typeof(Commands));
        public static readonly RoutedUICommand P11D = new RoutedUICommand("P11D", "P11D", typeof(Commands));
        public static readonly RoutedUICommand PBIK = new RoutedUICommand("PBIK", "PBIK", typeof(Commands));
        public static readonly RoutedUICommand UnmarkAsSent = new RoutedUICommand("Unmark As Sent", "UnmarkAsSent", typeof(Commands));
        public static readonly RoutedUICommand WriteChangesToConsole = new RoutedUICommand("Write Changes To Console", "WriteChangesToConsole", typeof(Commands));
        public static readonly RoutedUICommand GatewayLogs = new RoutedUICommand("Gateway Logs", "GatewayLogs", typeof(Commands));
        public static readonly RoutedUICommand LateReportingReason = new RoutedUICommand("Late Reporting Reason", "LateReportingReason", typeof(Commands));
        public static readonly RoutedUICommand ProcessAnswer = new RoutedUICommand("Process Answer", "ProcessAnswer", typeof(Commands));
        public static readonly RoutedUICommand SelectIRate = new RoutedUICommand("Select Rate", "SelectIRate", typeof(Commands));
        public static readonly RoutedUICommand AddHourlyRate = new RoutedUICommand("Add Hourly Rate", "AddHourlyRate", typeof(Commands));
        public static readonly RoutedUICommand AddDailyRate = new RoutedUICommand("Add Daily Rate", "AddDailyRate", typeof(Commands));
        public static readonly RoutedUICommand SelectNone = Belvovan.Windows.Commands.SelectNone;
    }
}
