using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    public class PayScheduleSetUpTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        public void Dispose()
        {
            File.Delete(_filePath);
        }

        private static DateTime Utc(int year, int month, int day) => new DateTime(year, month, day, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Weeks ending on Fridays from 11 April 2025, paid a week later: 53 weeks start within the
        /// tax year, and the last two are paid in the following one.
        /// </summary>
        [Fact]
        public void ThePreviewListsEachPeriodStartingInTheTaxYearWithNoPayDateWherePaidInTheNext()
        {
            var weekly = new PeriodType { Name = "Weekly", Basis = PeriodTypeBasis.Weekly, Length = 1, FirstWeeklyPeriodEndDate = Utc(2025, 4, 11), PayDateOffsetRule = PayDateOffsetRule.DaysAfter, PayDateOffsetNumber = 7 };

            var previews = weekly.GetPeriodPreviews();

            Assert.Equal(53, previews.Count);
            Assert.Equal(Utc(2025, 4, 5), previews[0].StartDate);
            Assert.Equal(Utc(2025, 4, 18), previews[0].PayDate);
            Assert.Equal(Utc(2026, 4, 3), previews[50].PayDate);
            Assert.Equal(new[] { 52, 53 }, previews.Where(e => e.PayDate == null).Select(e => e.Number));
            Assert.Equal(Utc(2026, 4, 4), previews[52].StartDate);
        }

        /// <summary>
        /// A new file's monthly pay frequency set up: its first month opens the payslip of the
        /// employee paid monthly, with the employee's tax code and NI table; a starter added later
        /// gets one in the open period.
        /// </summary>
        [Fact]
        public void SettingUpAPayFrequencyOpensItsFirstPeriodsPayslips()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[] { new Employee { Name = "Ann", Surname = "Walsh", TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                PeriodType monthly = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 };
                entities.PeriodTypes.AddObject(monthly);
                entities.Employees.Single().PeriodType = monthly;
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                PeriodType monthly = entities.PeriodTypes.Single(e => e.Name == "Monthly");
                monthly.GuessFirstPeriodEndDate(entities);
                monthly.ApplySchedule();
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Payslip payslip = entities.Payslips.Single();
                Assert.True(payslip.IsOpen);
                Assert.Equal(1, payslip.Period.Number);
                Assert.Equal(Utc(2025, 4, 30), payslip.Period.EndDate);
                Assert.Equal("1257L", payslip.TaxCode);
                Assert.Equal(NationalInsuranceTable.A, payslip.NationalInsuranceTable);

                // A starter added later gets a payslip when the open period is shown, and only once.
                Employee tom = new Employee(entities) { Name = "Tom", Surname = "Hayes", TaxCode = "BR", PeriodType = payslip.Period.Type };
                Assert.Equal(1, payslip.Period.OpenFirstPayslips());
                Assert.Equal(0, payslip.Period.OpenFirstPayslips());
                Assert.Equal("BR", tom.Payslips.Single(e => e.IsOpen && e.Period == payslip.Period).TaxCode);
            }
        }

        /// <summary>
        /// A pay frequency whose first month is finalised is set up again to end its months on the
        /// 25th: only the open second month moves, starting after the first; a new pay frequency gets its first period.
        /// </summary>
        [Fact]
        public void ApplyingTheScheduleRedefinesThePeriodsWithNoFinalisedPayslipAndMakesTheFirst()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[] { new Employee { Name = "Ann", Surname = "Walsh" } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                PeriodType monthly = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1, FirstMonthlyPeriodEndDateRule = MonthlyPeriodEndDateRule.Relative_Day_End_0, FirstMonthlyPeriodEndDateMonth = 4, FirstMonthlyPeriodEndDateYear = 2025 };
                entities.PeriodTypes.AddObject(monthly);
                Assert.Equal(1, monthly.ApplySchedule().Number);
                Employee employee = entities.Employees.Single();
                employee.PeriodType = monthly;
                entities.Payslips.AddObject(new Payslip { Employee = employee, Period = monthly.GetOrCreatePeriod(1), IsOpen = false, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable });
                monthly.GetOrCreatePeriod(2);
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                PeriodType monthly = entities.PeriodTypes.Single(e => e.Name == "Monthly");
                monthly.FirstMonthlyPeriodEndDateRule = MonthlyPeriodEndDateRule.Absolute_Day_24;

                monthly.ApplySchedule();
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                var periods = entities.Periods.Where(e => e.Type.Name == "Monthly").OrderBy(e => e.Number).ToList();
                Assert.Equal(2, periods.Count);
                Assert.Equal(Utc(2025, 4, 30), periods[0].EndDate);
                Assert.Equal(Utc(2025, 5, 1), periods[1].StartDate);
                Assert.Equal(Utc(2025, 5, 25), periods[1].EndDate);
            }
        }
    }
}
