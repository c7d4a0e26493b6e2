/*
 * Models for payroll workflow requests, with PAD and APR request summaries, status polling and the
 * URLs used to open requests. ClientPadRequestModel holds the detailed data for one request and
 * its employees. Each employee carries payments, additions, deductions, pension and savings
 * schemes, and department weightings. Errors can be recorded at two levels, on the request and on
 * each employee. HasErrors and ErrorSummary read both levels together. ResetProcessingState on the
 * request delegates to each employee, which clears that employee's errors and sets its state back
 * to Pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Belvovan.BrightPay.Cloud.Client.Models
{
    /// <summary>
    /// TimeStamp is set in UTC by both AddError methods below.
    /// </summary>
    public class ClientPadRequestError
    {
        public DateTime TimeStamp { get; set; }
        public string Message { get; set; }
        public string ExceptionDetail { get; set; }
    }

    /// <summary>
    /// Negative values mark unsuccessful ends (Failed -2, Rejected -1), and 1 to 5 mark forward
    /// progress. No constant is 0, the default value of an int State.
    /// </summary>
    public class WorkflowRequestStates
    {
        public const int Failed = -2;
        public const int Rejected = -1;
        public const int Open = 1;
        public const int ReadyForReview = 2;
        public const int Approved = 3;
        public const int ReadyForProcessing = 4;
        public const int Completed = 5;

        /// <summary>
        /// Maps a state to a label for display. A value with no constant falls through to its
        /// number, so 0 gives "0" and 6 gives "6".
        /// </summary>
        public static string StateName(int state)
        {
            switch (state)
            {
                case Failed:
                    return "Failed";
                case Rejected:
                    return "Rejected";
                case Open:
                    return "Open";
                case ReadyForReview:
                    return "Ready for review";
                case Approved:
                    return "Approved";
                case ReadyForProcessing:
                    return "Ready for processing";
                case Completed:
                    return "Completed";
                default:
                    return state.ToString();
            }
        }
    }

    public class ClientGetWorkFlowRequestStatusInput
    {
        public string PayrollID { get; set; }
        public DateTime LastPollTime { get; set; }
    }

    /// <summary>
    /// The output carries a NotUpdated flag and a PollTime alongside the two request lists, which
    /// may be null when nothing is returned.
    /// </summary>
    public class ClientGetWorkFlowRequestStatusOutput : BaseOutput
    {
        public List<ClientPadRequestItem> PadRequests { get; set; }
        public List<ClientAprRequestItem> AprRequests { get; set; }
        public bool NotUpdated { get; set; }
        public DateTime PollTime { get; set; }
    }

    public class ClientGetWorkflowRequestUrlsInput
    {
        public string PayrollID { get; set; }
        /// <summary>
        /// PeriodID is a long here and in the request items, but an int in ClientPadRequestModel.
        /// </summary>
        public long PeriodID { get; set; }
    }

    public class ClientGetWorkflowRequestUrlsOutput : BaseOutput
    {
        public string NewPadRequestUrl { get; set; }
        public string NewAprRequestUrl { get; set; }
        public string WorkFlowRequestListUrl { get; set; }
    }

    public class ClientGetWorkflowRequestUrlInput
    {
        public string PayrollID { get; set; }
        public string RequestID { get; set; }
    }

    public class ClientGetWorkflowRequestUrlOutput : BaseOutput
    {
        public string PayrollID { get; set; }
        public string RequestID { get; set; }
        public string RequestUrl { get; set; }
    }

    public class ClientGetPadRequestStatusInput
    {
        public string PayrollID { get; set; }
    }

    public class ClientGetPadRequestStatusOutput : BaseOutput
    {
        public List<ClientPadRequestItem> PadRequests { get; set; }
    }

    public class ClientGetPadRequestsForProcessingInput
    {
        public string PayrollID { get; set; }
    }

    public class ClientGetPadRequestsForProcessingOutput : BaseOutput
    {
        public List<ClientPadRequestItem> PadRequests { get; set; }
    }

    /// <summary>
    /// State is an int, so WorkflowRequestStates.StateName can turn it into display text.
    /// </summary>
    public class ClientPadRequestItem
    {
        public string PayrollID { get; set; }
        public string PadRequestID { get; set; }
        public long PeriodID { get; set; }
        public string Description { get; set; }
        public DateTime DateCompleted { get; set; }
        public DateTime DateSent { get; set; }
        public DateTime DateReceived { get; set; }
        public string ReceivedFromName { get; set; }
        public string ReceivedFromEmail { get; set; }
        public string SentToName { get; set; }
        public string SentToEmail { get; set; }
        public int State { get; set; }
    }

    public class ClientCompletePadRequestInput
    {
        public string PayrollID { get; set; }
        public string PadRequestID { get; set; }
    }

    public class ClientCompletePadRequestOutput : BaseOutput
    {
    }

    public class ClientMarkPadRequestAsFailedInput
    {
        public string PayrollID { get; set; }
        /// <summary>
        /// The whole request model is sent, including any Errors recorded through AddError.
        /// </summary>
        public ClientPadRequestModel PadRequest { get; set; }
    }

    public class ClientMarkPadRequestAsFailedOutput : BaseOutput
    {
    }

    public class ClientGetPadRequestsInput
    {
        public string PayrollID { get; set; }
        public List<long> PeriodIDs { get; set; }
    }

    public class ClientGetPadRequestsOutput : BaseOutput
    {
        public List<ClientPadRequestModel> PadRequests { get; set; }
    }

    /// <summary>
    /// Holds the full data for one PAD request. Errors can sit on the request itself or on any
    /// employee in Employees.
    /// </summary>
    public class ClientPadRequestModel
    {
        public int PeriodID { get; set; }
        public List<ClientPadRequestEmployee> Employees { get; set; }
        public string PadRequestID { get; set; }
        public string PayrollName { get; set; }
        public string Name { get; set; }
        public List<ClientPadRequestError> Errors { get; set; }

        /// <summary>
        /// Builds the error detail as "type - message", a blank line, then the stack trace; the
        /// detail is empty when no exception is given. The Errors list is created on first use, so
        /// this works on a model whose Errors is null.
        /// </summary>
        public void AddError(string message, Exception ex = null)
        {
            ClientPadRequestError error = new ClientPadRequestError
            {
                TimeStamp = DateTime.UtcNow,
                Message = message,
                ExceptionDetail = ex != null ? string.Format("{0} - {1}\n\n{2}", ex.GetType(), ex.Message, ex.StackTrace) : string.Empty
            };
            if (Errors == null)
                Errors = new List<ClientPadRequestError>();
            Errors.Add(error);
        }

        /// <summary>
        /// Resets only the employees. Errors on the request itself are kept. Employees must not be
        /// null, because foreach over a null list throws.
        /// </summary>
        public void ResetProcessingState()
        {
            foreach (ClientPadRequestEmployee employee in Employees)
            {
                employee.ResetProcessingState();
            }
        }

        /// <summary>
        /// Null lists count as empty. The property is true if the request has at least one error,
        /// or if any one employee has at least one.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                return (Errors != null && Errors.Count > 0)
                    || (Employees != null && Employees.Any(e => e.Errors != null && e.Errors.Count > 0));
            }
        }

        /// <summary>
        /// Lists request-level errors first, then each employee's errors in list order, one per
        /// line. For example, request error "Bad period" and employee "E1" with "No rate" give "Bad
        /// period" and "E1: No rate", each ending in Environment.NewLine. With no errors the result
        /// is an empty string.
        /// </summary>
        public string ErrorSummary
        {
            get
            {
                StringBuilder summary = new StringBuilder();
                if (Errors != null)
                {
                    foreach (ClientPadRequestError error in Errors)
                    {
                        summary.AppendLine(error.Message);
                    }
                }
                if (Employees != null)
                {
                    foreach (ClientPadRequestEmployee employee in Employees)
                    {
                        if (employee.Errors != null)
                        {
                            foreach (ClientPadRequestError error in employee.Errors)
                                summary.AppendLine(employee.EmployeeName + ": " + error.Message);
                        }
                    }
                }
                return summary.ToString();
            }
        }
    }

    public class ClientPadRequestEmployee
    {
        public string GUID { get; set; }
        public string EmployeeName { get; set; }
        public long PayslipID { get; set; }
        public decimal DailyRate { get; set; }
        public decimal HourlyRate { get; set; }
        /// <summary>
        /// Payments are kept in four separate lists by kind: period, hourly, daily and piece.
        /// </summary>
        public List<ClientPadPaymentItem> PeriodPayments { get; set; }
        public List<ClientPadPaymentItem> HourlyPayments { get; set; }
        public List<ClientPadPaymentItem> DailyPayments { get; set; }
        public List<ClientPadPaymentItem> PiecePayments { get; set; }
        public List<ClientPadAdditionItem> Additions { get; set; }
        public List<ClientPadDeductionItem> Deductions { get; set; }
        public List<ClientPadPensionSchemeItem> PensionSchemes { get; set; }
        public List<ClientPadSavingsSchemeItem> SavingsSchemes { get; set; }
        public List<ClientPadRequestError> Errors { get; set; }
        public DateTime LeaveDate { get; set; }

        /// <summary>
        /// Replaces Errors with a new empty list, which drops earlier errors and makes sure the
        /// employee's AddError has a list to add to.
        /// </summary>
        public void ResetProcessingState()
        {
            State = PadEmployeeState.Pending;
            Errors = new List<ClientPadRequestError>();
        }

        public PadEmployeeState State { get; set; }

        /// <summary>
        /// Unlike the request-level AddError, this method does not create the list. Errors must be
        /// non-null, for example after ResetProcessingState, or the Add call throws.
        /// </summary>
        public void AddError(string message, Exception ex = null)
        {
            ClientPadRequestError error = new ClientPadRequestError
            {
                TimeStamp = DateTime.UtcNow,
                Message = message,
                ExceptionDetail = ex != null ? string.Format("{0} - {1}\n\n{2}", ex.GetType(), ex.Message, ex.StackTrace) : string.Empty
            };
            Errors.Add(error);
        }

        public List<ClientPadDepartmentAssociation> Departments { get; set; }
        /// <summary>
        /// Holds the details for an employee who does not yet exist in the payroll.
        /// </summary>
        public ClientPadNewEmployeeInformation NewEmployeeInformation { get; set; }
    }

    public class ClientPadNewEmployeeInformation
    {
        public string EmployeeID { get; set; }
        public string Title { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public bool ResidentInJurisdiction { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string AddressLine4 { get; set; }
        public string CountyCode { get; set; }
        public string PostCode { get; set; }
        public string CountryCode { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string GenderCode { get; set; }
        public string DateOfBirthString { get; set; }
        public string EmploymentStartDateString { get; set; }
        public bool HasTaxReference { get; set; }
        public string TaxReference { get; set; }
        public string WorksNumber { get; set; }
        public string EmploymentID { get; set; }
        public string EmploymentStatusCode { get; set; }
        public int StarterDeclaration { get; set; }
        public decimal PreviousEmploymentTaxableGross { get; set; }
        public decimal PreviousEmploymentTaxDeducted { get; set; }
        public string TaxCode { get; set; }
        public bool IsPeriodOneBasis { get; set; }
        public string NiTable { get; set; }
        public int NationalInsuranceAgeCode { get; set; }
        public int NationalInsuranceCircumstanceCode { get; set; }
        public int NationalInsuranceLocationCode { get; set; }
        public int HoursWorkedStatus { get; set; }
        public long PrsiType { get; set; }
        public int StudentLoanPlan { get; set; }
        public string StudentLoanStartDateString { get; set; }
        public string StudentLoanStopDateString { get; set; }
        public int PostgraduateLoanPlan { get; set; }
        public string PostgraduateLoanStartDateString { get; set; }
        public string PostgraduateLoanStopDateString { get; set; }
        public int PaymentFrequency { get; set; }
        public int PaymentCalculationMethod { get; set; }
        public decimal PeriodRate { get; set; }
        public decimal AnnualRate { get; set; }
        public decimal DailyRate { get; set; }
        public decimal HourlyRate { get; set; }
        public int PaymentMethod { get; set; }
        public string BankName { get; set; }
        public string BankBranch { get; set; }
        public string BankSortCode { get; set; }
        public string BankAccountNumber { get; set; }
        public string BankAccountName { get; set; }
        public string BankReference { get; set; }
        public string RtiBacsSubReference { get; set; }
        public long DepartmentID { get; set; }

        /// <summary>
        /// EmployeeID and the two date strings start as empty strings instead of null, and
        /// CountryCode and GenderCode start as "0". All other strings stay null.
        /// </summary>
        public ClientPadNewEmployeeInformation()
        {
            EmployeeID = string.Empty;
            DateOfBirthString = string.Empty;
            EmploymentStartDateString = string.Empty;
            CountryCode = "0";
            GenderCode = "0";
        }
    }

    public class ClientPadPaymentItem
    {
        public long PaymentID { get; set; }
        public long PeriodTypeID { get; set; }
        public long RateID { get; set; }
        public string UnitDescription { get; set; }
        public string RateDescription { get; set; }
        public decimal Units { get; set; }
        public decimal UnitAmount { get; set; }
        /// <summary>
        /// Units, UnitAmount and Multiplier are stored as separate values; nothing here combines
        /// them.
        /// </summary>
        public decimal Multiplier { get; set; }
        public int Sequence { get; set; }
        public string Department { get; set; }
        /// <summary>
        /// A payment holds both a single Department string and a list of department associations.
        /// </summary>
        public List<ClientPadDepartmentAssociation> Departments { get; set; }
    }

    public class ClientPadAdditionItem
    {
        public long AdditionTypeID { get; set; }
        public long AdditionID { get; set; }
        public string Name { get; set; }
        public decimal Amount { get; set; }
        public decimal PercentageAmount { get; set; }
        /// <summary>
        /// CalculationMethod is an int kept alongside both Amount and PercentageAmount, and nothing
        /// here selects one over the other.
        /// </summary>
        public int CalculationMethod { get; set; }
        public int Sequence { get; set; }
        public List<ClientPadDepartmentAssociation> Departments { get; set; }
    }

    public class ClientPadDeductionItem
    {
        public long DeductionTypeID { get; set; }
        public long DeductionID { get; set; }
        public string Name { get; set; }
        public decimal Amount { get; set; }
        public decimal PercentageAmount { get; set; }
        public int CalculationMethod { get; set; }
        public int Sequence { get; set; }
        public List<ClientPadDepartmentAssociation> Departments { get; set; }
    }

    public class ClientPadPensionSchemeItem
    {
        public long AeQualifyingSchemeID { get; set; }
        public long AeQualifyingSchemeDeductionID { get; set; }
        public long PensionSchemeID { get; set; }
        public long PensionSchemeDeductionID { get; set; }
        public string Name { get; set; }
        public decimal EmployeeContribution { get; set; }
        public int EmployeeContributionType { get; set; }
        public decimal EmployeeOneOffContribution { get; set; }
        public int EmployeeOneOffContributionType { get; set; }
        public decimal EmployerContribution { get; set; }
        public int EmployerContributionType { get; set; }
        public decimal EmployerOneOffContribution { get; set; }
        public int EmployerOneOffContributionType { get; set; }
    }

    public class ClientPadSavingsSchemeItem
    {
        public long SavingsSchemeID { get; set; }
        public long SavingsSchemeTransactionID { get; set; }
        public string Name { get; set; }
        public decimal EmployeeContributionBalance { get; set; }
        public decimal EmployeeContributionAmount { get; set; }
        public int EmployeeContributionAmountType { get; set; }
        public decimal WithdrawalFromEmployeeBalance { get; set; }
        public decimal EmployerContributionBalance { get; set; }
        public decimal EmployerContributionAmount { get; set; }
        public int EmployerContributionAmountType { get; set; }
        public decimal WithdrawalFromEmployerBalance { get; set; }
        public bool CeasingMembership { get; set; }
    }

    public class ClientPadDepartmentAssociation
    {
        public bool IsPrimary { get; set; }
        public long DepartmentID { get; set; }
        public string DepartmentName { get; set; }
        /// <summary>
        /// Weighting is a decimal stored per department, and IsPrimary can flag one association,
        /// though nothing here limits how many are flagged.
        /// </summary>
        public decimal Weighting { get; set; }
    }

    /// <summary>
    /// Has the same fields as ClientPadRequestItem except the ID, which is AprRequestID here.
    /// </summary>
    public class ClientAprRequestItem
    {
        public string PayrollID { get; set; }
        public string AprRequestID { get; set; }
        public long PeriodID { get; set; }
        public string Description { get; set; }
        public DateTime DateCompleted { get; set; }
        public DateTime DateSent { get; set; }
        public DateTime DateReceived { get; set; }
        public string ReceivedFromName { get; set; }
        public string ReceivedFromEmail { get; set; }
        public string SentToName { get; set; }
        public string SentToEmail { get; set; }
        public int State { get; set; }
    }

    public class ClientCompleteAprRequestInput
    {
        public string PayrollID { get; set; }
        /// <summary>
        /// Completing an APR request needs only the payroll and request IDs, the same shape as
        /// ClientCompletePadRequestInput.
        /// </summary>
        public string AprRequestID { get; set; }
    }

    public class ClientCompleteAprRequestOutput : BaseOutput
    {
    }
}
