using System;
using System.IO;
using System.Linq;
using Belvovan.UK.BrightPay.Data.Documents;
using Xunit;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    public class PayrollDocumentTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        public void Dispose()
        {
            File.Delete(_filePath);
        }

        private static Payslip NewPayslip(Employee employee, Period period, decimal hours, decimal rate)
        {
            Payslip payslip = new Payslip { Employee = employee, Period = period, IsOpen = true, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable };
            payslip.HourlyPayments.Add(new HourlyPayment { Hours = hours, Rate = rate, Amount = hours * rate });
            return payslip;
        }

        [Fact]
        public void MinimumWageReportFailsTheEmployeePaidUnderTheRateOfTheirAge()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[]
            {
                new Employee { Name = "Ann", Surname = "Walsh", DateOfBirth = new DateTime(1990, 1, 1, 0, 0, 0, DateTimeKind.Utc) },
                new Employee { Name = "Tom", Surname = "Hayes", DateOfBirth = new DateTime(2006, 1, 1, 0, 0, 0, DateTimeKind.Utc) }
            });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Period april = new Period { Type = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 }, Number = 1, StartDate = new DateTime(2025, 4, 6, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 5, 5, 0, 0, 0, DateTimeKind.Utc) };
                // Ann (35) at 11.50 an hour is under the national living wage (12.21); Tom (19) at
                // 10.50 is above the 18-20 rate (10.00).
                entities.Payslips.AddObject(NewPayslip(entities.Employees.Single(e => e.Name == "Ann"), april, 100m, 11.50m));
                entities.Payslips.AddObject(NewPayslip(entities.Employees.Single(e => e.Name == "Tom"), april, 80m, 10.50m));
                foreach (Payslip payslip in entities.Local<Payslip>().ToList())
                {
                    payslip.Calculate();
                }
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Period april = entities.Payslips.First().Period;
                var records = april.GetMinimumWageReport(april.Payslips.OrderBy(e => e.Employee.Name)).ToList();
                Assert.Equal(new bool?[] { false, true }, records.Select(e => e.IsPass));
                Assert.Equal(11.50m, records[0].HourlyRate);
                Assert.Equal(12.21m, records[0].MinimumRequiredHourlyRate);
                Assert.Equal("National Minimum Wage (Age 18 to 20)", records[1].MinimumWageCategory);

                string text = new MinimumWageDocument(april, april.Payslips.OrderBy(e => e.Employee.Name)).GetXml();
                Assert.Contains("Example Trading Ltd", text);
                Assert.Contains("FAIL", text);
                Assert.Contains("PASS", text);
            }
        }
    }
}
