using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Belvovan.UK.BrightPay.Data.Aviva;
using Belvovan.UK.BrightPay.Data.Nest;
using Belvovan.UK.BrightPay.Data.SmartPension;
using Belvovan.UK.BrightPay.Data.Tpr;
using PensionServices;
using Xunit;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    /// <summary>
    /// Each test starts the pension web-service stand-ins on a free 127.0.0.1 port, points the settings at them and stops
    /// them afterwards.
    /// </summary>
    public class AePensionServicesTests : IDisposable
    {
        private readonly Services _services = new Services();
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        public AePensionServicesTests()
        {
            _services.Start(0);
            StagingDateRequest.Url = _services.TprUrl;
            AvivaApiRequest.BaseUrl = _services.AvivaUrl;
            OperationWithData.BaseUrl = _services.SmartPensionUrl;
            NestWebServiceRequest.BaseUrl = _services.NestUrl;
        }

        public void Dispose()
        {
            _services.Dispose();
            File.Delete(_filePath);
        }

        [Fact]
        public void StagingDateIsFoundForThePayeReferenceAndAnUnknownOneGetsTheRegulatorsMessage()
        {
            _services.Tpr.StagingDates["123/AB45678"] = new DateTime(2014, 3, 1);

            StagingDateResponse found = RequestStagingDate(new Employer { EmployerPayeOfficeNumber = "123", EmployerPayeReferenceNumber = "AB45678" });
            StagingDateResponse unknown = RequestStagingDate(new Employer { EmployerPayeOfficeNumber = "999", EmployerPayeReferenceNumber = "ZZ00000" });

            Assert.True(found.IsSuccess);
            Assert.Equal(new DateTime(2014, 3, 1), found.StagingDate);
            Assert.False(unknown.IsSuccess);
            Assert.Null(unknown.StagingDate);
            Assert.Equal("PAYE not found", unknown.Message);
        }

        private static StagingDateResponse RequestStagingDate(Employer employer)
        {
            StagingDateResponse response = null;
            string error = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                StagingDateRequest request = new StagingDateRequest(employer);
                request.Completed += (s, a) => { response = a.Item; done.Set(); };
                request.Error += (s, a) => { error = a.Item; done.Set(); };
                request.Send();
                Assert.True(done.WaitOne(TimeSpan.FromSeconds(30)));
            }

            Assert.Null(error);
            return response;
        }

        [Fact]
        public void NewMembersAreSentByTheQueuedJobAndPollAfterwardsWhileARefusedRequestIsRejected()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" },
                new[] { new Employee { Name = "Ann", Surname = "Walsh", WorksNumber = "7", NationalInsuranceNumber = "AB 12 34 56 C", DateOfBirth = new DateTime(1990, 1, 1), PostCode = "LS1 1AA" }, new Employee { Name = "Tom", Surname = "Hayes", WorksNumber = "8", PostCode = "LS2 2BB" } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                AeAccount account = new AeAccount { Type = AeAccountType.Aviva, Reference = "G123", SubmissionMethod = AeAccountSubmissionMethod.Api };
                AeQualifyingScheme scheme = new AeQualifyingScheme { Name = "Staff" };
                account.Schemes.Add(scheme);
                entities.AeAccounts.AddObject(account);
                Period april = new Period { Type = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 }, Number = 1, StartDate = new DateTime(2025, 4, 6, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 5, 5, 0, 0, 0, DateTimeKind.Utc) };
                foreach (Employee employee in entities.Employees.ToList())
                {
                    Payslip payslip = new Payslip { Employee = employee, Period = april, IsOpen = true, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable, EmployeePensionablePay = 3000m };
                    payslip.PeriodPayments.Add(new PeriodPayment { Amount = 3000m });
                    entities.Payslips.AddObject(payslip);
                    new AeQualifyingSchemeDeduction(scheme, TaxReliefMethod.NetPayArrangement, payslip);
                    payslip.AeEnrolment = new AeEnrolment { Employee = employee, Scheme = scheme, EnrolmentDate = april.StartDate, SubmissionStatus = AeSubmissionStatus.Pending };
                    payslip.Calculate();
                    payslip.IsOpen = false;
                }

                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                AeAccount account = entities.AeAccounts.Single();
                AeEnrolment ann = account.GetEnrolments().Single(e => e.Employee.Name == "Ann");
                AeEnrolment tom = account.GetEnrolments().Single(e => e.Employee.Name == "Tom");

                PostNewMembersRequest accepted = Send(account, new PostNewMembersRequest(account, new[] { ann }));
                Assert.Equal(AeWebServiceRequestStatus.Polling, accepted.Status);
                Assert.Equal(AeSubmissionStatus.Polling, ann.SubmissionStatus);
                Assert.Equal(new[] { "Staff/7" }, _services.Aviva.Members);

                // Tom has no date of birth: the provider refuses the request and the exchange is over.
                PostNewMembersRequest refused = Send(account, new PostNewMembersRequest(account, new[] { tom }));
                Assert.Equal(AeWebServiceRequestStatus.Rejected, refused.Status);
                Assert.Equal(AeSubmissionStatus.Rejected, tom.SubmissionStatus);
                Assert.True(refused.Thread.IsComplete);
                Assert.Equal(AeEnrolmentSubmissionStatus.ApiSomePolling, account.EnrolmentSubmissionStatus);
                entities.SaveChanges();

                account.ResetEnrolmentRequest(false);
                Assert.Equal(AeSubmissionStatus.Unsent, tom.SubmissionStatus);
                Assert.Equal(AeSubmissionStatus.Polling, ann.SubmissionStatus);
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Assert.Equal(2, entities.AeWebServiceThreads.Count());
                Assert.Contains(entities.AeWebServiceMessages.ToList(), e => e.Content.Contains("\"errors\"") && e.HasAttribute("HttpStatusCode"));
            }
        }

        /// <summary>
        /// Queues the request, as the submission screen does, and waits until its answer has been processed.
        /// </summary>
        private static T Send<T>(AeAccount account, T request) where T : AeWebServiceRequest
        {
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                EventHandler<AeWebServiceResponseProcessedEventArgs> processed = (s, a) => { if (a.LatestRequest == request) done.Set(); };
                account.WebServiceResponseProcessed += processed;
                request.SendAsync();
                Assert.True(done.WaitOne(TimeSpan.FromSeconds(30)));
                account.WebServiceResponseProcessed -= processed;
            }

            return request;
        }

        [Fact]
        public void NestSetupDetailsAreAcknowledgedThenComparedWithTheAccountsGroupsAndAWrongLoginIsUnauthorized()
        {
            _services.Nest.Employers["EMP123"] = new NestService.Employer { UserId = "nestuser", Password = "nestpass", Groups = { "Staff" }, PaymentSources = { "Monthly" } };
            AeAccount account = new AeAccount { Type = AeAccountType.NestAe, Reference = "EMP123", ApiUserId = "nestuser", ApiPassword = "wrong" };
            account.Schemes.Add(new AeQualifyingScheme { Name = "Directors" });

            Assert.Equal(AeWebServiceRequestStatus.Unauthorized, Send(account, new GetCurrentSetupDetailsRequest(account)).Status);

            account.ApiPassword = "nestpass";
            GetCurrentSetupDetailsRequest request = Send(account, new GetCurrentSetupDetailsRequest(account));
            Assert.Equal(AeWebServiceRequestStatus.Acknowledged, request.Status);
            Assert.NotNull(request.GetExpectedCompletionTime());
            Assert.Same(request, NestWebServiceRequest.GetCurrentSetupDetailsRequest(account));

            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                request.ResponseReceived += (s, a) => done.Set();
                request.Poll();
                Assert.True(done.WaitOne(TimeSpan.FromSeconds(30)));
            }

            Assert.Equal(AeWebServiceRequestStatus.Success, request.Status);
            Assert.Equal(new[] { "Staff", "Directors" }, request.GroupComparisons.Select(e => e.Description));
            Assert.Equal(new[] { NestComparisonAction.CreateLocalFromRemote, NestComparisonAction.DeleteLocal }, request.GroupComparisons.Select(e => e.Action).ToArray());
            request.GroupComparisons[0].ProcessAction(account);
            Assert.Contains(account.Schemes, e => e.Name == "Staff");
            request.PaymentSourceComparisons.Single().ProcessAction(account);
            Assert.Equal(new List<string> { "Monthly" }, account.GetPaymentSources());
        }

        [Fact]
        public void SmartPensionCompanyIsGivenTheEmployersStagingDate()
        {
            _services.SmartPension.CompanyIds.Add("1001");
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd", AeStagingDate = new DateTime(2016, 2, 1, 0, 0, 0, DateTimeKind.Utc) });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                AeAccount account = new AeAccount { Type = AeAccountType.AeEmployment, ApiUserId = "1001" };
                entities.AeAccounts.AddObject(account);
                UpdateCompanyOperation operation = new UpdateCompanyOperation(account);
                operation.Execute();

                Assert.Equal(200, operation.Result.HttpStatus);
                Assert.Equal(new DateTime(2016, 2, 1), _services.SmartPension.StagingDates["1001"]);

                account.ApiUserId = "9999";
                operation = new UpdateCompanyOperation(account);
                operation.Execute();
                Assert.Equal(404, operation.Result.HttpStatus);
            }
        }
    }
}
