using System;
using System.IO;
using System.Linq;
using System.Xml;
using Belvovan.Utilities;
using Xunit;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    public class EpsBuilderTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        public void Dispose()
        {
            File.Delete(_filePath);
        }

        /// <summary>
        /// The levy is due to date (0.5% of the pay bill less the allowance so far), the other sections
        /// are there only where given, and the levy is locked once an EPS reporting it is accepted.
        /// </summary>
        [Fact]
        public void EpsCarriesTheLevyToDateAndOnlyTheSectionsGiven()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd", EmployerPayeOfficeNumber = "123", EmployerPayeReferenceNumber = "AB45678", AccountsOfficeReference = "123PA00012345" }, new[] { new Employee { Name = "Ann", Surname = "Walsh" } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Period april = new Period { Type = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 }, Number = 1, StartDate = new DateTime(2025, 4, 6, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 5, 5, 0, 0, 0, DateTimeKind.Utc) };
                Payslip payslip = new Payslip { Employee = entities.Employees.Single(), Period = april, IsOpen = true, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable };
                payslip.PeriodPayments.Add(new PeriodPayment { Amount = 400000m, IsPayeDeducted = true, IsNationalInsuranceDeducted = true });
                entities.Payslips.AddObject(payslip);
                payslip.Calculate();
                payslip.IsOpen = false;
                payslip.PayDate = new DateTime(2025, 4, 30, 0, 0, 0, DateTimeKind.Utc);
                HmrcPayment.CreateHmrcPayments(entities, HmrcPaymentFrequency.Month);
                HmrcPayment month1 = entities.Local<HmrcPayment>().Single(e => e.MonthNumber == 1);
                month1.IsPayingApprenticeshipLevy = true;
                entities.SaveChanges();

                GatewaySubmission eps = Gateway.Eps.Create(entities, null, month1, DateTimeUtilities.UtcMinValue, DateTimeUtilities.UtcMinValue, new DateTime(2025, 6, 6, 0, 0, 0, DateTimeKind.Utc), new DateTime(2025, 9, 5, 0, 0, 0, DateTimeKind.Utc), null, StateAidSector.RoadTransport, new BankAccount { AccountName = "Example Trading Ltd", AccountNumber = "12345678", SortCode = "12-34-56" }, true);
                XmlDocument document = new XmlDocument();
                document.LoadXml(eps.Xml);
                Func<string, string> text = path => document.SelectSingleNode("//*[local-name()='EmployerPaymentSummary']/" + string.Join("/", path.Split('/').Select(e => "*[local-name()='" + e + "']")))?.InnerText;
                Assert.Equal("750.00", text("ApprenticeshipLevy/LevyDueYTD"));
                Assert.Equal("2025-06-06", text("PeriodOfInactivity/From"));
                Assert.Null(text("NoPaymentDates/From"));
                Assert.Null(text("RecoverableAmountsYTD/TaxMonth"));
                Assert.Null(text("EmpAllceInd"));
                Assert.Equal("yes", text("DeMinimisStateAid/RoadTransState"));
                Assert.Equal("123456", text("Account/SortCode"));
                Assert.Equal("yes", text("FinalSubmission/ForYear"));
                Assert.Equal("25-26", text("RelatedTaxYear"));
                Assert.False(month1.IsApprenticeshipLevyLocked());

                eps.MarkAsSent();
                entities.SaveChanges();
                Assert.True(month1.IsApprenticeshipLevyLocked());
            }
        }
    }
}
