using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    public class AeEnrolmentActionsTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        public void Dispose()
        {
            File.Delete(_filePath);
        }

        [Fact]
        public void EligibleJobholderEnrolledThenOptingOutStopsTheContributionsAndIsRefundedThoseTaken()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd" },
                new[] { new Employee { Name = "Ann", Surname = "Walsh", NationalInsuranceNumber = "AB 12 34 56 C", DateOfBirth = new DateTime(1990, 1, 1) } });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                AeQualifyingScheme scheme = new AeQualifyingScheme { Name = "Staff" };
                entities.AeAccounts.AddObject(new AeAccount { Type = AeAccountType.PeoplesPension, Reference = "EMP123", SubmissionMethod = AeAccountSubmissionMethod.Csv, Schemes = { scheme } });
                PeriodType monthly = new PeriodType { Name = "Monthly", Basis = PeriodTypeBasis.Monthly, Length = 1 };
                Employee employee = entities.Employees.Single();
                Payslip[] payslips = new[] { new DateTime(2025, 4, 6), new DateTime(2025, 5, 6) }.Select((start, i) =>
                {
                    Payslip payslip = new Payslip { Employee = employee, Period = new Period { Type = monthly, Number = i + 1, StartDate = start, EndDate = start.AddMonths(1).AddDays(-1) }, IsOpen = true, TaxCode = "1257L", NationalInsuranceTable = NationalInsuranceTable.A, StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable, EmployeePensionablePay = 3000m, AeStatus = AeStatus.MustEnrol, AeWorkerCategory = AeWorkerCategory.EligibleJobholder, AeAssessmentDate = start };
                    payslip.PeriodPayments.Add(new PeriodPayment { Amount = 3000m });
                    entities.Payslips.AddObject(payslip);
                    return payslip;
                }).ToArray();

                payslips[0].AeEnrol(payslips[0].AeDetermineAssessmentDate(false), scheme, TaxReliefMethod.NetPayArrangement, null);

                Assert.All(payslips, e => Assert.Equal(AeStatus.Enrolled, e.AeStatus));
                Assert.Equal(new DateTime(2025, 4, 6), payslips[1].AeEnrolment.EnrolmentDate);
                Assert.Equal(124.00m, payslips[1].AeQualifyingSchemeDeductions.Single().EmployeeContributionAmount);
                payslips[0].IsOpen = false;
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Payslip may = entities.Payslips.ToList().Single(e => e.IsOpen);
                may.AeMarkAsOptedOutOrCeased(false, new DateTime(2025, 5, 20));

                Assert.Equal(AeStatus.OptedOut, may.AeStatus);
                Assert.Empty(may.AeQualifyingSchemeDeductions);
                Addition refund = may.Additions.Single();
                Assert.True(refund.IsAeOptOutRefund);
                Assert.Equal(124.00m, refund.Amount);
                Assert.Equal(74.40m, refund.AeEmployerRefundAmount);
                // Contributions taken before tax under the net pay arrangement come back taxed.
                Assert.Equal(3124.00m, may.TaxablePay);
                Assert.Equal(may.GrossPay - may.Tax - may.EmployeeNIContributionMinusRefund, may.NetPay);
                entities.SaveChanges();
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Payslip may = entities.Payslips.ToList().Single(e => e.IsOpen);
                Assert.Equal(new DateTime(2025, 5, 20), may.AeMostRecentOptedOutOrCeasedEnrolment.OptOutDate);
                Assert.Equal(124.00m, may.Additions.Single(e => e.IsAeOptOutRefund).Amount);
            }
        }
    }
}
