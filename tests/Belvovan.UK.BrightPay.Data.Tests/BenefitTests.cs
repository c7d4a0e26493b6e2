using System;
using System.IO;
using System.Linq;
using Belvovan.UK.BrightPay.Data.Benefits;
using Xunit;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    public class BenefitTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        public void Dispose()
        {
            File.Delete(_filePath);
        }

        private static Benefit NewBenefit(BenefitType type, params BenefitProperty[] properties)
        {
            Benefit benefit = new Benefit { Type = type, TaxAccountingMethod = BenefitTaxAccountingMethod.P11d };
            foreach (BenefitProperty property in properties)
            {
                benefit.Properties.Add(property);
            }
            return benefit;
        }

        [Fact]
        public void LoanAndMedicalGiveTheirCashEquivalentsAndTheP11DbItsClass1ATotal()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" }, new[] { new Employee { Name = "Ann", Surname = "Walsh" }, new Employee { Name = "Tom", Surname = "Hayes", IsP11DWithheld = true } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Employee ann = entities.Employees.ToList().Single(e => e.Name == "Ann");
                ann.Benefits.Add(NewBenefit(BenefitType.Loan,
                    new BenefitProperty { Name = "BalanceAtStartOfYear", DecimalValue = 20000m },
                    new BenefitProperty { Name = "BalanceAtEndOfYear", DecimalValue = 14000m },
                    new BenefitProperty { Name = "MaximumBalance", DecimalValue = 20000m },
                    new BenefitProperty { Name = "TotalInterest", DecimalValue = 100m }));
                ann.Benefits.Add(NewBenefit(BenefitType.Medical, new BenefitProperty { Name = "Value", DecimalValue = 1200m }, new BenefitProperty { Name = "EmployeeContribution", DecimalValue = 200m }));
                ann.Benefits.Add(NewBenefit(BenefitType.Vouchers, new BenefitProperty { Name = "Value", DecimalValue = 500m }));
                entities.Employees.ToList().Single(e => e.Name == "Tom").Benefits.Add(NewBenefit(BenefitType.Medical, new BenefitProperty { Name = "Value", DecimalValue = 300m }));
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Employee ann = entities.Employees.ToList().Single(e => e.Name == "Ann");
                // 17,000 average balance x 3.75% for 12 complete tax months, less 100 interest paid: 537.50, rounded down.
                Loan loan = new Loan(ann.Benefits.Single(e => e.Type == BenefitType.Loan));
                Assert.Equal(537m, loan.CashEquivalent);
                Assert.Equal(1000m, new Medical(ann.Benefits.Single(e => e.Type == BenefitType.Medical)).CashEquivalent);

                // Class 1A: the loan (537), both medical benefits (1,000 and 300), not the vouchers;
                // the P11D is made for Ann alone, as Tom's is withheld.
                ExbDeclaration declaration = new ExbDeclaration(entities);
                Assert.Equal(1, declaration.P11DRecordCount);
                Assert.Equal(1837m, declaration.TotalBenefits);
                Assert.Equal(253.51m, declaration.Class1ANicsPayable);
                declaration.AmountToBeDeducted = 837m;
                declaration.IsAdjustmentRequired = true;
                Assert.Equal(138m, declaration.Class1ANicsPayable);

                // Made on 20 May: the tax months from 6 June count, 10 of 12.
                loan.FromDate = new DateTime(2025, 5, 20, 0, 0, 0, DateTimeKind.Utc);
                Assert.Equal(431m, loan.CashEquivalent);
                loan.MaximumBalance = 10000m;
                Assert.Equal(0m, loan.CashEquivalent);
            }
        }
    }
}
