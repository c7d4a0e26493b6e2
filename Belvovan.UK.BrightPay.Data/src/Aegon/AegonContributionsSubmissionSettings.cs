using System.Collections.Generic;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data.Aegon
{
    /// <summary>
    /// The CSV template a contributions submission is made with, kept in the submission's attributes.
    /// </summary>
    public class AegonContributionsSubmissionSettings
    {
        public AegonContributionsSubmissionSettings(AeContributionsSubmission submission)
        {
            Template = (AegonCsvTemplate)System.Convert.ToInt32(submission.GetAttribute("Template") ?? 0);
        }

        public AegonCsvTemplate Template { get; set; }

        public void Apply(AeContributionsSubmission submission)
        {
            submission.SetAttributes(new Dictionary<string, object> { { "Template", Template } });
        }
    }
}
