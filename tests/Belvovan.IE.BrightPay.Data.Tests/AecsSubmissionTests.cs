using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Data.Naersa;
using Xunit;

namespace Belvovan.IE.BrightPay.Data.Tests
{
    public class AecsSubmissionTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);
        private readonly NaersaService.Service _service = new NaersaService.Service();

        public AecsSubmissionTests()
        {
            _service.Start(0);
            NaersaSubmission.BaseUrl = _service.BaseUrl;
        }

        public void Dispose()
        {
            _service.Dispose();
            File.Delete(_filePath);
        }

        [Fact]
        public void ContributionsOfAClosedPayslipAreUploadedSignedAndTheAcceptedResponseRecorded()
        {
            var weekly = new PeriodType { Name = "Weekly", ShortName = "Wk", PeriodTypeBasis = PeriodTypeBasis.Weekly, Length = 1, FirstWeeklyPeriodEndDate = new DateTime(2026, 1, 2, 0, 0, 0, DateTimeKind.Utc) };
            weekly.Periods.Add(new Period { Number = 1, StartDate = new DateTime(2025, 12, 27, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2026, 1, 2, 0, 0, 0, DateTimeKind.Utc) });
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd", EmployerRegistrationNumber = "1234567T", IsMondayWorked = true, IsTuesdayWorked = true }, new[] { weekly }, weekly.Periods.ToList());

            using (Entities entities = Entities.FromFile(_filePath))
            {
                entities.Employer.PeriodTypeId = weekly.Id;
                var employee = new Employee(entities) { Name = "Ann", Surname = "Walsh", PpsNumber = "1234567T", EmploymentId = "1" };
                new Aepn { Employee = employee, Number = 1, IssueDate = new DateTime(2025, 12, 1, 0, 0, 0, DateTimeKind.Utc), ResponseJson = JsonConvert.SerializeObject(new AepnResultData { EmployeePpsNumber = "1234567T", EmploymentId = "1", AepnNumber = 1, DownloadDateTime = new DateTime(2025, 12, 1, 9, 30, 0) }) };
                entities.SaveChanges();

                var payslip = employee.GetOpenPayslip();
                payslip.PeriodPayments.Add(new PeriodPayment { Amount = 500m, IsPayeDeducted = true });
                payslip.AeEnrolmentStatus = AeEnrolmentStatus.Active;
                payslip.AeEmployeeContributionRate = 1.5m;
                payslip.AeEmployerContributionRate = 1.5m;
                payslip.Calculate();
                payslip.PayDate = new DateTime(2026, 1, 2, 0, 0, 0, DateTimeKind.Utc);
                payslip.IsOpen = false;
                entities.SaveChanges();

                var period = entities.Periods.Single(e => e.PeriodTypeId == weekly.Id);
                var aecs = Aecs.CreateAecs(period);
                var submission = new NaersaSubmission(new SynchronizationContext(), () => new UploadAecsRequest(entities, aecs), () => new GetAecsStatusRequest(entities, aecs), () => new GetAecsErrorsRequest(entities, aecs))
                {
                    CertificateSettings = new CertificateSettings("naersa-test.pfx", "test", null),
                    CancellationTimeSpan = TimeSpan.Zero,
                    MinPollTimeSpan = TimeSpan.FromMilliseconds(10)
                };
                aecs.Populate(new List<Payslip> { payslip }, submission, null).Wait();
                submission.SendAndReceive().Wait();

                Assert.Equal(NaersaSubmissionStatus.Complete, submission.Status);
                Assert.False(submission.IsWaitingForResponse);
                Assert.Equal(AecsStatus.Accepted, payslip.AecsStatus);
                Assert.NotNull(aecs.AcknowledgementDateTime);
                Assert.NotNull(aecs.ResponseDateTime);
                Assert.Equal(7.5m, JsonConvert.DeserializeObject<UploadAecsRequestData>(aecs.RequestJson).Data.ContributionRequestBody.ContributionDataset.Single().EmployeeContribution);
            }
        }
    }
}
