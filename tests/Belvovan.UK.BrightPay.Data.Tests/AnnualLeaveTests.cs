using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    /// <summary>
    /// An employee's annual leave entitlement as 005's AnnualLeaveEntitlementControl reads it, for leave
    /// years starting on 1 January: 2025 on a set number of days with days carried in, and 2026 on the
    /// working days of its weeks, carrying over what 2025 left.
    /// </summary>
    public class AnnualLeaveTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        private static DateTime Date(int year, int month, int day) => new DateTime(year, month, day, 0, 0, 0, DateTimeKind.Utc);

        public void Dispose()
        {
            File.Delete(_filePath);
        }

        [Fact]
        public void EntitlementOnTwoMethodsWithDaysTakenAndCarriedOver()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[]
            {
                new Employee
                {
                    Name = "Ann", Surname = "Walsh", IsMondayWorked = true, IsTuesdayWorked = true, IsWednesdayWorked = true, IsThursdayWorked = true, IsFridayWorked = true,
                    LeaveYearStartDay = Date(2026, 1, 1).Subtract(Date(2025, 4, 6)).Days + 1,
                    AnnualLeaveEntitlementCalculationMethod = AnnualLeaveEntitlementCalculationMethod.NumberOfAnnualLeaveDaysInYear, NumberOfAnnualLeaveDaysInYear = 28m,
                    IsAnnualLeaveCarriedOver = true, NumberOfAnnualLeaveDaysFromPreviousYear = 2m,
                    AnnualLeaveEntitlementCalculationMethod_Year2 = AnnualLeaveEntitlementCalculationMethod.NumberOfWorkingDays, AnnualLeaveWeeksAllowance_Year2 = 5.6m, IsAnnualLeaveCarriedOver_Year2 = true
                }
            });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Employee ann = entities.Employees.ToList().Single();
                foreach (DateTime date in new[] { Date(2025, 6, 2), Date(2025, 6, 3), Date(2025, 11, 14), Date(2026, 1, 9) })
                {
                    ann.Days.Add(new Day { Date = date, IsHolidayLeave = true, NumberOfDays = 1m });
                }

                ann.Days.Add(new Day { Date = Date(2026, 1, 13), IsSick = true, NumberOfDays = 1m });
                entities.SaveChanges();

                // 2025: 2 days carried in and 28 set, 2 taken by the end of June, 1 booked after.
                AnnualLeaveEntitlement june = ann.GetAnnualLeaveEntitlement(Date(2025, 6, 30), false, false);
                Assert.Equal(Date(2025, 1, 1), june.LeaveYearStartDate);
                Assert.Equal(30m, june.NumberOfDaysEntitled);
                Assert.Equal(2m, june.NumberOfDaysUsed);
                Assert.Equal(28m, june.NumberOfDaysRemaining);
                Assert.Equal(1m, june.NumberOfDaysBooked);
                Assert.Equal(Date(2025, 6, 3), june.AnnualLeaves.Single().EndDate);

                // 2026 carries over the 27 days 2025 left. Four weeks from 1 January hold 20 working
                // days, the sick day aside (the day of annual leave counts): 19 x 5.6 / 4 = 26.60.
                AnnualLeaveEntitlement january = ann.GetAnnualLeaveEntitlement(Date(2026, 1, 27), false, false);
                Assert.Equal(Date(2026, 1, 1), january.LeaveYearStartDate);
                Assert.Equal(27m + 26.6m, january.NumberOfDaysEntitled);
                Assert.Equal(1m, january.NumberOfDaysUsed);
                Assert.Equal(52.6m, january.NumberOfDaysRemaining);
                Assert.Equal("26.60", january.InstructionSet.Instructions.Single(e => e.Description == "Number of annual leave days accrued").Result.Value.ToString());
                Assert.Same(ann.GetAnnualLeaveSettings(Date(2026, 1, 27)), ann.GetAnnualLeaveSettings(Date(2026, 3, 1)));
                Assert.True(ann.GetAnnualLeaveSettings(Date(2026, 1, 27)).IsYear2);
            }
        }
    }
}
