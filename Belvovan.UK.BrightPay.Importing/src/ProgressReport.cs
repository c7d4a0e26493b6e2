using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Importing
{
    /// <summary>
    /// Report on progress
    /// </summary>
    class ProgressReport
    {
        /// <summary>
        /// The message
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Any additional information (e.g. specific details about the item that is being converted)
        /// </summary>
        public string AdditionalInformation { get; set; }

        /// <summary>
        /// Which step this message relates to
        /// </summary>
        public int? Step { get; set; }

    }
}
