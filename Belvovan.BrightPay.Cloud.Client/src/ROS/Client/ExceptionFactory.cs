using System;
using RestSharp;
namespace Belvovan.ROS.Client
{
    /// <inheritdoc />
    public delegate Exception ExceptionFactory(string methodName, IRestResponse response);
}
