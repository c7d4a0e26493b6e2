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
                entities.Payslips.AddObject(NewPayslip(entities.Employees.ToList().Single(e => e.Name == "Ann"), april, 100m, 11.50m));
                entities.Payslips.AddObject(NewPayslip(entities.Employees.ToList().Single(e => e.Name == "Tom"), april, 80m, 10.50m));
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
    

        [Fact]
        public void Ssp1FormAndP11FiguresOfAnEmployeeWithTheFinalisingInTheAuditLog()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd", AddressLine1 = "1 High Street", PostCode = "AB1 2CD", EmployerPayeOfficeNumber = "123", EmployerPayeReferenceNumber = "AB45678" },
                new[] { new Employee { Name = "Ann", Surname = "Walsh", NationalInsuranceNumber = "AB123456C", WorksNumber = "7", StartingCumulativeTaxablePay = 1000m, StartingCumulativeTax = 100m } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Employee ann = entities.Employees.Single();
                var type = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 };
                for (int month = 1; month <= 2; month++)
                {
                    Period period = new Period { Type = type, Number = month, StartDate = new DateTime(2025, 3 + month, 6, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 4 + month, 5, 0, 0, 0, DateTimeKind.Utc) };
                    Payslip payslip = new Payslip { Employee = ann, Period = period, IsOpen = true, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable };
                    payslip.PeriodPayments.Add(new PeriodPayment { Amount = 2500m });
                    payslip.StatutorySickPayPayments.Add(new StatutorySickPayPayment { Amount = 59.40m });
                    entities.Payslips.AddObject(payslip);
                    payslip.Calculate();
                }
                entities.SaveChanges();
                entities.Payslips.ToList().First(e => e.Period.Number == 1).IsOpen = false;
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Employee ann = entities.Employees.Single();
                var ssp1 = new Ssp1 { Employer = entities.Employer, Employee = ann, FirstDayOfSickness = new DateTime(2025, 5, 12, 0, 0, 0, DateTimeKind.Utc) };
                Assert.True(ssp1.IsNoReason());
                ssp1.IsEarningsBelowLowerEarningsLimit = true;
                Assert.False(ssp1.IsNoReason());
                var fields = ssp1.AsDictionary();
                Assert.Equal("Ann Walsh", fields["EmployeeName"]);
                Assert.Equal("123/AB45678", fields["PayeReference"]);
                Assert.Equal("1 High Street, AB1 2CD", fields["EmployerAddress"]);
                Assert.Equal("12/05/2025", fields["FirstDayOfSickness"]);
                Assert.Equal(true, fields["IsEarningsBelowLowerEarningsLimit"]);

                // The P11's year figures take the finalised month only, after the starting figures.
                Payslip month1 = ann.Payslips.Single(e => e.Period.Number == 1);
                ann.CalculateP14Values();
                Assert.Equal(59.40m, ann.P14_Ssp);
                Assert.Equal(1000m + month1.TaxablePay, ann.P14_TaxablePay);
                Assert.Equal(100m + month1.Tax, ann.P14_Tax);
                Assert.Equal(month1.FreePay, month1.CumulativeFreePay);
                Assert.Equal(2 * ann.Payslips.Single(e => e.Period.Number == 2).FreePay, ann.Payslips.Single(e => e.Period.Number == 2).CumulativeFreePay);
                var summary = ann.GetNationalInsuranceTableSummaries().Single();
                Assert.Equal(NationalInsuranceTable.A, summary.NationalInsuranceTable);
                Assert.Equal(month1.EmployeeNIContribution, summary.EmployeeContribution);

                var log = PayslipStateChange.SelectAll(ann).ToList();
                Assert.Single(log);
                Assert.Equal("Monthly 1", log[0].GetType().GetProperty("PeriodName").GetValue(log[0]));
                Assert.Equal(PayslipStateChangeType.Close, log[0].GetType().GetProperty("Type").GetValue(log[0]));
            }
        }
    }
}
