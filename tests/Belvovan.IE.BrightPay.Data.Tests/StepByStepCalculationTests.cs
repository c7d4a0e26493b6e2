using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.Workings;
using Xunit;

namespace Belvovan.IE.BrightPay.Data.Tests
{
    /// <summary>
    /// The selected payslip's step-by-step calculation, as 004's payroll section records it for
    /// StepByStepCalculationDocument.
    /// </summary>
    public class StepByStepCalculationTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);

        public void Dispose()
        {
            File.Delete(_filePath);
        }

        [Fact]
        public void ARecordedCalculationStepsThroughThePayslipsPayeUscAndPrsi()
        {
            var employee = new Employee { Name = "Ann", Surname = "Walsh", PpsNumber = "1234567T", WorksNumber = "1", CalculationBasis = CalculationBasis.Cumulative, AnnualPayeCredit = 4000m, AnnualPayeCutOffPoint = 44000m, AnnualUscCutOffPoint1 = 12012m, AnnualUscCutOffPoint2 = 28700m, AnnualUscCutOffPoint3 = 70044m };
            employee.IsMondayWorked = employee.IsTuesdayWorked = employee.IsWednesdayWorked = employee.IsThursdayWorked = employee.IsFridayWorked = true;
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd", EmployerRegistrationNumber = "1234567T", PeriodTypeId = PeriodTypeId.Month }, new List<Department>(), new List<Employee> { employee });

            using (Entities entities = Entities.FromFile(_filePath))
            {
                var payslip = entities.Payslips.ToList().Single(e => e.IsOpen);
                payslip.PeriodPayments.Add(new PeriodPayment { Amount = 4000m, IsPayeDeducted = true, IsUscDeducted = true, IsEmployeePrsiDeducted = true, IsEmployerPrsiDeducted = true });

                payslip.StepByStepInstructionSets = new List<StepByStepInstructionSet>();
                payslip.IsRecordingStepByStepInstructions = true;
                payslip.Calculate(false, true);

                var titles = payslip.StepByStepInstructionSets.Select(e => e.Title).ToList();
                Assert.Contains("Pay As You Earn (PAYE)", titles);
                Assert.Contains("Universal Social Charge (USC)", titles);
                Assert.Contains("Employee Pay Related Social Insurance (PRSI)", titles);
                Assert.NotEmpty(payslip.StepByStepInstructionSets.Single(e => e.Title == "Pay As You Earn (PAYE)").Instructions);
                Assert.Equal(533.33m, payslip.Paye);
            }
        }
    }
}
