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

            using (Entities entities = Entities.FromFile(_filePath))
            {
                PeriodType monthly = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 };
                for (int month = 1; month <= 2; month++)
                {
                    Period period = new Period { Type = monthly, Number = month, StartDate = new DateTime(2025, 3 + month, 6, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 4 + month, 5, 0, 0, 0, DateTimeKind.Utc) };
                    Payslip payslip = new Payslip { Employee = entities.Employees.Single(), Period = period, IsOpen = true, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable };
                    payslip.PeriodPayments.Add(new PeriodPayment { Amount = 1000m * month, IsPayeDeducted = true, IsNationalInsuranceDeducted = true });
                    entities.Payslips.AddObject(payslip);
                    payslip.Calculate();
                    payslip.IsOpen = false;
                    entities.SaveChanges();
                }
            }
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
        public void ANewPayslipReportKeepsItsDefinitionAndIsBuiltPeriodByPeriod()
        {
            using (Entities entities = Entities.FromFile(_filePath))
            {
                // As the Reports screen's New Report does: the columns offered, the report defined
                // in PayslipReportDefinitionDialog, then saved under a name.
                PayslipReport.AddColumns(entities);
                PayslipReportColumn surname = entities.Local<PayslipReportColumn>().Single(e => e.Name == "Surname");
                PayslipReportColumn gross = entities.Local<PayslipReportColumn>().Single(e => e.Name == "GrossPay");
                PayslipReport report = new PayslipReport { Name = "New Report", ShowIndividualResultsForEachPeriod = true, ShowSumResultsForAllPeriods = true };
                entities.PayslipReports.AddObject(report);
                report.GuessPeriodType(null);
                report.FromPeriodNumber = 1;
                report.ToPeriodNumber = 2;
                Employee employee = entities.Employees.Single();
                report.SetDefinition(new[] { employee }, new[] { gross }, new OrderInstruction[0]);
                report.ColumnAssociations.Single().Width = 120;
                report.SetDefinition(new[] { employee }, new[] { surname, gross }, new[] { new OrderInstruction(gross, OrderDirection.Descending, 1) });
                report.IsSaved = true;
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                PayslipReport report = entities.PayslipReports.Single(e => e.IsSaved);
                Assert.Equal(new[] { "Surname", "GrossPay" }, report.ColumnAssociations.OrderBy(e => e.Order).Select(e => e.Column.Name));
                PayslipReportColumnAssociation gross = report.ColumnAssociations.Single(e => e.Column.Name == "GrossPay");
                Assert.Equal(120d, gross.Width);
                Assert.Equal(1, gross.ResultsOrderPriority);
                Assert.True(gross.IsReverseResultsOrder);

                System.Data.DataSet dataSet = report.GetDataSet();
                Assert.Equal(new[] { "Monthly 1", "Monthly 2", "All periods" }, dataSet.Tables.Cast<System.Data.DataTable>().Select(e => e.TableName));
                Assert.Equal("Walsh", dataSet.Tables[1].Rows[0]["Surname"]);
                Assert.Equal(2000m, dataSet.Tables[1].Rows[0]["GrossPay"]);
                Assert.Equal(3000m, dataSet.Tables[2].Rows[0]["GrossPay"]);
                Assert.Equal("Sum", ((System.Collections.Generic.Dictionary<int, string>)dataSet.Tables[2].ExtendedProperties["AggregateRows"])[0]);
            }
        }
    }
}
