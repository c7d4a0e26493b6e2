using System.Collections.Generic;

namespace Belvovan.IE.BrightPay.Data.Ros
{
    /// <summary>
    /// ROS Response.
    /// </summary>
    public interface IRosResponse
    {
        /// <summary>
        /// Gets list of validation errors encountered while sending submission.
        /// </summary>
        List<RosError> ValidationErrors { get; }
    }
}
