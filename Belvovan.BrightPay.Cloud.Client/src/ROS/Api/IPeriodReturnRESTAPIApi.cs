/*
 * Declares a lookup of payroll return details for an employer over a period given by nullable
 * start and end dates, returning LookupPayrollDetailsByReturnPeriodResponse. Like the other APIs,
 * it has synchronous and Task-based forms, each with a WithHttpInfo variant that wraps the
 * response in ApiResponse. Unlike them, it takes no tax year.
 */
using System;
using RestSharp;
using Belvovan.ROS.Model;

namespace Belvovan.ROS.Api
{
    public interface IPeriodReturnRESTAPIApi : Belvovan.ROS.Client.IApiAccessor
    {
        LookupPayrollDetailsByReturnPeriodResponse LookUpPayrollReturnByPeriod (string employerRegistrationNumber, DateTime? periodStartDate, DateTime? periodEndDate, string softwareUsed, string softwareVersion, string agentTain = null);
        Belvovan.ROS.Client.ApiResponse<LookupPayrollDetailsByReturnPeriodResponse> LookUpPayrollReturnByPeriodWithHttpInfo (string employerRegistrationNumber, DateTime? periodStartDate, DateTime? periodEndDate, string softwareUsed, string softwareVersion, string agentTain = null);
        System.Threading.Tasks.Task<LookupPayrollDetailsByReturnPeriodResponse> LookUpPayrollReturnByPeriodAsync (string employerRegistrationNumber, DateTime? periodStartDate, DateTime? periodEndDate, string softwareUsed, string softwareVersion, string agentTain = null);
        System.Threading.Tasks.Task<Belvovan.ROS.Client.ApiResponse<LookupPayrollDetailsByReturnPeriodResponse>> LookUpPayrollReturnByPeriodAsyncWithHttpInfo (string employerRegistrationNumber, DateTime? periodStartDate, DateTime? periodEndDate, string softwareUsed, string softwareVersion, string agentTain = null);
    }
}
