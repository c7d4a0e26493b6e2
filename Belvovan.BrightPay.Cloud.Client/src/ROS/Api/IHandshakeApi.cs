/*
 * Declares the handshake call in four forms, synchronous and Task-based, each optionally returning
 * the raw ApiResponse. The plain forms return nothing, while the WithHttpInfo forms wrap an
 * untyped object. Through IApiAccessor, implementers also carry a Configuration, a base path and
 * an ExceptionFactory.
 */
using RestSharp;

namespace Belvovan.ROS.Api
{
    public interface IHandshakeApi : Belvovan.ROS.Client.IApiAccessor
    {
        void Handshake (string softwareUsed, string softwareVersion, string employerRegistrationNumber = null, string agentTain = null);
        Belvovan.ROS.Client.ApiResponse<object> HandshakeWithHttpInfo (string softwareUsed, string softwareVersion, string employerRegistrationNumber = null, string agentTain = null);
        System.Threading.Tasks.Task HandshakeAsync (string softwareUsed, string softwareVersion, string employerRegistrationNumber = null, string agentTain = null);
        System.Threading.Tasks.Task<Belvovan.ROS.Client.ApiResponse<object>> HandshakeAsyncWithHttpInfo (string softwareUsed, string softwareVersion, string employerRegistrationNumber = null, string agentTain = null);
    }
}
