using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    public class AeContributionsFileTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);
        private readonly string _csvPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");

        public void Dispose()
        {
            File.Delete(_filePath);
            File.Delete(_csvPath);
        }

        [Fact]
        public void ContributionsFileOfTheClosedPayslipsIsWrittenInTheProvidersLayoutAndMarksThemSent()
        {
            CreateFileWithAprilClosed();

            using (Entities entities = Entities.FromFile(_filePath))
            {
                AeAccount account = entities.AeAccounts.Single();
                AeContributionsSubmission submission = account.GetContributionsSubmissions().Single();
                Assert.Equal(AeContributionsSubmissionStatus.CsvNoneCreated, submission.Status);
                Assert.Equal(198.40m, submission.TotalContributionAmount);

                submission.CreateCsvFile(_csvPath);
                string[] lines = File.ReadAllLines(_csvPath);
                Assert.Equal("H,EMP123,2025-04-06,2025-05-05,FL", lines[0]);
                Assert.StartsWith("Record Type,Title,Gender", lines[1]);
                Assert.Equal("D,,F,Ann,,Walsh,1990-01-01,AB123456C,7,,,,,,,,,,,,Staff,Eligible,2025-04-06,,,,3000.00,2480.00,74.40,124.00,,,", lines[2]);
                Assert.Equal("T,198.40", lines[3]);
                Assert.Equal(4, lines.Length);
                Assert.Equal(AeContributionsSubmissionStatus.CsvAllCreated, submission.Status);
                Assert.Equal(AeSubmissionStatus.Sent, submission.GetContributions().Single().SubmissionStatus);
                entities.SaveChanges();

                account.Type = AeAccountType.LegalAndGeneral;
                submission.CreateCsvFile(_csvPath);
                lines = File.ReadAllLines(_csvPath);
                Assert.Equal(2, lines.Length);
                Assert.StartsWith("NI number,Surname,Forename,Member's regular contribution amount", lines[0]);
                Assert.Equal("AB123456C,Walsh,Ann,124.00,74.40,0.00,0.00,,,7,,", lines[1]);
            }
        }

        /// <summary>
        /// The earnings period a contributions submission's settings control applies (005
        /// AeEarningsPeriodSubmissionSettingsControl) is kept with the file and heads the provider's file.
        /// </summary>
        [Fact]
        public void AppliedEarningsPeriodIsSavedAndHeadsTheContributionsFile()
        {
            CreateFileWithAprilClosed();
            using (Entities entities = Entities.FromFile(_filePath))
            {
                AeContributionsSubmission submission = entities.AeAccounts.Single().GetContributionsSubmissions().Single();
                new AeEarningsPeriodSubmissionSettings(submission) { EarningsPeriodStartDate = new DateTime(2025, 4, 1), EarningsPeriodEndDate = new DateTime(2025, 4, 30) }.Apply(submission);
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                entities.AeAccounts.Single().GetContributionsSubmissions().Single().CreateCsvFile(_csvPath);
                Assert.Equal("H,EMP123,2025-04-01,2025-04-30,FL", File.ReadAllLines(_csvPath)[0]);
            }
        }

        /// <summary>
        /// A People's Pension account and April's closed payslips: Ann enrolled, Tom not.
        /// </summary>
        private void CreateFileWithAprilClosed()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" },
                new[] { new Employee { Name = "Ann", Surname = "Walsh", WorksNumber = "7", NationalInsuranceNumber = "AB 12 34 56 C", DateOfBirth = new DateTime(1990, 1, 1) }, new Employee { Name = "Tom", Surname = "Hayes", WorksNumber = "8" } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                AeAccount account = new AeAccount { Type = AeAccountType.PeoplesPension, Reference = "EMP123", SubmissionMethod = AeAccountSubmissionMethod.Csv };
                AeQualifyingScheme scheme = new AeQualifyingScheme { Name = "Staff" };
                account.Schemes.Add(scheme);
                entities.AeAccounts.AddObject(account);
                Period april = new Period { Type = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 }, Number = 1, StartDate = new DateTime(2025, 4, 6, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 5, 5, 0, 0, 0, DateTimeKind.Utc) };
                foreach (Employee employee in entities.Employees.ToList())
                {
                    Payslip payslip = new Payslip { Employee = employee, Period = april, IsOpen = true, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable, EmployeePensionablePay = 3000m };
                    payslip.PeriodPayments.Add(new PeriodPayment { Amount = 3000m });
                    entities.Payslips.AddObject(payslip);
                    if (employee.Name == "Ann")
                    {
                        new AeQualifyingSchemeDeduction(scheme, TaxReliefMethod.NetPayArrangement, payslip);
                        payslip.AeStatus = AeStatus.Enrolled;
                        payslip.AeEnrolment = new AeEnrolment { Employee = employee, Scheme = scheme, EnrolmentDate = april.StartDate };
                    }

                    payslip.Calculate();
                    payslip.IsOpen = false;
                }

                entities.SaveChanges();
            }
        }
    }
}
