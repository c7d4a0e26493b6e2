using System;
using System.IO;
using System.Linq;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Data.Ros;
using Xunit;

namespace Belvovan.IE.BrightPay.Data.Tests
{
    /// <summary>
    /// A file opened again (App.OpenEmployer) after its payslips were sent, against the ROS stand-in.
    /// </summary>
    public class ReopenAfterSubmissionTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);
        private readonly RosService.Service _service = new RosService.Service();

        public ReopenAfterSubmissionTests()
        {
            _service.Start(0);
            RosSubmission.Url = _service.BaseUrl;
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd", EmployerRegistrationNumber = "1234567T", IsMondayWorked = true, IsTuesdayWorked = true });
        }

        public void Dispose()
        {
            _service.Dispose();
            File.Delete(_filePath);
        }

        [Fact]
        public void APayslipWhosePsrWasAcceptedAndWhoseAecsStatusWasSetIsReadBackFromTheFile()
        {
            using (Entities entities = Entities.FromFile(_filePath))
            {
                entities.Employer.PeriodTypeId = PeriodTypeId.Week;
                var employee = new Employee(entities) { Name = "Ann", Surname = "Walsh", PpsNumber = "1234567T", EmploymentId = "1", CalculationBasis = CalculationBasis.Cumulative, AnnualPayeCredit = 4000m, AnnualPayeCutOffPoint = 44000m };
                entities.SaveChanges();
                var payslip = employee.GetOpenPayslip();
                payslip.PeriodPayments.Add(new PeriodPayment { Amount = 1000m, IsPayeDeducted = true, IsUscDeducted = true, IsEmployeePrsiDeducted = true, IsEmployerPrsiDeducted = true });
                payslip.Calculate();
                payslip.PayDate = new DateTime(2026, 1, 2, 0, 0, 0, DateTimeKind.Utc);
                payslip.IsOpen = false;
                entities.SaveChanges();

                // The PSR as SendPsrDialog sends it; the stand-in accepts the payslip.
                RosSubmissionTests.SendPsr(payslip.Period);
                Assert.Equal(PsrStatus.Accepted, payslip.PsrStatus);
                payslip.AecsStatus = AecsStatus.Accepted;
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                var payslip = entities.Payslips.ToList().Single(e => !e.IsOpen);
                Assert.Equal(PsrStatus.Accepted, payslip.PsrStatus);
                Assert.Equal(AecsStatus.Accepted, payslip.AecsStatus);
                Assert.Equal(1000m, payslip.GrossPay);
            }
        }
    }
}
