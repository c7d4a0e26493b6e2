using System;
using System.Linq;
using Xunit;

namespace Belvovan.IE.Workings.Tests
{
    public class WorkingsRulesTests
    {
        static DateTime Date(int year, int month, int day) => new DateTime(year, month, day, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// 2026 tax weeks count in sevens from Thursday 1 January, so 8 January starts week 2 and
        /// 31 December is the single day of week 53; months follow the calendar.
        /// </summary>
        [Fact]
        public void TaxPeriodsCountFromFirstOfJanuary()
        {
            Assert.Equal(1, Constants.GetTaxWeekNumber(Date(2026, 1, 7)));
            Assert.Equal(2, Constants.GetTaxWeekNumber(Date(2026, 1, 8)));
            Assert.Equal(53, Constants.GetTaxWeekNumber(Date(2026, 12, 31)));
            Assert.Equal(3, Constants.GetTaxMonthNumber(Date(2026, 3, 31)));
            Assert.Throws<Exception>(() => Constants.GetTaxWeekNumber(Date(2027, 1, 1)));

            // Fortnight 3 is weeks 5 and 6: 29 January to 11 February.
            Assert.Equal(Date(2026, 1, 29), Constants.GetTaxPeriodStartDate(PeriodType.Fortnight, 3));
            Assert.Equal(Date(2026, 2, 11), Constants.GetTaxPeriodEndDate(PeriodType.Fortnight, 3));
            Assert.Equal(Date(2026, 2, 28), Constants.GetTaxPeriodEndDate(PeriodType.Month, 2));
            // Week 53 would run to 6 January 2027 and is cut back to the year end unless asked not to.
            Assert.Equal(Date(2026, 12, 31), Constants.GetTaxPeriodEndDate(PeriodType.Week, 53));
            Assert.Equal(Date(2027, 1, 6), Constants.GetTaxPeriodEndDate(PeriodType.Week, 53, false));

            var period = TaxPeriod.FromDate(PeriodType.Week, Date(2026, 1, 10));
            Assert.Equal(2, period.Number);
            Assert.Equal(Date(2026, 1, 8), period.StartDate);
            Assert.Equal(Date(2026, 1, 14), period.EndDate);
            // A date in another year lands in that year's own periods.
            Assert.Equal(Date(2025, 3, 1), TaxPeriod.FromDate(PeriodType.Month, Date(2025, 3, 15)).StartDate);
        }

        /// <summary>
        /// Constants.Prsi: class A subclass AX charges the employee 4.2% until 30 September 2026
        /// and 4.35% from 1 October; the previous subclass of AL skips AX (IsSkippedAsPrevious) to
        /// the 38–352 A0 band; a community employment participant (class AC) has subclasses A8 and A9.
        /// </summary>
        [Fact]
        public void PrsiSubclassesAreLookedUpByNameClassAndPayDate()
        {
            var ax = Constants.Prsi.GetSubclass("AX", Date(2026, 9, 30));
            Assert.Equal(0.042M, ax.EmployeeRates[PeriodTypeBasis.Week].Single().Rate);
            Assert.Equal(0.0435M, Constants.Prsi.GetSubclass("AX", Date(2026, 10, 1)).EmployeeRates[PeriodTypeBasis.Week].Single().Rate);

            var al = Constants.Prsi.GetSubclass("AL", Date(2026, 3, 1));
            var previous = Constants.Prsi.GetPreviousSubclass(al, Date(2026, 3, 1));
            Assert.Equal("A0", previous.FullName);
            Assert.Equal(38M, previous.GetBand(PeriodTypeBasis.Week).LowerLimit);

            Assert.Equal(new[] { "A8", "A9" }, Constants.Prsi.GetSubclasses(PrsiClass.AC, Date(2026, 3, 1)).Select(e => e.FullName));
            Assert.Null(Constants.Prsi.GetSubclass("Z9", Date(2026, 3, 1)));
        }

        /// <summary>
        /// IE29 AIBK 9311 5212 3456 78 is the published example Irish IBAN (bank AIBK, sort code
        /// 93-11-52, account 12345678); a five-digit sort code gives none.
        /// </summary>
        [Fact]
        public void IbanIsBuiltFromBankSortCodeAndAccount()
        {
            Assert.Equal("IE29AIBK93115212345678", Utilities.GetIban("aibk", "93-11-52", "1234 5678"));
            Assert.Null(Utilities.GetIban("AIBK", "93115", "12345678"));
        }

        /// <summary>
        /// 1234567T: digits weighted 8 to 2 from the left sum to 112, and 112 mod 23 = 20 is T;
        /// with the check letter A the number is invalid.
        /// </summary>
        [Fact]
        public void PpsNumberCheckLetterIsModulus23()
        {
            Assert.True(Validation.IsValidPpsNumber("1234567T"));
            Assert.False(Validation.IsValidPpsNumber("1234567A"));
        }
    }
}
