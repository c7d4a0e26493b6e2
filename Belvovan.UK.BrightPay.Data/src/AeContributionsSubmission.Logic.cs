using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects.DataClasses;
using System.IO;
using System.Linq;
using System.Text;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    public partial class AeContributionsSubmission : EntityObject, IEntity, IWithAttributes, IIrrevertable, IHasCollectionTracking, IEntityWithContext
    {
        public AeContributionsSubmission()
        {
            ((IHasCollectionTracking)this).InitializeCollectionTracking();
        }

        public Entities Context { get; set; }

        public Dictionary<string, object> AttributesDictionary { get; set; }

        /// <summary>
        /// Raised when the provider's web service has answered one of the submission's requests.
        /// </summary>
        public event EventHandler<AeWebServiceResponseProcessedEventArgs> WebServiceResponseProcessed;

        internal void OnWebServiceResponseProcessed(AeWebServiceResponseProcessedEventArgs args)
        {
            WebServiceResponseProcessed?.Invoke(this, args);
        }

        void IHasCollectionTracking.InitializeCollectionTracking()
        {
            // Account is a navigation property and gets no ReportPropertyChanged of its own.
            AccountReference.AssociationChanged += (s, a) => OnPropertyChanged("Account");
        }

        /// <summary>
        /// The pay period submitted, or the tax week or month for a submission made by tax period.
        /// </summary>
        public IPeriod IPeriod
        {
            get
            {
                if (Period != null || TaxPeriodNumber == null)
                {
                    return Period;
                }

                return TaxPeriodTypeId == Data.TaxPeriodTypeId.Week ? (IPeriod)Entities.TaxWeeks[TaxPeriodNumber.Value - 1] : Entities.TaxMonths[TaxPeriodNumber.Value - 1];
            }
        }

        /// <summary>
        /// The closed payslips of the period that carry contributions to the account's schemes or an enrolment into one
        /// of them; for a tax period, those paid within it.
        /// </summary>
        public IEnumerable<Payslip> GetPayslips()
        {
            IEnumerable<Payslip> payslips;
            if (Period != null)
            {
                payslips = Period.Payslips;
            }
            else
            {
                DateTime startDate = IPeriod.StartDate;
                DateTime endDate = IPeriod.EndDate;
                payslips = Context.Payslips.Where(e => e.PayDate >= startDate && e.PayDate <= endDate).ToList();
            }

            return payslips.Where(e => !e.IsOpen && (e.AeQualifyingSchemeDeductions.Any(f => f.Scheme.AeAccountId == Account.Id) || e.AeEnrolment?.Scheme?.AeAccountId == Account.Id))
                .OrderBy(e => e.Employee.Surname).ThenBy(e => e.Employee.Name).ToList();
        }

        /// <summary>
        /// The employees' contributions in the submission.
        /// </summary>
        public IEnumerable<AeContribution> GetContributions()
        {
            return Contributions;
        }

        /// <summary>
        /// Whether payslips of the period are still open, so that the submission may not yet hold all its contributions.
        /// </summary>
        public bool IsPartSubmission()
        {
            if (Period != null)
            {
                return Period.Payslips.Any(e => e.IsOpen);
            }

            DateTime startDate = IPeriod.StartDate;
            DateTime endDate = IPeriod.EndDate;
            return Context.Payslips.Any(e => e.IsOpen && e.Period.EndDate >= startDate && e.Period.StartDate <= endDate);
        }

        public decimal EmployeeContributionAmount => GetDeductions().Sum(e => e.TotalEmployeeContributionAmount);

        public decimal EmployerContributionAmount => GetDeductions().Sum(e => e.TotalEmployerContributionAmount);

        public decimal TotalContributionAmount => GetDeductions().Sum(e => e.TotalContributionAmount);

        private IEnumerable<AeQualifyingSchemeDeduction> GetDeductions()
        {
            return GetPayslips().SelectMany(e => e.AeQualifyingSchemeDeductions.Where(f => f.Scheme.AeAccountId == Account.Id));
        }

        /// <summary>
        /// Gives each payslip of the submission its contribution record, then works out the submission's status from
        /// where those records stand.
        /// </summary>
        public void RefreshStatus()
        {
            foreach (Payslip payslip in GetPayslips().Where(e => e.AeContribution == null))
            {
                AeContribution contribution = new AeContribution { SubmissionStatus = AeSubmissionStatus.NotSent };
                (payslip.AeQualifyingSchemeDeductions.FirstOrDefault(e => e.Scheme.AeAccountId == Account.Id)?.Scheme ?? payslip.AeEnrolment.Scheme).Contributions.Add(contribution);
                payslip.AeContribution = contribution;
                Contributions.Add(contribution);
            }

            List<AeContribution> contributions = Contributions.ToList();
            int sent = contributions.Count(e => e.SubmissionStatus == AeSubmissionStatus.Sent || e.SubmissionStatus == AeSubmissionStatus.ManuallySent);
            if (!contributions.Any())
            {
                Status = AeContributionsSubmissionStatus.NotApplicable;
            }
            else if (Account.SubmissionMethod == AeAccountSubmissionMethod.Csv)
            {
                Status = sent == contributions.Count ? AeContributionsSubmissionStatus.CsvAllCreated : sent > 0 ? AeContributionsSubmissionStatus.CsvSomeCreated : AeContributionsSubmissionStatus.CsvNoneCreated;
            }
            else
            {
                Status = contributions.Any(e => e.SubmissionStatus == AeSubmissionStatus.Polling) ? AeContributionsSubmissionStatus.ApiSomePolling
                    : contributions.Any(e => e.SubmissionStatus == AeSubmissionStatus.Rejected) ? AeContributionsSubmissionStatus.ApiSomeRejected
                    : sent == contributions.Count ? AeContributionsSubmissionStatus.ApiAllSent
                    : sent > 0 ? AeContributionsSubmissionStatus.ApiSomeSent : AeContributionsSubmissionStatus.ApiNoneSent;
            }
        }

        /// <summary>
        /// Stops waiting for the provider: the latest exchange (or, when complete, every one) is closed and its
        /// contributions can be sent again.
        /// </summary>
        public void ResetContributionsRequest(bool complete)
        {
            foreach (AeWebServiceThread thread in WebServiceThreads.Reverse().Take(complete ? int.MaxValue : 1).ToList())
            {
                thread.Reset();
            }

            RefreshStatus();
        }

        /// <summary>
        /// Writes the contributions file of the account's provider to the path for the closed payslips of the period,
        /// and marks their contributions as sent.
        /// </summary>
        public void CreateCsvFile(string filePath)
        {
            RefreshStatus();
            List<Payslip> payslips = GetPayslips().ToList();
            StringBuilder sb = new StringBuilder();
            switch (Account.Type)
            {
                case AeAccountType.NestAe:
                    WriteNestCsv(sb, this, payslips, new AeEarningsPeriodSubmissionSettings(this));
                    break;
                case AeAccountType.NowPensions:
                    WriteNowPensionsCsv(sb, this, payslips);
                    break;
                case AeAccountType.Options:
                    WriteOptionsCsv(sb, this, payslips);
                    break;
                case AeAccountType.Penfold:
                    WritePenfoldCsv(sb, this, payslips);
                    break;
                case AeAccountType.PeoplesPension:
                    WritePeoplesPensionCsv(sb, this, payslips, new AeEarningsPeriodSubmissionSettings(this));
                    break;
                case AeAccountType.LegalAndGeneral:
                    WriteLegalAndGeneralCsv(sb, this, payslips);
                    break;
                case AeAccountType.RoyalLondon:
                    WriteRoyalLondonCsv(sb, this, payslips);
                    break;
                default:
                    throw new NotSupportedException($"{Account.Name} takes no contributions file.");
            }

            File.WriteAllText(filePath, sb.ToString());
            foreach (AeContribution contribution in payslips.Select(e => e.AeContribution).Distinct())
            {
                contribution.MarkSubmissionAsSent();
            }

            RefreshStatus();
        }

        /// <summary>
        /// The header, one or more rows per payslip, then the trailer with the number of payslips.
        /// </summary>
        private static void WriteNestCsv(StringBuilder sb, AeContributionsSubmission submission, IEnumerable<Payslip> payslips, AeEarningsPeriodSubmissionSettings settings)
        {
            sb.Append("H");
            sb.AppendFormat(",{0}", submission.Account.Reference);
            sb.AppendFormat(",{0}", "CS");
            sb.AppendFormat(",{0}", (settings.EarningsPeriodStartDate ?? submission.IPeriod.StartDate).ToString("yyyy-MM-dd"));
            sb.AppendFormat(",{0}", (settings.EarningsPeriodEndDate ?? submission.IPeriod.EndDate).ToString("yyyy-MM-dd"));
            foreach (Payslip payslip in payslips)
            {
                WriteNestCsvDetailsRecord(sb, submission, payslip);
            }

            WriteNestCsvTrailerRecord(sb, payslips);
        }

        // The project holds no Salvus column layout: CreateCsvFile takes Salvus as a provider with no contributions
        // file, so nothing calls WriteSalvusCsv and its records are not written.

        private static void WriteSalvusCsvHeaderRecordAssessment(StringBuilder sb) => throw new NotSupportedException("Salvus takes no contributions file.");

        private static void WriteSalvusCsvDetailsRecordAssessment(StringBuilder sb, AeContributionsSubmission submission, Payslip payslip) => throw new NotSupportedException("Salvus takes no contributions file.");

        private static void WriteSalvusCsvHeaderRecordSecureUpload(StringBuilder sb) => throw new NotSupportedException("Salvus takes no contributions file.");

        private static void WriteSalvusCsvDetailsRecordSecureUpload(StringBuilder sb, AeContributionsSubmission submission, Payslip payslip) => throw new NotSupportedException("Salvus takes no contributions file.");
    }
}
