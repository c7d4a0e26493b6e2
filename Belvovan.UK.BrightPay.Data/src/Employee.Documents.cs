using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// The employee's year-end and leaving figures (P45, P60) from the closed payslips, the lists of
    /// employees those forms are made for, and a made-up employee for trying the program out.
    /// </summary>
    public partial class Employee
    {
        private static readonly string[] RandomNames = { "Amelia", "Oliver", "Isla", "George", "Ava", "Harry", "Mia", "Jack", "Grace", "Noah", "Freya", "Leo", "Ruby", "Oscar", "Ella", "Arthur" };

        private static readonly string[] RandomSurnames = { "Smith", "Jones", "Taylor", "Brown", "Williams", "Wilson", "Johnson", "Davies", "Robinson", "Wright", "Thompson", "Evans", "Walker", "White", "Roberts", "Green" };

        /// <summary>
        /// A new employee of the file (added to it), paid by the file's first period type.
        /// </summary>
        public Employee(Entities context) : this()
        {
            PeriodType = context.PeriodTypes.OrderBy(e => e.Id).FirstOrDefault();
            context.Employees.AddObject(this);
        }

        /// <summary>
        /// The primary e-mail address, else the first one, else the employee's own address.
        /// </summary>
        public string PrimaryEmailAddressValue => EmailAddresses.OrderByDescending(e => e.IsPrimary).FirstOrDefault()?.Value ?? EmailAddress;

        /// <summary>
        /// The closed payslips, in period order.
        /// </summary>
        public List<Payslip> GetClosedPayslips()
        {
            return Payslips.Where(e => !e.IsOpen).OrderBy(e => e.Period.EndDate).ToList();
        }

        /// <summary>
        /// Whether a closed payslip of the tax year paid the employee anything.
        /// </summary>
        public bool IsPaidInTaxYear()
        {
            return Payslips.Any(e => !e.IsOpen && (e.GrossPay != 0m || e.NetPay != 0m));
        }

        /// <summary>
        /// Whether a P11D is made for the employee: a benefit taxed after the year end (not through
        /// the payroll); with isLeaversIncluded, leavers count too.
        /// </summary>
        public bool IsP11DApplicable(bool isLeaversIncluded)
        {
            return (isLeaversIncluded || !LeaveDate.HasValue) && Benefits.Any(e => e.TaxAccountingMethod == BenefitTaxAccountingMethod.P11d);
        }

        /// <summary>
        /// The employees a P45 is made for: the leavers with a closed payslip.
        /// </summary>
        public static IEnumerable<Employee> GetP45Employees(Entities context)
        {
            return context.Employees.Where(e => e.LeaveDate != null).ToList().Where(e => e.GetClosedPayslips().Any());
        }

        /// <summary>
        /// The employees a P60 is made for: those still employed at the end of the tax year with a
        /// closed payslip in it.
        /// </summary>
        public static IEnumerable<Employee> GetP60Employees(Entities context)
        {
            DateTime endOfYear = Constants.StartOfFollowingPayrollCalendar;
            return context.Employees.ToList().Where(e => (!e.LeaveDate.HasValue || e.LeaveDate.Value >= endOfYear) && e.GetClosedPayslips().Any());
        }

        /// <summary>
        /// The P45 figures as the P45 template's field map reads them: employer, employee, leaving
        /// date, the tax code and basis in force, the last period paid, the pay and tax to date (with
        /// the previous employment's, unless the code was operated week 1/month 1) and of this
        /// employment, and whether student loan deductions continue.
        /// </summary>
        public Dictionary<string, object> GetP45Dictionary()
        {
            Payslip last = GetClosedPayslips().LastOrDefault();
            Dictionary<string, object> p45 = GetFormHeader();
            p45["LeavingDate"] = LeaveDate;
            p45["StartDate"] = StartDate;
            p45["TaxCode"] = last?.TaxCode ?? TaxCode;
            p45["IsWeek1Month1"] = last?.IsPeriodOneBasis ?? IsPeriodOneBasis;
            p45["PeriodType"] = last?.Period.Type.Name;
            p45["PeriodNumber"] = last?.Period.Number;

            decimal thisEmploymentPay = Payslips.Where(e => !e.IsOpen).Sum(e => e.TaxablePay) + StartingCumulativeTaxablePay;
            decimal thisEmploymentTax = Payslips.Where(e => !e.IsOpen).Sum(e => e.Tax) + StartingCumulativeTax;
            bool isPreviousEmploymentIncluded = last != null && !last.IsPeriodOneBasis;
            p45["TotalPayToDate"] = isPreviousEmploymentIncluded ? thisEmploymentPay + last.PreviousEmploymentCumulativePay : thisEmploymentPay;
            p45["TotalTaxToDate"] = isPreviousEmploymentIncluded ? thisEmploymentTax + last.PreviousEmploymentCumulativeTax : thisEmploymentTax;
            p45["ThisEmploymentPay"] = thisEmploymentPay;
            p45["ThisEmploymentTax"] = thisEmploymentTax;
            p45["IsStudentLoanDeducted"] = (last?.StudentLoanPlan ?? StudentLoanPlan) != StudentLoanPlan.NotApplicable;
            p45["IsPostgraduateLoanDeducted"] = (last?.PostgraduateLoanPlan ?? PostgraduateLoanPlan) != PostgraduateLoanPlan.NotApplicable;
            return p45;
        }

        /// <summary>
        /// The P60 figures as the P60 template's field map reads them: employer, employee, the pay and
        /// tax of the previous employment, of this one and in total, the final tax code, the National
        /// Insurance earnings and contributions of each table letter, the loan deductions and the
        /// statutory payments of the year.
        /// </summary>
        public Dictionary<string, object> GetP60Dictionary()
        {
            List<Payslip> closed = GetClosedPayslips();
            Payslip last = closed.LastOrDefault();
            Dictionary<string, object> p60 = GetFormHeader();

            decimal previousPay = last?.PreviousEmploymentCumulativePay ?? PreviousEmploymentCumulativePay;
            decimal previousTax = last?.PreviousEmploymentCumulativeTax ?? PreviousEmploymentCumulativeTax;
            decimal pay = closed.Sum(e => e.TaxablePay) + StartingCumulativeTaxablePay;
            decimal tax = closed.Sum(e => e.Tax) + StartingCumulativeTax;
            p60["PreviousEmploymentPay"] = previousPay;
            p60["PreviousEmploymentTax"] = previousTax;
            p60["ThisEmploymentPay"] = pay;
            p60["ThisEmploymentTax"] = tax;
            p60["TotalPay"] = pay + previousPay;
            p60["TotalTax"] = tax + previousTax;
            p60["FinalTaxCode"] = last?.TaxCode ?? TaxCode;
            p60["IsWeek1Month1"] = last?.IsPeriodOneBasis ?? IsPeriodOneBasis;

            p60["NationalInsurance"] = closed.GroupBy(e => e.NationalInsuranceTable).OrderBy(e => e.Key.ToString()).Select(e => new Dictionary<string, object>
            {
                { "Table", e.Key.ToString() },
                { "EarningsToLel", e.Sum(f => f.EarningsToLel) },
                { "EarningsFromLelToPt", e.Sum(f => f.EarningsFromLelToPt) },
                { "EarningsFromPtToUel", e.Sum(f => f.EarningsFromPtToUel) },
                { "EmployeeContributions", e.Sum(f => f.EmployeeNIContributionMinusRefund) }
            }).ToList();

            p60["StudentLoanDeductions"] = closed.Sum(e => e.StudentLoanDeduction) + StartingCumulativeStudentLoanDeduction;
            p60["PostgraduateLoanDeductions"] = closed.Sum(e => e.PostgraduateLoanDeduction) + StartingCumulativePostgraduateLoanDeduction;
            p60["StatutoryMaternityPay"] = closed.Sum(e => e.StatutoryMaternityPayPayments.Sum(f => f.Amount)) + StartingCumulativeStatutoryMaternityPay;
            p60["StatutoryPaternityPay"] = closed.Sum(e => e.StatutoryPaternityPayPayments.Sum(f => f.Amount) + e.StatutoryPaternityPayForAdoptionPayments.Sum(f => f.Amount)) + StartingCumulativeStatutoryPaternityPay;
            p60["StatutoryAdoptionPay"] = closed.Sum(e => e.StatutoryAdoptionPayPayments.Sum(f => f.Amount)) + StartingCumulativeStatutoryAdoptionPay;
            p60["StatutorySharedParentalPay"] = closed.Sum(e => e.StatutorySharedParentalPayPayments.Sum(f => f.Amount)) + StartingCumulativeStatutorySharedParentalPay;
            p60["StatutoryParentalBereavementPay"] = closed.Sum(e => e.StatutoryParentalBereavementPayPayments.Sum(f => f.Amount)) + StartingCumulativeStatutoryParentalBereavementPay;
            p60["StatutoryNeonatalCarePay"] = closed.Sum(e => e.StatutoryNeonatalCarePayPayments.Sum(f => f.Amount)) + StartingCumulativeStatutoryNeonatalCarePay;
            return p60;
        }

        /// <summary>
        /// What the P45 and P60 both print: the tax year, the employer and the employee.
        /// </summary>
        private Dictionary<string, object> GetFormHeader()
        {
            Employer employer = Context?.Employer;
            return new Dictionary<string, object>
            {
                { "TaxYearEnding", Constants.StartOfFollowingPayrollCalendar.Year },
                { "EmployerName", employer?.Name },
                { "EmployerAddress", employer == null ? null : JoinAddress(employer.AddressLine1, employer.AddressLine2, employer.AddressLine3, employer.AddressLine4, employer.PostCode) },
                { "EmployerPayeOfficeNumber", employer?.EmployerPayeOfficeNumber },
                { "EmployerPayeReferenceNumber", employer?.EmployerPayeReferenceNumber },
                { "Title", Title },
                { "Name", Name },
                { "MiddleName", MiddleName },
                { "Surname", Surname },
                { "FullName", FullName },
                { "Address", JoinAddress(AddressLine1, AddressLine2, AddressLine3, AddressLine4, PostCode) },
                { "NationalInsuranceNumber", NationalInsuranceNumber },
                { "DateOfBirth", DateOfBirth },
                { "Gender", Gender.ToString() },
                { "WorksNumber", WorksNumber }
            };
        }

        private static string JoinAddress(params string[] lines)
        {
            return string.Join(", ", lines.Where(e => !string.IsNullOrWhiteSpace(e)));
        }

        /// <summary>
        /// Fills the employee with made-up but well-formed details for trying the program out: a
        /// name, date of birth, National Insurance number, address, start date, tax code, works number,
        /// the period type given (else the file's first) and a salary; the e-mail address follows the
        /// pattern ([first-name], [surname], [works-number]) when one is given.
        /// </summary>
        public void FillWithRandomData(Entities context, long? periodTypeId, string emailPattern)
        {
            Name = RandomNames[RandomDataUtilities.GetRandomInt32(0, RandomNames.Length)];
            Surname = RandomSurnames[RandomDataUtilities.GetRandomInt32(0, RandomSurnames.Length)];
            DateOfBirth = new DateTime(RandomDataUtilities.GetRandomInt32(1960, 2005), RandomDataUtilities.GetRandomInt32(1, 13), RandomDataUtilities.GetRandomInt32(1, 29), 0, 0, 0, DateTimeKind.Utc);
            // Prefixes starting with D, F, I, Q, U or V are never issued; "AB" is.
            NationalInsuranceNumber = string.Format("AB{0:000000}{1}", RandomDataUtilities.GetRandomInt32(0, 1000000), "ABCD"[RandomDataUtilities.GetRandomInt32(0, 4)]);
            AddressLine1 = RandomDataUtilities.GetRandomUkStreetAddress();
            string[] region = RandomDataUtilities.GetRandomLineInResourceFile("UkPostcodeRegions").Split(',');
            AddressLine2 = region.Length > 2 ? region[2] : null;
            PostCode = region[1] + RandomDataUtilities.GetRandomInt32(1, 19) + " " + RandomDataUtilities.GetRandomInt32(1, 9) + RandomDataUtilities.GetRandomLetter() + RandomDataUtilities.GetRandomLetter();
            StartDate = Constants.StartOfPayrollCalendar.AddDays(-RandomDataUtilities.GetRandomInt32(0, 3650));
            TaxCode = "1257L";
            WorksNumber = (context.Employees.Count() + 1).ToString();
            PeriodType = periodTypeId.HasValue ? context.PeriodTypes.First(e => e.Id == periodTypeId.Value) : context.PeriodTypes.OrderBy(e => e.Id).FirstOrDefault();
            PeriodRate = RandomDataUtilities.GetRandomInt32(1500, 5000);
            if (!string.IsNullOrWhiteSpace(emailPattern))
            {
                EmailAddress = emailPattern.Replace("[first-name]", Name).Replace("[surname]", Surname).Replace("[works-number]", WorksNumber).ToLowerInvariant();
            }
        }
    }
}
