using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Belvovan.UK.BrightPay.Data.Dps;
using Xunit;

namespace Belvovan.UK.BrightPay.Data.Tests
{
    public class CodingNoticeTests : IDisposable
    {
        private readonly string _filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + Entities.DataFileExtension);
        private readonly DpsService.Service _service = new DpsService.Service();

        public CodingNoticeTests()
        {
            _service.Start(0);
            _service.RegisterSender("SENDER1", "secret", "123/AB45678");
        }

        public void Dispose()
        {
            _service.Dispose();
            File.Delete(_filePath);
        }

        /// <summary>
        /// Retrieves as the coding notices dialog does: the notices, or the error.
        /// </summary>
        private Tuple<List<EmployeeCodingNotice>, string> Retrieve(Entities entities, string password)
        {
            var connector = new DpsConnector(entities, "SENDER1", password) { Url = _service.ServiceUrl };
            var statuses = new List<string>();
            connector.LoginStatusChanged += (sender, args) => statuses.Add(args.Item);
            var done = new ManualResetEventSlim();
            List<EmployeeCodingNotice> notices = null;
            string error = null;
            connector.RetrieveEmployeeCodingNotices(entities, e => { notices = e; done.Set(); }, e => { error = e; done.Set(); });
            Assert.True(done.Wait(TimeSpan.FromSeconds(30)));
            Assert.Equal("Connecting to HMRC...", statuses.First());
            return Tuple.Create(notices, error);
        }

        [Fact]
        public void NoticesAreRetrievedAndAppliedToTheEmployeesTaxCodesAndLoans()
        {
            Entities.CreateDataFile(_filePath, new Employer { Name = "Example Trading Ltd", EmployerPayeOfficeNumber = "123", EmployerPayeReferenceNumber = "AB45678", P9CodingNoticeSkipToSequenceNumber = 1 }, new[]
            {
                new Employee { Name = "Ann", Surname = "Walsh", NationalInsuranceNumber = "AB123456C", TaxCode = "1257L", StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable },
                new Employee { Name = "Tom", Surname = "Hayes", WorksNumber = "7", TaxCode = "1257L", StudentLoanPlan = StudentLoanPlan.NotApplicable, PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable }
            });
            _service.IssueNotice("123/AB45678", "P6", "AB 12 34 56 C", null, "Ann", "Walsh", "1100L", isWeek1Month1: true, previousPay: 4000m, previousTax: 300m);
            _service.IssueNotice("123/AB45678", "SL1", null, "7", "Tom", "Hayes", planType: "02");
            _service.IssueNotice("123/AB45678", "P6B", "ZZ999999Z", null, "Joe", "Byrne", "1257L");
            _service.IssueNotice("123/AB45678", "P9", "AB123456C", null, "Ann", "Walsh", "1000L");
            _service.IssueNotice("123/AB45678", "P6", "AB123456C", null, "Ann", "Walsh", "1100L", effectiveDate: new DateTime(2026, 4, 6));
            _service.IssueNotice("999/ZZ11111", "P6", "AB123456C", null, "Ann", "Walsh", "0T");

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Assert.Equal("Authentication failure: the sender is not authorised for employer 123/AB45678.", Retrieve(entities, "wrong").Item2);

                // The P9 is the first of its kind, below the employer's skip-to number; the other
                // employer's notice is not retrieved.
                List<EmployeeCodingNotice> notices = Retrieve(entities, "secret").Item1;
                Assert.Equal(new[] { "P6 1 Ann Walsh", "P6B 2 Joe Byrne", "P6 3 Ann Walsh", "SL1 1 Tom Hayes" }, notices.Select(e => e.Type + " " + e.SequenceNumber + " " + e.EmployeeName));
                Assert.Equal(new[] { true, false, false, true }, notices.Select(e => e.IsActionable));

                var added = new List<EmployeeCodingNoticeAction>();
                entities.AddedEmployeeCodingNoticeAction += (sender, args) => added.Add(args.Item);
                foreach (EmployeeCodingNotice notice in notices.Where(e => e.IsActionable))
                {
                    notice.Apply(entities);
                }
                notices.Single(e => e.Type == EmployeeCodingNoticeType.P6B).Ignore(entities);
                entities.Employer.NumberOfOpenCodingNotices = 1;
                entities.SaveChanges();
                Assert.Equal(3, added.Count);
            }

            using (Entities entities = Entities.FromFile(_filePath))
            {
                Employee ann = entities.Employees.ToList().Single(e => e.Name == "Ann");
                Assert.Equal("1100L", ann.TaxCode);
                Assert.True(ann.IsPeriodOneBasis);
                Assert.Equal(4000m, ann.PreviousEmploymentCumulativePay);
                Assert.Equal(StudentLoanPlan.Plan2, entities.Employees.ToList().Single(e => e.Name == "Tom").StudentLoanPlan);
                Assert.Equal(new[] { "P6 1 applied", "P6B 2 ignored", "SL1 1 applied" },
                    entities.EmployeeCodingNoticeActions.ToList().OrderBy(e => e.Type).ThenBy(e => e.SequenceNumber).Select(e => e.Type + " " + e.SequenceNumber + (e.IsIgnored ? " ignored" : " applied")));

                // Re-opened, the applied P6 is assessed again: the tax code is already the notice's.
                EmployeeCodingNotice p6 = Retrieve(entities, "secret").Item1.First();
                entities.EmployeeCodingNoticeActions.ToList().First(e => e.Type == EmployeeCodingNoticeType.P6 && e.SequenceNumber == 1).Reopen(entities, p6);
                Assert.False(p6.IsActionable);
                Assert.Contains("Tax code 1100L (week 1/month 1)", new EmployeeCodingNoticesDocument(entities, new[] { p6 }).GetXml());
            }
        }
    }
}
