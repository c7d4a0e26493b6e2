using System;
using System.IO;
using System.Linq;
using Belvovan.UK.BrightPay.Data.Reporting;
using Xunit;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    /// <summary>
    /// The jobs of the UK desktop program's CIS payments and Reports screens, run through the data
    /// layer they call: a file with an employer, an employee and two subcontractors paid monthly.
    /// </summary>
    public class CisAndReportScreenJobTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        public CisAndReportScreenJobTests()
        {
            Employer employer = new Employer { Name = "Example Trading Ltd", EmployerPayeOfficeNumber = "123", EmployerPayeReferenceNumber = "AB45678" };
            Employee employee = new Employee { Name = "Ann", Surname = "Walsh", NationalInsuranceNumber = "AB123456C", TaxCode = "1257L" };
            Entities.CreateDataFile(_filePath, employer, new[] { employee });
        }

        public void Dispose()
        {
            File.Delete(_filePath);
        }

        [Fact]
        public void FinalisingATaxMonthClosesTheChosenStatementsAndMakesThoseOfSubcontractorsPaidEveryPeriod()
        {
            DateTime payDate = new DateTime(2025, 5, 2, 0, 0, 0, DateTimeKind.Utc);
            using (Entities entities = Entities.FromFile(_filePath))
            {
                Subcontractor paid = new Subcontractor { Type = SubcontractorType.SoleTrader, Name = "Sean", Surname = "Kelly", Utr = "2345678901", Nino = "CD123456A", TaxPaymentStatus = SubcontractorTaxPaymentStatus.Net, TaxPeriodTypeId = TaxPeriodTypeId.Month };
                Subcontractor scheduled = new Subcontractor { Type = SubcontractorType.SoleTrader, Name = "Mary", Surname = "Byrne", Utr = "3456789012", Nino = "EF123456B", TaxPaymentStatus = SubcontractorTaxPaymentStatus.Net, TaxPeriodTypeId = TaxPeriodTypeId.Month, PaymentScheduleType = SubcontractorPaymentScheduleType.AllTaxPeriods };
                entities.Subcontractors.AddObject(paid);
                entities.Subcontractors.AddObject(scheduled);
                new PeriodPayment(paid.CreatePayslip(Entities.TaxMonths[0])) { Amount = 1000m };
                entities.SaveChanges();

                // As the payments screen's Finalise does with the statements ClosePayslipsDialog selects.
                TaxPeriod month = Entities.TaxMonths[0];
                Assert.Equal(2, month.GetSubcontractorPayslipDelegates(entities).Count(e => e.IsOpen));
                month.CloseSubcontractorPayslips(month.GetSubcontractorPayslipDelegates(entities).ToList(), payDate);
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Assert.True(Entities.TaxMonths[0].IsAllSubcontractorPayslipsFinalised(entities));
                SubcontractorPayslip paid = entities.SubcontractorPayslips.Single(e => e.Subcontractor.Surname == "Kelly");
                Assert.Equal(payDate, paid.PayDate);
                Assert.Equal(800m, paid.NetPay);
                Assert.False(entities.SubcontractorPayslips.Single(e => e.Subcontractor.Surname == "Byrne").IsOpen);
                Assert.False(Entities.TaxMonths[1].IsAllSubcontractorPayslipsFinalised(entities));
            }
        }

        [Fact]
        public void APayslipReportKeepsTheEmployeesColumnsAndOrderingChosenInItsDefinition()
        {
            using (Entities entities = Entities.FromFile(_filePath))
            {
                DataType dataType = new DataType { Name = "Decimal" };
                PayslipReportColumn gross = new PayslipReportColumn { Name = "GrossPay", FriendlyName = "Gross pay", DataType = dataType, DefaultWidth = 90 };
                PayslipReportColumn net = new PayslipReportColumn { Name = "NetPay", FriendlyName = "Net pay", DataType = dataType, DefaultWidth = 80 };
                entities.PayslipReportColumns.AddObject(gross);
                entities.PayslipReportColumns.AddObject(net);
                PayslipReport report = new PayslipReport { Name = "New Report" };
                entities.PayslipReports.AddObject(report);
                Employee employee = entities.Employees.Single();

                // As the Reports screen's New Report does with PayslipReportDefinitionDialog's choices.
                report.SetDefinition(new[] { employee }, new[] { gross, net }, new OrderInstruction[0]);
                report.ColumnAssociations.Single(e => e.Column == gross).Width = 120;
                report.SetDefinition(new[] { employee }, new[] { net, gross }, new[] { new OrderInstruction(gross, OrderDirection.Descending, 1) });
                report.IsSaved = true;
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                PayslipReport report = entities.PayslipReports.Single(e => e.IsSaved);
                Assert.Equal("Walsh", report.EmployeeAssociations.Single().Employee.Surname);
                Assert.Equal(new[] { "NetPay", "GrossPay" }, report.ColumnAssociations.OrderBy(e => e.Order).Select(e => e.Column.Name));
                PayslipReportColumnAssociation gross = report.ColumnAssociations.Single(e => e.Column.Name == "GrossPay");
                Assert.Equal(120d, gross.Width);
                Assert.Equal(1, gross.ResultsOrderPriority);
                Assert.True(gross.IsReverseResultsOrder);
                Assert.Null(report.ColumnAssociations.Single(e => e.Column.Name == "NetPay").ResultsOrderPriority);
            }
        }
    }
}
