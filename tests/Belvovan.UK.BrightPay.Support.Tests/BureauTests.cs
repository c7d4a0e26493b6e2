using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Batch;
using Belvovan.Utilities;
using Xunit;

namespace Belvovan.UK.BrightPay.Support.Tests
{
    /// <summary>
    /// Two employers' data files, as a bureau's recent files: each has an EPS ready to send, and
    /// the first a finalised payslip.
    /// </summary>
    public class BureauTests : IDisposable
    {
        private readonly string[] _filePaths = { NewFilePath(), NewFilePath() };

        private readonly GovTalkGateway.Gateway _gateway = new GovTalkGateway.Gateway();

        private static string NewFilePath() => Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        public BureauTests()
        {
            _gateway.Start(0);
            string[] names = { "North Ltd", "South Ltd" };
            for (int i = 0; i < 2; i++)
            {
                Entities.CreateDataFile(_filePaths[i], new Employer { Name = names[i], EmployerPayeOfficeNumber = "12" + i, EmployerPayeReferenceNumber = "AB4567" + i, AccountsOfficeReference = "123PA0001234" + i, HmrcSenderId = "BUREAU1", HmrcPassword = "secret1" }, new[] { new Employee { Name = "Ann", Surname = "Walsh" } });
                using (Entities entities = Entities.FromFile(_filePaths[i]))
                {
                    if (i == 0)
                    {
                        Period april = new Period { Type = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 }, Number = 1, StartDate = new DateTime(2025, 4, 6, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 5, 5, 0, 0, 0, DateTimeKind.Utc) };
                        Payslip payslip = new Payslip { Employee = entities.Employees.Single(), Period = april, IsOpen = false, TaxCode = "1257L", PayDate = new DateTime(2025, 4, 30, 0, 0, 0, DateTimeKind.Utc), NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable };
                        payslip.PeriodPayments.Add(new PeriodPayment { Amount = 2000m });
                        entities.Payslips.AddObject(payslip);
                        payslip.Calculate();
                    }

                    Gateway.Eps.Create(entities, null, null, DateTimeUtilities.UtcMinValue, DateTimeUtilities.UtcMinValue, DateTimeUtilities.UtcMinValue, DateTimeUtilities.UtcMinValue, true, StateAidSector.None, null, false);
                    entities.SaveChanges();
                }
            }
        }

        public void Dispose()
        {
            _gateway.Stop();
            foreach (string filePath in _filePaths)
            {
                File.Delete(filePath);
            }
        }

        /// <summary>
        /// Runs the batch that sends the files' submissions, stopping it once the first file is
        /// done; then puts it back to be run again. Gives the state it stopped in, each file's
        /// status and submissions sent, and the state after the reset.
        /// </summary>
        public static string SendAndCancel(string[] filePaths)
        {
            var files = filePaths.Select(RecentFile.FromFilePath).ToList();
            using (BatchOperation operation = new BatchOperation(files))
            {
                files.ForEach(e => e.IsSelected = true);
                operation.TargetCompleted += (s, a) => operation.Cancel();
                operation.Execute().Wait();
                string result = string.Join(";", new[] { operation.State.ToString() }.Concat(files.Select(e => e.Status + " " + e.NumberOfSubmissionsSent)));
                operation.Reset();
                return result + ";" + operation.State + " " + files[1].Status + " " + files[1].NumberOfUnsentRtiSubmissions;
            }
        }

        [Fact]
        public void BatchSendingOverTheFilesIsCancelledAfterTheFirstAndTheStatisticsReportShowsWhatWasSent()
        {
            Assert.Equal("Cancelled;Complete 1;Cancelled 0;Ready Ready 1", GatewayDomain.Run(_gateway.SubmissionUrl, typeof(BureauTests), nameof(SendAndCancel), (object)_filePaths));

            BureauStatisticsReport report = BureauStatisticsReport.FromJson(new BureauStatisticsReport { BureauName = "Example Bureau", ToDate = DateTime.Today, IdentityPropertyNames = { nameof(RecentFile.EmployerReference) }, FieldNames = new List<string> { "Payslips", "GrossPay", "EpsSent" } }.ToJson());
            string[] lines = report.GetCsv(_filePaths.Select(RecentFile.FromFilePath)).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[]
            {
                "Employer,PAYE reference,Payslips finalised,Gross pay,EPS submissions sent",
                "North Ltd,120/AB45670,1,2000.00,1",
                "South Ltd,121/AB45671,0,0.00,0"
            }, lines);
        }
    }
}
