using System;
using System.Collections.Generic;
using System.Linq;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class AeAccount
    {
        /// <summary>
        /// Raised when the provider's web service has answered one of the account's requests.
        /// </summary>
        public event EventHandler<AeWebServiceResponseProcessedEventArgs> WebServiceResponseProcessed;

        internal void OnWebServiceResponseProcessed(AeWebServiceResponseProcessedEventArgs args)
        {
            WebServiceResponseProcessed?.Invoke(this, args);
        }

        /// <summary>
        /// The enrolments into the account's schemes.
        /// </summary>
        public IEnumerable<AeEnrolment> GetEnrolments()
        {
            return Schemes.SelectMany(e => e.Enrolments).ToList();
        }

        /// <summary>
        /// The account's contributions submissions, one made for each pay period whose closed payslips carry
        /// contributions to its schemes, each with its status brought up to date.
        /// </summary>
        public IEnumerable<AeContributionsSubmission> GetContributionsSubmissions()
        {
            long id = Id;
            foreach (Period period in Context.Periods.Where(e => e.Payslips.Any(f => !f.IsOpen && f.AeQualifyingSchemeDeductions.Any(g => g.Scheme.AeAccountId == id))).ToList())
            {
                if (!ContributionsSubmissions.Any(e => e.Period == period))
                {
                    ContributionsSubmissions.Add(new AeContributionsSubmission { Period = period });
                }
            }

            foreach (AeContributionsSubmission submission in ContributionsSubmissions)
            {
                submission.RefreshStatus();
            }

            return ContributionsSubmissions.ToList();
        }

        /// <summary>
        /// Works out how far the account's enrolments have reached the provider, and saves when asked.
        /// </summary>
        public void RefreshEnrolmentSubmissionStatus(bool isSaving)
        {
            List<AeEnrolment> enrolments = GetEnrolments().ToList();
            int sent = enrolments.Count(e => e.SubmissionStatus == AeSubmissionStatus.Sent || e.SubmissionStatus == AeSubmissionStatus.ManuallySent);
            if (!enrolments.Any())
            {
                EnrolmentSubmissionStatus = AeEnrolmentSubmissionStatus.NotApplicable;
            }
            else if (SubmissionMethod == AeAccountSubmissionMethod.Csv)
            {
                EnrolmentSubmissionStatus = sent == enrolments.Count ? AeEnrolmentSubmissionStatus.CsvAllCreated : sent > 0 ? AeEnrolmentSubmissionStatus.CsvSomeCreated : AeEnrolmentSubmissionStatus.CsvNoneCreated;
            }
            else
            {
                EnrolmentSubmissionStatus = enrolments.Any(e => e.SubmissionStatus == AeSubmissionStatus.Polling) ? AeEnrolmentSubmissionStatus.ApiSomePolling
                    : enrolments.Any(e => e.SubmissionStatus == AeSubmissionStatus.Rejected) ? AeEnrolmentSubmissionStatus.ApiSomeRejected
                    : sent == enrolments.Count ? AeEnrolmentSubmissionStatus.ApiAllSent
                    : sent > 0 ? AeEnrolmentSubmissionStatus.ApiSomeSent : AeEnrolmentSubmissionStatus.ApiNoneSent;
            }

            if (isSaving)
            {
                Context.SaveChanges();
            }
        }

        /// <summary>
        /// Stops waiting for the provider: the latest enrolment exchange (the last made) (or, when all, every one) is closed and its
        /// enrolments can be sent again.
        /// </summary>
        public void ResetEnrolmentRequest(bool all)
        {
            foreach (AeWebServiceThread thread in WebServiceThreads.Where(e => e.Type == AeWebServiceThreadType.EnrolmentSubmission).Reverse().Take(all ? int.MaxValue : 1).ToList())
            {
                thread.Reset();
            }

            RefreshEnrolmentSubmissionStatus(false);
        }

        /// <summary>
        /// The password of the provider's login, held for the session (as the user gives it).
        /// </summary>
        public string ApiPassword { get; set; }

        /// <summary>
        /// The names of the employer's payment sources with the provider, kept in the account's attributes.
        /// </summary>
        public List<string> GetPaymentSources()
        {
            object value = string.IsNullOrEmpty(Attributes) ? null : Belvovan.Utilities.CollectionUtilities.Deserialise(Attributes).TryGetValue("PaymentSources", out object names) ? names : null;
            return value == null ? new List<string>() : ((List<object>)value).Select(e => e.ToString()).ToList();
        }

        public void SetPaymentSources(List<string> names)
        {
            Dictionary<string, object> attributes = string.IsNullOrEmpty(Attributes) ? new Dictionary<string, object>() : Belvovan.Utilities.CollectionUtilities.Deserialise(Attributes);
            attributes["PaymentSources"] = names.Cast<object>().ToList();
            Attributes = Belvovan.Utilities.CollectionUtilities.Serialise(attributes);
        }
    }
}
