using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    /// <summary>
    /// The employer's calendar (the month view of 005's EmployerCalendarControl): a month of days
    /// with the employees' leave (annual leave for half a day, parenting leave) and birthdays, the user's notes and the pay dates of the payslips.
    /// </summary>
    public class CalendarTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        private static DateTime Date(int month, int day) => new DateTime(2025, month, day, 0, 0, 0, DateTimeKind.Utc);

        public void Dispose()
        {
            File.Delete(_filePath);
        }

        [Fact]
        public void MonthShowsLeaveNotesBirthdaysAndPayDatesAsEvents()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[]
            {
                new Employee { Name = "Ann", Surname = "Walsh", DateOfBirth = new DateTime(1990, 5, 14, 0, 0, 0, DateTimeKind.Utc) },
                new Employee { Name = "Tom", Surname = "Byrne" }
            });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Employee tom = entities.Employees.ToList().Single(e => e.Name == "Tom");
                tom.Days.Add(new Day { Date = Date(5, 12), IsHolidayLeave = true, NumberOfDays = 0.5m });
                tom.Days.Add(new Day { Date = Date(5, 13), IsParentingLeave = true });
                Period period = new Period { Type = new PeriodType { Name = "Month", Basis = PeriodTypeBasis.Monthly, Length = 1 }, Number = 2, StartDate = Date(5, 6), EndDate = Date(6, 5) };
                entities.Payslips.AddObject(new Payslip { Employee = tom, Period = period, PayDate = Date(5, 30), TaxCode = "1257L" });
                entities.EmployerCalendarNotes.AddObject(new EmployerCalendarNote { Date = Date(5, 20), Content = "Send P11D reminders" });
                entities.SaveChanges();

                EmployerMonth month = new EmployerMonth(entities, 2025, 5, true, true);

                // May 2025 runs Thursday to Saturday: shown from Monday 28 April to Sunday 1 June.
                Assert.Equal(35, month.Days.Count);
                Assert.Equal(Date(4, 28), month.Days.First().Date);
                Assert.Equal(Date(6, 1), month.Days.Last().Date);
                Assert.Equal(new[] { "AnnualLeave:Tom Byrne" }, Events(month, 12));
                Assert.Equal("0.5 day", month.Days.Single(e => e.Date == Date(5, 12)).Events.Single().Subtitle);
                Assert.Equal(new[] { "ParentingLeave:Tom Byrne" }, Events(month, 13));
                Assert.Equal(new[] { "Birthday:Ann Walsh" }, Events(month, 14));
                Assert.Equal(new[] { "Reminder:Send P11D reminders" }, Events(month, 20));
                Assert.Equal(new[] { "Payroll:Month 2" }, Events(month, 30));
                Assert.Empty(month.Days.Where(e => e.Date.Month == 5 && new[] { 12, 13, 14, 20, 30 }.All(f => f != e.Date.Day)).SelectMany(e => e.Events));

                // A note added from the calendar shows once the days are refreshed, on the same day objects.
                EmployerDay day = entities.Employer.GetDay(entities, Date(5, 12));
                entities.EmployerCalendarNotes.AddObject(new EmployerCalendarNote { Date = Date(5, 12), Content = "Cover for Tom" });
                entities.SaveChanges();
                entities.Employer.RefreshDays(entities);
                Assert.Same(day, month.Days.Single(e => e.Date == Date(5, 12)));
                Assert.Equal(new[] { "Reminder:Cover for Tom", "AnnualLeave:Tom Byrne" }, Events(month, 12));
                Assert.NotNull(day.Events.First().Id);
            }
        }

        private static string[] Events(EmployerMonth month, int day)
        {
            return month.Days.Single(e => e.Date == Date(5, day)).Events.Select(e => e.Type + ":" + e.Title).ToArray();
        }
    }
}
