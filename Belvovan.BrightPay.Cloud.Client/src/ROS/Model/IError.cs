using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace Belvovan.ROS.Model
{
    /// <summary>
    /// A collection of data that is used with a particular endpoint's POST, PUT or PATCH operation and then echoed back to you via the API's response
    /// -OR-
    /// Reference data that stays with a vendor agent which identifies them with ROS' API otherwise known as &#39;invariable elements&#39;
    /// </summary>
    public partial interface IError
    {
        /// <summary>
        /// The code that identifies the error, this value can be used for integration purposes
        /// </summary>
        /// <value>The code that identifies the error, this value can be used for integration purposes</value>
        string Code { get; set; }

        /// <summary>
        /// A human readable description of the error that has occurred to help with the vendor agents came quicker and with less stress
        /// </summary>
        /// <value>A human readable description of the error that has occurred to help with the vendor agents came quicker and with less stress</value>
        string Description { get; set; }

        /// <summary>
        /// The location within the payload or URL that has thrown the error
        /// </summary>
        /// <value>The location within the payload or URL that has thrown the error</value>
        string Path { get; set; }
    }
}
