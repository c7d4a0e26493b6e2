using Belvovan.ROS.Api;
using Belvovan.ROS.Client;
namespace Belvovan.ROS.Client
{
    /// <inheritdoc />
    public interface IApiAccessor
    {
        /// <summary>
        /// Gets the API configuration object.
        /// </summary>
        /// <value>The API configuration object.</value>
        Configuration Configuration { get; set; }

        /// <summary>
        /// Gets the base path of API endpoint.
        /// </summary>
        /// <value>The base path of API endpoint.</value>
        string GetBasePath();

        /// <summary>
        /// Provides a factory method hook for the creation of exceptions.
        /// </summary>
        ExceptionFactory ExceptionFactory { get; set; }
    }
}
