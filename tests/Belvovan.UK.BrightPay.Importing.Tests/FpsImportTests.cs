using System;
using System.IO;
using System.Linq;
using System.Threading;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Importing;
using Xunit;

namespace Belvovan.UK.BrightPay.Importing.Tests
{
    public class FpsImportTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public FpsImportTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private static string FpsEmployee(string nino, string forename, string surname, string gender, decimal taxablePay, decimal tax, decimal employeeNic)
        {
            return $@"<Employee><EmployeeDetails><NINO>{nino}</NINO><Name><Ttl>Ms</Ttl><Fore>{forename}</Fore><Sur>{surname}</Sur></Name>
                <Address><Line>1 High Street</Line><Line>Leeds</Line><UKPostcode>LS1 1AA</UKPostcode></Address><BirthDate>1985-03-07</BirthDate><Gender>{gender}</Gender></EmployeeDetails>
                <Employment><PayId>7</PayId><FiguresToDate><TaxablePay>{taxablePay}</TaxablePay><TotalTax>{tax}</TotalTax></FiguresToDate>
                <Payment><PayFreq>M1</PayFreq><MonthNo>3</MonthNo><TaxCode>1257L</TaxCode></Payment>
                <NIlettersAndValues><NIletter>A</NIletter><GrossEarningsForNICsYTD>{taxablePay}</GrossEarningsForNICsYTD><PTtoUELYTD>5858.00</PTtoUELYTD><EmpeeContribnsYTD>{employeeNic}</EmpeeContribnsYTD></NIlettersAndValues></Employment></Employee>";
        }

        /// <summary>
        /// A Full Payment Submission as a payroll saves it, in its GovTalk envelope: the employer's references and two employees.
        /// </summary>
        private static void WriteFps(string path)
        {
            File.WriteAllText(path, $@"<?xml version=""1.0"" encoding=""UTF-8""?>
                <GovTalkMessage xmlns=""http://www.govtalk.gov.uk/CM/envelope""><Body>
                <IRenvelope xmlns=""http://www.govtalk.gov.uk/taxation/PAYE/RTI/FullPaymentSubmission/25-26/1""><FullPaymentSubmission>
                <EmpRefs><OfficeNo>123</OfficeNo><PayeRef>AB456</PayeRef><AORef>123PA00045678</AORef></EmpRefs><RelatedTaxYear>25-26</RelatedTaxYear>
                {FpsEmployee("AB123456C", "ANN", "WALSH", "F", 9000.00m, 1050.40m, 468.64m)}
                {FpsEmployee("CD654321A", "TOM", "HAYES", "M", 6000.00m, 450.00m, 228.64m)}
                </FullPaymentSubmission></IRenvelope></Body></GovTalkMessage>");
        }

        [Fact]
        public void TwelvePayFpsBecomesADataFileWithTheEmployeesYearToDateFigures()
        {
            string sourcePath = Path.Combine(_folder, "Example Trading Ltd.xml");
            WriteFps(sourcePath);
            BrightPayImportEventArgs imported = null;
            Exception failure = null;
            var done = new ManualResetEvent(false);
            var importer = new _12PayImporter(_folder, true);
            importer.FileImported += (sender, args) => imported = args;
            importer.Failed += (sender, args) => { failure = args.Error; done.Set(); };
            importer.PropertyChanged += (sender, args) => { if (importer.Progress == 100) done.Set(); };
            importer.Import(new[] { sourcePath });

            Assert.True(done.WaitOne(TimeSpan.FromMinutes(2)));
            Assert.Null(failure);
            Assert.Equal(Path.Combine(_folder, "Example Trading Ltd.bpuk25"), imported.FilePath);
            using (Entities entities = Entities.FromFile(imported.FilePath))
            {
                Assert.Equal("Example Trading Ltd", entities.Employer.Name);
                Assert.Equal("123PA00045678", entities.Employer.AccountsOfficeReference);
                Employee ann = entities.Employees.ToList().Single(e => e.Surname == "Walsh");
                Assert.Equal("Ann", ann.Name);
                Assert.Equal(Gender.Female, ann.Gender);
                Assert.Equal(5, ann.PeriodTypeId);
                Assert.Equal(9000m, ann.StartingCumulativeTaxablePay);
                Assert.Equal(1050.40m, ann.StartingCumulativeTax);
                Assert.Equal(468.64m, ann.StartingNationalInsuranceTableSummaries.Single().EmployeeNIContribution);
                Assert.Equal(2, entities.Employees.Count());
            }
        }

        [Fact]
        public void FpsEmployeesAreAddedToTheOpenFileButNotOnesItAlreadyHolds()
        {
            string sourcePath = Path.Combine(_folder, "FPS.xml");
            WriteFps(sourcePath);
            string dataFilePath = Path.Combine(_folder, "Example." + Entities.DataFileExtension);
            Entities.CreateDataFile(dataFilePath, new Employer { Name = "Example Trading Ltd" }, new[] { new Employee { Name = "Tom", Surname = "Hayes", NationalInsuranceNumber = "CD654321A" } });

            using (Entities entities = Entities.FromFile(dataFilePath))
            {
                FpsReader.FpsEmployee.Import(entities, FpsReader.Read(sourcePath), out int importCount, out int selectedCount);
                Assert.Equal(1, importCount);
                Assert.Equal(2, selectedCount);
            }

            using (Entities entities = Entities.FromFile(dataFilePath))
            {
                Employee ann = entities.Employees.ToList().Single(e => e.NationalInsuranceNumber == "AB123456C");
                Assert.Equal("Ann Walsh", ann.FullName);
                Assert.Equal(9000m, ann.StartingCumulativeGrossPay);
            }
        }

        [Fact]
        public void AFileThatIsNoDataFileEndsInTheImportersMessage()
        {
            string sourcePath = Path.Combine(_folder, "Example.bpuk24");
            File.WriteAllText(sourcePath, "Employee list exported as text, not a data file.");
            string failure = null;
            var done = new ManualResetEvent(false);
            IImporter importer = new BrightPayImporter
            {
                GetInputFilePaths = request => new[] { sourcePath },
                OnProgress = progress => { },
                OnFileImported = path => done.Set(),
                OnFailed = message => { failure = message; done.Set(); }
            };
            importer.Import();

            Assert.True(done.WaitOne(TimeSpan.FromMinutes(2)));
            Assert.Equal($"The file '{sourcePath}' could not be opened. Please ensure it is a valid BrightPay 2017/18 file, and that it is not currently open in BrightPay 2017/18 or in use by another process.", failure);
        }
    }
}
