using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    /// <summary>
    /// The average weekly earnings of a shared parental leave, as the employee calendar's shared
    /// parental leave control has the leave work them out when its dates change.
    /// </summary>
    public class SharedParentalLeaveTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        private static DateTime Date(int month, int day) => new DateTime(2025, month, day, 0, 0, 0, DateTimeKind.Utc);

        public void Dispose()
        {
            File.Delete(_filePath);
        }

        [Fact]
        public void AverageWeeklyEarningsAreTheMonthlyPayOfTheEightWeeksBeforeTheQualifyingWeek()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[] { new Employee { Name = "Ann", Surname = "Walsh" } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Employee employee = entities.Employees.Single();
                PeriodType monthly = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 };
                // Paid on 30 April, 30 May (the last pay date before the qualifying week ends on
                // 7 June) and 30 June (after it).
                foreach (int month in new[] { 4, 5, 6 })
                {
                    Period period = new Period { Type = monthly, Number = month - 3, StartDate = Date(month, 6), EndDate = Date(month + 1, 5) };
                    entities.Payslips.AddObject(new Payslip { Employee = employee, Period = period, PayDate = Date(month, 30), IsOpen = false, NicablePay = 3000m, TaxCode = "1257L" });
                }

                // Expected on Wednesday 17 September: the expected week starts on Sunday 14
                // September and the qualifying week 15 weeks before it, on 1 June.
                SharedParentalLeave leave = new SharedParentalLeave { ExpectedBirthDate = Date(9, 17) };
                employee.SharedParentalLeaves.Add(leave);
                leave.CalculateAverageWeeklyEarnings();

                Assert.Equal(Date(9, 14), leave.ExpectedWeekOfChildbirth);
                Assert.Equal(6000m / 2 * (12m / 52m), leave.AverageWeeklyEarnings);
            }
        }
    }
}
