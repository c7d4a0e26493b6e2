using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Belvovan.BrightPay.Cloud.Vendor.Client;
using Xunit;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    /// <summary>
    /// A period's credit transfers sent to the vendor's payment service as 005's CreatePaymentsDialog
    /// sends them through 018's PaymentVendorClient (signed in at the identity provider, then at the
    /// payment provider), against the vendor service stand-in on free ports.
    /// </summary>
    public class VendorPaymentTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        public void Dispose()
        {
            File.Delete(_filePath);
        }

        [Fact]
        public async Task PeriodsPaymentsAreSentAndARepeatIsRefused()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[]
            {
                new Employee { Name = "Ann", Surname = "Walsh", AddressLine1 = "1 Main St", AddressLine2 = "Leeds", PostCode = "LS1 1AA", PaymentMethod = PaymentMethod.CreditTransfer, PaymentBankSortCode = "203040", PaymentBankAccountNumber = "12345678" },
                new Employee { Name = "Tom", Surname = "Byrne", AddressLine1 = "2 Main St", AddressLine2 = "York", PostCode = "YO1 1AA", PaymentMethod = PaymentMethod.CreditTransfer, PaymentBankSortCode = "203041", PaymentBankAccountNumber = "87654321", PaymentBankReference = "Pay" }
            });

            using (Entities entities = Entities.FromFile(_filePath))
            using (var service = new VendorService.Service())
            {
                Period period = new Period { Type = new PeriodType { Name = "Month", Basis = PeriodTypeBasis.Monthly, Length = 1 }, Number = 1, StartDate = new DateTime(2025, 4, 6, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 5, 5, 0, 0, 0, DateTimeKind.Utc) };
                foreach (Employee employee in entities.Employees.ToList())
                {
                    Payslip payslip = new Payslip { Employee = employee, Period = period, IsOpen = true, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable };
                    payslip.PeriodPayments.Add(new PeriodPayment { Amount = 2000m, IsPayeDeducted = true, IsNationalInsuranceDeducted = true });
                    entities.Payslips.AddObject(payslip);
                    payslip.Calculate();
                    payslip.IsOpen = false;
                    payslip.OverridingPaymentAmount = payslip.PaymentAmount;
                }

                entities.SaveChanges();
                service.Start(0, 0);

                // The client as BrightPayPaymentServiceClient configures it for Modulr.
                var client = new PaymentVendorClient(new VendorServiceClientConfiguration { BaseUrl = service.BaseUrl, IdentityProvider = service.IdentityProviderUrl, IdpClientSecret = "client-key", AuthenticationType = AuthenticationTypeEnum.AuthorizeCode })
                {
                    ApplicationName = "BrightPay", ApplicationJurisdictionCode = "UK", ApplicationVersion = "25.0", EmployerIdentifier = entities.Employer.Guid
                };
                client.SetVendorConfiguration(new PaymentVendorServiceConfiguration
                {
                    TokenUrl = service.BaseUrl + "/api/v1.0/payments/modulr/token/new", RevokeUrl = service.BaseUrl + "/api/v1.0/payments/modulr/auth/revoke", AuthRedirectUrl = service.BaseUrl + "/api/v1.0/payments/modulr/auth/redirect",
                    ApiBaseUrl = service.BaseUrl + "/api/v1.0/payments/modulr", ClientRedirectUrl = "https://payroll.example/external-api-redirect/modulr", VendorName = "Modulr Finance", VendorID = "modulr"
                });

                Assert.True(await client.AuthoriseAsync());
                string payerId = (await client.GetCustomersAsync()).Single().ID;
                string accountId = (await client.GetAccountsAsync(payerId)).Single().ID;
                var request = new SubmitPaymentsRequest
                {
                    CustomerID = payerId, AccountID = accountId, AttemptNumber = 1, PaymentType = "employee", PaymentDate = DateTime.UtcNow.ToString("yyyy-MM-dd"),
                    ApplicationReference = $"e{period.GetCode()}{period.Number}-{entities.Employer.Guid}",
                    Payments = period.Payslips.OrderBy(e => e.Employee.Name).Select(e => new PaymentItem
                    {
                        AccountNumber = e.Employee.PaymentBankAccountNumber, SortCode = e.Employee.PaymentBankSortCode, Amount = e.OverridingPaymentAmount, Name = e.Employee.Name,
                        Reference = string.IsNullOrEmpty(e.Employee.PaymentBankReference) ? "Salary" : e.Employee.PaymentBankReference,
                        ApplicationReference = $"e{period.GetCode()}{period.Number}-{e.Employee.Id}-{e.Id}", CountryCode = "UK", PaymentType = "SCAN", AddressLine1 = e.Employee.AddressLine1, PostTown = e.Employee.AddressLine2, PostCode = e.Employee.PostCode
                    }).ToList()
                };

                SubmitPaymentsResponse sent = await client.SubmitPaymentsAsync(request);
                Assert.True(sent.Success, sent.ErrorMessage);
                Assert.Equal("PB-000001", sent.Reference);
                Assert.Equal(period.Payslips.Sum(e => e.NetPay), service.PaymentBatches.Single().Request["Payments"].Sum(e => e.Value<decimal>("Amount")));
                Assert.Equal(new[] { "Salary", "Pay" }, service.PaymentBatches.Single().Request["Payments"].Select(e => e.Value<string>("Reference")));

                // The same payments again are refused, and the refusal is what the dialog reports.
                SubmitPaymentsResponse repeated = await client.SubmitPaymentsAsync(request);
                Assert.False(repeated.Success);
                Assert.Equal("The payment to Ann (eM1-1-1) is not valid or was sent before.", repeated.ErrorMessage);
                Assert.Single(service.PaymentBatches);
            }
        }
    }
}
