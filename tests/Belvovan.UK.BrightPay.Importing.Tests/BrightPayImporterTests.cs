using System;
using System.IO;
using System.Linq;
using System.Threading;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Importing;
using Xunit;

namespace Belvovan.UK.BrightPay.Importing.Tests
{
    public class BrightPayImporterTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public BrightPayImporterTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private static DateTime Utc(int year, int month, int day)
        {
            return new DateTime(year, month, day, 0, 0, 0, DateTimeKind.Utc);
        }

        /// <summary>
        /// Last year's data file: an employer, an employee with bank details, a leave year that does not start on
        /// its first day and two closed payslips (each paid to another account), and one who left last year.
        /// </summary>
        private static void WriteLastYearsFile(string path)
        {
            Entities.CreateDataFile(path, new Employer { Name = "Example Trading Ltd", EmployerPayeOfficeNumber = "123", EmployerPayeReferenceNumber = "AB456", IsBacsSubReferenceGenerated = true });
            using (Entities entities = Entities.FromFile(path))
            {
                Employee ann = new Employee
                {
                    Name = "Ann", Surname = "Walsh", NationalInsuranceNumber = "AB123456C", HasClosedPayslips = true,
                    PaymentMethod = PaymentMethod.CreditTransfer, PaymentBankSortCode = "11-11-11", PaymentBankAccountNumber = "11111111",
                    LeaveYearStartDay = 2, NumberOfAnnualLeaveDaysInYear = 20, NumberOfAnnualLeaveDaysInYear_Year2 = 25, NumberOfAnnualLeaveDaysFromPreviousYear_Year2 = 3
                };
                entities.Employees.AddObject(ann);
                entities.Employees.AddObject(new Employee { Name = "Tom", Surname = "Hayes", LeaveDate = Utc(2024, 12, 31) });
                PeriodType monthly = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 };
                foreach (int month in new[] { 2, 3 })
                {
                    Period period = new Period { Type = monthly, Number = month + 9, StartDate = Utc(2025, month, 6), EndDate = Utc(2025, month + 1, 5) };
                    entities.Payslips.AddObject(new Payslip
                    {
                        Employee = ann, Period = period, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A,
                        PaymentMethod = PaymentMethod.CreditTransfer, PaymentBankSortCode = month == 3 ? "33-33-33" : "22-22-22", PaymentBankAccountNumber = "33333333"
                    });
                }
                entities.SaveChanges();
            }
        }

        [Fact]
        public void LastYearsFileBecomesThisYearsWithTheLatestPayslipsBankDetailsAndLeaveYear()
        {
            string sourcePath = Path.Combine(_folder, "Example.bpuk24");
            WriteLastYearsFile(sourcePath);
            string importedPath = null, failure = null;
            var done = new ManualResetEvent(false);
            IImporter importer = Support.Importing.CreateImporterInstance("BrightPayImporter");
            importer.GetInputFilePaths = request => new[] { sourcePath };
            importer.GetOutputDirectoryPath = () => _folder;
            importer.OnProgress = progress => { };
            importer.OnFileImported = path => { importedPath = path; done.Set(); };
            importer.OnFailed = message => { failure = message; done.Set(); };
            importer.Import();

            Assert.True(done.WaitOne(TimeSpan.FromMinutes(2)));
            Assert.Null(failure);
            Assert.Equal(Path.Combine(_folder, "Example.bpuk18"), importedPath);
            using (Entities entities = Entities.FromFile(importedPath))
            {
                Assert.Equal("Example Trading Ltd", entities.Employer.Name);
                Assert.Equal("AB456", entities.Employer.EmployerPayeReferenceNumber);
                Assert.True(entities.Employer.IsBacsSubReferenceGenerated);
                Employee employee = entities.Employees.Single();
                Assert.Equal("Ann Walsh", employee.FullName);
                Assert.Equal("AB123456C", employee.NationalInsuranceNumber);
                Assert.Equal("33-33-33", employee.PaymentBankSortCode);
                Assert.Equal("33333333", employee.PaymentBankAccountNumber);
                Assert.Equal(25m, employee.NumberOfAnnualLeaveDaysInYear);
                Assert.Equal(3m, employee.NumberOfAnnualLeaveDaysFromPreviousYear);
                Assert.Empty(entities.Payslips);
            }
        }
    }
}
