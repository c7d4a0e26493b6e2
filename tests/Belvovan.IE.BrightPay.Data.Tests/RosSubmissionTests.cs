using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Belvovan.IE.BrightPay.Data;
using Belvovan.IE.BrightPay.Data.Ros;
using Xunit;

namespace Belvovan.IE.BrightPay.Data.Tests
{
    /// <summary>
    /// The Revenue (ROS) exchanges as 004's dialogs run them, against the ROS stand-in.
    /// </summary>
    public class RosSubmissionTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);
        private readonly RosService.Service _service = new RosService.Service();
        private readonly Entities _entities;

        public RosSubmissionTests()
        {
            _service.Start(0);
            RosSubmission.Url = _service.BaseUrl;

            // A new file's weekly pay frequency: week 1 runs from 27 December to 2 January.
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd", EmployerRegistrationNumber = "1234567T", IsMondayWorked = true, IsTuesdayWorked = true });
            _entities = Entities.FromFile(_filePath);
            _entities.Employer.PeriodTypeId = PeriodTypeId.Week;
        }

        public void Dispose()
        {
            _entities.Dispose();
            _service.Dispose();
            File.Delete(_filePath);
        }

        [Fact]
        public void TheHandshakeWithTheEmployersRegistrationNumberIsAccepted()
        {
            var handshake = new Handshake(_entities.Employer.EmployerRegistrationNumber);

            Assert.Equal(RosSubmissionStatus.Accepted, Send(handshake).Status);
            Assert.Equal(RosStatus.Completed, handshake.RosStatus);
        }

        [Fact]
        public void RpnsLookedUpAndCreatedLandOnTheEmployeesAndTheirOpenPayslipsTakeTheCreditsAndCutOffs()
        {
            var ann = new Employee(_entities) { Name = "Ann", Surname = "Walsh", PpsNumber = "1234567T", EmploymentId = "1" };
            var tom = new Employee(_entities) { Name = "Tom", Surname = "Hayes", PpsNumber = "7654321G", EmploymentId = "1" };
            _entities.SaveChanges();
            var period = _entities.Periods.Single(e => e.PeriodTypeId == PeriodTypeId.Week && e.Number == 1);

            // The dialog looks the year's RPNs up, then creates them for the period's employees that have none.
            Assert.Equal(RosSubmissionStatus.Accepted, Send(new RpnLookup(_entities, period)).Status);
            var withoutRpns = period.Payslips.Select(e => e.Employee).Distinct().Where(e => !e.Rpns.Any()).ToList();
            Assert.Equal(2, withoutRpns.Count);
            var rpnCreate = new RpnCreate(period);
            rpnCreate.Populate(withoutRpns).Wait();
            Assert.Equal(RosSubmissionStatus.Accepted, Send(rpnCreate).Status);
            var lookup = new RpnLookup(_entities, period);
            Assert.Equal(RosSubmissionStatus.Accepted, Send(lookup).Status);

            Assert.Equal(2, lookup.RosResponse.RpnCount);
            Assert.Single(ann.Rpns);
            Assert.Single(tom.Rpns);
            Assert.NotNull(period.MostRecentRpnLookupDate);
            foreach (var preview in period.GetRpnActionPreviews())
            {
                preview.Apply(_entities);
            }
            _entities.SaveChanges();
            var payslip = ann.GetOpenPayslip();
            Assert.Equal(CalculationBasis.Cumulative, payslip.CalculationBasis);
            Assert.Equal(4000m, payslip.AnnualPayeCredit);
            Assert.Equal(44000m, payslip.AnnualPayeCutOffPoint);
            Assert.Equal(new decimal?[] { 12012m, 28700m, 70044m }, new decimal?[] { payslip.AnnualUscCutOffPoint1, payslip.AnnualUscCutOffPoint2, payslip.AnnualUscCutOffPoint3 });
        }

        [Fact]
        public void APsrIsAcknowledgedPolledAndCompletedWithTheBadPpsnRejectedAndTheAcceptedPayslipThenDeleted()
        {
            var ann = PaidEmployee("Ann", "1234567T");
            var tom = PaidEmployee("Tom", "7654321A");
            var period = _entities.Periods.Single(e => e.PeriodTypeId == PeriodTypeId.Week && e.Number == 1);

            var psr = SendPsr(period);

            Assert.Equal(RosStatus.Completed, psr.RosStatus);
            Assert.NotNull(psr.AcknowledgementDateTime);
            Assert.Equal(PsrStatus.Accepted, ann.Payslips.Single().PsrStatus);
            Assert.Equal(PsrStatus.Rejected, tom.Payslips.Single().PsrStatus);

            // The deletion PSR withdraws the accepted payslip, which is then not sent.
            var deletion = Psr.CreateDeletionPsr(period);
            var submission = Submission(deletion);
            deletion.Populate(Psr.GetUndoablePayslips(period).ToList(), submission, null).Wait();
            submission.SendAndReceive().Wait();

            Assert.Equal(RosSubmissionStatus.Accepted, submission.Status);
            Assert.Equal(new[] { psr.PayslipAssociations.Single(e => e.Payslip.Employee == ann).LineItemId }, deletion.GetLineItemIdsToDelete());
            Assert.Equal(PsrStatus.NotSent, ann.Payslips.Single().PsrStatus);
        }

        [Fact]
        public void TheReturnsReconciliationOfTheMonthMatchesTheAcceptedPsrsTotals()
        {
            PaidEmployee("Ann", "1234567T");
            PaidEmployee("Tom", "7654321G");
            var psr = SendPsr(_entities.Periods.Single(e => e.PeriodTypeId == PeriodTypeId.Week && e.Number == 1));
            var lookup = new ReturnLookup(_entities, new DateTime(2026, 1, 1), new DateTime(2026, 1, 31));

            Assert.Equal(RosSubmissionStatus.Accepted, Send(lookup).Status);
            Assert.Equal(psr.PayslipAssociations.Sum(e => e.Paye), lookup.RosResponse.Totals.TaxOnIncome);
            Assert.Equal(psr.PayslipAssociations.Sum(e => e.Prsi), lookup.RosResponse.Totals.Prsi);
            Assert.Equal(psr.PayslipAssociations.Sum(e => e.Usc), lookup.RosResponse.Totals.Usc);
            Assert.True(lookup.RosResponse.Totals.TaxOnIncome > 0m);
            Assert.Equal(psr.PayrollRunReference, lookup.RosResponse.PayrollRuns.Single().PayrollRunReference);
        }

        /// <summary>
        /// A file opened again (App.OpenEmployer) after a PSR was accepted and an AECS status set.
        /// </summary>
        [Fact]
        public void APayslipWhosePsrWasAcceptedAndWhoseAecsStatusWasSetIsReadBackFromTheFile()
        {
            var payslip = PaidEmployee("Ann", "1234567T").Payslips.Single(e => !e.IsOpen);
            SendPsr(payslip.Period);
            Assert.Equal(PsrStatus.Accepted, payslip.PsrStatus);
            payslip.AecsStatus = AecsStatus.Accepted;
            _entities.SaveChanges();
            _entities.Dispose();

            using (Entities entities = Entities.FromFile(_filePath))
            {
                payslip = entities.Payslips.ToList().Single(e => !e.IsOpen);
                Assert.Equal(PsrStatus.Accepted, payslip.PsrStatus);
                Assert.Equal(AecsStatus.Accepted, payslip.AecsStatus);
                Assert.Equal(1000m, payslip.GrossPay);
            }
        }

        [Fact]
        public void ARefusedRequestIsRejectedWithItsValidationErrorsUnlessTheSourceIgnoresThem()
        {
            var handshake = Send(new Handshake("1234567A"));
            Assert.Equal(RosSubmissionStatus.Rejected, handshake.Status);
            Assert.Equal("employerRegistrationNumber", handshake.ValidationErrors.Single().Path);

            // A month with no payroll submitted gets error 3007, which the returns lookup takes as done.
            var lookup = new ReturnLookup(_entities, new DateTime(2026, 2, 1), new DateTime(2026, 2, 28));
            var submission = Send(lookup);
            Assert.Equal(RosSubmissionStatus.Accepted, submission.Status);
            Assert.Null(submission.ValidationErrors);
            Assert.Null(lookup.RosResponse);
        }

        internal static RosSubmission Submission(IRosSubmissionSource source)
        {
            return new RosSubmission(new SynchronizationContext(), source, new CertificateSettings("naersa-test.pfx", "test", null))
            {
                CancellationTimeSpan = TimeSpan.Zero,
                MinPollTimeSpan = TimeSpan.FromMilliseconds(10)
            };
        }

        internal static RosSubmission Send(IRosSubmissionSource source)
        {
            var submission = Submission(source);
            submission.SendAndReceive().Wait();
            return submission;
        }

        private Employee PaidEmployee(string name, string ppsNumber)
        {
            var employee = new Employee(_entities) { Name = name, Surname = "Walsh", PpsNumber = ppsNumber, EmploymentId = "1", CalculationBasis = CalculationBasis.Cumulative, AnnualPayeCredit = 4000m, AnnualPayeCutOffPoint = 44000m };
            _entities.SaveChanges();
            var payslip = employee.GetOpenPayslip();
            payslip.PeriodPayments.Add(new PeriodPayment { Amount = 1000m, IsPayeDeducted = true, IsUscDeducted = true, IsEmployeePrsiDeducted = true, IsEmployerPrsiDeducted = true });
            payslip.Calculate();
            payslip.PayDate = new DateTime(2026, 1, 2, 0, 0, 0, DateTimeKind.Utc);
            payslip.IsOpen = false;
            _entities.SaveChanges();
            return employee;
        }

        /// <summary>
        /// Sends a PSR of the period's closed payslips, as SendPsrDialog does.
        /// </summary>
        internal static Psr SendPsr(Period period)
        {
            var psr = Psr.CreatePsr(period);
            var submission = Submission(psr);
            psr.Populate(period.Payslips.Where(e => !e.IsOpen).ToList(), submission, null).Wait();
            submission.SendAndReceive().Wait();
            Assert.Equal(RosSubmissionStatus.Accepted, submission.Status);
            return psr;
        }
    }
}
