using System;
using System.IO;
using System.Linq;
using System.Threading;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Data.Naersa;
using Xunit;

namespace Belvovan.IE.BrightPay.Data.Tests
{
    /// <summary>
    /// AEPNs retrieved from the NAERSA stand-in through NaersaSubmission.
    /// </summary>
    public class AepnDownloadTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);
        private readonly NaersaService.Service _service = new NaersaService.Service();
        private readonly Entities _entities;
        private readonly Employee _employee;

        public AepnDownloadTests()
        {
            _service.Start(0);
            NaersaSubmission.BaseUrl = _service.BaseUrl;

            // A new file's weekly pay frequency: week 1 runs from 27 December to 2 January.
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd", EmployerRegistrationNumber = "1234567T", IsMondayWorked = true, IsTuesdayWorked = true });
            _entities = Entities.FromFile(_filePath);
            _entities.Employer.PeriodTypeId = PeriodTypeId.Week;
            _employee = new Employee(_entities) { Name = "Ann", Surname = "Walsh", PpsNumber = "1234567T", EmploymentId = "1" };
            _entities.SaveChanges();
        }

        public void Dispose()
        {
            _entities.Dispose();
            _service.Dispose();
            File.Delete(_filePath);
        }

        [Fact]
        public void TheEmployersAepnsAreRetrievedAndTheOpenPayslipTakesTheirContributionRates()
        {
            _service.IssueAepn("1234567T", "1234567T", "1", "Ann", "Walsh", 1.5m, 1.5m);
            var period = _entities.Periods.Single(e => e.PeriodTypeId == PeriodTypeId.Week && e.Number == 1);

            Assert.Equal(NaersaSubmissionStatus.Complete, Download(period).Status);

            Assert.Equal(1, _employee.Aepns.Single().Number);
            Assert.NotNull(period.MostRecentAepnLookupDate);
            var payslip = _employee.GetOpenPayslip();
            Assert.Equal(AepnStatus.Pending, payslip.AepnStatus);
            foreach (var preview in period.GetAepnActionPreviews())
            {
                preview.Apply(_entities);
            }
            Assert.Equal(AeEnrolmentStatus.Active, payslip.AeEnrolmentStatus);
            Assert.Equal(1.5m, payslip.AeEmployeeContributionRate);
        }

        [Fact]
        public void EveryBatchIsRetrieved()
        {
            for (int i = 0; i < 51; i++)
            {
                _service.IssueAepn("1234567T", "1234567T", "1", "Ann", "Walsh", 1.5m, 1.5m);
            }

            Assert.Equal(NaersaSubmissionStatus.Complete, Download(_entities.Periods.Single(e => e.PeriodTypeId == PeriodTypeId.Week && e.Number == 1)).Status);
            Assert.Equal(Enumerable.Range(1, 51), _employee.Aepns.Select(e => e.Number).OrderBy(e => e));
        }

        private NaersaSubmission Download(Period period)
        {
            var download = new DownloadAepnsRequest(_entities, period);
            var submission = new NaersaSubmission(new SynchronizationContext(), null, () => download, null)
            {
                CertificateSettings = new CertificateSettings("naersa-test.pfx", "test", null),
                CancellationTimeSpan = TimeSpan.Zero,
                MinPollTimeSpan = TimeSpan.FromMilliseconds(10)
            };
            submission.SendAndReceive().Wait();
            return submission;
        }
    }
}
