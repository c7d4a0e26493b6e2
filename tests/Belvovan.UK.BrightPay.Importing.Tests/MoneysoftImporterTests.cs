using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Importing;
using Xunit;

namespace Belvovan.UK.BrightPay.Importing.Tests
{
    public class MoneysoftImporterTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public MoneysoftImporterTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// A Moneysoft export as the importer reads it: one value a line, each block after its marker line,
        /// the record fields at fixed offsets.
        /// </summary>
        private static IEnumerable<string> MoneysoftFile()
        {
            var employer = Enumerable.Repeat("", 32).ToArray();
            employer[1] = "Example Trading Ltd";
            employer[18] = "123";
            employer[19] = "AB456";

            var employee = Enumerable.Repeat("", 1243).ToArray();
            employee[0] = "01========== Employee";
            employee[1] = "7";
            employee[2] = "Ann";
            employee[4] = "Walsh";
            employee[15] = "ab123456c";
            employee[19] = "Sales";
            employee[23] = "3";
            employee[24] = "0";
            employee[107] = "00000";
            employee[571] = "Ms";
            employee[572] = "F";
            employee[573] = "31113";
            employee[577] = "0";
            employee[578] = "0";

            var payEvent = Enumerable.Repeat("", 16).ToArray();
            payEvent[4] = "7";
            payEvent[10] = "1185L";
            payEvent[11] = "A";

            return new[] { "Moneysoft Payroll Manager", "Employer" }.Concat(employer)
                .Concat(new[] { "Department List", "", "1", "", "", "Sales", "", "", "", "Agent" })
                .Concat(new[] { "Employee List", "", "1" }).Concat(employee)
                .Concat(new[] { "CIS Subcontractor List", "", "0" })
                .Concat(new[] { "Pay Event List", "", "1" }).Concat(payEvent).Concat(new[] { "PrevYearPayList" });
        }

        [Fact]
        public void EmployerAndEmployeesAreImportedIntoANewDataFile()
        {
            string sourcePath = Path.Combine(_folder, "example.pay");
            File.WriteAllLines(sourcePath, MoneysoftFile());
            string importedPath = null, failure = null;
            var done = new ManualResetEvent(false);
            IImporter importer = new MoneysoftImporter
            {
                GetInputFilePaths = request => new[] { sourcePath },
                GetOutputDirectoryPath = () => _folder,
                IsImportYearToDateAmounts = () => false,
                OnProgress = progress => { },
                OnFileImported = path => { importedPath = path; done.Set(); },
                OnFailed = message => { failure = message; done.Set(); }
            };
            importer.Import();

            Assert.True(done.WaitOne(TimeSpan.FromMinutes(2)));
            Assert.Null(failure);
            Assert.Equal(Path.Combine(_folder, "Example Trading Ltd.bpuk25"), importedPath);
            using (Entities entities = Entities.FromFile(importedPath))
            {
                Assert.Equal("Example Trading Ltd", entities.Employer.Name);
                Assert.Equal("AB456", entities.Employer.EmployerPayeReferenceNumber);
                Employee employee = entities.Employees.Single();
                Assert.Equal("Walsh", employee.Surname);
                Assert.Equal("AB 12 34 56 C", employee.NationalInsuranceNumber);
                Assert.Equal("1185L", employee.TaxCode);
                Assert.Equal(5, employee.PeriodTypeId);
                Assert.Equal("Sales", employee.DepartmentAssociations.Single().Department.Name);
            }
        }
    }
}
