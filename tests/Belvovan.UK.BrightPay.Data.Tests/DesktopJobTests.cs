using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Belvovan.UK.BrightPay.Data.Reporting;
using Belvovan.UK.BrightPay.Support.Tests;
using Newtonsoft.Json.Linq;
using Xunit;
using StubGateway = GovTalkGateway.Gateway;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    /// <summary>
    /// The jobs of the UK desktop program's screens, run through the data layer they call: a file
    /// with an employer, an employee paid 3,000.00 in two closed monthly payslips and a subcontractor
    /// paid in the first tax month.
    /// </summary>
    public class DesktopJobTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        public DesktopJobTests()
        {
            Employer employer = new Employer
            {
                Name = "Example Trading Ltd", EmployerPayeOfficeNumber = "123", EmployerPayeReferenceNumber = "AB45678", AccountsOfficeReference = "123PA00045678",
                Utr = "1234567890", HmrcSenderId = "CONTRACTOR1", HmrcPassword = "secret1",
                PayslipEmailSubject = "Payslip for [first-name]", PayslipEmailBody = "Your payslip for [period-type] [period-number], ending [period-end-date].", PayslipExportFileName = "Payslip [surname] [period-number]",
                PayslipEmailTemplate = "UK-BrightPay-25-26-Payslip-A5-Single", PayslipIsPasswordProtected = true
            };
            Employee employee = new Employee { Name = "Ann", Surname = "Walsh", EmailAddress = "ann@example.com", DocumentPassword = "pw1", NationalInsuranceNumber = "AB123456C", TaxCode = "1257L", LeaveDate = new DateTime(2025, 6, 1, 0, 0, 0, DateTimeKind.Utc) };
            Entities.CreateDataFile(_filePath, employer, new[] { employee });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                PeriodType monthly = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 };
                for (int month = 1; month <= 2; month++)
                {
                    Period period = new Period { Type = monthly, Number = month, StartDate = new DateTime(2025, 3 + month, 6, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 4 + month, 5, 0, 0, 0, DateTimeKind.Utc) };
                    Payslip payslip = new Payslip { Employee = entities.Employees.Single(), Period = period, IsOpen = true, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable };
                    payslip.PeriodPayments.Add(new PeriodPayment { Amount = 3000m, IsPayeDeducted = true, IsNationalInsuranceDeducted = true });
                    entities.Payslips.AddObject(payslip);
                    payslip.Calculate();
                    payslip.IsOpen = false;
                    entities.SaveChanges();
                }

                Subcontractor subcontractor = new Subcontractor { Type = SubcontractorType.SoleTrader, Name = "Sean", Surname = "Kelly", Utr = "2345678901", Nino = "CD123456A", TaxPaymentStatus = SubcontractorTaxPaymentStatus.Net, TaxPeriodTypeId = TaxPeriodTypeId.Month };
                entities.Subcontractors.AddObject(subcontractor);
                SubcontractorPayslip subcontractorPayslip = subcontractor.CreatePayslip(Entities.TaxMonths[0]);
                new PeriodPayment(subcontractorPayslip) { Amount = 1000m };
                subcontractorPayslip.CostOfMaterials = 100m;
                subcontractorPayslip.Calculate();
                subcontractorPayslip.IsOpen = false;
                entities.SaveChanges();
            }
        }

        public void Dispose()
        {
            File.Delete(_filePath);
        }

        private static int GetFreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void PayslipsAreEmailedThroughTheDispatcherWithTheirDocumentToConvert()
        {
            string url = $"http://127.0.0.1:{GetFreePort()}/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            try
            {
                Task<string> receiving = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    context.Response.StatusCode = 200;
                    context.Response.Close();
                    return body;
                });

                bool isSent = false;
                using (Entities entities = Entities.FromFile(_filePath))
                {
                    EmailPayslipsRequest request = new EmailPayslipsRequest(url + "Queue.ashx", entities.Employer, entities.Payslips.ToList().OrderBy(e => e.Period.Number));
                    request.Sent += (s, a) => isSent = true;
                    request.Send();
                }

                JObject posted = JObject.Parse(receiving.Result);
                Assert.True(isSent);
                Assert.Equal(2, posted["Parts"].Count());
                JToken part = posted["Parts"][1];
                Assert.Equal("ann@example.com", (string)part["To"][0]);
                Assert.Equal("Payslip for Ann", (string)part["Subject"]);
                Assert.Equal("Your payslip for Monthly 2, ending 05-06-2025.", (string)part["Body"]);
                JToken attachment = part["Attachments"][0];
                Assert.Equal("Payslip Walsh 2.pdf", (string)attachment["Filename"]);
                Assert.Equal("pw1", (string)attachment["Password"]);
                Assert.True((bool)attachment["Convert"]);
                Assert.Contains("UK-BrightPay-25-26-Payslip-A5-Single", (string)attachment["Content"]);
                Assert.Contains("Monthly 2 (Ending 5 Jun 2025)", (string)attachment["Content"]);
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>
        /// Sends a submission of the file as the program does, and saves what came back; run through
        /// GatewayDomain, whose GovTalk.Url setting names the gateway stand-in.
        /// </summary>
        public static void Send(string filePath, long submissionId)
        {
            using (Entities entities = Entities.FromFile(filePath))
            using (ManualResetEventSlim finished = new ManualResetEventSlim())
            {
                entities.FinishedSendingGatewaySubmission += (s, a) => finished.Set();
                entities.GatewaySubmissions.Single(e => e.Id == submissionId).Send();
                finished.Wait(TimeSpan.FromSeconds(60));
                entities.SaveChanges();
            }
        }

        [Fact]
        public void CisReturnIsAcceptedByTheGatewayAndAnAlteredVerificationRequestIsRefused()
        {
            long cis300Id, cisReqId;
            using (Entities entities = Entities.FromFile(_filePath))
            {
                GatewaySubmission cis300 = Gateway.Cis300.Create(entities, Entities.TaxMonths[0], true, true, false);
                Assert.Contains("<TotalPayments>1000.00</TotalPayments><CostOfMaterials>100.00</CostOfMaterials><TotalDeducted>180.00</TotalDeducted>", cis300.Xml);
                GatewaySubmission cisReq = Gateway.CisReq.Create(entities, entities.Subcontractors.ToList());
                cisReq.Xml = cisReq.Xml.Replace("<UTR>2345678901</UTR>", "<UTR>2345678902</UTR>");
                entities.SaveChanges();
                Assert.Equal("Period Ending 5 May 2025", cis300.ShortDescription);
                cis300Id = cis300.Id;
                cisReqId = cisReq.Id;
            }

            using (StubGateway gateway = new StubGateway())
            {
                gateway.Start(0);
                GatewayDomain.Run(gateway.SubmissionUrl, typeof(DesktopJobTests), nameof(Send), _filePath, cis300Id);
                GatewayDomain.Run(gateway.SubmissionUrl, typeof(DesktopJobTests), nameof(Send), _filePath, cisReqId);
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                GatewaySubmission cis300 = entities.GatewaySubmissions.Single(e => e.Id == cis300Id);
                Assert.Equal(GatewaySubmissionStatus.Accepted, cis300.Status);
                Assert.Equal(8, cis300.Messages.Count);
                Assert.Equal("Request", cis300.Messages.OrderBy(e => e.Id).First().Name);
                Assert.Equal(new[] { "Acknowledgement", "Delete Request", "Poll", "Request", "Response" }, cis300.Messages.Select(e => e.Name).Distinct().OrderBy(e => e));
                Assert.Empty(cis300.GetLatestErrors());

                GatewaySubmission cisReq = entities.GatewaySubmissions.Single(e => e.Id == cisReqId);
                Assert.Equal(GatewaySubmissionStatus.Rejected, cisReq.Status);
                GatewayError error = cisReq.GetLatestErrors().Single();
                Assert.Equal("2021", error.Number);
                Assert.Equal("The supplied IRmark is incorrect.", error.Text);
            }
        }

        [Fact]
        public void P45AndP60FiguresComeFromTheClosedPayslips()
        {
            using (Entities entities = Entities.FromFile(_filePath))
            {
                Employee employee = entities.Employees.Single();
                List<Payslip> payslips = employee.GetClosedPayslips();
                Assert.Equal(2, payslips.Count);

                Dictionary<string, object> p45 = employee.GetP45Dictionary();
                Assert.Equal(6000m, p45["TotalPayToDate"]);
                Assert.Equal(payslips.Sum(e => e.Tax), p45["TotalTaxToDate"]);
                Assert.True((decimal)p45["TotalTaxToDate"] > 0m);
                Assert.Equal(2, p45["PeriodNumber"]);
                Assert.Equal("1257L", p45["TaxCode"]);
                Assert.Equal("123", p45["EmployerPayeOfficeNumber"]);
                Assert.Contains(employee, Employee.GetP45Employees(entities));
                Assert.DoesNotContain(employee, Employee.GetP60Employees(entities));

                Dictionary<string, object> p60 = employee.GetP60Dictionary();
                Assert.Equal(6000m, p60["TotalPay"]);
                Dictionary<string, object> nationalInsurance = ((List<Dictionary<string, object>>)p60["NationalInsurance"]).Single();
                Assert.Equal("A", nationalInsurance["Table"]);
                Assert.Equal(payslips.Sum(e => e.EmployeeNIContributionMinusRefund), nationalInsurance["EmployeeContributions"]);
            }
        }

        [Fact]
        public void PeriodPaymentIsWorkedBackFromATargetNetPay()
        {
            using (Entities entities = Entities.FromFile(_filePath))
            {
                Period may = entities.Periods.Single(e => e.Number == 2);
                Payslip payslip = new Payslip { Employee = entities.Employees.Single(), Period = new Period { Type = may.Type, Number = 3, StartDate = may.EndDate.AddDays(1), EndDate = may.EndDate.AddMonths(1) }, IsOpen = true, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable };
                entities.Payslips.AddObject(payslip);
                PeriodPayment payment = new PeriodPayment(payslip) { TargetAmount = 2000m, ReverseCalculationTarget = ReverseCalculationTarget.NetPay };

                Assert.True(payment.ReverseCalculate());

                Assert.Equal(2000m, Math.Round(payslip.NetPay, 2));
                Assert.True(payment.Amount > 2000m);
                Assert.Equal(payment.Amount, payslip.GrossPay);
            }
        }

        [Fact]
        public void ReportShowsItsColumnsOverTheClosedPayslipsWithPeriodTotals()
        {
            using (Entities entities = Entities.FromFile(_filePath))
            {
                Report report = new Report { Name = "Pay" };
                foreach (string column in new[] { "Surname", "GrossPay", "NetPay" })
                {
                    report.ColumnAssociations.Add(new ReportColumnAssociation { ColumnName = column, Width = 100, Order = report.ColumnAssociations.Count + 1 });
                }

                entities.Reports.AddObject(report);
                report.Build();

                Assert.Equal(ReportColumnDataType.Decimal, ReportColumn.GetColumn("GrossPay").DataType);
                Assert.Equal("Gross pay", ReportColumn.GetColumn("GrossPay").FriendlyName);
                Assert.Null(ReportColumn.GetColumn("NoSuchColumn"));

                Assert.Equal(6, report.Records.Count);
                ReportSectionTitleRecord title = (ReportSectionTitleRecord)report.Records[3];
                Assert.Equal("Monthly 2", title.Title);
                Assert.Equal("Ending 5 June 2025", title.Subtitle);
                ReportDataRecord row = (ReportDataRecord)report.Records[4];
                Assert.Equal("Walsh", row[0]);
                Assert.Equal(3000m, row[1]);
                ReportDataRecord total = (ReportDataRecord)report.Records[5];
                Assert.Equal("Total", total[0]);
                Assert.Equal(row[2], total[2]);
            }
        }
    }
}
