using System;
using System.IO;
using System.Linq;
using Belvovan.IE.BrightPay.Data;
using Xunit;

namespace Belvovan.IE.BrightPay.Data.Tests
{
    public class DataFileTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        public void Dispose()
        {
            File.Delete(_filePath);
        }

        [Fact]
        public void CreatedFileIsOpenedAnEmployeeAddedAndAPayslipCalculatedAndSaved()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd", EmployerRegistrationNumber = "1234567T" });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Assert.Equal("Example Trading Ltd", entities.Employer.Name);
                var employer = entities.Employer;
                employer.IsMondayWorked = employer.IsTuesdayWorked = employer.IsWednesdayWorked = employer.IsThursdayWorked = employer.IsFridayWorked = true;
                employer.PeriodTypeId = PeriodTypeId.Week;
                var employee = new Employee(entities) { Name = "Ann", Surname = "Walsh", PpsNumber = "1234567T", CalculationBasis = CalculationBasis.Cumulative, AnnualPayeCredit = 4000m, AnnualPayeCutOffPoint = 44000m, AnnualUscCutOffPoint1 = 12012m, AnnualUscCutOffPoint2 = 28700m, AnnualUscCutOffPoint3 = 70044m };
                entities.SaveChanges();

                var payslip = employee.GetOpenPayslip();
                Assert.NotNull(payslip);
                payslip.PeriodPayments.Add(new PeriodPayment { Amount = 1000m, IsPayeDeducted = true, IsUscDeducted = true, IsEmployeePrsiDeducted = true, IsEmployerPrsiDeducted = true });
                payslip.Calculate();
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                var payslip = entities.Payslips.Single();
                Assert.Equal(1000m, payslip.GrossPay);
                // Weekly credit 4000/52 = 76.92 and cut-off 44000/52 = 846.15: 20% of 846.15 plus
                // 40% of 153.85, less the credit.
                Assert.Equal(153.85m, payslip.Paye);
                Assert.Equal(1, payslip.InsurableWeeks);
                // USC on the weekly cut-offs 231.00, 551.92 and 1,347.00: 0.5% of 231.00, 2% of
                // 320.92 and 3% of 448.08. Class A1 PRSI: 4.2% employee, 11.25% employer.
                Assert.Equal(21.02m, payslip.Usc);
                Assert.Equal("A1", payslip.EmployeePrsiSubclassDisplayName);
                Assert.Equal(42.00m, payslip.EmployeePrsi);
                Assert.Equal(112.50m, payslip.EmployerPrsi);
                Assert.Equal(payslip.GrossPay - payslip.Paye - payslip.Usc - payslip.EmployeePrsi, payslip.NetPay);
            }
        }

        [Fact]
        public void AnIllnessBenefitPaymentWithAnAdjustmentIsDeletedAndTheAdjustmentKept()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd", EmployerRegistrationNumber = "1234567T" });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                entities.Employer.PeriodTypeId = PeriodTypeId.Week;
                var employee = new Employee(entities) { Name = "Ann", Surname = "Walsh", PpsNumber = "1234567T" };
                entities.SaveChanges();
                var payslip = employee.GetOpenPayslip();
                var payment = new IllnessBenefitPayment { Payslip = payslip, BenefitAmount = 200m, IsBenefitKeptByEmployer = true };
                var adjustment = new IllnessBenefitPaymentAdjustment { Payment = payment, Payslip = payslip, BenefitAmount = 50m };
                entities.SaveChanges();

                payment.Delete(entities);
                entities.SaveChanges();

                Assert.Empty(entities.IllnessBenefitPayments);
                Assert.Null(adjustment.Payment);
                Assert.True(adjustment.WasBenefitKeptByEmployer);
            }
        }

        [Fact]
        public void AnUnmatchedP2cActionIsDeletedWithItsFields()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd", EmployerRegistrationNumber = "1234567T" });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                var action = new P2cAction { Date = new DateTime(2026, 1, 5, 0, 0, 0, DateTimeKind.Utc), UnmatchedEmployeeName = "Ann Walsh" };
                action.Fields.Add(new P2cActionField { Name = "AddressLine1", NewValue = "1 Main Street" });
                entities.P2cActions.AddObject(action);
                entities.SaveChanges();

                action.Delete();
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Assert.Empty(entities.P2cActions);
                Assert.Empty(entities.P2cActionFields);
            }
        }

        [Fact]
        public void AStartDateMovedPastThePeriodMovesTheOpenPayslipToTheFirstPeriodOfTheEmployment()
        {
            var weekly = new PeriodType { Name = "Weekly", ShortName = "Wk", PeriodTypeBasis = PeriodTypeBasis.Weekly, Length = 1, FirstWeeklyPeriodEndDate = new DateTime(2026, 1, 2, 0, 0, 0, DateTimeKind.Utc) };
            weekly.Periods.Add(new Period { Number = 1, StartDate = new DateTime(2025, 12, 27, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2026, 1, 2, 0, 0, 0, DateTimeKind.Utc) });
            weekly.Periods.Add(new Period { Number = 2, StartDate = new DateTime(2026, 1, 3, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2026, 1, 9, 0, 0, 0, DateTimeKind.Utc) });
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd", EmployerRegistrationNumber = "1234567T" }, new[] { weekly }, weekly.Periods.ToList());

            using (Entities entities = Entities.FromFile(_filePath))
            {
                entities.Employer.PeriodTypeId = weekly.Id;
                var employee = new Employee(entities) { Name = "Tom", Surname = "Hayes" };
                entities.SaveChanges();
                Assert.Equal(1, employee.GetOpenPayslip().Period.Number);

                employee.StartDate = new DateTime(2026, 1, 5, 0, 0, 0, DateTimeKind.Utc);
                entities.SaveChanges();
                Assert.Equal(2, employee.GetOpenPayslip().Period.Number);
                Assert.Equal(2, entities.Payslips.Single().Period.Number);
            }
        }

        [Fact]
        public void ANewMonthlyPeriodTypeGetsAPeriodForEachMonthEndingOnItsRule()
        {
            var weekly = new PeriodType { Name = "Weekly", ShortName = "Wk", PeriodTypeBasis = PeriodTypeBasis.Weekly, Length = 1, FirstWeeklyPeriodEndDate = new DateTime(2026, 1, 2, 0, 0, 0, DateTimeKind.Utc) };
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd", EmployerRegistrationNumber = "1234567T" }, new[] { weekly });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                // Periods end on the last Friday of each month and are paid that day.
                new PeriodType { Name = "Monthly", ShortName = "Mth", PeriodTypeBasis = PeriodTypeBasis.Monthly, Length = 1, FirstMonthlyPeriodEndDateRule = MonthlyPeriodEndDateRule.Relative_Friday_End_0, FirstMonthlyPeriodEndDateMonth = 1, FirstMonthlyPeriodEndDateYear = 2026, PayDateOffsetRule = PayDateOffsetRule.NoOffset }
                    .CreatePeriods(entities);
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                var periods = entities.Periods.Where(e => e.Type.FirstMonthlyPeriodEndDateRule == MonthlyPeriodEndDateRule.Relative_Friday_End_0).OrderBy(e => e.Number).ToList();
                Assert.Equal(12, periods.Count);
                Assert.Equal(new DateTime(2025, 12, 27), periods[0].StartDate);
                Assert.Equal(new DateTime(2026, 1, 30), periods[0].EndDate);
                Assert.Equal(new DateTime(2026, 1, 31), periods[1].StartDate);
                Assert.Equal(new DateTime(2026, 2, 27), periods[1].EndDate);
                Assert.Equal(new DateTime(2026, 12, 25), periods[11].EndDate);
            }
        }
    }
}
