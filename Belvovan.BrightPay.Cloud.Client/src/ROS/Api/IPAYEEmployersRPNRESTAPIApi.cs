/*
 * Declares three RPN operations: lookup for one employee, lookup across an employer, and creating
 * a new one. Each is offered synchronously and as a Task, with WithHttpInfo variants that wrap the
 * model in ApiResponse. The employer registration number, the nullable tax year and the software
 * name and version are common to all.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using Belvovan.ROS.Model;

namespace Belvovan.ROS.Api
{
    public interface IPAYEEmployersRPNRESTAPIApi : Belvovan.ROS.Client.IApiAccessor
    {
        /// <summary>
        /// employeeId is required and comes before the software parameters, so only agentTain is
        /// optional here.
        /// </summary>
        LookupRPNResponse LookUpRPNByEmployee (string employerRegistrationNumber, int? taxYear, string employeeId, string softwareUsed, string softwareVersion, string agentTain = null);
        Belvovan.ROS.Client.ApiResponse<LookupRPNResponse> LookUpRPNByEmployeeWithHttpInfo (string employerRegistrationNumber, int? taxYear, string employeeId, string softwareUsed, string softwareVersion, string agentTain = null);
        /// <summary>
        /// Every filter after softwareVersion is optional: dateLastUpdated defaults to null through
        /// default(DateTime?), and employeeIDs and ppsns are lists that default to null, leaving
        /// all narrowing to the caller.
        /// </summary>
        LookupRPNResponse LookUpRPNByEmployer (string employerRegistrationNumber, int? taxYear, string softwareUsed, string softwareVersion, DateTime? dateLastUpdated = default(DateTime?), string agentTain = null, List<string> employeeIDs = null, List<string> ppsns = null);
        Belvovan.ROS.Client.ApiResponse<LookupRPNResponse> LookUpRPNByEmployerWithHttpInfo (string employerRegistrationNumber, int? taxYear, string softwareUsed, string softwareVersion, DateTime? dateLastUpdated = default(DateTime?), string agentTain = null, List<string> employeeIDs = null, List<string> ppsns = null);
        /// <summary>
        /// Returns NewRPNResponse rather than LookupRPNResponse; the NewRPN body comes last and
        /// defaults to null.
        /// </summary>
        NewRPNResponse NewRpn (string employerRegistrationNumber, int? taxYear, string softwareUsed, string softwareVersion, string agentTain = null, NewRPN body = null);
        Belvovan.ROS.Client.ApiResponse<NewRPNResponse> NewRpnWithHttpInfo (string employerRegistrationNumber, int? taxYear, string softwareUsed, string softwareVersion, string agentTain = null, NewRPN body = null);
        /// <summary>
        /// The Task forms repeat the synchronous signatures one for one, so a change to either
        /// parameter list has to be made in both.
        /// </summary>
        System.Threading.Tasks.Task<LookupRPNResponse> LookUpRPNByEmployeeAsync (string employerRegistrationNumber, int? taxYear, string employeeId, string softwareUsed, string softwareVersion, string agentTain = null);
        System.Threading.Tasks.Task<Belvovan.ROS.Client.ApiResponse<LookupRPNResponse>> LookUpRPNByEmployeeAsyncWithHttpInfo (string employerRegistrationNumber, int? taxYear, string employeeId, string softwareUsed, string softwareVersion, string agentTain = null);
        System.Threading.Tasks.Task<LookupRPNResponse> LookUpRPNByEmployerAsync (string employerRegistrationNumber, int? taxYear, string softwareUsed, string softwareVersion, DateTime? dateLastUpdated = default(DateTime?), string agentTain = null, List<string> employeeIDs = null, List<string> ppsns = null);
        System.Threading.Tasks.Task<Belvovan.ROS.Client.ApiResponse<LookupRPNResponse>> LookUpRPNByEmployerAsyncWithHttpInfo (string employerRegistrationNumber, int? taxYear, string softwareUsed, string softwareVersion, DateTime? dateLastUpdated = default(DateTime?), string agentTain = null, List<string> employeeIDs = null, List<string> ppsns = null);
        System.Threading.Tasks.Task<NewRPNResponse> NewRpnAsync (string employerRegistrationNumber, int? taxYear, string softwareUsed, string softwareVersion, string agentTain = null, NewRPN body = null);
        System.Threading.Tasks.Task<Belvovan.ROS.Client.ApiResponse<NewRPNResponse>> NewRpnAsyncWithHttpInfo (string employerRegistrationNumber, int? taxYear, string softwareUsed, string softwareVersion, string agentTain = null, NewRPN body = null);
    }
}
