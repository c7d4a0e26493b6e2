using System.Linq;

namespace Belvovan.UK.BrightPay.Data.Nest
{
    /// <summary>
    /// Indicates how a local Nest Data Store needs to be updated
    /// </summary>
    public enum NestComparisonAction
    {
        /// <summary>
        /// Locally and remotely exist, no changes
        /// </summary>
        None,
        /// <summary>
        /// Remote entity is not stored locally - create it in the local store
        /// </summary>
        CreateLocalFromRemote,
        /// <summary>
        /// Remote entity is newer than local - update it in the local store
        /// </summary>
        UpdateLocalFromRemote,
        /// <summary>
        /// Local entity is not stored remotely - delete from local store
        /// </summary>
        DeleteLocal,
        /// <summary>
        /// The name the setup screen gives CreateLocalFromRemote: the remote group is made in the local store
        /// </summary>
        RemoteUpdateLocal = CreateLocalFromRemote,
        /// <summary>
        /// The name the setup screen gives DeleteLocal: the local group is deleted
        /// </summary>
        LocalDeleteGroup = DeleteLocal,
    }
}
