/*
 * Converts the QuickPay company and employee data files for the year in _year into one XML file.
 * Main finds the data folder, either the default install path or one the user picks. GetEmployers
 * lists every paycomp file lettered A to Z, and CreateXML reads each company and its employees and
 * appends a Company element under a single Companies root. The result is saved as tmp\QuickPay.xml
 * beside the executable. Program's own ReadString, ReadBytes and SkipBytes work on Program's
 * static stream, which only GetEmployers opens and closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Belvovan.QuickPayTPMImport
{
    internal class Program
    {
        /// <summary>
        /// Set only by BrowseFolder.
        /// </summary>
        private static string _defaultPath;
        private static string _dataSource;
        private static readonly char[] TrimChars = { ' ', '\r', '\n', '\0' };

        private static FileStream _fileStream;
        private static XDocument xdoc;
        private static bool _isEndOfFile;
        /// <summary>
        /// Used in the default data path, in the folder dialog text and as the Year element of
        /// every employer.
        /// </summary>
        private static string _year = "2018";
        private static readonly string _directory = AppDomain.CurrentDomain.BaseDirectory;

        [STAThread]
        private static void Main(string[] args)
        {
            // On a 64-bit OS the data is looked for under Program Files (x86), for example
            // C:\Program Files (x86)\Quickpay\2018.
            var programFolder = Environment.Is64BitOperatingSystem
                ? "Program Files (x86)"
                : "Program Files";
            
            _dataSource = String.Format(@"C:\" + programFolder + @"\Quickpay\" + _year);

            try
            {
                // When the default folder exists the user is not asked; otherwise the folder
                // dialog supplies the data path.
                if (Directory.Exists(_dataSource))
                {
                    var employers = GetEmployers();

                    xdoc = new XDocument();

                    var xe = new XElement("Companies");
                    xdoc.Add(xe);
                    foreach (var employer in employers)
                    {
                        CreateXML(employer.Path, employer.EmployeeFilePath, xe);
                    }
                }

                else
                {
                    using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog()
                    )
                    {
                        folderBrowserDialog.Description = "Please select the QuickPay data folder for " + _year;
                        if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                        {
                            // The chosen folder replaces the default path, and the same conversion
                            // as in the branch above runs on it.
                            _dataSource = folderBrowserDialog.SelectedPath;
                            var employers = GetEmployers();
                            xdoc = new XDocument();
                            var xe = new XElement("Companies");
                            xdoc.Add(xe);
                            foreach (var employer in employers)
                            {
                                CreateXML(employer.Path, employer.EmployeeFilePath, xe);
                            }
                        }
                    }
                }

                // The output folder is created under the executable's base directory if needed,
                // and Save overwrites any QuickPay.xml already there.
                var tmpFolder = Path.Combine(_directory, "tmp");

                if (!Directory.Exists(tmpFolder))
                {
                    Directory.CreateDirectory(tmpFolder);
                }

                var pathString = "QuickPay.xml";
                var path = System.IO.Path.Combine(tmpFolder, pathString);
                xdoc.Save(path);

                MessageBox.Show("Conversion Utility has now finished.", "Finished");
                // Ends the process with code 0 after the user dismisses the message.
                Environment.Exit(0);
            }
            catch (Exception)
            {
                // Any exception thrown while finding, reading or saving the data ends up here, and
                // only this message is shown.
                MessageBox.Show("There was an error reading the QuickPay files, Please make sure the correct folder has been selected", "Error");
            }

        }


        /// <summary>
        /// Each letter A to Z whose paycomp&lt;letter&gt;.dat exists in the data folder becomes one
        /// employer, paired with payempl&lt;letter&gt;.dat of the same letter; for example,
        /// paycompC.dat goes with payemplC.dat. Only the company file's existence is checked, so a
        /// missing employee file makes the FileStream in Employee.ReadEmployees throw, and Main's
        /// catch reports it. The list keeps letter order.
        /// </summary>
        public static List<QuickPayEmployer> GetEmployers()
        {
            var employers = new List<QuickPayEmployer>();
            var files = new[] {'A','B','C','D','E','F','G','H','I','J','K','L','M','N','O','P','Q','R','S','T','U','V','W','X','Y','Z'};

            for (int i = 0; i < files.Length; i++)
            {
                var companyFile = Path.Combine(_dataSource, String.Format(@"paycomp{0}.dat",files[i]));
                var employeeFile = Path.Combine(_dataSource, String.Format(@"payempl{0}.dat", files[i]));
                if (File.Exists(companyFile))
                {
                    _fileStream = new FileStream(companyFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    // Same name offset and width as Employer.ReadCompany, so both read the same
                    // company name.
                    SkipBytes(1384);
                    var name = ReadString(43);
                    employers.Add(new QuickPayEmployer(name, companyFile, employeeFile));
                    _fileStream.Close();
                }
            }

            return employers;
        }


        /// <summary>
        /// The company file is read first because its frequency code sets the PayFrequency of every
        /// employee. Each call appends exactly one Company element to xe.
        /// </summary>
        public static void CreateXML(string companyFile, string employeeFile, XElement xe)
        {
            var employer = new Employer();
            var employee = new Employee();
            var employees = new List<Employee>();
            employer.ReadCompany(companyFile);
            employee.ReadEmployees(employeeFile, employees, employer.Frequency);

            xe.Add(GetXml(employer, employees));
        }

        /// <summary>
        /// Builds one Company element with an Employer block and an Employees block that holds one
        /// Employee per list item, in list order. A null property value gives an empty element, and
        /// so does a nullable date with no value. Bools and decimals are written as their XML text,
        /// for example false and 0.
        /// </summary>
        public static XElement GetXml(Employer employer, ICollection<Employee> employees)
        {
            // XML names are case-sensitive, so the spellings used here, such as Addressline1
            // beside AddressLine2, are exactly what the output carries, and renaming any of them
            // changes the output.
            var company = new XElement("Company",
                new XElement("Employer",
                    new XElement("Year", _year),
                    new XElement("CompanyName", employer.Name),
                    new XElement("Addressline1", employer.AddressLine1),
                    new XElement("Addressline2", employer.AddressLine2),
                    new XElement("Addressline3", employer.AddressLine3),
                    new XElement("Addressline4", employer.AddressLine4),
                    new XElement("Eircode", employer.Eircode),
                    new XElement("CompanyRegNo", employer.RegNumber),
                    new XElement("Email", employer.Email),
                    new XElement("PhoneNumber", employer.PhoneNumber)),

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
                            new XElement("PayMethod", emp.PayMethod),
                            new XElement("BankACC", emp.BankAcNo),
                            new XElement("SortCode", emp.SortCode),
                            new XElement("Bank", emp.BankName),
                            new XElement("BankBranch", emp.Branch),
                            new XElement("TaxBasis", emp.TaxBasis),
                            new XElement("PayFrequency", emp.PayFrequency),
                            new XElement("PRSIClass", emp.PRSIClass),
                            new XElement("IsDirector", emp.IsDirector),
                            new XElement("WorksNo", emp.WorksNo),
                            new XElement("Email", emp.Email),
                            new XElement("EmailPWD", emp.EmailPass),
                            new XElement("DeductPRD", emp.DeductPRD),
                            new XElement("CSOEmployeeType", emp.CSOEmployeeType),
                            new XElement("CSOEmployeeClass", emp.CSOEmployeeClass),
                            new XElement("CSOMinWage", emp.CSOMinWage),
                            new XElement("CSOHours", emp.CSOhours)
                        )
                    )
                );

            return company;
        }

        /// <summary>
        /// Lets the user pick a folder into _defaultPath; cancelling the dialog ends the process
        /// with code 0.
        /// </summary>
        public static void BrowseFolder()
        {
            using (var folderBrowserDialog = new FolderBrowserDialog())
            {
                folderBrowserDialog.Description = "Please select the MicroPay data folder for " + _year;
                var result = folderBrowserDialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    _defaultPath = folderBrowserDialog.SelectedPath;
                }
                else if (result == DialogResult.Cancel)
                    Environment.Exit(0);
            }
        }

        /// <summary>
        /// Reads from Program's own stream, which GetEmployers opens; a field that is blank after
        /// trimming returns null.
        /// </summary>
        public static string ReadString(int length)
        {
            var bytes = ReadBytes(length);
            var fieldText = Encoding.Default.GetString(bytes);
            if (!string.IsNullOrEmpty(fieldText))
                fieldText = fieldText.Trim(TrimChars);

            if (!string.IsNullOrEmpty(fieldText))
                return fieldText;
            return null;
        }

        /// <summary>
        /// When the file is shorter than the requested length, the unfilled bytes stay zero.
        /// </summary>
        public static byte[] ReadBytes(int length)
        {
            var bytes = new byte[length];
            _fileStream.Read(bytes, 0, length);
            _isEndOfFile = _fileStream.Position >= _fileStream.Length;
            return bytes;
        }

        /// <summary>
        /// Seeks relative to the current position and then refreshes the end flag.
        /// </summary>
        private static void SkipBytes(int length)
        {
            _fileStream.Seek(length, SeekOrigin.Current);
            _isEndOfFile = _fileStream.Position >= _fileStream.Length;
        }
    }
}
