using System;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The earnings period a contributions file reports, where the provider takes one other than the submission's
    /// period: read from the submission's attributes and applied back to them.
    /// </summary>
    public class AeEarningsPeriodSubmissionSettings
    {
        public AeEarningsPeriodSubmissionSettings(AeContributionsSubmission submission)
        {
            EarningsPeriodStartDate = (DateTime?)submission.GetAttribute("EarningsPeriodStartDate");
            EarningsPeriodEndDate = (DateTime?)submission.GetAttribute("EarningsPeriodEndDate");
        }

        public DateTime? EarningsPeriodStartDate { get; set; }

        public DateTime? EarningsPeriodEndDate { get; set; }

        public void Apply(AeContributionsSubmission submission)
        {
            submission.SetAttributes(new System.Collections.Generic.Dictionary<string, object> { { "EarningsPeriodStartDate", EarningsPeriodStartDate }, { "EarningsPeriodEndDate", EarningsPeriodEndDate } });
        }
    }
}
