/*
 * Finds a payroll data folder, reads the company subfolder names listed in its PAYDATA table and
 * builds one Company element per subfolder under a shared Companies root. For each company,
 * CreateXML opens a fresh connection through Employer.ReadCompany and reuses it for
 * Employee.ReadEmployees, then GetXml shapes both into XML. After the loop, the document is saved
 * as sage.xml in a tmp folder beside the executable, and the process exits. An exception anywhere
 * in that sequence shows one error box, and Main returns without saving anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Data.OleDb;

namespace Belvovan.SageTPMImport
{
    class Program
    {
        /// <summary>
        /// Written into every Employer element as Year and shown in the folder prompt.
        /// </summary>
        private static string _year = "2017";

        private static readonly string _directory = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Set to a fixed folder in Main and replaced by BrowseFolder when that folder is missing.
        /// Both connection strings are built from it.
        /// </summary>
        private static string _defaultPath;

        [STAThread]
        static void Main(string[] args)
        {
            // If this folder does not exist, the user is asked to pick one. Cancelling the dialog
            // ends the program before any connection is made.
            _defaultPath = @"C:\ProgramData\Micropay Professional\2017\";
            if(!Directory.Exists(_defaultPath))
            {
                BrowseFolder();
            }
            // The Data Source is a folder, not a file. The same connection string is repeated
            // below for each company subfolder.
            using (OleDbConnection conn = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;User ID=Admin;Data Source=" + _defaultPath + ";Mode=Share Deny Write;Extended Properties=;Jet OLEDB:System database=;Jet OLEDB:Registry Path=;Jet OLEDB:Engine Type=18;Jet OLEDB:Database Locking Mode=0;Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Global Bulk Transactions=1;Jet OLEDB:New Database Password=;Jet OLEDB:Create System Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:SFP=False;Jet OLEDB:Support Complex Data=False"))
            {
              
                    try
                    {
                        var dataPaths = new List<string>();
                        conn.Open();

                        var command = new OleDbCommand(
                            "SELECT CODE FROM PAYDATA", conn);

                        var dataReader = command.ExecuteReader();


                        // Each CODE value names a subfolder of _defaultPath that holds one
                        // company's tables.
                        while (dataReader.Read())
                        {
                            var directoryName = dataReader["CODE"].ToString();
                            dataPaths.Add(directoryName);

                        }

                        dataReader.Close();

                        var xmlDoc = new XDocument();

                        var xmlCompaniesElement = new XElement("Companies");

                        xmlDoc.Add(xmlCompaniesElement);







                        foreach (var dataPath in dataPaths)
                        {
                            // Trimming removes any surrounding spaces in the stored code, which
                            // would otherwise become part of the subfolder path.
                            var dirName = dataPath.Trim();
                            var filePath = Path.Combine(_defaultPath, dirName);
                            // Companies are processed one at a time in the order PAYDATA returned
                            // them. Their elements keep that order under Companies.
                            CreateXML(new OleDbConnection("Provider=Microsoft.ACE.OLEDB.12.0;User ID=Admin;Data Source=" + filePath + ";Mode=Share Deny Write;Extended Properties=;Jet OLEDB:System database=;Jet OLEDB:Registry Path=;Jet OLEDB:Engine Type=18;Jet OLEDB:Database Locking Mode=0;Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Global Bulk Transactions=1;Jet OLEDB:New Database Password=;Jet OLEDB:Create System Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:SFP=False;Jet OLEDB:Support Complex Data=False"), xmlCompaniesElement);


                        }

                        var tmpFullPath = Path.Combine(_directory, "tmp");

                        if (!Directory.Exists(tmpFullPath))
                        {
                            Directory.CreateDirectory(tmpFullPath);
                        }

                        const string fileName = "sage.xml";

                        var fullPath = Path.Combine(tmpFullPath, fileName);

                        // Save overwrites any sage.xml already in the tmp folder.
                        xmlDoc.Save(fullPath);

                        MessageBox.Show("Conversion Utility has now finished.", "Finished");

                        // Environment.Exit ends the process with code 0 at this point, so nothing
                        // after the try block runs on success.
                        Environment.Exit(0);

                    }
                    catch (Exception)
                    {

                        // Every exception type ends up here, including a failed open, a missing
                        // table or a bad numeric value. No file is written, and Main then returns
                        // normally.
                        MessageBox.Show("There was an error reading the Sage files, Please make sure the correct folder has been selected",
                            "Error");
                    }

                

            }
                
            
        }

        /// <summary>
        /// Adds one Company element for the company whose tables the connection points at. The call
        /// order matters: ReadCompany opens the connection and fills Frequency, and ReadEmployees
        /// needs both the open connection and that Frequency.
        /// </summary>
        public static void CreateXML(OleDbConnection connection,XElement xe)
        {
            var employer = new Employer();
            // This instance only serves to call ReadEmployees. The records themselves go into the
            // employees list.
            var employee = new Employee();


            var employees = new List<Employee>();



            employer.ReadCompany(connection);



            employee.ReadEmployees(connection, employees, employer.Frequency);


            xe.Add(GetXml(employer,employees));

            
            

        }

        /// <summary>
        /// Builds the element tree from already loaded objects and does no I/O. Null values give
        /// empty elements. A missing DOB, for example, yields an empty DateofBirth. Decimals and
        /// bools are written in XML's invariant form, such as 4.5 or true. Element names, including
        /// the differing case of Addressline1 and AddressLine2, fix the output format, so renaming
        /// one changes the file.
        /// </summary>
        public static XElement GetXml(Employer employer, ICollection<Employee> employees)
        {
            return new XElement("Company",
                    new XElement("Employer",
                        new XElement("Year", _year),
                        new XElement("CompanyName", employer.Name),
                        new XElement("Addressline1", employer.AddressLine1),
                        new XElement("Addressline2", employer.AddressLine2),
                        new XElement("Addressline3", employer.AddressLine3),
                        new XElement("Addressline4", employer.AddressLine4),
                        new XElement("Eircode", employer.Eircode),
                        new XElement("CompanyRegNo", employer.RegNumber),
                        new XElement("Email",employer.Email),
                        new XElement("PhoneNumber",employer.PhoneNumber)),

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
                                  new XElement("TaxBasis",emp.TaxBasis),
                                  new XElement("AnnualTaxCredit", emp.AnnualTaxCredit),
                                  new XElement("AnnualPAYECutOff",emp.AnnualCutOff),
                                  new XElement("PayFrequency",emp.PayFrequency),
                                  new XElement("PRSIClass", emp.PRSIClass),
                                  new XElement("IsDirector",emp.IsDirector),


                                  new XElement("WorksNo",emp.WorksNo),
                                  new XElement("Email",emp.Email),
                                  new XElement("EmailPWD",emp.EmailPass),
                                  new XElement("DeductPRD",emp.DeductPRD),
                                  new XElement("USCBand1",emp.USCCOP_1_A),
                                  new XElement("USCBand2",emp.USCCOP_2_A),
                                  new XElement("USCBand3",emp.USCCOP_3_A),
                                  new XElement("USCRate1",emp.UscRate1),
                                  new XElement("USCRate2",emp.UscRate2),


                                  new XElement("USCRate3",emp.UscRate3),
                                  new XElement("USCRate4",emp.UscRate4),
                                  new XElement("IsUSCExempt",emp.isUSCExempt),
                                  new XElement("isPAYEExempt",emp.isPAYEExempt),
                                  new XElement("CSOEmployeeType",emp.CSOEmployeeType),
                                  new XElement("CSOEmployeeClass",emp.CSOEmployeeClass),
                                  new XElement("CSOMinWage",emp.CSOMinWage),
                                  new XElement("CSOHours",emp.CSOhours)
                                  )
                        ));
        }

        

        /// <summary>
        /// OK replaces _defaultPath with the chosen folder, and Cancel terminates the process. Any
        /// other dialog result leaves _defaultPath unchanged, so Main goes on with the missing
        /// default folder.
        /// </summary>
        public static void BrowseFolder()
        {
            var dialog = new FolderBrowserDialog();

            dialog.Description = @"Please select the MicroPay data folder for " + _year;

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
