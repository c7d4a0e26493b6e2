using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Data.Ros;
using Xunit;

namespace Belvovan.IE.BrightPay.Data.Tests
{
    /// <summary>
    /// The returns reconciliation as 004's ReturnLookupControl runs it, against the ROS stand-in: a
    /// month finalised (the payroll section) and its PSR sent, then each P30 month looked up.
    /// </summary>
    public class ReturnsReconciliationTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);
        private readonly RosService.Service _service = new RosService.Service();

        public ReturnsReconciliationTests()
        {
            _service.Start(0);
            RosSubmission.Url = _service.BaseUrl;
        }

        public void Dispose()
        {
            _service.Dispose();
            File.Delete(_filePath);
        }

        [Fact]
        public void AFinalisedAndSubmittedMonthMatchesRevenuesReturnAndAMonthWithNoneReturnsNothing()
        {
            var employee = new Employee { Name = "Ann", Surname = "Walsh", PpsNumber = "1234567T", WorksNumber = "1", EmploymentId = "1", CalculationBasis = CalculationBasis.Cumulative, AnnualPayeCredit = 4000m, AnnualPayeCutOffPoint = 44000m };
            employee.IsMondayWorked = employee.IsTuesdayWorked = employee.IsWednesdayWorked = employee.IsThursdayWorked = employee.IsFridayWorked = true;
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd", EmployerRegistrationNumber = "1234567T", PeriodTypeId = PeriodTypeId.Month }, new List<Department>(), new List<Employee> { employee });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                var period = entities.Periods.Single(e => e.PeriodTypeId == PeriodTypeId.Month && e.Number == 1);
                var payslips = period.Payslips.Where(e => e.IsOpen).ToList();
                payslips.Single().PeriodPayments.Add(new PeriodPayment { Amount = 4000m, IsPayeDeducted = true, IsUscDeducted = true, IsEmployeePrsiDeducted = true, IsEmployerPrsiDeducted = true });
                period.ClosePayslips(payslips, period.GetEstimatedPayDate(), ClosePayslipsAction.Normal);

                // The PSR of the finalised payslip, as SendPsrDialog sends it.
                RosSubmissionTests.SendPsr(period);
                entities.SaveChanges();

                var reconciliations = entities.P30s.ToList().OrderBy(e => e.PeriodStartDate).Take(2).Select(p30 =>
                {
                    var lookup = new ReturnLookup(entities, p30.PeriodStartDate, p30.PeriodEndDate);
                    Assert.Equal(RosSubmissionStatus.Accepted, RosSubmissionTests.Send(lookup).Status);
                    return new RevenueReconciliation(p30, lookup.RosResponse);
                }).ToList();

                var january = reconciliations[0];
                Assert.Equal(533.33m, january.FinalisedTax);
                Assert.True(january.IsSubmittedTotalMatch);
                Assert.Equal(january.SubmittedTax, january.ReturnedTax);
                Assert.True(january.IsReturnedTotalMatch);
                // February has no payroll submitted (error 3007): nothing is returned, not a mismatch.
                Assert.Null(reconciliations[1].ReturnedTotal);
                Assert.Null(reconciliations[1].IsReturnedTotalMatch);
            }
        }
    }
}
