using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    /// <summary>
    /// The payments of a period's closed payslips as 005's PayStatementsDialog splits them: the
    /// credit transfers written to a BACS file (CreateBacsFileDialog) and the cash payments' notes
    /// and coins.
    /// </summary>
    public class BankFileTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);
        private readonly string _bankFilePath = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(_filePath);
            File.Delete(_bankFilePath);
        }

        [Fact]
        public void BacsFileAndCashRequirementForAPeriodsClosedPayslips()
        {
            // The employer pays cash in £50, £20, £10 and £5 notes and every coin but £2.
            Employer employer = new Employer
            {
                Name = "Example Trading Ltd", UseFiftyPoundNotes = true, UseTwentyPoundNotes = true, UseTenPoundNotes = true, UseFivePoundNotes = true,
                UseOnePoundCoins = true, UseFiftyPenceCoins = true, UseTwentyPenceCoins = true, UseTenPenceCoins = true, UseFivePenceCoins = true, UseTwoPenceCoins = true, UseOnePenceCoins = true
            };
            Entities.CreateDataFile(_filePath, employer, new[]
            {
                new Employee { Name = "Ann", Surname = "Walsh", TaxCode = "1257L", PaymentMethod = PaymentMethod.CreditTransfer, PaymentBankSortCode = "20-30-40", PaymentBankAccountNumber = "12345678", PaymentBankAccountName = "Ann Walsh", PaymentBankReference = "Wages" },
                new Employee { Name = "Tom", Surname = "Byrne", TaxCode = "1257L", PaymentMethod = PaymentMethod.CreditTransfer },
                new Employee { Name = "Joe", Surname = "Ryan", TaxCode = "1257L", PaymentMethod = PaymentMethod.Cash }
            });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                entities.BankAccounts.AddObject(new BankAccount { IsPrimary = true, SortCode = "10-20-30", AccountNumber = "87654321", AccountName = "Example Trading" });
                Period period = new Period { Type = new PeriodType { Name = "Month", Basis = PeriodTypeBasis.Monthly, Length = 1 }, Number = 1, StartDate = new DateTime(2025, 4, 6, 0, 0, 0, DateTimeKind.Utc), EndDate = new DateTime(2025, 5, 5, 0, 0, 0, DateTimeKind.Utc) };
                foreach (Employee employee in entities.Employees.ToList())
                {
                    Payslip payslip = new Payslip { Employee = employee, Period = period, IsOpen = true, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable, PayDate = period.EndDate };
                    payslip.PeriodPayments.Add(new PeriodPayment { Amount = employee.Name == "Joe" ? 1234.56m : 2000m, IsPayeDeducted = true, IsNationalInsuranceDeducted = true });
                    entities.Payslips.AddObject(payslip);
                    payslip.Calculate();
                    payslip.IsOpen = false;
                }

                entities.SaveChanges();

                // The credit transfer list seeds each payslip's amount with its pay; Tom has no bank details.
                List<Payslip> transfers = period.Payslips.Where(e => !e.IsOpen && e.Employee.PaymentMethod == PaymentMethod.CreditTransfer).OrderBy(e => e.Employee.Name).ToList();
                transfers.ForEach(e => e.OverridingPaymentAmount = Math.Max(0m, e.PaymentAmount));
                BankFileTemplate template = BankFileTemplate.GetBankFileTemplates().Single(e => e.Name == "BACS Standard 18");
                string text = BankFileTemplate.GetBankFile(template, entities.Employer, entities.BankAccounts.Single(), transfers, transfers.Min(e => e.PayDate.Value));
                File.WriteAllText(_bankFilePath, text, Encoding.GetEncoding("ISO-8859-1"));

                string[] lines = File.ReadAllLines(_bankFilePath, Encoding.GetEncoding("ISO-8859-1"));
                Payslip ann = transfers[0];
                Assert.Single(lines);
                Assert.Equal(100, lines[0].Length);
                Assert.Equal("20304012345678" + "0" + "99" + "10203087654321" + "    ", lines[0].Substring(0, 35));
                Assert.Equal(((long)(ann.NetPay * 100)).ToString("D11"), lines[0].Substring(35, 11));
                Assert.Equal("EXAMPLE TRADING   " + "WAGES             " + "ANN WALSH         ", lines[0].Substring(46));

                // Joe's net pay in the denominations the employer uses: none of £100 or £2.
                Payslip joe = period.Payslips.Single(e => e.Employee.PaymentMethod == PaymentMethod.Cash);
                CashRequirement cash = new CashRequirement(new IStatement[] { joe });
                decimal pay = joe.NetPay;
                Assert.Null(cash.OneHundredPoundNotes);
                Assert.Null(cash.TwoPoundCoins);
                Assert.Equal((int)(pay / 50m), cash.FiftyPoundNotes);
                Assert.Equal((int)(pay % 50m / 20m), cash.TwentyPoundNotes);
                Assert.Equal((int)(pay % 5m), cash.OnePoundCoins);
                Assert.Equal(pay, cash.TotalValue);

                // An unticked payment is zeroised: it adds nothing to the summary.
                joe.ZeroiseCashRequirement();
                Assert.Equal(0m, new CashRequirement(new IStatement[] { joe }).TotalValue);
                joe.InvalidateCashRequirement();
                Assert.Equal(pay, new CashRequirement(new IStatement[] { joe }).TotalValue);
            }
        }
    }
}
