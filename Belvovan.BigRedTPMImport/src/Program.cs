/*
 * Finds the payroll data folder for the year in _year and treats each of its subfolders as a
 * possible company. For every subfolder that holds Account.DBF, it reads employer and employee
 * data and appends a Company element to one XML document. The document is saved as
 * tmp/BigRedBook.xml under the application's base directory. Static fields carry the chosen folder
 * and the connection string between Main, BrowseFolder and CreateXML. Any exception thrown during
 * the export goes to a single catch that shows an error box, and no file is saved in that case.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Belvovan.BigRedTPMImport
{
    class Program
    {
         static private string _year = "2017";
        /// <summary>
        /// The base directory is the place where the tmp output folder is created.
        /// </summary>
        private static readonly string _directory = AppDomain.CurrentDomain.BaseDirectory;
        private static string _defaultPath;
        private static string _connection;

        /// <summary>
        /// WinForms dialogs such as FolderBrowserDialog need the main thread to be single-threaded
        /// apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (Environment.Is64BitOperatingSystem)
            {
                // On 64-bit Windows, 32-bit programs are installed under Program Files (x86), so
                // the default path depends on OS bitness.
                _defaultPath = @"C:\Program Files (x86)\Big Red Book Payroll\" + _year;
            }
            else
            {
                _defaultPath = @"C:\Program Files\Big Red Book Payroll\" + _year;
            }

            if (!Directory.Exists(_defaultPath))
            {
                // BrowseFolder either replaces _defaultPath with the chosen folder or ends the
                // process when the user cancels.
                BrowseFolder();
            }
            
            // With AllDirectories, nested folders are searched too. The root folder itself is not
            // in the list. Remove only drops an entry whose path string matches exactly.
            var directories = Directory.GetDirectories(_defaultPath, "*", SearchOption.AllDirectories).ToList();
            directories.Remove(Path.Combine(_defaultPath, "BRBPay"));

            XDocument xd = new XDocument();
            XElement xe = new XElement("Companies");
            xd.Add(xe);
            try
            {
                foreach (var dir in directories)
                {
                    if (Environment.Is64BitOperatingSystem)
                    {
                        // A new connection string is built for each folder, and the OLE DB
                        // provider is chosen by OS bitness.
                        _connection = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dir + ";Extended Properties=dBASE IV;";
                    }
                    else
                    {
                        _connection = @"Provider=VFPOLEDB;Data Source=" + dir + @";";
                    }

                    // Folders without Account.DBF add nothing, so any extra subfolders are
                    // harmless.
                    CreateXML(new OleDbConnection(_connection), xe, dir);
                }

                string folderPath = Path.Combine(_directory, "tmp");

                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }

                var path = Path.Combine(folderPath, @"BigRedBook.xml");
                xd.Save(path);
                MessageBox.Show(@"Conversion Utility has now finished.", @"Finished");
                // Exit ends the process after a successful save. On failure the catch shows a
                // message and Main returns normally.
                Environment.Exit(0);
            }
            catch (Exception)
            {
                MessageBox.Show(@"There was an error reading the BigRedBook files, " +
                                      @"Please make sure the correct folder has been selected and the file is not in use.", 
                                      @"Error");
            }
        }

        private static void CreateXML(OleDbConnection connection, XElement xe, string path)
        {
            if (File.Exists(Path.Combine(path, @"Account.DBF")))
            {

                var company = new Employer();
                // This instance exists only to call ReadEmployees, which fills the separate
                // employees list.
                var employee = new Employee();
                var employees = new List<Employee>();
                company.ReadCompany(connection);
                connection.Close();
                // Employees are always read through a second connection with a fixed provider,
                // whatever the OS bitness.
                var conn = new OleDbConnection(@"Provider=vfpoledb.1;Data Source=" + path + @";");

                employee.ReadEmployees(conn, employees);
                xe.Add(GetXml(company, employees));
            }
        }

        /// <summary>
        /// Element names, including their mixed casing, are written exactly as given here. Null
        /// values give empty elements, while decimals, bools and dates are written by XElement in
        /// XML formats.
        /// </summary>
        private static XElement GetXml(Employer employer, ICollection<Employee> employees)
        {
            return new XElement("Company",
                new XElement("Employer",
                    new XElement("CompanyName", employer.Name),
                    new XElement("Addressline1", employer.AddressLine1),
                    new XElement("Addressline2", employer.AddressLine2),
                    new XElement("Addressline3", employer.AddressLine3),
                    new XElement("Addressline4", employer.AddressLine4),
                    new XElement("Eircode", employer.Eircode),
                    new XElement("CompanyRegNo", employer.RegNumber),
                    new XElement("Email", employer.Email),
                    new XElement("PhoneNumber", employer.PhoneNumber)
                ),
                new XElement("Employees",
                    from emp in employees
                    select new XElement("Employee",
                            new XElement("FirstName", emp.FirstName),
                            new XElement("Surname", emp.LastName),
                            new XElement("Addressline1", emp.AddressLine1),
                            new XElement("AddressLine2", emp.AddressLine2),
                            new XElement("AddressLine3", emp.AddressLine3),
                            new XElement("AddressLine4", emp.AddressLine4),
                            new XElement("Eircode", emp.Eircode),
                            new XElement("PPSN", emp.PPSN),
                            new XElement("DateofBirth", emp.DOB),
                            new XElement("Phone", emp.TelePhone),
                            new XElement("PayMethod", emp.PayMethod),
                            new XElement("BankACC", emp.BankAcNo),
                            new XElement("SortCode", emp.SortCode),
                            new XElement("Bank", emp.BankName),
                            new XElement("BankBranch", emp.Branch),
                            new XElement("TaxBasis", emp.TaxBasis),
                            new XElement("AnnualTaxCredit", emp.AnnualTaxCredit),
                            new XElement("AnnualPAYECutOff", emp.AnnualCutOff),
                            new XElement("PayFrequency", emp.PayFrequency),
                            new XElement("PRSIClass", emp.PRSIClass),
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
                            new XElement("CSOEmployeeType", emp.CSOEmployeeType),
                            new XElement("CSOEmployeeClass", emp.CSOEmployeeClass),
                            new XElement("CSOMinWage", emp.CSOMinWage),
                            new XElement("CSOHours", emp.CSOhours)
                        )
                    )
                );
        }

        /// <summary>
        /// On OK the chosen folder replaces _defaultPath; on Cancel the process exits before Main
        /// continues.
        /// </summary>
        public static void BrowseFolder()
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.Description = "Please select the BigRed Book data folder for " + _year;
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
