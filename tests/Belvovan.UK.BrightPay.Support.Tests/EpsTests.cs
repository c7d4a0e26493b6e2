using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Belvovan.UK.BrightPay.Data;
using Xunit;

namespace Belvovan.UK.BrightPay.Support.Tests
{
    public class EpsTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        private readonly GovTalkGateway.Gateway _gateway = new GovTalkGateway.Gateway();

        public EpsTests()
        {
            _gateway.Start(0);
        }

        public void Dispose()
        {
            _gateway.Stop();
            File.Delete(_filePath);
        }

        /// <summary>
        /// Sends the file's submission as the program does, and waits for the gateway's answer.
        /// </summary>
        public static GatewaySubmissionStatus Send(string filePath)
        {
            using (Entities entities = Entities.FromFile(filePath))
            {
                GatewaySubmission submission = entities.GatewaySubmissions.Single();
                var finished = new ManualResetEventSlim();
                entities.FinishedSendingGatewaySubmission += (s, a) => finished.Set();
                submission.Send();
                finished.Wait(30000);
                entities.SaveChanges();
                return submission.Status;
            }
        }

        [Fact]
        public void EpsForATaxMonthWithRecoverableStatutoryPayIsAcceptedAndFoundAgain()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd", EmployerPayeOfficeNumber = "123", EmployerPayeReferenceNumber = "AB45678", AccountsOfficeReference = "123PA00012345", HmrcSenderId = "EMPLOYER1", HmrcPassword = "secret1" }, new[] { new Employee { Name = "Ann", Surname = "Walsh" } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Period april = new Period { Type = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 }, Number = 1, StartDate = new DateTime(2025, 4, 6, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 5, 5, 0, 0, 0, DateTimeKind.Utc) };
                Payslip payslip = new Payslip { Employee = entities.Employees.Single(), Period = april, IsOpen = true, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable };
                payslip.PeriodPayments.Add(new PeriodPayment { Amount = 1000m });
                payslip.StatutoryMaternityPayPayments.Add(new StatutoryMaternityPayPayment { Amount = 500m });
                entities.Payslips.AddObject(payslip);
                payslip.Calculate();
                payslip.IsOpen = false;
                payslip.PayDate = new DateTime(2025, 4, 30, 0, 0, 0, DateTimeKind.Utc);
                HmrcPayment.CreateHmrcPayments(entities, HmrcPaymentFrequency.Month);
                entities.SaveChanges();

                Assert.Null(HmrcUI.AutoTaxMonthEpsSubmission(entities, 2));
                GatewaySubmission eps = HmrcUI.AutoTaxMonthEpsSubmission(entities, 1)["new"];
                XmlDocument document = new XmlDocument();
                document.LoadXml(eps.Xml);
                Assert.Equal("1", document.SelectSingleNode("//*[local-name()='RecoverableAmountsYTD']/*[local-name()='TaxMonth']").InnerText);
                Assert.Equal("460.00", document.SelectSingleNode("//*[local-name()='RecoverableAmountsYTD']/*[local-name()='SMPRecovered']").InnerText);
                entities.SaveChanges();
            }

            Assert.Equal(GatewaySubmissionStatus.Accepted, GatewayDomain.Run(_gateway.SubmissionUrl, typeof(EpsTests), nameof(Send), _filePath));

            using (Entities entities = Entities.FromFile(_filePath))
            {
                GatewaySubmission eps = HmrcUI.AutoTaxMonthEpsSubmission(entities, 1)["existing"];
                Assert.Equal(GatewaySubmissionStatus.Accepted, eps.Status);
                Assert.Contains("SuccessResponse", eps.ResponseContent);
            }
        }
    }
}
