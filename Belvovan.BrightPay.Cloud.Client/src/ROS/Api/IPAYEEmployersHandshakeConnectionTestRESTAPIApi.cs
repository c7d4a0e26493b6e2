/*
 * Declares the same handshake inputs as IHandshakeApi but with a typed HandshakeResponse result.
 * It is offered synchronously and as Tasks, each with a WithHttpInfo form that wraps the result in
 * ApiResponse. softwareUsed and softwareVersion are required, while employerRegistrationNumber and
 * agentTain default to null.
 */
using RestSharp;
using Belvovan.ROS.Model;

namespace Belvovan.ROS.Api
{
    public interface IPAYEEmployersHandshakeConnectionTestRESTAPIApi : Belvovan.ROS.Client.IApiAccessor
    {
        HandshakeResponse HandshakeEndpoint (string softwareUsed, string softwareVersion, string employerRegistrationNumber = null, string agentTain = null);
        Belvovan.ROS.Client.ApiResponse<HandshakeResponse> HandshakeEndpointWithHttpInfo (string softwareUsed, string softwareVersion, string employerRegistrationNumber = null, string agentTain = null);
        System.Threading.Tasks.Task<HandshakeResponse> HandshakeEndpointAsync (string softwareUsed, string softwareVersion, string employerRegistrationNumber = null, string agentTain = null);
        System.Threading.Tasks.Task<Belvovan.ROS.Client.ApiResponse<HandshakeResponse>> HandshakeEndpointAsyncWithHttpInfo (string softwareUsed, string softwareVersion, string employerRegistrationNumber = null, string agentTain = null);
    }
}
