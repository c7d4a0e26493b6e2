using System.Collections.Generic;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data.Salvus
{
    /// <summary>
    /// The CSV template a contributions submission is made with, kept in the submission's attributes.
    /// </summary>
    public class SalvusContributionsSubmissionSettings
    {
        public SalvusContributionsSubmissionSettings(AeContributionsSubmission submission)
        {
            Template = (SalvusCsvTemplate)System.Convert.ToInt32(submission.GetAttribute("Template") ?? 0);
        }

        public SalvusCsvTemplate Template { get; set; }

        public void Apply(AeContributionsSubmission submission)
        {
            submission.SetAttributes(new Dictionary<string, object> { { "Template", Template } });
        }
    }
}
