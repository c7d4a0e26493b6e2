/*
 * Plain data carriers for several requests and their results: creating and looking up RPN records,
 * submitting a payroll, and checking whether a payroll run or a submission is complete. Each input
 * class holds the employer registration number, tax year, software version, AgentTain and a
 * certificate thumbprint, plus fields specific to that request. Each output class wraps a typed
 * response, a Success flag and an ErrorMessage. The ErrorMessage getter returns a summary of the
 * response's validation errors when there are any, and otherwise falls back to a stored message.
 * The same getter logic is repeated in all five output classes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using RestSharp;
using Belvovan.ROS.Connector;
using Belvovan.ROS.Security;
using Belvovan.ROS.Model;
using Belvovan.ROS.Util;
using Belvovan.BrightPay.Cloud.Utility;

namespace Belvovan.BrightPay.Cloud.Client.ROS
{
    /// <summary>
    /// Parameters for an RPN lookup; EmployeeIDs and DateLastUpdated are kept as plain strings and
    /// are not parsed or checked here.
    /// </summary>
    public class LookupRPNInput
    {
        public string EmployerRegistrationNumber { get; set; }
        public int TaxYear { get; set; }
        public string SoftwareVersion { get; set; }
        public string EmployeeIDs { get; set; }
        public string DateLastUpdated { get; set; }
        public string AgentTain { get; set; }
        public string CertificateThumbprint { get; set; }
    }


    public class LookupRPNOutput
    {
        public LookupRPNResponse LookupRPNResponse { get; set; }
        public bool Success { get; set; }

        /// <summary>
        /// Starts empty, so ErrorMessage returns "" rather than null until a value is assigned.
        /// </summary>
        private string _errorMessage = string.Empty;

        public string ErrorMessage
        {
            // The summary path needs a non-null response, a non-null error list and a
            // ValidationErrorsCount above zero; if any of these fails, the stored message is
            // returned. For example, a response with two validation errors and a stored "timeout"
            // returns the summary, not "timeout".
            get
            {
                // Prefer summary of any validation errors over an technical error exception message
                if (LookupRPNResponse != null && LookupRPNResponse.ValidationErrors != null && LookupRPNResponse.ValidationErrorsCount > 0)
                {

                    // Cast<IError> lets the shared summary helper accept this response's error
                    // list; it throws InvalidCastException if an element is not an IError.
                    return RevenueServicesConnector.ValidationErrorSummary(LookupRPNResponse.ValidationErrors.Cast<IError>());
                }
                else
                {
                    return _errorMessage;
                }
            }
            // The stored value stays hidden while the response carries validation errors.
            set
            {
                _errorMessage = value;
            }
        }
    }

    public class CreateRPNInput
    {
        public string EmployerRegistrationNumber { get; set; }
        public int TaxYear { get; set; }
        public string SoftwareVersion { get; set; }
        public string AgentTain { get; set; }
        public string CertificateThumbprint { get; set; }
        public List<NewEmployeeDetail> Employees { get; set; }

        /// <summary>
        /// Creating the list up front lets AddEmployee be called at once; if the list is replaced
        /// with null through the setter, AddEmployee throws.
        /// </summary>
        public CreateRPNInput()
        {
            Employees = new List<NewEmployeeDetail>();
        }

        /// <summary>
        /// Builds one NewEmployeeDetail from raw strings and appends it. The same PPSN and
        /// employment ID can be added more than once.
        /// </summary>
        public void AddEmployee(string ppsn, string employmentID, string firstName, string lastName, string employmentStartDate)
        {
            DateTime? dtEmploymentStartDate = null;
            // A null, empty or whitespace date gives a null start date; any other text goes to
            // DateTime.Parse under the current culture and throws FormatException if it cannot be
            // parsed, before anything is added.
            if (!String.IsNullOrWhiteSpace(employmentStartDate)) dtEmploymentStartDate = DateTime.Parse(employmentStartDate);
            Employees.Add(new NewEmployeeDetail(new RPNEmployeeID(ppsn, employmentID), new RPNName(firstName, lastName), dtEmploymentStartDate));
        }
    }


    /// <summary>
    /// Result of a create call; ErrorMessage follows the same order as in LookupRPNOutput.
    /// </summary>
    public class CreateRPNOutput
    {

        public NewRPNResponse NewRPNResponse { get; set; }

        public bool Success { get; set; }

        private string _errorMessage = string.Empty;

        public string ErrorMessage
        {
            get
            {
                // Prefer summary of any validation errors over an technical error exception message
                if (NewRPNResponse != null && NewRPNResponse.ValidationErrors != null && NewRPNResponse.ValidationErrorsCount > 0)
                {

                    return RevenueServicesConnector.ValidationErrorSummary(NewRPNResponse.ValidationErrors.Cast<IError>());
                }
                else
                {
                    return _errorMessage;
                }
            }
            set
            {
                _errorMessage = value;
            }
        }
    }

    /// <summary>
    /// SubmissionID and PayrollRunReference identify the submission within a run. The payroll
    /// itself arrives as JSON text that this class does not parse.
    /// </summary>
    public class CreatePayrollSubmissionInput
    {
        public string EmployerRegistrationNumber { get; set; }
        public int TaxYear { get; set; }
        public string PayrollRunReference { get; set; }
        public string SubmissionID { get; set; }
        public string SoftwareVersion { get; set; }
        public string AgentTain { get; set; }
        public string CertificateThumbprint { get; set; }
        public string PayrollSubmissionJson { get; set; }
    }


    /// <summary>
    /// Result of a payroll submission, with the same ErrorMessage order applied to the Result's
    /// validation errors.
    /// </summary>
    public class CreatePayrollSubmissionOutput
    {

        public PayrollSubmissionResult Result { get; set; }
        public bool Success { get; set; }

        private string _errorMessage = string.Empty;

        public string ErrorMessage
        {
            get
            {
                // Prefer summary of any validation errors over an technical error exception message
                if (Result != null && Result.ValidationErrors != null && Result.ValidationErrorsCount > 0)
                {

                    return RevenueServicesConnector.ValidationErrorSummary(Result.ValidationErrors.Cast<IError>());
                }
                else
                {
                    return _errorMessage;
                }
            }
            set
            {
                _errorMessage = value;
            }
        }

    }

    /// <summary>
    /// Identifies a payroll run by employer, tax year and run reference, without a submission ID.
    /// </summary>
    public class CheckPayrollRunCompleteInput
    {
        public string EmployerRegistrationNumber { get; set; }
        public int TaxYear { get; set; }
        public string PayrollRunReference { get; set; }
        public string SoftwareVersion { get; set; }
        public string AgentTain { get; set; }
        public string CertificateThumbprint { get; set; }
    }


    /// <summary>
    /// A null Result falls through to the stored message.
    /// </summary>
    public class CheckPayrollRunCompleteOutput
    {

        public CheckPayrollRunResponse Result { get; set; }
        public bool Success { get; set; }

        private string _errorMessage = string.Empty;

        public string ErrorMessage
        {
            get
            {
                // Prefer summary of any validation errors over an technical error exception message
                if (Result != null && Result.ValidationErrors != null && Result.ValidationErrorsCount > 0)
                {

                    return RevenueServicesConnector.ValidationErrorSummary(Result.ValidationErrors.Cast<IError>());
                }
                else
                {
                    return _errorMessage;
                }
            }
            set
            {
                _errorMessage = value;
            }
        }
    }

    /// <summary>
    /// Narrows the completeness check to one submission by adding SubmissionID to the run
    /// reference.
    /// </summary>
    public class CheckPayrollSubmissionCompleteInput
    {
        public string EmployerRegistrationNumber { get; set; }
        public int TaxYear { get; set; }
        public string PayrollRunReference { get; set; }
        public string SubmissionID { get; set; }
        public string SoftwareVersion { get; set; }
        public string AgentTain { get; set; }
        public string CertificateThumbprint { get; set; }
    }


    /// <summary>
    /// Same Success and ErrorMessage pattern as the other outputs, applied to
    /// CheckPayrollSubmissionResponse.
    /// </summary>
    public class CheckPayrollSubmissionCompleteOutput
    {

        public CheckPayrollSubmissionResponse Result { get; set; }
        public bool Success { get; set; }

        private string _errorMessage = string.Empty;

        public string ErrorMessage
        {
            get
            {
                // Prefer summary of any validation errors over an technical error exception message
                if (Result != null && Result.ValidationErrors != null && Result.ValidationErrorsCount > 0)
                {

                    return RevenueServicesConnector.ValidationErrorSummary(Result.ValidationErrors.Cast<IError>());
                }
                else
                {
                    return _errorMessage;
                }
            }
            set
            {
                _errorMessage = value;
            }
        }
    }


}
