using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Belvovan.CollsoftTPMImport
{
    /// <summary>
    /// Reads every company of each Collsoft Access database (*.mdb) in the data folder and writes them
    /// all to tmp\Collsoft.xml beside the executable.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Written into every Employer element and shown in the folder prompt.
        /// </summary>
        private static string _year = "2017";

        private static readonly string _directory = AppDomain.CurrentDomain.BaseDirectory;

        private static string _defaultPath;

        [STAThread]
        static void Main(string[] args)
        {
            // On 64-bit Windows the 32-bit package installs under Program Files (x86).
            _defaultPath = Environment.Is64BitOperatingSystem
                ? @"C:\Program Files (x86)\Collsoft"
                : @"C:\Program Files\Collsoft";

            if (!Directory.Exists(_defaultPath))
            {
                // If the dialog is cancelled the process exits.
                BrowseFolder();
            }

            // Any failure stops the whole conversion, so no XML file is written at all.
            try
            {
                var databases = Directory.GetFiles(_defaultPath, "*.mdb");
                if (!databases.Any())
                {
                    throw new FileNotFoundException("No Collsoft database in " + _defaultPath);
                }

                var xmlDoc = new XDocument();
                var xmlCompaniesElement = new XElement("Companies");
                xmlDoc.Add(xmlCompaniesElement);

                foreach (var database in databases)
                {
                    using (var connection = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + database + ";"))
                    {
                        // ReadCompany and ReadEmployees expect the connection to be open already.
                        connection.Open();
                        foreach (var employer in GetEmployers(connection))
                        {
                            CreateXML(connection, employer, xmlCompaniesElement);
                        }
                    }
                }

                var tmpFullPath = Path.Combine(_directory, "tmp");

                if (!Directory.Exists(tmpFullPath))
                {
                    Directory.CreateDirectory(tmpFullPath);
                }

                xmlDoc.Save(Path.Combine(tmpFullPath, "Collsoft.xml"));

                MessageBox.Show("Conversion Utility has now finished.", "Finished");
                Environment.Exit(0);
            }
            catch (Exception)
            {
                MessageBox.Show("There was an error reading the Collsoft files, Please make sure the correct folder has been selected",
                    "Error");
            }
        }

        /// <summary>
        /// One entry per Company row, in table order.
        /// </summary>
        public static List<CollsoftEmployer> GetEmployers(OleDbConnection connection)
        {
            var employers = new List<CollsoftEmployer>();
            var cmd = connection.CreateCommand();
            cmd.CommandText = @"Select Company.[CompanyGUID], Company.CompanyName From Company";
            using (OleDbDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    employers.Add(new CollsoftEmployer(reader["CompanyGUID"].ToString(), reader["CompanyName"].ToString()));
                }
            }
            return employers;
        }

        public static void CreateXML(OleDbConnection connection, CollsoftEmployer collsoftEmployer, XElement xe)
        {
            var employer = new Employer();
            var employee = new Employee();
            var employees = new List<Employee>();

            employer.ReadCompany(connection, collsoftEmployer.Guid);
            employee.ReadEmployees(connection, employees, collsoftEmployer.Guid);

            xe.Add(GetXml(employer, employees));
        }

        /// <summary>
        /// Builds the XML for one company and its employees, with the element names the other
        /// converters write (mixed case included).
        /// </summary>
        public static XElement GetXml(Employer employer, ICollection<Employee> employees)
        {
            return new XElement("Company",
                new XElement("Employer",
                    new XElement("Year", _year),
                    new XElement("CompanyName", employer.CompanyName),
                    new XElement("Addressline1", employer.AddressLine1),
                    new XElement("Addressline2", employer.AddressLine2),
                    new XElement("Addressline3", employer.AddressLine3),
                    new XElement("Addressline4", employer.AddressLine4),
                    new XElement("CompanyRegNo", employer.CompanyRegNo)),
                new XElement("Employees",
                    from emp in employees
                    select new XElement("Employee",
                        new XElement("FirstName", emp.FirstName),
                        new XElement("Surname", emp.LastName),
                        new XElement("Addressline1", emp.AddressLine1),
                        new XElement("AddressLine2", emp.AddressLine2),
                        new XElement("AddressLine3", emp.AddressLine3),
                        new XElement("AddressLine4", emp.AddressLine4),
                        new XElement("PPSN", emp.PPSN),
                        new XElement("DateofBirth", emp.DOB),
                        new XElement("Phone", emp.TelePhone),
                        new XElement("BankACC", emp.BankAcNo),
                        new XElement("SortCode", emp.SortCode),
                        new XElement("Bank", emp.BankName),
                        new XElement("BankBranch", emp.Branch),
                        new XElement("IsLeaver", emp.isTerminated),
                        new XElement("TaxBasis", emp.TaxBasis),
                        new XElement("DateOfLeaving", emp.DateofLeaving),
                        new XElement("AnnualTaxCredit", emp.AnnualTaxCredit),
                        new XElement("AnnualPAYECutOff", emp.AnnualCutOff),
                        new XElement("PayFrequency", emp.PayFrequency),
                        new XElement("PayMethod", emp.PayMethod),
                        new XElement("StartDate", emp.StartDate),
                        new XElement("P45PAYEGross", emp.P45Gross),
                        new XElement("P45Tax", emp.p45Tax),
                        new XElement("P45USCGross", emp.p45USCGross),
                        new XElement("P45USC", emp.p45USC),
                        new XElement("PRSIClass", emp.PRSIClass?.Select(e => e.PrsiClass)),
                        new XElement("IsDirector", emp.IsDirector),
                        new XElement("WorksNo", emp.WorksNo),
                        new XElement("Email", emp.Email),
                        new XElement("EmailPWD", emp.EmailPass),
                        new XElement("DeductPRD", emp.DeductPRD),
                        new XElement("USCBand1", emp.USCCOP_1_A),
                        new XElement("USCBand2", emp.USCCOP_2_A),
                        new XElement("USCBand3", emp.USCCOP_3_A),
                        new XElement("USCRate1", emp.UscRate1),
                        new XElement("USCRate2", emp.UscRate2),
                        new XElement("USCRate3", emp.UscRate3),
                        new XElement("USCRate4", emp.UscRate4),
                        new XElement("IsUSCExempt", emp.isUSCExempt),
                        new XElement("isPAYEExempt", emp.isPAYEExempt),
                        new XElement("LPTAmount", emp.LPTAmount),
                        new XElement("CSOEmployeeType", emp.CSOEmployeeType),
                        new XElement("CSOEmployeeClass", emp.CSOEmployeeClass),
                        new XElement("CSOMinWage", emp.CSOMinWage),
                        new XElement("PensionType", emp.Pensions?.Select(e => e.Type)),
                        new XElement("YTDGross", emp.YTDGross),
                        new XElement("YTDTax", emp.YTDTax),
                        new XElement("YTDPRSIEE", emp.YTDPrsiEE),
                        new XElement("YTDPRSIER", emp.YTDPrsiER),
                        new XElement("YTDUSC", emp.YTDUsc),
                        new XElement("YTDNET", emp.YTDNet),
                        new XElement("YTDPensionEE", emp.EEPension),
                        new XElement("YTDPensionER", emp.ERPension),
                        new XElement("YTDPensionablePay", emp.YTDPensionablePay),
                        new XElement("YTDPAYEableGross", emp.YTDPAYEableGross),
                        new XElement("YTDPRSIableEEGross", emp.YTDPRSIableGross),
                        new XElement("YTDPRSIableERGross", emp.YTDPRSIableERGross),
                        new XElement("YTDUSCableGross", emp.YTDUscableGross),
                        new XElement("YTDPRD", emp.YTDPRD),
                        new XElement("YTDLPT", emp.YTDLPT),
                        new XElement("YTDBIK", emp.YTDBIK),
                        new XElement("YTDIllnessBenefit", emp.YTDIllnessBenefit),
                        new XElement("TotalInsurableWeeks", emp.TotalInsurableWeeks),
                        new XElement("PRSIWeeksAtClass", emp.StartingCumulativePrsiClasses?.Select(e => new XAttribute(e.PrisSubclass, e.NumberOfWeeks))),
                        new XElement("LastPeriodNumberProcessed", emp.LastPeriodProcessed?.Select(e => e.LastPeriod)),
                        new XElement("LastPayDate", emp.LastPayrollDate?.Select(e => e.LastPayDate))
                    )
                ));
        }

        /// <summary>
        /// OK replaces the default path and Cancel ends the process.
        /// </summary>
        public static void BrowseFolder()
        {
            var dialog = new FolderBrowserDialog();
            dialog.Description = @"Please select the Collsoft data folder for " + _year;
            var result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                _defaultPath = dialog.SelectedPath;
            }
            else if (result == DialogResult.Cancel)
            {
                Environment.Exit(0);
            }
        }
    }
}
