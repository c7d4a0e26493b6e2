extern alias oledb;
using System;
using System.Collections;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Belvovan.Utilities;
using Xunit;
using OleDbConnection = oledb::System.Data.OleDb.OleDbConnection;

namespace Belvovan.TPMImport.Tests
{
    public class ConverterTests
    {
        private static readonly Assembly BigRed = typeof(Belvovan.BigRedTPMImport.Employer).Assembly;
        private static readonly Assembly BrightPay = typeof(Belvovan.BPtoTPMimport.Employer).Assembly;
        private static readonly Assembly Collsoft = typeof(Belvovan.CollsoftTPMImport.Employer).Assembly;
        private static readonly Assembly QuickPay = typeof(Belvovan.QuickPayTPMImport.Employer).Assembly;
        private static readonly Assembly Sage = typeof(Belvovan.SageTPMImport.Employer).Assembly;

        private static object Call(Assembly program, string method, params object[] args)
        {
            try
            {
                return program.GetType(program.GetName().Name + ".Program")
                    .GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                    .Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        private static string Text(XElement element, string name) => element.Element(name)?.Value;

        private static readonly string[] BigRedAccount = { "CONAME:C40", "ADDR1:C30", "ADDR2:C30", "ADDR3:C30", "PHONENO:C15", "POSTCODE:C8", "EMPREGNO:C10", "COMPEMAIL:C40" };

        private static readonly string[] BigRedEmployee =
        {
            "EMPNO:C6", "FNAME:C20", "LNAME:C20", "RSINO:C10", "ADDR1:C30", "ADDR2:C30", "ADDR3:C30", "COUNTY:C20", "POSTCODE:C8",
            "PAYPERIOD:C1", "WTAXCREDIT:N10.2", "MTAXCREDIT:N10.2", "MCUTOFF:N10.2", "STARTDATE:D", "DOB:D", "FINISHDATE:D", "PHONE:C15",
            "TAXBASIS:C1", "EXTFMUSC:C1", "MUCUTOF1:N10.2", "MUCUTOF2:N10.2", "MUCUTOF3:N10.2", "USCRATE1:N6.2", "USCRATE2:N6.2",
            "USCRATE3:N6.2", "USCRATE4:N6.2", "PAYMETHOD:C1", "BANKNAME:C25", "ACCNAME:C25", "ACCNO:C8", "SORTCODE:C6", "CSO_CATE:C1",
            "CSO_TYPE:C1", "HRSFACT:N6.2", "EMAIL_GEN:C40", "EMAIL_PS:C10", "DIRECTOR:C1"
        };

        private static object[] BigRedPerson(string no, string first, string last, string freq, DateTime dob, DateTime? finished, string payMethod, string usc)
        {
            return new object[]
            {
                no, first, last, "1234567T", "1 Main St", "Ballyfoo", "", "Cork", "T12AB34", freq, 63.46m, 275m, 2800m,
                new DateTime(2015, 3, 1), dob, finished, "0211234567", "C", usc, 1000m, 1573.33m, 5941.67m, 0.5m, 2.5m, 5m, 8m,
                payMethod, "Main St Branch", "AIB", "12345678", "931234", "C", "F", 39m, first.ToLower() + "@example.ie", "pw", "N"
            };
        }

        [Fact]
        public void BigRedBookWritesEveryCompanyFolderWithItsEmployees()
        {
            var root = Desktop.NewFolder();
            Directory.CreateDirectory(Path.Combine(root, "Acme"));
            Directory.CreateDirectory(Path.Combine(root, "Bolt"));
            Dbf.Write(Path.Combine(root, "Acme", "Account.DBF"), BigRedAccount, new object[] { "Acme Ltd", "Unit 1", "Park Road", "Cork", "021999", "T12XY99", "IE1234567T", "pay@acme.ie" });
            Dbf.Write(Path.Combine(root, "Acme", "EMPLOYEE.DBF"), BigRedEmployee,
                BigRedPerson("1", "Mary", "Murphy", "M", new DateTime(1980, 1, 15), null, "D", "Y"),
                BigRedPerson("2", "John", "Kelly", "W", new DateTime(1975, 12, 30), new DateTime(2016, 10, 15), "C", "N"));
            Dbf.Write(Path.Combine(root, "Bolt", "Account.DBF"), BigRedAccount, new object[] { "Bolt Engineering", "Dock Rd", "Cork", "", "021888", "T23AB12", "IE7777777B", "pay@bolt.ie" });
            Dbf.Write(Path.Combine(root, "Bolt", "EMPLOYEE.DBF"), BigRedEmployee,
                BigRedPerson("1", "Sean", "Walsh", "W", new DateTime(1965, 2, 20), new DateTime(2017, 6, 30), "C", "N"));

            // as Main does for each folder: the company through Jet, the employees through VFP
            var companies = new XElement("Companies");
            foreach (var dir in Directory.GetDirectories(root).OrderBy(d => d))
                Call(BigRed, "CreateXML", new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dir + ";Extended Properties=dBASE IV;"), companies, dir);

            var company = companies.Elements("Company").ToList();
            Assert.Equal(new[] { "Acme Ltd", "Bolt Engineering" }, company.Select(c => Text(c.Element("Employer"), "CompanyName")));
            // John left before 2017 and is dropped
            var mary = company[0].Element("Employees").Elements("Employee").Single();
            Assert.Equal("Mary", Text(mary, "FirstName"));
            Assert.Equal("1980-01-15T00:00:00", Text(mary, "DateofBirth"));
            Assert.Equal("Monthly", Text(mary, "PayFrequency"));
            Assert.Equal("3300.00", Text(mary, "AnnualTaxCredit"));
            Assert.Equal("Credit Transfer", Text(mary, "PayMethod"));
            Assert.Equal("12345678", Text(mary, "BankACC"));
            Assert.Equal("931234", Text(mary, "SortCode"));
            Assert.Equal("12000.00", Text(mary, "USCBand1"));
            Assert.Equal("0.50", Text(mary, "USCRate1"));
            Assert.Equal("8.00", Text(mary, "USCRate4"));
            Assert.Equal("true", Text(mary, "IsUSCExempt"));
            var sean = company[1].Element("Employees").Elements("Employee").Single();
            Assert.Equal(new[] { "Sean", "Weekly", "Cash" }, new[] { Text(sean, "FirstName"), Text(sean, "PayFrequency"), Text(sean, "PayMethod") });
        }

        private static readonly string[] SageCompany = { "NAME:C40", "ADDRESS1:C30", "ADDRESS2:C30", "ADDRESS3:C30", "ADDRESS4:C30", "REGD_NO:C10", "EIRCODE:C8", "FREQUENCY:C1", "EMAIL:C40", "TELEPHONE:C15" };

        private static readonly string[] SageEmployee =
        {
            "EMPLOYEE:C6", "NAME:C20", "FIRST:C20", "ADDR1:C30", "ADDR2:C30", "ADDR3:C30", "ADDR4:C30", "PAY_METHOD:C1", "TAX_STATUS:C1",
            "TFA_PERIOD:N10.2", "PRSI_CODE:C2", "BIRTH_DATE:D", "DIRECTOR:C1", "RSI_NO:C10", "BANK_CODE:C6", "AC_CODE:C8", "AC_NAME:C25",
            "EMAIL_ADDR:C40", "EMAIL_PASS:C10", "MOBILE:C15", "PRD_STATUS:C1", "TAX_CTOFF1:N10.2", "YEARLY_TCR:N10.2", "USC_RATE1:N6.2",
            "USC_RATE2:N6.2", "USC_RATE3:N6.2", "USC_RATE4:N6.2", "USC_CTOFF1:N10.2", "USC_CTOFF2:N10.2", "USC_CTOFF3:N10.2",
            "TAX_EXEMPT:C1", "USC_EXEMPT:C1", "CSO_CAT:C1", "CSO_E_BAS:C1", "CSO_STDHRS:N6.2"
        };

        private static object[] SagePerson(string no, string surname, string first, string payMethod, string taxStatus, DateTime? born, decimal uscRate1, string director, decimal uscRate4 = 8m)
        {
            return new object[]
            {
                no, surname, first, "2 High St", "Dublin 4", "", "", payMethod, taxStatus, 0m, "A1", born, director, "3333333C ", "901234",
                "87654321", "BOI", "pat@alpha.ie", "x", "0870000000", "C", 33800m, 3300m, uscRate1, 2.5m, 5m, uscRate4, 12012m, 18772m, 70044m,
                "N", "N", "C", "F", 39m
            };
        }

        [Fact]
        public void SageWritesEachCompanyListedInPaydata()
        {
            var root = Desktop.NewFolder();
            Dbf.Write(Path.Combine(root, "PAYDATA.DBF"), new[] { "CODE:C8" }, new object[] { "CO1" }, new object[] { "CO2" });
            Directory.CreateDirectory(Path.Combine(root, "CO1"));
            Directory.CreateDirectory(Path.Combine(root, "CO2"));
            Dbf.Write(Path.Combine(root, "CO1", "PAYCOMP.DBF"), SageCompany, new object[] { "Alpha Ltd", "1 Quay", "Dublin", "", "", "1234567A", "D04AB12", "W", "pay@alpha.ie", "01555" });
            Dbf.Write(Path.Combine(root, "CO1", "EMPLMAST.DBF"), SageEmployee,
                SagePerson("1", "Doyle", "Pat", "P", "N", new DateTime(1982, 3, 3), 0.5m, "N"),
                SagePerson("2", "Ryan", "Kate", "C", "E", null, -1m, "Y", -1m));
            Dbf.Write(Path.Combine(root, "CO2", "PAYCOMP.DBF"), SageCompany, new object[] { "Beta Ltd", "5 Road", "Galway", "", "", "7654321B", "H91XY12", "M", "pay@beta.ie", "091555" });
            Dbf.Write(Path.Combine(root, "CO2", "EMPLMAST.DBF"), SageEmployee, SagePerson("7", "Quinn", "Liam", "Q", "W", new DateTime(1970, 1, 1), 0.5m, "N"));

            // as Main does: the CODE of each PAYDATA row names the company's folder
            var companies = new XElement("Companies");
            var connection = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;User ID=Admin;Data Source=" + root + ";Mode=Share Deny Write;");
            connection.Open();
            var reader = new oledb::System.Data.OleDb.OleDbCommand("SELECT CODE FROM PAYDATA", connection).ExecuteReader();
            while (reader.Read())
                Call(Sage, "CreateXML", new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;User ID=Admin;Data Source=" + Path.Combine(root, reader["CODE"].ToString().Trim()) + ";"), companies);

            var company = companies.Elements("Company").ToList();
            Assert.Equal(new[] { "Alpha Ltd", "Beta Ltd" }, company.Select(c => Text(c.Element("Employer"), "CompanyName")));
            Assert.Equal("2017", Text(company[0].Element("Employer"), "Year"));
            var alpha = company[0].Element("Employees").Elements("Employee").ToList();
            Assert.Equal(new[] { "Pat", "Kate" }, alpha.Select(e => Text(e, "FirstName")));
            Assert.Equal(new[] { "Weekly", "Weekly" }, alpha.Select(e => Text(e, "PayFrequency")));
            Assert.Equal(new[] { "BANK", "Cash" }, alpha.Select(e => Text(e, "PayMethod")));
            Assert.Equal(new[] { "Cumulative", "Emergency" }, alpha.Select(e => Text(e, "TaxBasis")));
            Assert.Equal(new[] { "1982-03-03T00:00:00", "" }, alpha.Select(e => Text(e, "DateofBirth")));
            // a stored -1 rate is written as 0
            Assert.Equal(new[] { "0.5", "0" }, alpha.Select(e => Text(e, "USCRate1")));
            Assert.Equal(new[] { "8", "0" }, alpha.Select(e => Text(e, "USCRate4")));
            Assert.Equal(new[] { "3333333C", "3333333C" }, alpha.Select(e => Text(e, "PPSN")));
            Assert.Equal(new[] { "false", "true" }, alpha.Select(e => Text(e, "IsDirector")));
            var liam = company[1].Element("Employees").Elements("Employee").Single();
            Assert.Equal(new[] { "Monthly", "Cheque", "Week1" }, new[] { Text(liam, "PayFrequency"), Text(liam, "PayMethod"), Text(liam, "TaxBasis") });
        }

        private static byte[] QuickPayCompany(string name, string address1, string regNo, string frequency)
        {
            var record = new byte[1600];
            Put(record, 1384, name);
            Put(record, 1428, address1);
            Put(record, 1552, regNo);
            Put(record, 1572, frequency);
            return record;
        }

        private static byte[] QuickPayPerson(string surname, string first, string ppsn, string prsi, string sortCode, string account, string bank, string iban)
        {
            var record = new byte[25114];
            Put(record, 2, surname);
            Put(record, 54, "3 Lane");
            Put(record, 80, "Limerick");
            Put(record, 158, "061123");
            Put(record, 202, ppsn);
            Put(record, 212, prsi);
            Put(record, 269, sortCode);
            Put(record, 278, account);
            Put(record, 289, bank);
            Put(record, 2036, first);
            Put(record, 25024, iban);
            return record;
        }

        private static void Put(byte[] buffer, int offset, string text) => Encoding.ASCII.GetBytes(text).CopyTo(buffer, offset);

        [Fact]
        public void QuickPayWritesEachCompanyFileWithItsEmployeeFile()
        {
            var root = Desktop.NewFolder();
            File.WriteAllBytes(Path.Combine(root, "paycompA.dat"), QuickPayCompany("Gamma Stores Ltd", "10 Main St", "9876543G", "W"));
            File.WriteAllBytes(Path.Combine(root, "payemplA.dat"), QuickPayPerson("Hayes", "Tom", "4444444D", "A1", "931111", "11112222", "AIB", "IE29AIBK93111111112222")
                .Concat(QuickPayPerson("Nolan", "Sue", "5555555E", "A1", "______", "", "", "")).Concat(new byte[25114]).ToArray());
            File.WriteAllBytes(Path.Combine(root, "paycompC.dat"), QuickPayCompany("Delta Services", "1 Dock Rd", "1231231D", "M"));
            File.WriteAllBytes(Path.Combine(root, "payemplC.dat"), QuickPayPerson("Power", "Jim", "6666666F", "S1", "900001", "33334444", "BOI", ""));

            // as Main does with the chosen folder
            QuickPay.GetType("Belvovan.QuickPayTPMImport.Program").GetField("_dataSource", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, root);
            var companies = new XElement("Companies");
            foreach (var employer in (IEnumerable)Call(QuickPay, "GetEmployers"))
            {
                var quickPayEmployer = (Belvovan.QuickPayTPMImport.QuickPayEmployer)employer;
                Call(QuickPay, "CreateXML", quickPayEmployer.Path, quickPayEmployer.EmployeeFilePath, companies);
            }

            var company = companies.Elements("Company").ToList();
            Assert.Equal(new[] { "Gamma Stores Ltd", "Delta Services" }, company.Select(c => Text(c.Element("Employer"), "CompanyName")));
            Assert.Equal(new[] { "9876543G", "1231231D" }, company.Select(c => Text(c.Element("Employer"), "CompanyRegNo")));
            // the blank record after Sue ends the file
            var gamma = company[0].Element("Employees").Elements("Employee").ToList();
            Assert.Equal(new[] { "Tom", "Sue" }, gamma.Select(e => Text(e, "FirstName")));
            Assert.Equal(new[] { "Hayes", "Nolan" }, gamma.Select(e => Text(e, "Surname")));
            Assert.Equal(new[] { "BANK", "Cash" }, gamma.Select(e => Text(e, "PayMethod")));
            Assert.Equal(new[] { "931111", "" }, gamma.Select(e => Text(e, "SortCode")));
            Assert.Equal(new[] { "Weekly", "Weekly" }, gamma.Select(e => Text(e, "PayFrequency")));
            var jim = company[1].Element("Employees").Elements("Employee").Single();
            Assert.Equal(new[] { "Jim", "6666666F", "S1", "Monthly" }, new[] { Text(jim, "FirstName"), Text(jim, "PPSN"), Text(jim, "PRSIClass"), Text(jim, "PayFrequency") });
        }
        private static void ResetBrightPay()
        {
            var program = BrightPay.GetType("Belvovan.BPtoTPMimport.Program");
            foreach (var field in new[] { "IsemployersFound", "Is2017EmployersFound", "Is2016EmployersFound" })
                program.GetField(field).SetValue(null, false);
        }

        private static XElement BrightPayOutput() =>
            XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tmp", "BrightPay.xml")).Root.Elements("Company").Single();

        [Fact]
        public void BrightPayWritesThe2017FilesWithYearToDateTotalsAndThe2016FilesWhenThereAreNone()
        {
            var folder = Desktop.NewFolder();
            using (var file = new BrightPayFile(Path.Combine(folder, "Acme.bpie17"), false))
            {
                file.Employer("Acme Ltd", "1234567A");
                file.Employee(1, "Mary", "Murphy", "1234567T", new DateTime(1980, 1, 15), null);
                file.Payslip(1, 1, false, 3000, 400, 120, 90, 2390, "A1");
                file.Payslip(1, 2, false, 3500, 500, 140, 100, 2760, "A1");
                // the open payslip is not counted
                file.Payslip(1, 3, true, 9999, 999, 99, 99, 9999, "A1");
            }
            using (var file = new BrightPayFile(Path.Combine(folder, "Old.bpie16"), true))
            {
                file.Employer("Old Ltd", "7654321B");
                file.Employee(1, "Tom", "Hayes", "4444444D", new DateTime(1970, 5, 1), new DateTime(2016, 3, 31));
                file.Payslip(1, 1, false, 2000, 100, 80, 40, 1780, "AO");
            }

            ResetBrightPay();
            Assert.Equal(new[] { "browse", "Finished: Conversion Utility has now finished." }, Desktop.RunMain(BrightPay, folder));
            var company = BrightPayOutput();
            Assert.Equal("2017", Text(company, "Year"));
            Assert.Equal(new[] { "Acme Ltd", "1234567A" }, new[] { Text(company.Element("Employer"), "CompanyName"), Text(company.Element("Employer"), "CompanyRegNo") });
            var mary = company.Element("Employees").Elements("Employee").Single();
            Assert.Equal(new[] { "Mary", "Murphy", "1234567T", "1", "0871234567" },
                new[] { Text(mary, "FirstName"), Text(mary, "Surname"), Text(mary, "PPSN"), Text(mary, "WorksNo"), Text(mary, "Phone") });
            Assert.Equal(new[] { "6500", "900", "260", "190", "5150", "8" },
                new[] { Text(mary, "YTDGross"), Text(mary, "YTDTax"), Text(mary, "YTDPRSIEE"), Text(mary, "YTDUSC"), Text(mary, "YTDNET"), Text(mary, "TotalInsurableWeeks") });
            Assert.Equal("8", mary.Element("PRSIWeeksAtClass").Attribute("A1").Value);
            Assert.Equal("2", Text(mary, "LastPeriodNumberProcessed"));
            Assert.Equal("false", Text(mary, "IsLeaver"));
            // the latest closed payslip's codes are written as their labels
            Assert.Equal(new[] { "Cumulative", "Credit Transfer", "Full Time", "Clerical/Sales/Service", "true" },
                new[] { Text(mary, "TaxBasis"), Text(mary, "PayMethod"), Text(mary, "CSOEmployeeType"), Text(mary, "CSOEmployeeClass"), Text(mary, "IsUSCExempt") });

            // without .bpie17 files the .bpie16 files are read, with their own column names
            File.Delete(Path.Combine(folder, "Acme.bpie17"));
            ResetBrightPay();
            Assert.Equal(new[] { "browse", "Finished: Conversion Utility has now finished." }, Desktop.RunMain(BrightPay, folder));
            company = BrightPayOutput();
            Assert.Equal(new[] { "2016", "Old Ltd" }, new[] { Text(company, "Year"), Text(company.Element("Employer"), "CompanyName") });
            var tom = company.Element("Employees").Elements("Employee").Single();
            Assert.Equal(new[] { "Tom", "2000", "true" }, new[] { Text(tom, "FirstName"), Text(tom, "YTDGross"), Text(tom, "IsLeaver") });
            Assert.Equal("4", tom.Element("PRSIWeeksAtClass").Attribute("A0").Value);
        }

        [Fact]
        public void EachProgramShowsItsErrorBoxForAFolderWithoutItsData()
        {
            var empty = Desktop.NewFolder();

            // a company folder without its Employee table
            var bigRed = Desktop.NewFolder("Acme");
            Dbf.Write(Path.Combine(bigRed, "Account.DBF"), BigRedAccount, new object[] { "Acme Ltd", "Unit 1", "Park Road", "Cork", "021999", "T12XY99", "IE1234567T", "pay@acme.ie" });
            Assert.Equal(new[] { "browse", "Error: There was an error reading the BigRedBook files, Please make sure the correct folder has been selected and the file is not in use." },
                Desktop.RunMain(BigRed, Path.GetDirectoryName(bigRed)));

            // a company file without its employee file
            var quickPay = Desktop.NewFolder();
            File.WriteAllBytes(Path.Combine(quickPay, "paycompA.dat"), QuickPayCompany("Gamma Stores Ltd", "10 Main St", "9876543G", "W"));
            Assert.Equal(new[] { "browse", "Error: There was an error reading the QuickPay files, Please make sure the correct folder has been selected" },
                Desktop.RunMain(QuickPay, quickPay));

            // no PAYDATA table
            Assert.Equal(new[] { "browse", "Error: There was an error reading the Sage files, Please make sure the correct folder has been selected" },
                Desktop.RunMain(Sage, empty));

            // no Collsoft database, and an Access file (which the OLE DB stand-in does not read)
            var access = Desktop.NewFolder();
            File.WriteAllBytes(Path.Combine(access, "payroll.mdb"), new byte[4096]);
            foreach (var folder in new[] { empty, access })
                Assert.Equal(new[] { "browse", "Error: There was an error reading the Collsoft files, Please make sure the correct folder has been selected" },
                    Desktop.RunMain(Collsoft, folder));

            // no employer files: the box, then the folder dialog again
            ResetBrightPay();
            Assert.Equal(new[] { "browse", "Error: No employers found. Please select the folder which contains your BrightPay files", "browse" },
                Desktop.RunMain(BrightPay, empty));
        }
    }
}
