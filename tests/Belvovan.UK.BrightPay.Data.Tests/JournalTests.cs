using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Threading;
using Belvovan.UK.BrightPay.Data.JournalService;
using Belvovan.Utilities;
using Belvovan.Utilities.WebServiceConsumer;
using Xunit;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    /// <summary>
    /// The payroll journal of April's closed payslip (Ann, paid 60% in Sales and 40% in Warehouse),
    /// made from a mapping and sent to KashFlow and through the vendor's journal service, each stand-in
    /// started on a free port.
    /// </summary>
    public class JournalTests : IDisposable
    {
        private static readonly DateTime PayDate = new DateTime(2025, 4, 30, 0, 0, 0, DateTimeKind.Utc);

        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        public void Dispose()
        {
            File.Delete(_filePath);
        }

        /// <summary>
        /// A data file with the payslip (and an open one in the same range) and a tracked mapping to the
        /// target whose basic items carry the given codes, in NominalLedgerItemType order.
        /// </summary>
        private Entities CreateFile(NominalLedgerMappingTarget target, NominalLedgerMappingSubmissionMethod method, params string[] codes)
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[] { new Employee { Name = "Ann", Surname = "Walsh" }, new Employee { Name = "Tom", Surname = "Hayes" } }, new[] { new Department { Name = "Sales" }, new Department { Name = "Warehouse" } });
            Entities entities = Entities.FromFile(_filePath);
            var monthly = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 };
            var april = new Period { Type = monthly, Number = 1, StartDate = new DateTime(2025, 4, 6, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 5, 5, 0, 0, 0, DateTimeKind.Utc) };
            foreach (Employee employee in entities.Employees.ToList())
            {
                var payslip = new Payslip { Employee = employee, Period = april, IsOpen = true, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable };
                payslip.PeriodPayments.Add(new PeriodPayment { Amount = 3000m, IsPayeDeducted = true, IsNationalInsuranceDeducted = true });
                payslip.Additions.Add(new Addition { Description = "Travel", Amount = 50m });
                payslip.Deductions.Add(new Deduction { Description = "Cycle scheme", Amount = 100m, IsDeductedBeforePaye = true, IsDeductedBeforeNationalInsurance = true });
                payslip.DepartmentAssociations.Add(new PayslipDepartmentAssociation { Department = entities.Departments.Single(e => e.Name == "Sales"), Weighting = 0.6m, IsPrimary = true });
                payslip.DepartmentAssociations.Add(new PayslipDepartmentAssociation { Department = entities.Departments.Single(e => e.Name == "Warehouse"), Weighting = 0.4m });
                entities.Payslips.AddObject(payslip);
                payslip.Calculate();
                payslip.IsOpen = employee.Name == "Tom";
                payslip.PayDate = PayDate;
            }

            var mapping = new NominalLedgerMapping { Name = "Journal", Target = target, SubmissionMethod = method, IsTracking = true, TrackingCategoryName = "Department" };
            NominalLedgerItemType[] types = (NominalLedgerItemType[])Enum.GetValues(typeof(NominalLedgerItemType));
            for (int i = 0; i < types.Length; i++)
            {
                mapping.Items.Add(new NominalLedgerItem { Type = types[i], ApiCode = codes[i], CsvCode = codes[i] });
            }
            entities.NominalLedgerMappings.AddObject(mapping);
            entities.SaveChanges();
            return entities;
        }

        private static void Send(JournalApiRequest request, string url = null)
        {
            if (url != null)
            {
                request.SetAttributes(new Dictionary<string, object> { ["Url"] = url });
            }
            using (var completed = new ManualResetEventSlim())
            {
                request.Completed += (sender, args) => completed.Set();
                request.Send(true);
                Assert.True(completed.Wait(TimeSpan.FromSeconds(20)));
            }
        }

        [Fact]
        public void ClosedPayslipsMakeABalancedJournalSplitByDepartment()
        {
            using (Entities entities = CreateFile(NominalLedgerMappingTarget.Other, NominalLedgerMappingSubmissionMethod.File, "2210", "2211", "2212", "2213", "2214", "2220", "2230", "7000", "7006", "7007"))
            {
                Payslip payslip = entities.Payslips.Single(e => !e.IsOpen);
                List<JournalEntry> entries = entities.NominalLedgerMappings.Single().GetJournalEntries(entities, PayDate.AddDays(-30), PayDate);

                Assert.Equal(entries.Where(e => !e.IsCredit).Sum(e => e.Amount), entries.Where(e => e.IsCredit).Sum(e => e.Amount));
                Assert.Equal(3050m, entries.Where(e => e.Code == "7000").Sum(e => e.Amount));
                Assert.Equal(1220m, entries.Single(e => e.Code == "7000" && e.TrackingOptionName == "Warehouse").Amount);
                Assert.Equal(payslip.Pay, entries.Where(e => e.Code == "2220").Sum(e => e.Amount));
                Assert.Equal(100m, entries.Where(e => e.Code == "2214").Sum(e => e.Amount));
                Assert.All(entries, e => Assert.Equal("Ann Walsh", e.Reference));
            }
        }

        [Fact]
        public void JournalIsSentToKashFlowWithItsNominalCodesAndProjects()
        {
            using (var service = new KashFlowService.Service())
            using (Entities entities = CreateFile(NominalLedgerMappingTarget.Kashflow, NominalLedgerMappingSubmissionMethod.Api, "101", "101", "101", "101", "101", "102", "103", "104", "105", "106"))
            {
                service.Start(0);
                NominalLedgerMapping mapping = entities.NominalLedgerMappings.Single();
                mapping.CreateCredentialsAuthClient().SaveCredentials("user", "password");
                foreach (JournalApiRequest request in mapping.GetNominalAccountApiRequests())
                {
                    Send(request, service.ServiceUrl);
                }
                Assert.Equal("7000 - Gross wages", mapping.NominalAccountOptions.Single(e => e.Id == "104").Name);

                List<JournalApiRequest> sends = mapping.GetSendJournalEntriesRequests(mapping.GetJournalEntries(entities, PayDate, PayDate), null);
                Send(sends.Single(), service.ServiceUrl);

                Assert.Null(sends.Single().Response.Error);
                KashFlowService.Service.Journal journal = service.Journals.Single();
                Assert.Equal(0m, journal.Lines.Sum(e => e.Amount));
                Assert.Contains(journal.Lines, e => e.NominalId == 104 && e.ProjectId == 2 && e.Amount > 0m);

                mapping.CreateCredentialsAuthClient().SaveCredentials("user", "wrong");
                JournalApiRequest refused = mapping.GetSendJournalEntriesRequests(mapping.GetJournalEntries(entities, PayDate, PayDate), null).Single();
                Send(refused, service.ServiceUrl);
                Assert.Equal("Incorrect username or password", refused.Response.Error);
                Assert.Single(service.Journals);
            }
        }

        [Fact]
        public void TestServiceOptionLeavesOtherRequestsCertificatesChecked()
        {
            using (var service = new KashFlowService.Service())
            using (Entities entities = CreateFile(NominalLedgerMappingTarget.Kashflow, NominalLedgerMappingSubmissionMethod.Api, "101", "101", "101", "101", "101", "102", "103", "104", "105", "106"))
            {
                service.Start(0);
                NominalLedgerMapping mapping = entities.NominalLedgerMappings.Single();
                mapping.UseTestWebServiceIfAvailable = true;
                mapping.CreateCredentialsAuthClient().SaveCredentials("user", "password");
                foreach (JournalApiRequest request in mapping.GetNominalAccountApiRequests())
                {
                    Send(request, service.ServiceUrl);
                    Assert.Null(request.Response.Error);
                }

                RemoteCertificateValidationCallback callback = ServicePointManager.ServerCertificateValidationCallback;
                Assert.False(callback != null && callback(WebRequest.Create("https://example.com/"), null, null, SslPolicyErrors.RemoteCertificateChainErrors));
            }
        }

        [Fact]
        public void JournalIsPostedThroughTheVendorServiceToTheChosenCompany()
        {
            using (var service = new VendorService.Service { Secret = System.Configuration.ConfigurationManager.AppSettings["vendor_journal_secret"] })
            using (Entities entities = CreateFile(NominalLedgerMappingTarget.Xero, NominalLedgerMappingSubmissionMethod.Api, "a-825", "a-825", "a-825", "a-825", "a-825", "a-814", "a-825", "a-477", "a-478", "a-478"))
            {
                service.Start(0);
                JournalServiceApiClient.BaseUrl = service.BaseUrl;
                NominalLedgerMapping mapping = entities.NominalLedgerMappings.Single();
                Send(mapping.GetCompaniesApiRequest());
                mapping.CompanyIdentifier = mapping.ApiDataItemsStore["Companies"].Single(e => e.Description == "Example Trading Ltd").Key;
                Send(mapping.GetNominalAccountApiRequests().Single());
                Assert.Equal(4, mapping.NominalAccountOptions.Count);

                JournalApiRequest post = mapping.GetSendJournalEntriesRequests(mapping.GetJournalEntries(entities, PayDate, PayDate), null).Single();
                Send(post);

                Assert.Null(post.Response.Error);
                VendorService.Service.Journal journal = service.Journals.Single();
                Assert.Equal("c-1", journal.CompanyId);
                Assert.Equal("GBP", journal.CurrencyCode);
                Assert.Contains(journal.Lines, e => (string)e["AccountId"] == "a-477" && (string)e["TrackingOptionName"] == "Warehouse");
                Assert.NotNull(mapping.CreateServiceTokenAuthClient().Token);
            }
        }
    }
}
