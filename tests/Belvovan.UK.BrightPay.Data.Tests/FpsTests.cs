using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Belvovan.UK.BrightPay.Support.Tests;
using Belvovan.Utilities;
using Xunit;
using StubGateway = GovTalkGateway.Gateway;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    /// <summary>
    /// The RTI submissions of a payroll as the program makes and sends them, to the gateway
    /// stand-in: a file of Larkspur Joinery Ltd (475/LJ82914) paying monthly a starter and a
    /// leaver on maternity pay.
    /// </summary>
    public class FpsTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        private readonly StubGateway _gateway = new StubGateway();

        public FpsTests()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Larkspur Joinery Ltd", EmployerPayeOfficeNumber = "475", EmployerPayeReferenceNumber = "LJ82914", AccountsOfficeReference = "475PL00082914", HmrcSenderId = "LARKSPUR1", HmrcPassword = "secret1" }, new[]
            {
                new Employee { Name = "Ann", Surname = "Walsh", Gender = Gender.Female, NationalInsuranceNumber = "AB123456C", StartDate = Utc(2025, 4, 14), StarterDeclaration = StarterDeclaration.OnlyJob, FpsPayrollId = "LJ001" },
                new Employee { Name = "Beth", Surname = "Kerr", Gender = Gender.Female, NationalInsuranceNumber = "CD234567A", StartDate = Utc(2019, 9, 2), LeaveDate = Utc(2025, 4, 25), FpsPayrollId = "LJ002" }
            });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                PeriodType monthly = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1, FirstMonthlyPeriodEndDateRule = MonthlyPeriodEndDateRule.Relative_Day_End_0, FirstMonthlyPeriodEndDateMonth = 4, FirstMonthlyPeriodEndDateYear = 2025, PayDateOffsetRule = PayDateOffsetRule.WeekDayOnOrBefore };
                entities.PeriodTypes.AddObject(monthly);
                foreach (Employee employee in entities.Employees.ToList())
                {
                    employee.PeriodType = monthly;
                    Payslip payslip = new Payslip { Employee = employee, Period = monthly.GetOrCreatePeriod(1), IsOpen = true, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = employee.Name == "Ann" ? StudentLoanPlan.Plan2 : StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable };
                    payslip.PeriodPayments.Add(new PeriodPayment { Amount = employee.Name == "Ann" ? 4660m : 1000m, IsPayeDeducted = true, IsNationalInsuranceDeducted = true });
                    if (employee.Name == "Beth")
                    {
                        payslip.StatutoryMaternityPayPayments.Add(new StatutoryMaternityPayPayment { Amount = 500m });
                    }

                    entities.Payslips.AddObject(payslip);
                }

                entities.SaveChanges();
            }

            _gateway.Start(0);
        }

        public void Dispose()
        {
            _gateway.Stop();
            File.Delete(_filePath);
        }

        private static DateTime Utc(int year, int month, int day) => new DateTime(year, month, day, 0, 0, 0, DateTimeKind.Utc);

        private static string Value(XElement employee, string localName) => employee.Descendants().First(e => e.Name.LocalName == localName).Value;

        private GatewaySubmissionStatus Send(long submissionId)
        {
            GatewayDomain.Run(_gateway.SubmissionUrl, typeof(DesktopJobTests), nameof(DesktopJobTests.Send), _filePath, submissionId);
            using (Entities entities = Entities.FromFile(_filePath))
            {
                return entities.GatewaySubmissions.Single(e => e.Id == submissionId).Status;
            }
        }

        /// <summary>
        /// April finalised as ClosePayslipsDialog finalises with its automatic FPS action.
        /// </summary>
        [Fact]
        public void FinalisingAMonthMakesItsFpsWhichIsAcceptedAndGoesOnceAllItsPayslipsAreReopened()
        {
            long fpsId;
            using (Entities entities = Entities.FromFile(_filePath))
            {
                Period april = entities.Periods.Single();
                var payslips = april.Payslips.ToList();
                april.ClosePayslips(payslips, april.GetEstimatedPayDate(), ClosePayslipsAction.Normal);
                Assert.Null(april.CreateFps(payslips, false, ClosePayslipsAction.Normal));
                GatewaySubmission fps = april.CreateFps(payslips, null, ClosePayslipsAction.Normal);
                entities.SaveChanges();
                fpsId = fps.Id;

                Assert.Equal("Full Payment Submission - 2 Employees", fps.Description);
                XDocument document = XDocument.Parse(fps.Xml);
                Assert.Equal("HMRC-PAYE-RTI-FPS", document.Descendants().First(e => e.Name.LocalName == "Class").Value);
                XElement[] employees = document.Descendants().Where(e => e.Name.LocalName == "Employee").ToArray();
                XElement ann = employees.Single(e => Value(e, "NINO") == "AB123456C");
                Assert.Equal("http://www.govtalk.gov.uk/taxation/PAYE/RTI/FullPaymentSubmission/25-26/1", ann.Name.NamespaceName);
                Assert.Equal("2025-04-14", Value(ann, "StartDate"));
                Assert.Equal("B", Value(ann, "StartDec"));
                Assert.Equal("LJ001", Value(ann, "PayId"));
                Assert.Equal("M1", Value(ann, "PayFreq"));
                Assert.Equal("2025-04-30", Value(ann, "PmtDate"));
                Assert.Equal("1", Value(ann, "MonthNo"));
                Assert.Equal("816.00", Value(ann, "TaxDeductedOrRefunded"));
                Assert.Equal("205.00", Value(ann, "StudentLoanRecovered"));
                Assert.Equal("A", Value(ann, "NIletter"));
                Assert.Equal("4660.00", Value(ann, "GrossEarningsForNICsYTD"));
                Assert.Equal("3141.00", Value(ann, "PTtoUELYTD"));
                Assert.Equal("260.70", Value(ann, "EmpeeContribnsInPd")); // 3,141 x 8% + 471 x 2%
                Assert.DoesNotContain(ann.Descendants(), e => e.Name.LocalName == "LeavingDate");
                XElement beth = employees.Single(e => Value(e, "NINO") == "CD234567A");
                Assert.Equal("2025-04-25", Value(beth, "LeavingDate"));
                Assert.Equal("500.00", Value(beth, "SMPYTD"));
                Assert.DoesNotContain(beth.Descendants(), e => e.Name.LocalName == "Starter");
            }

            Assert.Equal(GatewaySubmissionStatus.Accepted, Send(fpsId));

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Period april = entities.Periods.Single(e => e.Number == 1);
                april.OpenPayslips(april.Payslips.Where(e => e.Employee.Name == "Beth").ToList());
                entities.SaveChanges();
                Assert.True(entities.GatewaySubmissions.Any(e => e.Id == fpsId));

                april.OpenPayslips(april.Payslips.ToList());
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Assert.Empty(entities.GatewaySubmissions.Where(e => e.Type == GatewaySubmissionType.Fps));
                Assert.All(entities.Periods.Single(e => e.Number == 1).Payslips, e => Assert.True(e.IsOpen && e.PreviouslyFinalisedToDate == Utc(2025, 4, 30)));
            }
        }

        /// <summary>
        /// An EPS refused for its IRmark, put right and sent again.
        /// </summary>
        [Fact]
        public void AnAcceptedResendLeavesNoErrorOfTheRejectedSend()
        {
            long epsId;
            string xml;
            using (Entities entities = Entities.FromFile(_filePath))
            {
                GatewaySubmission eps = Gateway.Eps.Create(entities, null, null, DateTimeUtilities.UtcMinValue, DateTimeUtilities.UtcMinValue, DateTimeUtilities.UtcMinValue, DateTimeUtilities.UtcMinValue, true, StateAidSector.None, null, false);
                xml = eps.Xml;
                eps.Xml = xml.Replace("<PayeRef>LJ82914</PayeRef>", "<PayeRef>LJ82915</PayeRef>");
                entities.SaveChanges();
                epsId = eps.Id;
            }

            Assert.Equal(GatewaySubmissionStatus.Rejected, Send(epsId));
            using (Entities entities = Entities.FromFile(_filePath))
            {
                GatewaySubmission eps = entities.GatewaySubmissions.Single(e => e.Id == epsId);
                Assert.Equal("The supplied IRmark is incorrect.", eps.ErrorInformation);
                eps.Xml = xml;
                entities.SaveChanges();
            }

            Assert.Equal(GatewaySubmissionStatus.Accepted, Send(epsId));
            using (Entities entities = Entities.FromFile(_filePath))
            {
                Assert.Null(entities.GatewaySubmissions.Single(e => e.Id == epsId).ErrorInformation);
            }
        }
    }
}
