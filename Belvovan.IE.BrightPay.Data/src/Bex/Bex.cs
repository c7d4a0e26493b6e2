/*
 * Declares the BrightExpenses environment choice and the submission status states. Live is 0, so
 * an unset BexEnvironment means Live, and the status members are numbered by position, from Idle
 * at 0 to Accepted at 5.
 */
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using Belvovan.IE.Workings;

namespace Belvovan.IE.BrightPay.Data.Bex
{
    /// <summary>
    /// BrightExpenses environment.
    /// </summary>
    public enum BexEnvironment
    {
        [System.ComponentModel.Description("BrightExpenses Live environment")]
        Live = 0,

        [System.ComponentModel.Description("BrightExpenses Test/Dev environment")]
        Test = 1
    }

    /// <summary>
    /// BEX submission status
    /// </summary>
    public enum BexSubmissionStatus
    {
        Idle,
        Populating,
        Sending,
        Rejected,
        CommunicationError,
        Accepted
    }
}
