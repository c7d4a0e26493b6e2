/*
 * Converts BrightPay employer files into a single XML document. Main settles the source folder
 * through CheckFilePath or BrowseFolder, keeps prompting until the folder holds .bpie17 or .bpie16
 * files, and queues every file of one extension through GetEmployerList. It then opens each queued
 * file as a SQLite database. CreateXML reads the employer and its employees from it and appends a
 * Company element to a shared Companies root. That root is saved as tmp\BrightPay.xml beside the
 * executable. Static fields carry state between these steps: the folder path, which extension was
 * found, and the year that CreateXML sets before GetXML reads it.
 */
using System;
using System.Data;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Windows.Forms;

namespace Belvovan.BPtoTPMimport
{
    class Program
    {
        
        /// <summary>
        /// Filled by GetEmployerList during folder scanning and read by Main to open each file. It
        /// must be created (as Main does first) before GetEmployerList is called.
        /// </summary>
        public static List<BrightPayEmployer> ImportableEmployers { get; set; }

        /// <summary>
        /// Written as the Year of every Company when .bpie17 files are processed. PreviousYear is
        /// used for .bpie16 files.
        /// </summary>
        const int CurrentYear = 2017;
        const int PreviousYear = 2016;
        /// <summary>
        /// Folder searched for employer files. It is set by CheckFilePath or BrowseFolder and
        /// combined with each file name when opening databases.
        /// </summary>
        static string _filePath;
        /// <summary>
        /// Set by CreateXML just before GetXML reads it. It stays 0 if neither year flag is set.
        /// </summary>
        private static int _year=0;

        public static bool IsCurrentYear = false;
        /// <summary>
        /// Ends the search loop in Main. The 2017 and 2016 flags tell CreateXML which employee
        /// query to run.
        /// </summary>
        public static bool IsemployersFound = false;
        public static bool Is2017EmployersFound = false;
        public static bool Is2016EmployersFound = false;
        [STAThread]
        static void Main(string[] args)
        {
            string currentPath = AppDomain.CurrentDomain.BaseDirectory;

            ImportableEmployers = new List<BrightPayEmployer>();
            // Each processed file adds one Company child to this Companies root, which is the
            // element that is finally saved.
            XDocument xd = new XDocument();
            XElement xe = new XElement("Companies");
            xd.Add(xe);
            // Must run before the loop below, which enumerates _filePath.
            CheckFilePath();



            // Each pass rescans the current folder. If neither extension is present, the user is
            // warned and asked for another folder; cancelling that dialog exits the process, which
            // is the only way out besides finding files.
            while (IsemployersFound == false)
            {
                // Both queries are lazy, so the directory is enumerated only when they are
                // evaluated below.
                var fileNames = from p in Directory.EnumerateFiles(_filePath) select Path.GetFileName(p);
                var fileNamesFor2016 = from p in Directory.EnumerateFiles(_filePath) select Path.GetFileName(p);

                // The extension test is an exact, case-sensitive comparison. "Acme.bpie17"
                // matches, but "Acme.BPIE17" does not.
                var employerFiles2017 = from fn in fileNames
                                        where Path.GetExtension(fn) == ".bpie17"
                                        select Path.GetFileName(fn);
                // A LINQ query is not an IList, so this materialises it. Any() and the foreach
                // then share one list instead of re-reading the folder.
                var employerFiles = employerFiles2017 as IList<string> ?? employerFiles2017.ToList();


                var employerFiles2016 = from fn in fileNamesFor2016
                                        where Path.GetExtension(fn) == ".bpie16"
                                        select Path.GetFileName(fn);
                var employerFileList2016 = employerFiles2016 as IList<string> ?? employerFiles2016.ToList();

                // .bpie17 files take priority. When the folder holds both kinds, only the .bpie17
                // files are imported and the .bpie16 files are ignored.
                if (employerFiles.Any())
                {
                    foreach (var names in employerFiles)
                    {
                        GetEmployerList(names);

                    }
                    Is2017EmployersFound = true;
                    IsemployersFound = true;
                }
                else if (!employerFiles.Any())
                {
                    if (employerFileList2016.Any())
                    {
                        foreach (var names in employerFileList2016)
                        {
                            GetEmployerList(names);
                        }
                        Is2016EmployersFound = true;
                        IsemployersFound = true;
                    }
                    else
                    {
                        MessageBox.Show(
                            "No employers found. Please select the folder which contains your BrightPay files",
                            "Error", MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);

                        BrowseFolder();

                    }
                }
            }


            // Each queued file name is treated as a SQLite database in the chosen folder. One
            // connection is opened per file and closed after its Company element is added.
            foreach (var employer in ImportableEmployers)
            {
                // Generate path from employer file name

                string file = Path.Combine(_filePath, employer.Name);

                // A UNC path such as \\server\share\a.bpie17 is passed on as
                // \\\\server\share\a.bpie17, while local paths are unchanged.
                string conn = $"Data Source={FormatAsSQLiteDataSource(file)}";


                SQLiteConnection connection = new SQLiteConnection(conn);

                connection.Open();

                CreateXML(connection, xe);

                connection.Close();

            }

            // Output goes to a tmp folder under the application's base directory, which is created
            // on first use. XDocument.Save replaces any BrightPay.xml already there.
            string tempFolder = Path.Combine(currentPath, "tmp");
            string fileName = "BrightPay.xml";

            if (Directory.Exists(tempFolder))
            {
                
                var tempFilePath =System.IO.Path.Combine(tempFolder, fileName);

                xd.Save(tempFilePath);
                MessageBox.Show("Conversion Utility has now finished.", "Finished");

            }
            else
            {
                Directory.CreateDirectory(tempFolder);
               var tempFilePath= System.IO.Path.Combine(tempFolder, fileName);


                xd.Save(tempFilePath);
                MessageBox.Show("Conversion Utility has now finished.", "Finished");
            }
        }

        #region Get List of Employers

        /// <summary>
        /// Add the employer file to the list of importable employers
        /// </summary>
        /// <param name="name"></param>
        public static void GetEmployerList(string name)
        {
            // The temporary list only ever holds this one entry, so the OrderBy sorts nothing.
            // ImportableEmployers therefore keeps the order in which Main passes file names, which
            // is directory enumeration order.
            List<BrightPayEmployer> employerlist = new List<BrightPayEmployer>();
            employerlist.Add(new BrightPayEmployer(name));

            foreach (var employer in employerlist.OrderBy(e => e.Name))
            {
                ImportableEmployers.Add(employer);
            }
        }

        /// <summary>
        /// SpecialFolder.Personal is the user's Documents folder. If Documents\BrightPay exists, it
        /// becomes the source folder without prompting; otherwise the user is asked to pick one.
        /// </summary>
        public static void CheckFilePath()
        {
            // all BP files are in \Documents\BrightPay
            //check for that folder first
            string bpDefaultFilePath= System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.Personal),@"BrightPay");
            if (Directory.Exists(bpDefaultFilePath))
            {
                _filePath = bpDefaultFilePath;
            }
            if (!Directory.Exists(bpDefaultFilePath))
            {
                BrowseFolder();
            }
        }

        /// <summary>
        /// OK stores the chosen folder, and Cancel ends the whole process with exit code 0. Any
        /// other dialog result leaves _filePath as it was.
        /// </summary>
        public static void BrowseFolder()
        {


            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
            DialogResult result = folderBrowser.ShowDialog();
            
            if (result == DialogResult.OK)
            {
                _filePath = folderBrowser.SelectedPath;
            }
            else if (result == DialogResult.Cancel)
            {
                System.Environment.Exit(0);
            }


        }
        #endregion

        #region XML Builder


        /// <summary>
        /// Reads the employer and then its employees through the same open connection. Main's year
        /// flags decide which employee query fills emplist and which year GetXML writes. If neither
        /// flag were set, emplist would stay empty and _year would keep its last value.
        /// </summary>
        public static void CreateXML(SQLiteConnection connection, XElement xe)
        {

            var employer = new Employer();
            var employee = new Employee();
            var emplist = new List<Employee>();


            // Must run before GetXML, because GetXML reads the employer's properties.
            employer.ReadEmployer(connection);




            if (Is2017EmployersFound)
            {
                employee.GetEmplyoees2017 (connection, emplist);
                // _year is set here rather than in GetXML so that the value matches the employee
                // query that was just used.
                _year = CurrentYear;
            }
            else if (Is2016EmployersFound)
            {
                employee.GetEmployees2016(connection, emplist);
                _year = PreviousYear;
            }
            

            // Appends to the root element owned by Main, so Companies lists employers in
            // processing order.
            xe.Add(GetXML(employer, emplist));


        }

        /// <summary>
        /// Build the Company XML element for an employer and its employees
        /// </summary>
        /// <param name="employer"></param>
        /// <param name="employees"></param>
        /// <returns></returns>
        public static XElement GetXML(Employer employer, ICollection<Employee> employees)
        {
            // Element names, including their differing casing (Addressline1 under Employer,
            // AddressLine2 under Employee), define the output format, so renaming any of them
            // changes the file. A null scalar produces an empty element. A null collection behind
            // ?. also gives an empty element. A non-null collection has its values added as
            // adjacent text, which merges with no separator: two phone numbers "111" and "222"
            // become "111222".
            return new XElement("Company"
                ,new XElement("Year", _year),
                new XElement("Employer", new XElement("CompanyName", employer.CompanyName),
                                         new XElement("Addressline1", employer.AddressLine1),
                                         new XElement("Addressline2", employer.AddressLine2),
                                         new XElement("Addressline3", employer.AddressLine3),
                                         new XElement("Addressline4", employer.AddressLine4),
                                         new XElement("Eircode", employer.Eircode),
                                         new XElement("CompanyRegNo", employer.CompanyRegNo)
                                         ),
                new XElement("Employees",
                             from emp in employees
                             select new XElement("Employee", new XElement("FirstName", emp.FirstName),
                                                 new XElement("Surname", emp.LastName),
                                                 new XElement("Addressline1", emp.AddressLine1),
                                                 new XElement("AddressLine2", emp.AddressLine2),
                                                 new XElement("AddressLine3", emp.AddressLine3),
                                                 new XElement("AddressLine4", emp.AddressLine4),
                                                 new XElement("Eircode", emp.Eircode),
                                                 new XElement("PPSN", emp.PPSN),
                                                 new XElement("DateofBirth", emp.DOB),
                                                 new XElement("Phone", emp.PhoneNumbers?.Select(e =>e.PhoneNum)),
                                                 new XElement("BankACC", emp.BankAcNo),
                                                 new XElement("SortCode", emp.SortCode),
                                                 new XElement("Bank", emp.BankName),
                                                 new XElement("BankBranch", emp.Branch),
                                                 new XElement("IsLeaver", emp.isTerminated),
                                                 new XElement("TaxBasis", emp.CalculationBasis),
                                                 new XElement("DateOfLeaving", emp.DateofLeaving),
                                                 new XElement("AnnualTaxCredit", emp.AnnualTaxCredit),
                                                 new XElement("AnnualPAYECutOff", emp.AnnualCutOff),
                                                 new XElement("hasPAYExclusion", emp.hasExclusionOrder),
                                                 new XElement("hasA1", emp.hasA1),
                                                 new XElement("PayFrequency", emp.PayFrequency),
                                                 new XElement("PayMethod", emp.PayMethod),
                                                 new XElement("StartDate", emp.StartDate),
                                                 new XElement("P45PAYEGross", emp.P45Gross),
                                                 new XElement("P45Tax", emp.p45Tax),
                                                 new XElement("P45USCGross", emp.p45USCGross),
                                                 new XElement("P45USC", emp.p45USC), new XElement("PRSIClass", emp.PRSIClasses?.Select(e =>e.PrsiClass)),
                                                 new XElement("IsDirector", emp.IsDirector),
                                                 new XElement("WorksNo", emp.WorksNo),
                                                 new XElement("Email", emp.Emails?.Select(e =>e.EmailAddress)),
                                                 new XElement("EmailPWD", emp.EmailPassword),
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
                                                 new XElement("isCeScheme", emp.IsCeScheme),
                                                 new XElement("LPTAmount", emp.LPTAmount),
                                                 new XElement("CSOEmployeeType", emp.CSOEmployeeType),
                                                 new XElement("CSOEmployeeClass", emp.CSOEmployeeClass),
                                                 new XElement("CSOMinWage", emp.CSOMinWage),
                                                 new XElement("CSOHoursWorked", emp.CSOHoursWorked),
                                                 new XElement("IsCSOExcluded", emp.IsCSOExcluded),
                                                 new XElement("PensionType", emp.PensionType?.Select(e =>e.PensionType)),
                                                 new XElement("YTDGross", emp.YTDGross),
                                                 new XElement("YTDTax", emp.YTDTax),
                                                 new XElement("YTDPRSIEE", emp.YTDPrsiEE),
                                                 new XElement("YTDPRSIER", emp.YTDPrsiER),
                                                 new XElement("YTDUSC", emp.YTDUsc),
                                                 new XElement("YTDNET", emp.YTDNet),
                                                 new XElement("YTDPensionEE", emp.YTDPensionEE),
                                                 new XElement("YTDPensionER", emp.YTDPensionER),
                                                 new XElement("YTDPensionablePay", emp.YTDPensionablePay),
                                                 new XElement("YTDPAYEableGross", emp.YTDPAYEableGross),
                                                 new XElement("YTDPRSIableEEGross", emp.YTDPRSIableGross),
                                                 new XElement("YTDPRSIableERGross", emp.YTDPRSIableERGross),
                                                 new XElement("YTDUSCableGross", emp.YTDUscableGross),
                                                 new XElement("YTDPRD", emp.YTDPRD),
                                                 new XElement("YTDLPT", emp.YTDLPT),
                                                 new XElement("YTDBIK", emp.YTDNotionalPay),
                                                 new XElement("YTDIllnessBenefit",emp.YTDIllnessBenefit),
                                                 new XElement("TotalInsurableWeeks", emp.TotalInsurableWeeks),
                                                 new XElement("PRSIWeeksAtClass", emp.StartingCumulativePrsiClasses?.Select(e =>new XAttribute(e.PrisSubclass, e.NumberOfWeeks))),
                                                 new XElement("LastPeriodNumberProcessed", emp.LastPeriodProcesssed?.Select(e =>e.LastPeriod)),
                                                 new XElement("LastPayDate", emp.LastPayrollDates?.Select(e =>e.LastPayDate))
                    ))
             );
        }







        #endregion
        /// <summary>
        /// add in double \\ to file path to circumvent network bug
        /// </summary>
        /// <param name="dataSource"></param>
        /// <returns></returns>
        public static string FormatAsSQLiteDataSource(string dataSource)
        {
            // A path starting with two backslashes gets two more, so \\srv\x.db becomes
            // \\\\srv\x.db. A path that already starts with four backslashes, or a local path like
            // C:\x.db, is returned unchanged.
            if (dataSource.StartsWith(@"\\") && (!dataSource.StartsWith(@"\\\\")))
                dataSource = @"\\" + dataSource;
            return dataSource;
        }
    }
}
