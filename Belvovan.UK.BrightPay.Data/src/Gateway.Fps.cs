using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Belvovan.UK.Workings;
using WorkingsPeriodType = Belvovan.UK.Workings.PeriodType;

namespace Belvovan.UK.BrightPay.Data
{
    public static partial class Gateway
    {
        /// <summary>
        /// The Full Payment Submission (FPS) of a pay period: for each finalised payslip the
        /// employee's details, starting and leaving details, the payment with its figures in the
        /// period and to date, the National Insurance letters and figures, statutory pay and loans.
        /// </summary>
        public static class Fps
        {
            private static readonly XNamespace Ns = "http://www.govtalk.gov.uk/taxation/PAYE/RTI/FullPaymentSubmission/25-26/1";

            /// <summary>
            /// Makes the FPS of the given finalised payslips of one period as a submission of the
            /// file, ready to send. The submission keeps the period's Id in its attributes
            /// (PeriodId), where re-opening the period's payslips finds it.
            /// </summary>
            public static GatewaySubmission Create(Entities entities, Period period, IEnumerable<Payslip> payslips)
            {
                Employer employer = entities.Employer;
                XNamespace ir = Ns;

                XElement fps = new XElement(ir + "FullPaymentSubmission",
                    EmpRefs(ir, employer),
                    new XElement(ir + "RelatedTaxYear", string.Format("{0:yy}-{1:yy}", Constants.StartOfPayrollCalendar, Constants.StartOfFollowingPayrollCalendar)));

                foreach (Payslip payslip in payslips.Where(e => !e.IsOpen).OrderBy(e => e.Employee.Surname).ThenBy(e => e.Employee.Name))
                {
                    fps.Add(EmployeeElement(ir, payslip));
                }

                // No PeriodEnd: the RTI section describes an FPS by the number of its employees.
                GatewaySubmission submission = Add(entities, GatewaySubmissionType.Fps, "HMRC-PAYE-RTI-FPS", Ns, null, fps);
                submission.SetAttribute("PeriodId", period.Id);
                return submission;
            }

            private static XElement EmployeeElement(XNamespace ir, Payslip payslip)
            {
                Employee employee = payslip.Employee;
                Period period = payslip.Period;
                DateTime payDate = payslip.PayDate ?? period.EndDate;
                // The employee's payslips to date: the finalised ones up to this period's.
                List<Payslip> toDate = employee.Payslips.Where(e => e == payslip || (!e.IsOpen && e.Period.EndDate <= period.EndDate)).ToList();
                bool isStarter = employee.StartDate >= Constants.StartOfPayrollCalendar && !toDate.Any(e => e != payslip);
                string payId = string.IsNullOrEmpty(employee.FpsPayrollId) ? null : employee.FpsPayrollId;
                bool isPayIdChanged = employee.FpsPayrollIdChange == FpsPayrollIdChange.Forced || (!string.IsNullOrEmpty(employee.LastUsedFpsPayrollId) && employee.LastUsedFpsPayrollId != employee.FpsPayrollId);
                string oldPayId = employee.OldFpsPayrollId ?? employee.LastUsedFpsPayrollId;

                XElement element = new XElement(ir + "Employee",
                    new XElement(ir + "EmployeeDetails",
                        Optional(ir + "NINO", employee.NationalInsuranceNumber?.Replace(" ", string.Empty)),
                        new XElement(ir + "Name", Optional(ir + "Ttl", employee.Title), Optional(ir + "Fore", employee.Name), Optional(ir + "Fore", employee.MiddleName), new XElement(ir + "Sur", employee.Surname)),
                        string.IsNullOrWhiteSpace(employee.AddressLine1) ? null : new XElement(ir + "Address",
                            new[] { employee.AddressLine1, employee.AddressLine2, employee.AddressLine3, employee.AddressLine4 }.Select(e => Optional(ir + "Line", e)),
                            Optional(ir + "UKPostcode", employee.PostCode)),
                        employee.DateOfBirth == null ? null : new XElement(ir + "BirthDate", employee.DateOfBirth.Value.ToString("yyyy-MM-dd")),
                        new XElement(ir + "Gender", employee.Gender == Gender.Female ? "F" : "M")),
                    new XElement(ir + "Employment",
                        payslip.IsDirector ? new XElement(ir + "DirectorsNIC", employee.IsUsingAlternateDirectorNICalculation ? "AL" : "AN") : null,
                        isStarter ? new XElement(ir + "Starter",
                            new XElement(ir + "StartDate", employee.StartDate.Value.ToString("yyyy-MM-dd")),
                            Optional(ir + "StartDec", StartDeclaration(employee.StarterDeclaration))) : null,
                        Optional(ir + "PayId", payId),
                        isPayIdChanged ? new XElement(ir + "PayIdChgd", new XElement(ir + "PayrollIdChangedIndicator", "yes"), Optional(ir + "OldPayrollId", oldPayId)) : null,
                        payslip.IsIrregularPaymentPattern ? new XElement(ir + "IrrEmp", "yes") : null,
                        employee.LeaveDate != null && employee.LeaveDate <= period.EndDate ? new XElement(ir + "LeavingDate", employee.LeaveDate.Value.ToString("yyyy-MM-dd")) : null,
                        new XElement(ir + "FiguresToDate",
                            Amount(ir + "TaxablePay", payslip.CumulativeTaxablePay - payslip.PreviousEmploymentCumulativePay),
                            Amount(ir + "TotalTax", payslip.CumulativeTax - payslip.PreviousEmploymentCumulativeTax),
                            payslip.StudentLoanPlan == StudentLoanPlan.NotApplicable ? null : Amount(ir + "StudentLoansTD", toDate.Sum(e => e.StudentLoanDeduction) + employee.StartingCumulativeStudentLoanDeduction),
                            payslip.PostgraduateLoanPlan == PostgraduateLoanPlan.NotApplicable ? null : Amount(ir + "PostgradLoansTD", toDate.Sum(e => e.PostgraduateLoanDeduction) + employee.StartingCumulativePostgraduateLoanDeduction),
                            StatutoryAmount(ir + "SMPYTD", toDate.Sum(e => e.StatutoryMaternityPayPayments.Sum(f => f.Amount)) + employee.StartingCumulativeStatutoryMaternityPay),
                            StatutoryAmount(ir + "SPPYTD", toDate.Sum(e => e.StatutoryPaternityPayPayments.Sum(f => f.Amount) + e.StatutoryPaternityPayForAdoptionPayments.Sum(f => f.Amount)) + employee.StartingCumulativeStatutoryPaternityPay),
                            StatutoryAmount(ir + "SAPYTD", toDate.Sum(e => e.StatutoryAdoptionPayPayments.Sum(f => f.Amount)) + employee.StartingCumulativeStatutoryAdoptionPay),
                            StatutoryAmount(ir + "ShPPYTD", toDate.Sum(e => e.StatutorySharedParentalPayPayments.Sum(f => f.Amount)) + employee.StartingCumulativeStatutorySharedParentalPay),
                            StatutoryAmount(ir + "SPBPYTD", toDate.Sum(e => e.StatutoryParentalBereavementPayPayments.Sum(f => f.Amount)) + employee.StartingCumulativeStatutoryParentalBereavementPay),
                            StatutoryAmount(ir + "SNCPYTD", toDate.Sum(e => e.StatutoryNeonatalCarePayPayments.Sum(f => f.Amount)) + employee.StartingCumulativeStatutoryNeonatalCarePay)),
                        new XElement(ir + "Payment",
                            new XElement(ir + "PayFreq", PaymentFrequency(payslip)),
                            new XElement(ir + "PmtDate", payDate.ToString("yyyy-MM-dd")),
                            IsWeekly(period.Type.PayrollPeriodType)
                                ? new XElement(ir + "WeekNo", (payDate - Constants.StartOfPayrollCalendar).Days / 7 + 1)
                                : new XElement(ir + "MonthNo", (payDate.Year - Constants.StartOfPayrollCalendar.Year) * 12 + payDate.Month - Constants.StartOfPayrollCalendar.Month + (payDate.Day >= Constants.StartOfPayrollCalendar.Day ? 1 : 0)),
                            new XElement(ir + "PeriodsCovered", 1),
                            new XElement(ir + "HoursWorked", payslip.HoursWorkedStatus == 0 ? "E" : ((char)('A' + (int)payslip.HoursWorkedStatus - 1)).ToString()),
                            new XElement(ir + "TaxCode", payslip.IsPeriodOneBasis ? new XAttribute("BasisNonCumulative", "yes") : null, payslip.TaxCode),
                            Amount(ir + "TaxablePay", payslip.TaxablePay),
                            payslip.StudentLoanPlan == StudentLoanPlan.NotApplicable ? null : new XElement(ir + "StudentLoanRecovered", new XAttribute("PlanType", StudentLoanPlanType(payslip.StudentLoanPlan)), Gateway.Amount(payslip.StudentLoanDeduction)),
                            payslip.PostgraduateLoanPlan == PostgraduateLoanPlan.NotApplicable ? null : Amount(ir + "PostgradLoanRecovered", payslip.PostgraduateLoanDeduction),
                            Amount(ir + "TaxDeductedOrRefunded", payslip.Tax))));

                // One set of letter and figures for each table the employee's payslips to date were on.
                XElement employment = element.Element(ir + "Employment");
                foreach (var table in toDate.GroupBy(e => e.NationalInsuranceTable).OrderBy(e => e.Key.ToString()))
                {
                    Payslip inPeriod = table.Contains(payslip) ? payslip : null;
                    employment.Add(new XElement(ir + "NIlettersAndValues",
                        new XElement(ir + "NIletter", table.Key.ToString()),
                        Amount(ir + "GrossEarningsForNICsInPd", inPeriod?.NicablePay ?? 0m),
                        Amount(ir + "GrossEarningsForNICsYTD", table.Sum(e => e.NicablePay)),
                        Amount(ir + "AtLELYTD", table.Sum(e => e.EarningsToLel)),
                        Amount(ir + "LELtoPTYTD", table.Sum(e => e.EarningsFromLelToPt)),
                        Amount(ir + "PTtoUELYTD", table.Sum(e => e.EarningsFromPtToUel)),
                        Amount(ir + "TotalEmpNICInPd", inPeriod?.EmployerNIContribution ?? 0m),
                        Amount(ir + "TotalEmpNICYTD", table.Sum(e => e.EmployerNIContribution)),
                        Amount(ir + "EmpeeContribnsInPd", inPeriod?.EmployeeNIContributionMinusRefund ?? 0m),
                        Amount(ir + "EmpeeContribnsYTD", table.Sum(e => e.EmployeeNIContributionMinusRefund))));
                }

                // The payroll ID now sent is the one a later change is told from; a forced
                // indicator goes on this FPS only.
                employee.LastUsedFpsPayrollId = payId;
                employee.FpsPayrollIdChange = FpsPayrollIdChange.Auto;
                return element;
            }

            /// <summary>
            /// The payslip's or else the employee's FPS payment frequency where one is set, else the
            /// one of the period's type: W1, W2, W4, M1, M3 or MA.
            /// </summary>
            private static string PaymentFrequency(Payslip payslip)
            {
                string frequency = payslip.FpsPaymentFrequency ?? payslip.Employee.FpsPaymentFrequency;
                if (!string.IsNullOrEmpty(frequency))
                {
                    return frequency;
                }

                switch (payslip.Period.Type.PayrollPeriodType)
                {
                    case WorkingsPeriodType.Week:
                        return "W1";
                    case WorkingsPeriodType.Fortnight:
                        return "W2";
                    case WorkingsPeriodType.FourWeek:
                        return "W4";
                    case WorkingsPeriodType.Quarter:
                        return "M3";
                    case WorkingsPeriodType.TwelveMonth:
                        return "MA";
                    default:
                        return "M1";
                }
            }

            private static bool IsWeekly(WorkingsPeriodType periodType)
            {
                return periodType == WorkingsPeriodType.Week || periodType == WorkingsPeriodType.Fortnight || periodType == WorkingsPeriodType.FourWeek;
            }

            private static string StartDeclaration(StarterDeclaration? declaration)
            {
                switch (declaration)
                {
                    case StarterDeclaration.FirstJobInTaxYear:
                        return "A";
                    case StarterDeclaration.OnlyJob:
                        return "B";
                    case StarterDeclaration.AdditionalJob:
                        return "C";
                    default:
                        return null;
                }
            }

            private static string StudentLoanPlanType(StudentLoanPlan plan)
            {
                return plan == StudentLoanPlan.Plan1 ? "01" : plan == StudentLoanPlan.Plan2 ? "02" : "04";
            }

            /// <summary>
            /// A statutory pay to date goes in only where some was paid.
            /// </summary>
            private static XElement StatutoryAmount(XName name, decimal amount)
            {
                return amount == 0m ? null : Amount(name, amount);
            }
        }
    }

    public partial class Period
    {
        /// <summary>
        /// Makes the FPS of payslips of the period just finalised, as closing's FPS action says:
        /// always with isIncluded true, never with false; with null (automatic), none for fast
        /// forwarded payslips (reported before) and the zero payments of employees excluded from
        /// the FPS if paid nothing are left out. Returns null where no FPS is made.
        /// </summary>
        public GatewaySubmission CreateFps(IEnumerable<Payslip> payslips, bool? isIncluded, ClosePayslipsAction action)
        {
            List<Payslip> reported = payslips.Where(e => !e.IsOpen && e.Period == this).ToList();
            if (isIncluded == null)
            {
                reported = action == ClosePayslipsAction.FastForward ? new List<Payslip>() : reported.Where(e => !(e.IsExcludedFromFpsIfZeroPay && e.IsZeroSource())).ToList();
            }

            if (isIncluded == false || reported.Count == 0)
            {
                return null;
            }

            return Gateway.Fps.Create(Entities.GetContext(this), this, reported);
        }

        /// <summary>
        /// Re-opens the given finalised payslips of the period, each the employee's latest: it
        /// stays marked as finalised up to its period, so it can be finalised again. Once none of
        /// the period's payslips is finalised, the period's FPS submissions are deleted.
        /// </summary>
        public void OpenPayslips(IEnumerable<Payslip> payslips)
        {
            foreach (Payslip payslip in payslips.Where(e => !e.IsOpen && e.Period == this && e == e.Employee.GetMostRecentlyClosedPayslip()).ToList())
            {
                payslip.PreviouslyFinalisedToDate = EndDate;
                payslip.IsOpen = true;
            }

            NumberOfClosedPayslips = Payslips.Count(e => !e.IsOpen);
            if (NumberOfClosedPayslips > 0)
            {
                return;
            }

            Entities context = Entities.GetContext(this);
            foreach (GatewaySubmission submission in context.GatewaySubmissions.Where(e => e.Type == GatewaySubmissionType.Fps).ToList().Where(e => Convert.ToInt64(e.GetAttribute("PeriodId")) == Id))
            {
                submission.Delete();
            }
        }
    }
}
