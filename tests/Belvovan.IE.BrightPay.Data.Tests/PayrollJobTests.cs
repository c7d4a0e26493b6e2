using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.IE.BrightPay.Data;
using Xunit;

namespace Belvovan.IE.BrightPay.Data.Tests
{
    /// <summary>
    /// The IE program's jobs as its screens call 009: a new employer file made from imported
    /// employees (App.ShowNewEmployerWindow) and opened (App.OpenEmployer), a month's payroll
    /// finalised (the payroll section), the revenue returns and P45 (P35Dialog, P45Dialog), the
    /// payslip report (PayslipReportDefinitionDialog, PayslipReportControl) and the SEPA file.
    /// </summary>
    public class PayrollJobTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);
        private readonly string _outputPath = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(_filePath);
            File.Delete(_outputPath);
        }

        /// <summary>
        /// A new monthly employer with two employees on RPN figures, January's pay entered and the
        /// month finalised on its pay date.
        /// </summary>
        private void CreateFileAndFinaliseJanuary()
        {
            var employees = new List<Employee>
            {
                new Employee { Name = "Ann", Surname = "Walsh", PpsNumber = "1234567T", WorksNumber = "1", PaymentIban = "IE29AIBK93115212345678", PaymentBic = "AIBKIE2D" },
                new Employee { Name = "Tom", Surname = "Hayes", PpsNumber = "7654321W", WorksNumber = "2", PaymentIban = "IE64IRCE92050112345678", PaymentBic = "IRCEIE2D" }
            };
            foreach (var employee in employees)
            {
                employee.IsMondayWorked = employee.IsTuesdayWorked = employee.IsWednesdayWorked = employee.IsThursdayWorked = employee.IsFridayWorked = true;
                employee.CalculationBasis = CalculationBasis.Cumulative;
                employee.AnnualPayeCredit = 4000m;
                employee.AnnualPayeCutOffPoint = 44000m;
                employee.AnnualUscCutOffPoint1 = 12012m;
                employee.AnnualUscCutOffPoint2 = 28700m;
                employee.AnnualUscCutOffPoint3 = 70044m;
            }

            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd", EmployerRegistrationNumber = "1234567T", PeriodTypeId = PeriodTypeId.Month }, new List<Department>(), employees);

            using (Entities entities = Entities.FromFile(_filePath))
            {
                var period = entities.Periods.Single(e => e.PeriodTypeId == PeriodTypeId.Month && e.Number == 1);
                var payslips = period.Payslips.Where(e => e.IsOpen).ToList();
                foreach (var payslip in payslips)
                {
                    payslip.PeriodPayments.Add(new PeriodPayment { Amount = 4000m, IsPayeDeducted = true, IsUscDeducted = true, IsEmployeePrsiDeducted = true, IsEmployerPrsiDeducted = true });
                }

                period.ClosePayslips(payslips, period.GetEstimatedPayDate(), ClosePayslipsAction.Normal);
            }
        }

        [Fact]
        public void ANewEmployerFileOpensWithoutAPasswordAndAFinalisedMonthOpensTheNextMonthsPayslips()
        {
            CreateFileAndFinaliseJanuary();

            Assert.True(Entities.IsPasswordMatch(_filePath, null));
            Assert.False(Entities.IsPasswordMatch(_filePath, "secret"));
            Assert.Equal(2, Entities.GetNumberOfActiveEmployees(_filePath));

            using (Entities entities = Entities.FromFile(_filePath))
            {
                var closed = entities.Payslips.Where(e => !e.IsOpen).ToList();
                Assert.Equal(2, closed.Count);
                // 4,000 a month: tax 20% of 3,666.67 and 40% of 333.33, less the credit of 333.33.
                Assert.All(closed, e => Assert.Equal(533.33m, e.Paye));
                Assert.All(closed, e => Assert.Equal(new DateTime(2026, 1, 31), e.PayDate));
                var open = entities.Payslips.Where(e => e.IsOpen).ToList();
                Assert.Equal(2, open.Count);
                Assert.All(open, e => Assert.Equal(2, e.Period.Number));
                Assert.All(open, e => Assert.Equal(PeriodTypeId.Month, e.Period.PeriodTypeId));
            }
        }

        [Fact]
        public void AnEmployeeSwitchedToWeeklyAfterAFinalisedMonthIsPaidInTheFirstWeekAfterIt()
        {
            CreateFileAndFinaliseJanuary();

            using (Entities entities = Entities.FromFile(_filePath))
            {
                var employee = entities.Employees.ToList().Single(e => e.Surname == "Walsh");
                // As the change of pay frequency picks it: the first week starting after 31 January.
                var week = entities.Periods.Where(e => e.PeriodTypeId == PeriodTypeId.Week && e.StartDate > new DateTime(2026, 1, 31)).OrderBy(e => e.Number).First();
                employee.ChangePeriodType(week, false);
                entities.SaveChanges();

                var open = employee.Payslips.Single(e => e.IsOpen);
                Assert.Equal(PeriodTypeId.Week, open.Period.PeriodTypeId);
                Assert.Equal(week.Number, open.Period.Number);
                Assert.Equal(1, employee.Payslips.Count(e => !e.IsOpen));
            }
        }

        [Fact]
        public void TheMonthsP30TheYearsP35AndALeaversP45HoldTheFinalisedFigures()
        {
            CreateFileAndFinaliseJanuary();

            using (Entities entities = Entities.FromFile(_filePath))
            {
                var closed = entities.Payslips.Where(e => !e.IsOpen).ToList();
                var january = entities.P30s.ToList().Single(e => e.PeriodStartDate.Month == 1);
                Assert.Equal(closed.Sum(e => e.Paye), january.Paye);
                Assert.Equal(closed.Sum(e => e.Usc), january.Usc);
                Assert.Equal(closed.Sum(e => e.EmployeePrsi + e.EmployerPrsi), january.Prsi);
                Assert.Equal(12, entities.P30s.Count());

                var declaration = entities.Employer.GetP35Declaration(entities);
                Assert.Equal(closed.Sum(e => e.Paye), declaration.Paye);
                Assert.Equal(1066.66m, declaration.Paye);

                // The P35 file as 004's Sage Micropay import reads it back: amounts in cent.
                entities.Employer.SaveP35RosXmlFile(entities, _outputPath, false);
                var p35 = XDocument.Load(_outputPath);
                Assert.Equal("1234567T", p35.Descendants("Employer").Single().Attribute("number").Value);
                var p35Ls = p35.Descendants("P35L").ToList();
                Assert.Equal(new[] { "1234567T", "7654321W" }, p35Ls.Select(e => e.Element("Employee").Attribute("ppsn").Value).OrderBy(e => e));
                Assert.All(p35Ls, e => Assert.Equal("53333", e.Element("TaxDetails").Attribute("tax").Value));
                Assert.All(p35Ls, e => Assert.Equal("1", e.Element("TaxDetails").Attribute("basis").Value));
                Assert.All(p35Ls, e => Assert.Equal("A1", e.Element("PRSI").Element("PRSIClass").Attribute("class").Value));

                var leaver = entities.Employees.ToList().Single(e => e.Surname == "Hayes");
                leaver.FlagP45(new DateTime(2026, 2, 6));
                entities.SaveChanges();
                leaver.SaveP45RosXmlFile(_outputPath);
                var p45 = XDocument.Load(_outputPath).Root.Element("P45");
                Assert.Equal("06/02/2026", p45.Element("Employment").Attribute("end").Value);
                Assert.Equal("400000", p45.Element("TaxDetails").Attribute("pay").Value);
                Assert.Equal("A1", p45.Element("PRSI").Element("PRSIClass").Attribute("class").Value);
                // January's five weeks (from Thursday 1 January) each hold a working day.
                Assert.Equal("5", p45.Element("PRSI").Element("PRSIClass").Attribute("weeks").Value);
            }
        }

        [Fact]
        public void ThePayslipReportSumsTheFinalisedPayslipsOfThePeriod()
        {
            CreateFileAndFinaliseJanuary();

            using (Entities entities = Entities.FromFile(_filePath))
            {
                var report = new PayslipReport(entities, "January", new Dictionary<EmployeeOrderingMethod, bool> { [EmployeeOrderingMethod.Surname] = true });
                report.GuessPeriodType(null);
                report.FromPeriodNumber = report.ToPeriodNumber = 1;
                foreach (var employee in entities.Employees.ToList())
                {
                    report.EmployeeAssociations.Add(new PayslipReportEmployeeAssociation { Employee = employee });
                }

                report.Build();

                Assert.Equal(PeriodTypeId.Month, report.PeriodTypeId);
                var columns = report.ColumnAssociations.OrderBy(e => e.Order).Select(e => e.Column.Name).ToList();
                Assert.Equal("Surname", columns[0]);
                var rows = report.Records.OfType<Belvovan.IE.BrightPay.Data.Reporting.ReportDataRecord>().ToList();
                var payeIndex = columns.IndexOf("Paye");
                Assert.Contains(rows, e => Equals(e[0], "Hayes") && Equals(e[payeIndex], 533.33m));
                Assert.Contains(rows, e => e.AggregateGroupColumnValue == "TOTAL" && Equals(e[payeIndex], 1066.66m));
            }
        }

        [Fact]
        public void ASepaCreditTransferFilePaysEachEmployeeTheirPay()
        {
            CreateFileAndFinaliseJanuary();

            using (Entities entities = Entities.FromFile(_filePath))
            {
                var payslips = entities.Payslips.Where(e => !e.IsOpen).ToList();
                var template = entities.BacsTemplates.Single(e => e.Name.Contains("SEPA"));
                var bankAccount = new BankAccount { AccountName = "Example Trading Ltd", Bic = "BOFIIE2D", Iban = "IE29BOFI90001712345678", UserId = "EX1234" };
                // The creditor is the account holder: the account's name where given, else the
                // employee's name, and never the bank's name.
                payslips.Single(e => e.Employee.Surname == "Walsh").Employee.PaymentBankAccountName = "A WALSH";
                payslips.ForEach(e => e.Employee.PaymentBankName = "Bank of Ireland");
                using (var writer = new StreamWriter(_outputPath))
                {
                    template.WritePaymentsFile(writer, entities.Employer, bankAccount, payslips, new DateTime(2026, 1, 30));
                }

                XNamespace ns = "urn:iso:std:iso:20022:tech:xsd:pain.001.001.03";
                var document = XDocument.Load(_outputPath);
                var transfers = document.Descendants(ns + "CdtTrfTxInf").ToList();
                Assert.Equal(2, transfers.Count);
                Assert.Equal("2026-01-30", document.Descendants(ns + "ReqdExctnDt").Single().Value);
                Assert.Equal("IE29BOFI90001712345678", document.Descendants(ns + "DbtrAcct").Single().Descendants(ns + "IBAN").Single().Value);
                foreach (var payslip in payslips)
                {
                    var transfer = transfers.Single(e => e.Descendants(ns + "IBAN").Single().Value == payslip.Employee.PaymentIban);
                    Assert.Equal(payslip.Pay.ToString("F02"), transfer.Descendants(ns + "InstdAmt").Single().Value);
                    Assert.Equal(payslip.Employee.PaymentBic, transfer.Descendants(ns + "BIC").Single().Value);
                    Assert.Equal(payslip.Employee.PaymentBankAccountName ?? payslip.Employee.FullName, transfer.Element(ns + "Cdtr").Element(ns + "Nm").Value);
                }
                Assert.Equal(payslips.Sum(e => e.Pay).ToString("F02"), document.Descendants(ns + "GrpHdr").Single().Element(ns + "CtrlSum").Value);
            }
        }

        [Theory]
        [InlineData("2026-01-30", "2026-02-03")]
        [InlineData("2026-04-03", "2026-04-07")]
        public void ABankFilesNextWorkingDaySkipsTheWeekendAndThePublicHolidayAfterIt(string payDate, string nextWorkingDay)
        {
            var template = new BacsTemplate { Name = "Bank file", Header = "<DateTime:NextWorkingDay>", Data = string.Empty };
            using (var writer = new StreamWriter(_outputPath))
            {
                template.WritePaymentsFile(writer, new Employer { Name = "Example Trading Ltd" }, new BankAccount(), new List<Payslip>(), DateTime.Parse(payDate));
            }

            Assert.Equal(nextWorkingDay, File.ReadAllLines(_outputPath)[0]);
        }

        [Fact]
        public void APadRequestWritesTheNewAmountsOfAnExistingAdditionAndDeductionWithAType()
        {
            CreateFileAndFinaliseJanuary();

            using (Entities entities = Entities.FromFile(_filePath))
            {
                var payslip = entities.Payslips.Where(e => e.IsOpen).ToList().Single(e => e.Employee.Surname == "Walsh");
                var additionType = new AdditionType { Guid = Guid.NewGuid().ToString(), Name = "Bonus", IsPayeDeducted = true, Amount = 100m };
                var deductionType = new DeductionType { Guid = Guid.NewGuid().ToString(), Name = "Union Dues", Amount = 20m };
                entities.AdditionTypes.AddObject(additionType);
                entities.DeductionTypes.AddObject(deductionType);
                payslip.Additions.Add(new Addition(additionType));
                payslip.Deductions.Add(new Deduction(deductionType));
                entities.SaveChanges();

                var padEmployee = new ClientPadRequestEmployee
                {
                    GUID = payslip.Employee.Guid, Errors = new List<ClientPadRequestError>(), PeriodPayments = new List<ClientPadPaymentItem>(), HourlyPayments = new List<ClientPadPaymentItem>(),
                    DailyPayments = new List<ClientPadPaymentItem>(), PiecePayments = new List<ClientPadPaymentItem>(), Additions = new List<ClientPadAdditionItem>(),
                    Deductions = new List<ClientPadDeductionItem>(), PensionSchemes = new List<ClientPadPensionSchemeItem>(), SavingsSchemes = new List<ClientPadSavingsSchemeItem>()
                };
                padEmployee.Additions.Add(new ClientPadAdditionItem { AdditionID = payslip.Additions.Single().Id, AdditionTypeID = additionType.Id, Name = "Bonus", Amount = 250m });
                padEmployee.Deductions.Add(new ClientPadDeductionItem { DeductionID = payslip.Deductions.Single().Id, DeductionTypeID = deductionType.Id, Name = "Union Dues", Amount = 35m });
                entities.Employer.ProcessPadRequest(entities, new ClientPadRequestModel { PeriodID = (int) payslip.PeriodId, Employees = new List<ClientPadRequestEmployee> { padEmployee } });

                Assert.Equal(PadEmployeeState.Processed, padEmployee.State);
                Assert.Equal(250m, payslip.Additions.Single().Amount);
                Assert.Equal(35m, payslip.Deductions.Single().Amount);
            }
        }
    }
}
