using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Belvovan.Utilities;
using Xunit;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    public class PayrollRunTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        public void Dispose()
        {
            File.Delete(_filePath);
        }

        private static DateTime Utc(int year, int month, int day) => new DateTime(year, month, day, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Monthly periods ending on the last day of the month, paid on the last week day on or
        /// before it: April ends on a Wednesday, May on a Saturday.
        /// </summary>
        [Fact]
        public void ClosingAPeriodsPayslipsPaysThemAndOpensTheNextPeriodsOnTheSchedulesPayDate()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[] { new Employee { Name = "Ann", Surname = "Walsh" } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                PeriodType monthly = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1, FirstMonthlyPeriodEndDateRule = MonthlyPeriodEndDateRule.Relative_Day_End_0, FirstMonthlyPeriodEndDateMonth = 4, FirstMonthlyPeriodEndDateYear = 2025, PayDateOffsetRule = PayDateOffsetRule.WeekDayOnOrBefore };
                entities.PeriodTypes.AddObject(monthly);
                Employee employee = entities.Employees.Single();
                employee.PeriodType = monthly;
                Payslip payslip = new Payslip { Employee = employee, Period = monthly.GetOrCreatePeriod(1), IsOpen = true, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable };
                payslip.PeriodPayments.Add(new PeriodPayment { Amount = 2500m, IsPayeDeducted = true, IsNationalInsuranceDeducted = true });
                payslip.Additions.Add(new Addition { Description = "Car allowance", Amount = 200m, IsPayeDeducted = true, IsNationalInsuranceDeducted = true, RepetitionMethod = RepetitionMethod.RepeatUntilManuallyRemoved });
                payslip.Additions.Add(new Addition { Description = "Bonus", Amount = 500m, IsPayeDeducted = true, IsNationalInsuranceDeducted = true, RepetitionMethod = RepetitionMethod.ThisPeriodOnly });
                entities.Payslips.AddObject(payslip);
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Period april = entities.Periods.Single();
                Assert.Equal(Utc(2025, 4, 1), april.StartDate);
                Assert.Equal(Utc(2025, 4, 30), april.GetEstimatedPayDate());
                var progress = new List<int>();
                april.FinalisationActivity += (s, a) => progress.Add(a.Item.ProgressPercent);

                april.ClosePayslips(april.Payslips.ToList(), april.GetEstimatedPayDate(), ClosePayslipsAction.Normal);
                entities.SaveChanges();

                Assert.Equal(new[] { 0, 100 }, progress);
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Employee employee = entities.Employees.Single();
                Payslip closed = employee.GetMostRecentlyClosedPayslip();
                Assert.Equal(Utc(2025, 4, 30), closed.PayDate);
                Assert.Equal(3200m, closed.GrossPay);
                Assert.Equal(1, closed.Period.NumberOfClosedPayslips);

                Payslip open = employee.GetOpenPayslip();
                Assert.Equal(2, open.Period.Number);
                Assert.Equal(Utc(2025, 5, 1), open.Period.StartDate);
                Assert.Equal(Utc(2025, 5, 31), open.Period.EndDate);
                Assert.Equal(Utc(2025, 5, 30), open.Period.GetEstimatedPayDate());
                Assert.Equal("1257L", open.TaxCode);
                Assert.Equal("Car allowance", open.Additions.Single().Description);
                Assert.Equal(2700m, open.GrossPay);
            }
        }

        [Theory]
        [InlineData(PayDateOffsetRule.WeekDaysAfter, 2, 2025, 5, 30, 2025, 6, 3)]
        [InlineData(PayDateOffsetRule.FridayOnOrBefore, 0, 2025, 5, 31, 2025, 5, 30)]
        [InlineData(PayDateOffsetRule.FridaysAfter, 2, 2025, 5, 30, 2025, 6, 13)]
        [InlineData(PayDateOffsetRule.MonthLastDay1, 0, 2025, 2, 10, 2025, 2, 27)]
        [InlineData(PayDateOffsetRule.FollowingMonthDay15, 0, 2025, 12, 31, 2026, 1, 15)]
        public void PayDateRulesCountFromThePeriodEndDate(PayDateOffsetRule rule, int number, int year, int month, int day, int payYear, int payMonth, int payDay)
        {
            Assert.Equal(Utc(payYear, payMonth, payDay), rule.GetPayDate(Utc(year, month, day), number));
        }

        [Theory]
        [InlineData(MonthlyPeriodEndDateRule.Relative_Weekday_End_1, 2025, 5, 29)]
        [InlineData(MonthlyPeriodEndDateRule.Relative_Weekday_Start_0, 2025, 11, 3)]
        [InlineData(MonthlyPeriodEndDateRule.Absolute_Day_24, 2025, 2, 25)]
        [InlineData(MonthlyPeriodEndDateRule.Relative_Friday_Start_2, 2025, 5, 16)]
        [InlineData(MonthlyPeriodEndDateRule.Relative_Friday_End_0, 2025, 5, 30)]
        public void MonthlyPeriodEndRulesPickTheirDayOfTheMonth(MonthlyPeriodEndDateRule rule, int year, int month, int day)
        {
            Assert.Equal(Utc(year, month, day), rule.ApplyTo(Utc(year, month, 1)));
        }

        /// <summary>
        /// Two subcontractors are paid monthly in every tax period, a third only in months 3 to 5.
        /// </summary>
        [Fact]
        public void CisStatementsOfATaxMonthAreTheFinalisedPaymentsAndOpenPayslipsCanBeZeroised()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Building Ltd", EmployerPayeOfficeNumber = "123", EmployerPayeReferenceNumber = "AB45678" }, new[]
            {
                new Subcontractor { Type = SubcontractorType.SoleTrader, Name = "Sean", Surname = "Kelly", Utr = "2345678901", TaxPaymentStatus = SubcontractorTaxPaymentStatus.Net, TaxPeriodTypeId = TaxPeriodTypeId.Month, PaymentScheduleType = SubcontractorPaymentScheduleType.AllTaxPeriods },
                new Subcontractor { Type = SubcontractorType.SoleTrader, Name = "Tom", Surname = "Hayes", Utr = "3456789012", TaxPaymentStatus = SubcontractorTaxPaymentStatus.Unmatched, TaxPeriodTypeId = TaxPeriodTypeId.Month, PaymentScheduleType = SubcontractorPaymentScheduleType.AllTaxPeriods },
                new Subcontractor { Type = SubcontractorType.SoleTrader, Name = "Liam", Surname = "Byrne", TaxPeriodTypeId = TaxPeriodTypeId.Month, PaymentScheduleType = SubcontractorPaymentScheduleType.RangeOfTaxPeriods, FromTaxPeriodNumber = 3, ToTaxPeriodNumber = 5 }
            });
            TaxMonth month1 = Entities.TaxMonths[0];

            using (Entities entities = Entities.FromFile(_filePath))
            {
                SubcontractorPayslip payslip = entities.Subcontractors.Single(e => e.Name == "Sean").CreatePayslip(month1);
                new PeriodPayment(payslip) { Amount = 1000m };
                payslip.CostOfMaterials = 100m;
                payslip.Calculate();
                payslip.IsOpen = false;
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                List<ISubcontractorPayslipDelegate> delegates = month1.GetSubcontractorPayslipDelegates(entities).ToList();
                Assert.Equal(new[] { "Sean Kelly", "Tom Hayes" }, delegates.Select(e => e.Subcontractor.FullName));
                Assert.False(month1.IsAllSubcontractorPayslipsFinalised(entities));

                Dictionary<string, object> statement = delegates.Where(e => !e.IsOpen && e.NetPay != 0).Single().Subcontractor.GetPayslip(month1).GetPrintablePayslip();
                Assert.Equal(180m, statement["CisDeduction"]);
                Assert.Equal(820m, statement["NetPay"]);

                SubcontractorPayslip open = ((SubcontractorPayslipDelegate)delegates.Single(e => e.IsOpen)).CreatePayslip();
                new PeriodPayment(open) { Amount = 500m };
                new PeriodPayment(open) { Amount = 250m };
                open.Calculate();
                Assert.Equal(225m, open.CisDeduction);
                Assert.False(new ZeroiseSubcontractorPayslipSettings().HasEffect());

                open.Zeroise(new ZeroiseSubcontractorPayslipSettings { IsPeriodPayZeroised = true });
                Assert.Equal(new[] { 0m, 0m }, open.PeriodPayments.Select(e => e.Amount));
                Assert.Equal(0m, open.CisDeduction);
                open.Zeroise(new ZeroiseSubcontractorPayslipSettings { IsPeriodPayZeroised = true, IsPeriodPayRemoved = true });
                open.IsOpen = false;
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Assert.Empty(entities.Subcontractors.Single(e => e.Name == "Tom").GetPayslip(month1).PeriodPayments);
                Assert.True(month1.IsAllSubcontractorPayslipsFinalised(entities));
            }
        }
    }
}
