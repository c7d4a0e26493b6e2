using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    /// <summary>
    /// The earnings period a contributions submission's settings control applies (005
    /// AeEarningsPeriodSubmissionSettingsControl) is kept with the file and reported in the provider's file.
    /// </summary>
    public class AeEarningsPeriodSettingsTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);
        private readonly string _csvPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");

        public void Dispose()
        {
            File.Delete(_filePath);
            File.Delete(_csvPath);
        }

        [Fact]
        public void AppliedEarningsPeriodIsSavedAndHeadsTheContributionsFile()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" },
                new[] { new Employee { Name = "Ann", Surname = "Walsh", WorksNumber = "7", NationalInsuranceNumber = "AB 12 34 56 C", DateOfBirth = new DateTime(1990, 1, 1) } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                AeAccount account = new AeAccount { Type = AeAccountType.PeoplesPension, Reference = "EMP123", SubmissionMethod = AeAccountSubmissionMethod.Csv };
                AeQualifyingScheme scheme = new AeQualifyingScheme { Name = "Staff" };
                account.Schemes.Add(scheme);
                entities.AeAccounts.AddObject(account);
                Period april = new Period { Type = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 }, Number = 1, StartDate = new DateTime(2025, 4, 6, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 5, 5, 0, 0, 0, DateTimeKind.Utc) };
                Employee employee = entities.Employees.Single();
                Payslip payslip = new Payslip { Employee = employee, Period = april, IsOpen = true, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable, EmployeePensionablePay = 3000m };
                payslip.PeriodPayments.Add(new PeriodPayment { Amount = 3000m });
                entities.Payslips.AddObject(payslip);
                new AeQualifyingSchemeDeduction(scheme, TaxReliefMethod.NetPayArrangement, payslip);
                payslip.AeStatus = AeStatus.Enrolled;
                payslip.AeEnrolment = new AeEnrolment { Employee = employee, Scheme = scheme, EnrolmentDate = april.StartDate };
                payslip.Calculate();
                payslip.IsOpen = false;
                entities.SaveChanges();

                AeContributionsSubmission submission = entities.AeAccounts.Single().GetContributionsSubmissions().Single();
                new AeEarningsPeriodSubmissionSettings(submission) { EarningsPeriodStartDate = new DateTime(2025, 4, 1), EarningsPeriodEndDate = new DateTime(2025, 4, 30) }.Apply(submission);
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                AeContributionsSubmission submission = entities.AeAccounts.Single().GetContributionsSubmissions().Single();
                submission.CreateCsvFile(_csvPath);
                Assert.Equal("H,EMP123,2025-04-01,2025-04-30,FL", File.ReadAllLines(_csvPath)[0]);
            }
        }
    }
}
