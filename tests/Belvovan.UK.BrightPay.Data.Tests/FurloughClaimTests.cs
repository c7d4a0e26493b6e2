using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Belvovan.UK.BrightPay.Data.Documents;
using Belvovan.Utilities;
using Xunit;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    public class FurloughClaimTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        public void Dispose()
        {
            File.Delete(_filePath);
        }

        private static DateTime Date(int month, int day) => new DateTime(2025, month, day, 0, 0, 0, DateTimeKind.Utc);

        [Fact]
        public void ClaimForAPeriodTakesEachEmployeesFurloughPayByDaysCappedForTheHoursFurloughed()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" },
                new[] { new Employee { Name = "Ann", Surname = "Walsh", NationalInsuranceNumber = "AB123456C" }, new Employee { Name = "Tom", Surname = "Hayes" }, new Employee { Name = "Joe", Surname = "Byrne" } },
                new[] { new AdditionType { Guid = Guid.NewGuid().ToString(), Name = "Furlough pay", IsPayeDeducted = true, IsNationalInsuranceDeducted = true } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Period may = new Period { Type = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 }, Number = 2, StartDate = Date(5, 6), EndDate = Date(6, 5) };
                foreach (Employee employee in entities.Employees.ToList().Where(e => e.Name != "Joe"))
                {
                    Payslip payslip = new Payslip { Employee = employee, Period = may, IsOpen = false, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable };
                    payslip.PeriodPayments.Add(new PeriodPayment { Amount = employee.Name == "Ann" ? 600m : 3100m });
                    if (employee.Name == "Ann")
                    {
                        new Addition(payslip, entities.AdditionTypes.Single(), 2400m);
                    }
                    entities.Payslips.AddObject(payslip);
                    payslip.Calculate();
                }
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                // As the claim window does: the methods, the claim dates, the employees paid in them.
                var claim = new CjrsClaim(entities);
                var methods = new ObservableCollection<CjrsFurloughPayCalculationMethod>();
                claim.PopulateDefaultCjrsFurloughPayCalculationMethods(entities, methods);
                Assert.Equal("Furlough pay", claim.DefaultFurloughPayCalculationMethod.Description);
                claim.PeriodStartDate = Date(5, 6);
                claim.PeriodEndDate = Date(5, 31);
                claim.DefaultFurloughStartDate = Date(5, 6);
                Assert.True(claim.IsPeriodInCalendarMonth());
                var list = new ObservableCollection<Selectable<Employee>>();
                claim.RefreshEmployees(entities, list);
                List<Employee> employees = list.Select(e => e.Item).OrderBy(e => e.Name).ToList();
                Assert.Equal(new[] { "Ann", "Tom" }, employees.Select(e => e.Name));

                Employee ann = employees[0], tom = employees[1];
                tom.CjrsEmployeeClaim.FurloughPayCalculationMethod = methods.OfType<CjrsFurloughPayGrossCalculationMethod>().Single();
                tom.CjrsEmployeeClaim.FurloughStartDate = Date(5, 21);
                foreach (Employee employee in employees)
                {
                    employee.CjrsEmployeeClaim.UpdateAndCalculate(claim);
                }

                // Ann: 26 of the period's 31 days of the 2,400 furlough addition (2,012.90), under
                // the cap for 26 days of May (2,096.77). Tom: 11 days of 3,100 gross (1,100.00),
                // over the cap for 11 days (887.10).
                Assert.Equal(2012.90m, ann.CjrsEmployeeClaim.ClaimableFurloughPay);
                Assert.Equal(1100m, tom.CjrsEmployeeClaim.FurloughPay);
                Assert.Equal(887.10m, tom.CjrsEmployeeClaim.ClaimableFurloughPay);

                // Ann worked half her usual hours: the cap halves (1,048.38).
                CjrsEmployeeClaimPayslipHours hours = ann.CjrsEmployeeClaim.PayslipHours.Values.Single();
                hours.UsualHours = 160m;
                hours.FurloughedHours = 80m;
                ann.CjrsEmployeeClaim.Calculate();
                claim.CalculateTotals(employees);
                Assert.Equal(1048.38m, ann.CjrsEmployeeClaim.ClaimableFurloughPay);
                Assert.Equal(0m, claim.TotalEmployerNic);
                Assert.Equal(1935.48m, claim.TotalClaim);

                Assert.Contains("\"Ann Walsh\",AB123456C,,06/05/2025,,2012.90,1048.38,0.00,0.00,0.00,1048.38", claim.GetCsv(entities, employees));
                Assert.Contains("1,935.48", new CjrsClaimReportDocument(entities, claim, employees).GetXml());
            }
        }
    

        [Fact]
        public void CoronavirusSspClaimTakesTheCoveredSickDaysOfThePaymentUpToTheFirstFourteen()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[] { new Employee { Name = "Ann", Surname = "Walsh" } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Employee ann = entities.Employees.Single();
                ann.SickLeaves.Add(new SickLeave { StartDate = new DateTime(2020, 4, 1, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2020, 4, 21, 0, 0, 0, DateTimeKind.Utc), IsCoronavirusRelated = true });
                Period april = new Period { Type = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 }, Number = 1, StartDate = new DateTime(2020, 4, 6, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2020, 5, 5, 0, 0, 0, DateTimeKind.Utc) };
                Payslip payslip = new Payslip { Employee = ann, Period = april, IsOpen = false, PayDate = new DateTime(2020, 4, 30, 0, 0, 0, DateTimeKind.Utc), TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable };
                payslip.StatutorySickPayPayments.Add(new StatutorySickPayPayment { Amount = 200m });
                entities.Payslips.AddObject(payslip);
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                // 16 sick days in the period (6 to 21 April); 5 covered days before it leave 9 of the 14.
                var claim = new CssprsEmployeeClaim(entities.Employees.Single());
                claim.Calculate(new DateTime(2020, 4, 1, 0, 0, 0, DateTimeKind.Utc), new DateTime(2020, 4, 30, 0, 0, 0, DateTimeKind.Utc));
                Assert.Equal(112.50m, claim.TotalClaim);
                entities.SickLeaves.Single().IsCoronavirusRelated = false;
                claim.Calculate(new DateTime(2020, 4, 1, 0, 0, 0, DateTimeKind.Utc), new DateTime(2020, 4, 30, 0, 0, 0, DateTimeKind.Utc));
                Assert.False(claim.HasClaim);
            }
        }
    }
}
