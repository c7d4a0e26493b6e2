namespace Belvovan.BrightPay.Cloud.Client.Async
{
    /// <summary>
    /// Upload state of an employer's payroll. Values are numbered explicitly, so they must not be
    /// renumbered.
    /// </summary>
    public enum CloudEmployerState
    {
        /// <summary>
        /// Payroll was uploaded through the Call Client
        /// </summary>
        Legacy = 0,

        /// <summary>
        /// Payroll is not in the process of being uploaded
        /// </summary>
        Idle = 1,

        /// <summary>
        /// Payroll is in the process of being validated
        /// </summary>
        Validating = 2,

        /// <summary>
        /// Payroll is being uploaded from this session
        /// </summary>
        Connected = 3,

        /// <summary>
        /// Payroll is being uploaded from another session
        /// </summary>
        Disconnected = 4,

        /// <summary>
        /// There was an error when trying to upload the payroll
        /// </summary>
        Error = 5,
        /// <summary>
        /// Payroll was linked for an earlier tax year but not yet for the current one
        /// </summary>
        Pending = 6,
    }
}
