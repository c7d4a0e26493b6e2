/*
 * Declares three payroll operations: checking a payroll run, checking a submission, and creating a
 * submission. Each comes in a synchronous and a Task-based form, and each has a WithHttpInfo twin
 * that returns ApiResponse around the same model. All take an employer registration number, a
 * nullable tax year, a payroll run reference and the software name and version, with agentTain
 * optional.
 */
using RestSharp;
using Belvovan.ROS.Model;

namespace Belvovan.ROS.Api
{
    public interface IPAYEEmployersPayrollRESTAPIApi : Belvovan.ROS.Client.IApiAccessor
    {
        /// <summary>
        /// Identifies a run by employer, tax year and payrollRunReference; unlike the two
        /// submission calls, it takes no submissionID.
        /// </summary>
        CheckPayrollRunResponse CheckPayrollRunComplete (string employerRegistrationNumber, int? taxYear, string payrollRunReference, string softwareUsed, string softwareVersion, string agentTain = null);
        Belvovan.ROS.Client.ApiResponse<CheckPayrollRunResponse> CheckPayrollRunCompleteWithHttpInfo (string employerRegistrationNumber, int? taxYear, string payrollRunReference, string softwareUsed, string softwareVersion, string agentTain = null);
        /// <summary>
        /// Takes the same values plus submissionID, the same key shape that CreatePayrollSubmission
        /// uses.
        /// </summary>
        CheckPayrollSubmissionResponse CheckPayrollSubmissionComplete (string employerRegistrationNumber, int? taxYear, string payrollRunReference, string submissionID, string softwareUsed, string softwareVersion, string agentTain = null);
        Belvovan.ROS.Client.ApiResponse<CheckPayrollSubmissionResponse> CheckPayrollSubmissionCompleteWithHttpInfo (string employerRegistrationNumber, int? taxYear, string payrollRunReference, string submissionID, string softwareUsed, string softwareVersion, string agentTain = null);
        /// <summary>
        /// The PayrollSubmission body is the last parameter and defaults to null, so a caller
        /// passing it by position must also give agentTain explicitly, or else name the argument.
        /// </summary>
        PayrollSubmissionResult CreatePayrollSubmission (string employerRegistrationNumber, int? taxYear, string payrollRunReference, string submissionID, string softwareUsed, string softwareVersion, string agentTain = null, PayrollSubmission body = null);
        Belvovan.ROS.Client.ApiResponse<PayrollSubmissionResult> CreatePayrollSubmissionWithHttpInfo (string employerRegistrationNumber, int? taxYear, string payrollRunReference, string submissionID, string softwareUsed, string softwareVersion, string agentTain = null, PayrollSubmission body = null);
        /// <summary>
        /// The Task-based counterparts start here and mirror the synchronous parameter lists
        /// exactly, including their defaults.
        /// </summary>
        System.Threading.Tasks.Task<CheckPayrollRunResponse> CheckPayrollRunCompleteAsync (string employerRegistrationNumber, int? taxYear, string payrollRunReference, string softwareUsed, string softwareVersion, string agentTain = null);
        System.Threading.Tasks.Task<Belvovan.ROS.Client.ApiResponse<CheckPayrollRunResponse>> CheckPayrollRunCompleteAsyncWithHttpInfo (string employerRegistrationNumber, int? taxYear, string payrollRunReference, string softwareUsed, string softwareVersion, string agentTain = null);
        System.Threading.Tasks.Task<CheckPayrollSubmissionResponse> CheckPayrollSubmissionCompleteAsync (string employerRegistrationNumber, int? taxYear, string payrollRunReference, string submissionID, string softwareUsed, string softwareVersion, string agentTain = null);
        System.Threading.Tasks.Task<Belvovan.ROS.Client.ApiResponse<CheckPayrollSubmissionResponse>> CheckPayrollSubmissionCompleteAsyncWithHttpInfo (string employerRegistrationNumber, int? taxYear, string payrollRunReference, string submissionID, string softwareUsed, string softwareVersion, string agentTain = null);
        System.Threading.Tasks.Task<PayrollSubmissionResult> CreatePayrollSubmissionAsync (string employerRegistrationNumber, int? taxYear, string payrollRunReference, string submissionID, string softwareUsed, string softwareVersion, string agentTain = null, PayrollSubmission body = null);
        System.Threading.Tasks.Task<Belvovan.ROS.Client.ApiResponse<PayrollSubmissionResult>> CreatePayrollSubmissionAsyncWithHttpInfo (string employerRegistrationNumber, int? taxYear, string payrollRunReference, string submissionID, string softwareUsed, string softwareVersion, string agentTain = null, PayrollSubmission body = null);
    }
}
