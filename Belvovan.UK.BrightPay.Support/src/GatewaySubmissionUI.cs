using System;
using System.Collections.Generic;
using System.Text;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.Support
{
    public class GatewaySubmissionUI
    {
        /// <summary>
        /// Checks, before a submission is sent, that the employer (the contractor, for a CIS
        /// submission) holds what HMRC needs: "employerDataMissing" says whether anything is missing,
        /// "missingEmployerInformation" names each missing item on a line of its own.
        /// </summary>
        public static Dictionary<string, object> SubmissionPreSend(Entities entities, GatewaySubmission submission)
        {
            Employer employer = entities.Employer;
            StringBuilder missing = new StringBuilder();
            if (string.IsNullOrWhiteSpace(employer.EmployerPayeOfficeNumber) || string.IsNullOrWhiteSpace(employer.EmployerPayeReferenceNumber))
            {
                missing.AppendLine("PAYE reference");
            }

            if (string.IsNullOrWhiteSpace(employer.AccountsOfficeReference))
            {
                missing.AppendLine("Accounts Office reference");
            }

            if (submission.IsCisSubmission() && string.IsNullOrWhiteSpace(employer.Utr))
            {
                missing.AppendLine("Unique Taxpayer Reference (UTR)");
            }

            if (string.IsNullOrWhiteSpace(employer.HmrcSenderId) || string.IsNullOrWhiteSpace(employer.HmrcPassword))
            {
                missing.AppendLine("HMRC Government Gateway user ID and password");
            }

            return new Dictionary<string, object>
            {
                { "employerDataMissing", missing.Length > 0 },
                { "missingEmployerInformation", missing.ToString() }
            };
        }
    }
}
