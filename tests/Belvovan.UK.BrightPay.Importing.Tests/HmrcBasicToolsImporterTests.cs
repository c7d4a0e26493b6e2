using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using Belvovan.UK.BrightPay.Data;
using Xunit;

namespace Belvovan.UK.BrightPay.Importing.Tests
{
    public class HmrcBasicToolsImporterTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public HmrcBasicToolsImporterTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// A Basic PAYE Tools database with the tables of 2016/17 on (this year's r25 ones): one employer, an employee
        /// with her year-to-date pay, tax and National Insurance, and one who left last year.
        /// </summary>
        private static void WriteBasicPayeToolsDatabase(string path)
        {
            SQLiteConnection.CreateFile(path);
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + path))
            {
                connection.Open();
                new SQLiteCommand(@"
                    CREATE TABLE bpt_shared_employerpcd (id integer, name text, payeref text, accountsofficeref text, cotaxref text, sautr text);
                    CREATE TABLE employers_r25_employer (employerpcd_ptr_id integer, address1 text, address2 text, address3 text, address4 text, postcode text);
                    CREATE TABLE bpt_shared_employee (id integer, employer_id integer);
                    CREATE TABLE employees_r25_employeepayrolled (employeepayrolledpcd_ptr_id integer, title text, forename text, forename2 text, surname text,
                        address1 text, address2 text, address3 text, address4 text, postcode text, foreigncountry text, gender text, passportnumber text,
                        payrollid text, actualdirector bit, dateappointed datetime, nicmethod text, startingbasis text, startdec text, intentiontostayinuk text,
                        epm6 bit, eeacommcit bit, hoursworked text, paymethod text, irregularemploymentindicator bit, taxcode text, wk1mth1 bit, niletter text,
                        studentloanplantype text, studentloanplantypestartdate datetime, p45previouspay numeric, p45previoustax numeric);
                    CREATE TABLE bpt_shared_employeepayrolledpcd (employee_ptr_id integer, dob datetime, startdate datetime, dateofleaving datetime, nino text);
                    CREATE TABLE employee_ytd_data_r25_payeytd (id integer, employee_id integer, totalpayinthisemployment numeric, totaltaxinthisemployment numeric);
                    CREATE TABLE employee_ytd_data_r25_nicytd (id integer, employee_id integer, niletter text, payfornicsytd numeric, lelytd numeric, toptytd numeric,
                        touelytd numeric, tostytd numeric, totalcontributionsytd numeric, employeescontributionsytd numeric);
                    CREATE TABLE employee_ytd_data_r25_slytd (id integer, employee_id integer, studentloandeductionytd numeric, sspytd numeric, smpytd numeric,
                        sppytd numeric, shppytd numeric, sapytd numeric);
                    INSERT INTO bpt_shared_employerpcd VALUES (7, 'Example Trading Ltd', '123/AB456', '123PA00045678', NULL, NULL);
                    INSERT INTO employers_r25_employer VALUES (7, '1 High Street', 'Leeds', NULL, NULL, 'LS1 1AA');
                    INSERT INTO bpt_shared_employee VALUES (1, 7), (2, 7);
                    INSERT INTO employees_r25_employeepayrolled (employeepayrolledpcd_ptr_id, title, forename, surname, gender, paymethod, taxcode, niletter, hoursworked)
                        VALUES (1, 'Ms', 'ANN', 'WALSH', 'F', 'M1', '1257L', 'A', 'D'), (2, 'Mr', 'TOM', 'HAYES', 'M', 'M1', '1257L', 'A', 'D');
                    INSERT INTO bpt_shared_employeepayrolledpcd VALUES (1, '1985-03-07', '2020-01-06', NULL, 'AB123456C'), (2, '1990-01-01', '2020-01-06', '2025-01-31', 'CD654321A');
                    INSERT INTO employee_ytd_data_r25_payeytd VALUES (1, 1, 9000, 1050.40);
                    INSERT INTO employee_ytd_data_r25_nicytd VALUES (1, 1, 'A', 9000, 1626, 1516, 5858, 0, 1173.66, 468.64);
                    INSERT INTO employee_ytd_data_r25_slytd VALUES (1, 1, 0, 0, 0, 0, 0, 0);", connection).ExecuteNonQuery();
            }
        }

        [Fact]
        public void BasicPayeToolsEmployerIsImportedWithItsEmployeesYearToDateFigures()
        {
            string sourcePath = Path.Combine(_folder, "RTI.db");
            WriteBasicPayeToolsDatabase(sourcePath);
            BrightPayImportEventArgs imported = null;
            Exception failure = null;
            var done = new ManualResetEvent(false);
            IHmrcBasicToolsImporter importer = HmrcBasicToolsImporter.Get(sourcePath, _folder, true);
            importer.FileImported += (sender, args) => imported = args;
            importer.Failed += (sender, args) => { failure = args.Error; done.Set(); };
            importer.PropertyChanged += (sender, args) => { if (importer.Progress == 100) done.Set(); };
            importer.GetEmployers();
            Assert.Equal("Example Trading Ltd", importer.ImportableEmployers.Single().Name);
            importer.ImportEmployers(importer.ImportableEmployers);

            Assert.True(done.WaitOne(TimeSpan.FromMinutes(2)));
            Assert.Null(failure);
            Assert.Equal("123/AB456", imported.Reference);
            using (Entities entities = Entities.FromFile(imported.FilePath))
            {
                Assert.Equal(EmployerProfile.UkPayroll, entities.Employer.Profile);
                Assert.Equal("AB456", entities.Employer.EmployerPayeReferenceNumber);
                Employee employee = entities.Employees.Single();
                Assert.Equal("Ann Walsh", employee.FullName);
                Assert.Equal("AB123456C", employee.NationalInsuranceNumber);
                Assert.Equal(Gender.Female, employee.Gender);
                Assert.Equal(9000m, employee.StartingCumulativeGrossPay);
                Assert.Equal(1050.40m, employee.StartingCumulativeTax);
                Assert.Equal(NationalInsuranceTable.A, employee.NationalInsuranceTable);
                StartingNationalInsuranceTableSummary summary = employee.StartingNationalInsuranceTableSummaries.Single();
                Assert.Equal(NationalInsuranceTable.A, summary.NationalInsuranceTable);
                Assert.Equal(5858m, summary.EarningsFromPtToUel);
                Assert.Equal(468.64m, summary.EmployeeNIContribution);
            }
        }
    }
}
