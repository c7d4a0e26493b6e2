using System;
using System.Linq;
using System.Xml.Linq;
using Belvovan.UK.Workings;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    public static partial class Gateway
    {
        /// <summary>
        /// The Employer Payment Summary (EPS) of the tax year: what the employer recovers from the
        /// tax authority (statutory pay, its NIC compensation, CIS deductions suffered), the
        /// apprenticeship levy due, the periods with no payments or of inactivity, the bank account
        /// for repayments and whether it is the year's final submission.
        /// </summary>
        public static class Eps
        {
            private static readonly XNamespace Ns = "http://www.govtalk.gov.uk/taxation/PAYE/RTI/EmployerPaymentSummary/25-26/1";

            /// <summary>
            /// Makes the EPS as a submission of the file, ready to send. Sections are left out where
            /// their payment is null, their dates are DateTimeUtilities.UtcMinValue, the employment
            /// allowance answer is null, the sector is None or the bank account is null. The
            /// submission keeps the period end dates of the two payments in its attributes
            /// (HmrcPeriodEndDate, ApprenticeshipLevyHmrcPeriodEndDate), where HmrcUI looks for an
            /// EPS already made for a month.
            /// </summary>
            public static GatewaySubmission Create(Entities entities, HmrcPayment recoverableAmountsPayment, HmrcPayment apprenticeshipLevyPayment, DateTime noPaymentFromDate, DateTime noPaymentToDate, DateTime inactivityFromDate, DateTime inactivityToDate, bool? isClaimingEmploymentAllowance, StateAidSector stateAidSector, BankAccount bankAccount, bool isFinalSubmission)
            {
                Employer employer = entities.Employer;
                XNamespace ir = Ns;

                XElement eps = new XElement(ir + "EmployerPaymentSummary",
                    EmpRefs(ir, employer),
                    FromTo(ir + "NoPaymentDates", noPaymentFromDate, noPaymentToDate),
                    FromTo(ir + "PeriodOfInactivity", inactivityFromDate, inactivityToDate),
                    isClaimingEmploymentAllowance == null ? null : new XElement(ir + "EmpAllceInd", isClaimingEmploymentAllowance.Value ? "yes" : "no"),
                    stateAidSector == StateAidSector.None ? null : new XElement(ir + "DeMinimisStateAid", new XElement(ir + StateAidElementName(stateAidSector), "yes")));

                if (recoverableAmountsPayment != null)
                {
                    HmrcPayment[] yearToDate = GetYearToDate(entities, recoverableAmountsPayment);
                    eps.Add(new XElement(ir + "RecoverableAmountsYTD",
                        new XElement(ir + "TaxMonth", recoverableAmountsPayment.MonthNumber),
                        Amount(ir + "SMPRecovered", yearToDate.Sum(e => e.TotalStatutoryMaternityPayRecovered)),
                        Amount(ir + "SPPRecovered", yearToDate.Sum(e => e.TotalStatutoryPaternityPayRecovered)),
                        Amount(ir + "SAPRecovered", yearToDate.Sum(e => e.TotalStatutoryAdoptionPayRecovered)),
                        Amount(ir + "ShPPRecovered", yearToDate.Sum(e => e.TotalStatutorySharedParentalPayRecovered)),
                        Amount(ir + "SPBPRecovered", yearToDate.Sum(e => e.TotalStatutoryParentalBereavementPayRecovered)),
                        Amount(ir + "SNCPRecovered", yearToDate.Sum(e => e.TotalStatutoryNeonatalCarePayRecovered)),
                        Amount(ir + "NICCompensationOnSMP", yearToDate.Sum(e => e.TotalStatutoryMaternityPayNicCompensation)),
                        Amount(ir + "NICCompensationOnSPP", yearToDate.Sum(e => e.TotalStatutoryPaternityPayNicCompensation)),
                        Amount(ir + "NICCompensationOnSAP", yearToDate.Sum(e => e.TotalStatutoryAdoptionPayNicCompensation)),
                        Amount(ir + "NICCompensationOnShPP", yearToDate.Sum(e => e.TotalStatutorySharedParentalPayNicCompensation)),
                        Amount(ir + "NICCompensationOnSPBP", yearToDate.Sum(e => e.TotalStatutoryParentalBereavementPayNicCompensation)),
                        Amount(ir + "NICCompensationOnSNCP", yearToDate.Sum(e => e.TotalStatutoryNeonatalCarePayNicCompensation)),
                        Amount(ir + "CISDeductionsSuffered", yearToDate.Sum(e => e.DeductionsFromSubcontractors))));
                }

                if (apprenticeshipLevyPayment != null)
                {
                    eps.Add(new XElement(ir + "ApprenticeshipLevy",
                        Amount(ir + "LevyDueYTD", GetYearToDate(entities, apprenticeshipLevyPayment).Sum(e => e.TotalApprenticeshipLevy)),
                        new XElement(ir + "TaxMonth", apprenticeshipLevyPayment.MonthNumber),
                        Amount(ir + "AnnualAllce", apprenticeshipLevyPayment.AnnualApprenticeshipLevyAllowance)));
                }

                if (bankAccount != null)
                {
                    eps.Add(new XElement(ir + "Account",
                        new XElement(ir + "AccountHoldersName", bankAccount.AccountName),
                        new XElement(ir + "AccountNo", bankAccount.AccountNumber),
                        new XElement(ir + "SortCode", (bankAccount.SortCode ?? string.Empty).Replace("-", string.Empty).Replace(" ", string.Empty)),
                        string.IsNullOrEmpty(bankAccount.Reference) ? null : new XElement(ir + "BuildSocRef", bankAccount.Reference)));
                }

                eps.Add(new XElement(ir + "RelatedTaxYear", string.Format("{0:yy}-{1:yy}", Constants.StartOfPayrollCalendar, Constants.StartOfFollowingPayrollCalendar)));

                if (isFinalSubmission)
                {
                    eps.Add(new XElement(ir + "FinalSubmission", new XElement(ir + "ForYear", "yes")));
                }

                // The header's period end is the end of the tax year.
                GatewaySubmission submission = Add(entities, GatewaySubmissionType.Eps, "HMRC-PAYE-RTI-EPS", Ns, Constants.StartOfFollowingPayrollCalendar.AddDays(-1), eps);

                if (recoverableAmountsPayment != null)
                {
                    submission.SetAttribute("HmrcPeriodEndDate", recoverableAmountsPayment.PeriodEndDate);
                }

                if (apprenticeshipLevyPayment != null)
                {
                    submission.SetAttribute("ApprenticeshipLevyHmrcPeriodEndDate", apprenticeshipLevyPayment.PeriodEndDate);
                }

                return submission;
            }

            /// <summary>
            /// The figures are to date: the payments of the year up to and including this one.
            /// </summary>
            private static HmrcPayment[] GetYearToDate(Entities entities, HmrcPayment payment)
            {
                DateTime endDate = payment.PeriodEndDate;
                return entities.HmrcPayments.Where(e => e.PeriodEndDate <= endDate).ToArray();
            }

            private static XElement FromTo(XName name, DateTime fromDate, DateTime toDate)
            {
                if (fromDate == DateTimeUtilities.UtcMinValue || toDate == DateTimeUtilities.UtcMinValue)
                {
                    return null;
                }

                return new XElement(name, new XElement(name.Namespace + "From", fromDate.ToString("yyyy-MM-dd")), new XElement(name.Namespace + "To", toDate.ToString("yyyy-MM-dd")));
            }

            private static string StateAidElementName(StateAidSector sector)
            {
                switch (sector)
                {
                    case StateAidSector.Agriculture:
                        return "AgriState";
                    case StateAidSector.FisheriesAndAquaculture:
                        return "FisheriesState";
                    case StateAidSector.RoadTransport:
                        return "RoadTransState";
                    default:
                        return "IndustrialState";
                }
            }
        }
    }

    public partial class HmrcPayment
    {
        /// <summary>
        /// Whether the apprenticeship levy of the period has gone to HMRC in an accepted EPS, so its
        /// settings can no longer change.
        /// </summary>
        public bool IsApprenticeshipLevyLocked()
        {
            string attribute = "\"ApprenticeshipLevyHmrcPeriodEndDate\":" + PeriodEndDate.ToString("s");
            return Context.GatewaySubmissions.Any(e => e.Type == GatewaySubmissionType.Eps && e.Status == GatewaySubmissionStatus.Accepted && e.Attributes.Contains(attribute));
        }
    }
}
