/*
 * Imports an employer and its employees from a ROS P35 XML file and a Sage Micropay data folder,
 * then passes them to the new-employer window. Choosing a P35 file triggers a best-effort guess of
 * the data folder from the employer name; the user can also browse for the folder directly. On
 * Continue, ReadP35 fills the employer and builds the employee list from the XML. ReadEmployees
 * then loads the department and employee DBF tables and merges each DBF row into a matching P35
 * employee or a new one. Both readers fill the same employee list, so the P35 pass must run first
 * for the DBF rows to find their matches.
 */
#nullable disable
namespace Belvovan.IE.BrightPay.UI.Employers
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Interop;
    using System.Xml;
    using Microsoft.Win32;
    using Belvovan.IE.BrightPay.Data;
    using Belvovan.Windows;
    using Belvovan.Windows.Validation;

    /// <summary>
    /// Interaction logic for ImportFromSageMicropayDialog.xaml
    /// </summary>
    internal partial class ImportFromSageMicropayDialog : Window
    {
        public ImportFromSageMicropayDialog()
        {
            // XAML loading runs under a shared lock, so it never overlaps with any other code that
            // takes the same lock.
            lock (Locks.LoadComponentLock)
            {
                InitializeComponent();
            }
        }

        #region Public Dependency Properties

        /// <summary>
        /// The P35 file path dependency property.
        /// </summary>
        public static readonly DependencyProperty P35FilePathProperty = DependencyProperty.Register("P35FilePath", typeof(string), typeof(ImportFromSageMicropayDialog));

        /// <summary>
        /// String indicating the P35 file path.
        /// </summary>
        public string P35FilePath
        {
            get
            {
                return (string)GetValue(P35FilePathProperty);
            }
            set
            {
                this.SetValue(P35FilePathProperty, value);
            }
        }

        /// <summary>
        /// The employer directory path dependency property.
        /// </summary>
        public static readonly DependencyProperty EmployerDirectoryPathProperty = DependencyProperty.Register("EmployerDirectoryPath", typeof(string), typeof(ImportFromSageMicropayDialog));

        /// <summary>
        /// String indicating the employer directory path.
        /// </summary>
        public string EmployerDirectoryPath
        {
            get
            {
                return (string)GetValue(EmployerDirectoryPathProperty);
            }
            set
            {
                this.SetValue(EmployerDirectoryPathProperty, value);
            }
        }

        #endregion Public Dependency Properties

        /// <summary>
        /// Lets the user pick the P35 file and then guesses the matching data folder from it.
        /// </summary>
        private void BrowseP35Button_Click(object sender, RoutedEventArgs args)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "P35 XML Files (*.p35,*.xml)|*.p35;*.xml|All Files (*.*)|*.*";
            dialog.CheckFileExists = true;

            // ShowDialog returns a nullable bool, so a null result is treated the same as Cancel
            // and nothing changes.
            if (!(dialog.ShowDialog() ?? false))
            {
                return;
            }

            this.P35FilePath = dialog.FileName;

            // Setting the property from code does not raise the binding's SourceUpdated event, so
            // the guess is run by hand. The null args are allowed by the check at the top of the
            // handler.
            this.P35FilePathTextBox_SourceUpdated(this, null);
        }

        /// <summary>
        /// Runs when the path typed into the text box reaches the property, and also when the
        /// browse button calls it directly. It only pre-fills the data folder and never reports
        /// errors.
        /// </summary>
        private void P35FilePathTextBox_SourceUpdated(object sender, DataTransferEventArgs args)
        {
            if (args is not null)
            {
                // Marks the routed event handled so it stops bubbling past this dialog.
                args.Handled = true;
            }

            // Any failure here, such as an unreadable file, a missing Employer element or a
            // missing name, is swallowed. In that case the employer directory keeps its current
            // value.
            try
            {
                // Attempt to guess the employer directory.
                XmlDocument xmlDocument = new XmlDocument();
                // With no resolver, external resources that the XML refers to are not fetched
                // while loading.
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(this.P35FilePath);
                // local-name() matches the element whatever namespace the P35 file uses, so no
                // namespace manager is needed.
                XmlElement? xmlElementEmployer = xmlDocument.SelectSingleNode("//*[local-name() = 'Employer']") as XmlElement;
                string? employerName = xmlElementEmployer.GetAttribute("name");
                // The guessed folder name is the first three characters of the employer name in
                // upper case. For example, "Harbour Foods" gives "HAR", and a two-letter name is
                // used whole.
                string guessedEmployerDirectoryPath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "Micropay Professional",
                    "2013",
                    employerName.Substring(0, Math.Min(employerName.Length, 3)).ToUpper());

                // The guess is applied only when the folder exists, so a wrong guess never
                // overwrites what the user already chose.
                if (Directory.Exists(guessedEmployerDirectoryPath))
                {
                    this.EmployerDirectoryPath = guessedEmployerDirectoryPath;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Lets the user pick the Micropay data folder, starting the browser at the current path.
        /// </summary>
        private void BrowseEmployerDirectoryButton_Click(object sender, RoutedEventArgs args)
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();

            dialog.Description = "Sage the folder which contains the Sage Micropay data for your employer.";
            dialog.SelectedPath = this.EmployerDirectoryPath;

            // Cancel, an empty selection or a folder that no longer exists all leave the current
            // path unchanged.
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK || string.IsNullOrEmpty(dialog.SelectedPath) || !Directory.Exists(dialog.SelectedPath))
            {
                return;
            }

            this.EmployerDirectoryPath = dialog.SelectedPath;
        }

        /// <summary>
        /// Reads both sources into fresh objects and opens the new-employer window only when both
        /// reads succeed.
        /// </summary>
        private void ContinueButton_Click(object sender, RoutedEventArgs args)
        {
            // Returns without reading anything when the dialog's validation fails.
            if (!this.Validate(false))
            {
                return;
            }

            Employer employer = new Employer();
            List<Department> departments = new List<Department>();
            List<Employee> employees = new List<Employee>();

            try
            {
                // ReadP35 must run before ReadEmployees, because the DBF merge matches its rows
                // against the employees created here.
                if (!ReadP35(this.P35FilePath, employer, employees))
                {
                    MessageDialog dialog = new MessageDialog();
                    dialog.Message = "An error occurred reading the P35 file.";
                    dialog.AdditionalInformation = "Please ensure you have selected a valid ROS P35 file for the current tax year.";
                    dialog.Owner = this;
                    dialog.ShowDialog();
                    return;
                }

                // Both DBF tables are expected directly inside the chosen folder under these fixed
                // file names.
                if (!ReadEmployees(Path.Combine(this.EmployerDirectoryPath, "PAYDEPT.DBF"), departments, Path.Combine(this.EmployerDirectoryPath, "EMPLMAST.DBF"), employees))
                {
                    MessageDialog dialog = new MessageDialog();
                    dialog.Message = "An error occurred reading the Sage Micropay employer data.";
                    dialog.AdditionalInformation = "Please ensure you have browsed for a valid Sage Micropay employer data directory, and that no required files are missing.";
                    dialog.Owner = this;
                    dialog.ShowDialog();
                    return;
                }
            }
            catch
            {
                MessageDialog dialog = new MessageDialog();
                dialog.Message = "An unknown error occurred.";
                dialog.Owner = this;
                dialog.ShowDialog();
                return;
            }

            ((App)Application.Current).ShowNewEmployerWindow(NewEmployerSource.Micropay, employer, departments, employees);

            // The dialog closes only after the new-employer window has been requested, and then
            // its owner window closes too.
            this.Close();

            if (this.Owner is not null)
            {
                this.Owner.Close();
            }
        }

        #region Private Helper

        /// <summary>
        /// Fills the employer from the first Employer element and appends one employee per Employee
        /// element. Returns false only when no Employer element exists; parse errors are thrown to
        /// the caller.
        /// </summary>
        private static bool ReadP35(string filePath, Employer employer, ICollection<Employee> employees)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(filePath);
            XmlElement? xmlElementEmployer = xmlDocument.SelectSingleNode("//*[local-name() = 'Employer']") as XmlElement;

            if (xmlElementEmployer is null)
            {
                return false;
            }

            // GetAttribute returns an empty string for a missing attribute, so name and number are
            // always set. The optional fields below are only set when their attribute is present.
            employer.Name = xmlElementEmployer.GetAttribute("name");
            employer.EmployerRegistrationNumber = xmlElementEmployer.GetAttribute("number");

            if (xmlElementEmployer.HasAttribute("tradename"))
            {
                employer.TradeName = xmlElementEmployer.GetAttribute("tradename");
            }

            if (xmlElementEmployer.HasAttribute("address1"))
            {
                employer.AddressLine1 = xmlElementEmployer.GetAttribute("address1");
            }

            if (xmlElementEmployer.HasAttribute("address2"))
            {
                employer.AddressLine2 = xmlElementEmployer.GetAttribute("address2");
            }

            if (xmlElementEmployer.HasAttribute("address3"))
            {
                employer.AddressLine3 = xmlElementEmployer.GetAttribute("address3");
            }

            if (xmlElementEmployer.HasAttribute("phone"))
            {
                employer.RevenueContactPhoneNumber = xmlElementEmployer.GetAttribute("phone");
            }

            if (xmlElementEmployer.HasAttribute("contact"))
            {
                employer.RevenueContactName = xmlElementEmployer.GetAttribute("contact");
            }

            // Read the employee definitions.
            XmlNodeList? xmlNodeListP35Ls = xmlDocument.SelectNodes("//*[local-name() = 'P35L']");

            if (xmlNodeListP35Ls is not null)
            {
                foreach (XmlElement xmlElementP35L in xmlNodeListP35Ls)
                {
                    // SelectNodes returns the children in document order, which the loop below
                    // relies on to attach detail elements to the right employee.
                    XmlNodeList? xmlNodeListEmployeeChildren = xmlElementP35L.SelectNodes("*[local-name() = 'Employee' or local-name() = 'LPTDetails' or local-name() = 'Employment' or local-name() = 'PRSI' or local-name() = 'TaxDetails' or local-name() = 'BenefitInKind']");
                    if (xmlNodeListEmployeeChildren is not null)
                    {
                        foreach (XmlElement xmlElementChild in xmlNodeListEmployeeChildren)
                        {
                            // An Employee element starts a new employee. Each of the other detail
                            // elements updates the employee most recently added.
                            if (xmlElementChild.LocalName == "Employee")
                            {
                                Employee employee = new Employee();

                                if (xmlElementChild.HasAttribute("firstName"))
                                {
                                    // The P35 first name is stored in Name. The DBF merge compares
                                    // its FIRST column against this field.
                                    employee.Name = xmlElementChild.GetAttribute("firstName");
                                }

                                if (xmlElementChild.HasAttribute("surname"))
                                {
                                    employee.Surname = xmlElementChild.GetAttribute("surname");
                                }

                                if (xmlElementChild.HasAttribute("address1"))
                                {
                                    employee.AddressLine1 = xmlElementChild.GetAttribute("address1");
                                }

                                if (xmlElementChild.HasAttribute("address2"))
                                {
                                    employee.AddressLine2 = xmlElementChild.GetAttribute("address2");
                                }

                                if (xmlElementChild.HasAttribute("address3"))
                                {
                                    employee.AddressLine3 = xmlElementChild.GetAttribute("address3");
                                }

                                if (xmlElementChild.HasAttribute("dob"))
                                {
                                    // Dates must be exactly day/month/year with two-digit day and
                                    // month. For example, "05/03/1980" becomes 5 March 1980; any
                                    // other layout throws.
                                    employee.DateOfBirth = DateTime.ParseExact(xmlElementChild.GetAttribute("dob"), "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                }

                                if (xmlElementChild.HasAttribute("ppsn"))
                                {
                                    employee.PpsNumber = xmlElementChild.GetAttribute("ppsn");
                                }

                                if (xmlElementChild.HasAttribute("works"))
                                {
                                    employee.WorksNumber = xmlElementChild.GetAttribute("works");
                                }

                                employees.Add(employee);
                            }
                            else
                            {
                                // Detail elements that appear before any Employee element have no
                                // employee to attach to, so they are skipped.
                                if (employees.Count == 0)
                                {
                                    continue;
                                }

                                // Last() is the latest employee across all P35L records. If a
                                // record has no Employee element, its details therefore go to the
                                // previous record's employee.
                                Employee employee = employees.Last();
                                if (xmlElementChild.LocalName == "Employment")
                                {
                                    if (xmlElementChild.HasAttribute("start"))
                                    {
                                        employee.StartDate = DateTime.ParseExact(xmlElementChild.GetAttribute("start"), "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                    }

                                    if (xmlElementChild.HasAttribute("end"))
                                    {
                                        employee.LeaveDate = DateTime.ParseExact(xmlElementChild.GetAttribute("end"), "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                }
                                else if (xmlElementChild.LocalName == "PRSI")
                                {
                                    if (xmlElementChild.HasAttribute("employee"))
                                    {
                                        // Amounts are whole integers scaled by 0.01, since the
                                        // decimal constructor with value 1 and scale 2 gives 0.01.
                                        // For example, "12000" becomes 120.00. The parse uses the
                                        // current culture.
                                        employee.StartingCumulativeEmployeePrsi = decimal.Parse(xmlElementChild.GetAttribute("employee")) * new decimal(1, 0, 0, false, 2);
                                    }

                                    if (xmlElementChild.HasAttribute("total"))
                                    {
                                        // The total is shared between both parties, so the
                                        // employer part is the total minus the employee part
                                        // already read. For example, total "35000" and employee
                                        // "12000" give 350.00 - 120.00 = 230.00.
                                        employee.StartingCumulativeEmployerPrsi = (decimal.Parse(xmlElementChild.GetAttribute("total")) * new decimal(1, 0, 0, false, 2)) - employee.StartingCumulativeEmployeePrsi;
                                    }

                                    if (xmlElementChild.HasAttribute("weeks"))
                                    {
                                        // Each class entry below is recorded separately, on top of
                                        // this total week count.
                                        employee.StartingCumulativeInsurableWeeks = int.Parse(xmlElementChild.GetAttribute("weeks"));
                                    }

                                    XmlNodeList? xmlNodeListPrdiClasses = xmlElementChild.SelectNodes("*[local-name() = 'PRSIClass']");

                                    if (xmlNodeListPrdiClasses is not null)
                                    {
                                        foreach (XmlElement xmlElementPrsiClass in xmlNodeListPrdiClasses)
                                        {
                                            // Each digit zero in the class code is replaced with
                                            // the letter O, so "A0" becomes "AO".
                                            employee.StartingCumulativePrsiClasses.Add(new StartingCumulativePrsiClass
                                            {
                                                PrisSubclass = xmlElementPrsiClass.GetAttribute("class").Replace('0', 'O'),
                                                NumberOfWeeks = int.Parse(xmlElementPrsiClass.GetAttribute("weeks"))
                                            });
                                        }
                                    }
                                }
                                else if (xmlElementChild.LocalName == "TaxDetails")
                                {
                                    // A missing basis attribute gives an empty string, which
                                    // int.Parse rejects, so the whole import fails.
                                    int basis = int.Parse(xmlElementChild.GetAttribute("basis"));
                                    // Return basis 1 maps to id 1 and basis 2 maps to id 2
                                    // (CalculationBasisId.Cumulative and WeekOne). Every other
                                    // value, including 3, falls back to id 1.
                                    if (basis == 1)
                                    {
                                        // Cumulative.
                                        employee.CalculationBasisId = CalculationBasisId.Cumulative;
                                    }
                                    else if (basis == 2)
                                    {
                                        // Week1/Month1.
                                        employee.CalculationBasisId = CalculationBasisId.WeekOne;
                                    }
                                    else
                                    {
                                        employee.CalculationBasisId = CalculationBasisId.Cumulative;
                                    }

                                    // Basis 3 also keeps the Cumulative fallback chosen above, and
                                    // the DBF TAX_EXEMPT flag is later OR-ed into this same flag.
                                    if (basis == 3)
                                    {
                                        employee.Import_HasPayeExclusionOrder = true;
                                    }

                                    // These five attributes are required: a missing one is read as
                                    // an empty string and decimal.Parse throws. Each value is
                                    // scaled by 0.01 like the PRSI amounts.
                                    employee.StartingCumulativePayeablePay = decimal.Parse(xmlElementChild.GetAttribute("pay")) * new decimal(1, 0, 0, false, 2);
                                    employee.StartingCumulativePaye = decimal.Parse(xmlElementChild.GetAttribute("tax")) * new decimal(1, 0, 0, false, 2);
                                    employee.StartingCumulativeUscablePay = decimal.Parse(xmlElementChild.GetAttribute("grossPay")) * new decimal(1, 0, 0, false, 2);
                                    employee.StartingCumulativeUsc = decimal.Parse(xmlElementChild.GetAttribute("usc")) * new decimal(1, 0, 0, false, 2);
                                    employee.StartingCumulativeIllnessBenefit = decimal.Parse(xmlElementChild.GetAttribute("ib")) * new decimal(1, 0, 0, false, 2);
                                }
                                else if (xmlElementChild.LocalName == "LPTDetails")
                                {
                                    // A non-zero value here stops the DBF LPT_YTD column from
                                    // replacing it later.
                                    employee.StartingCumulativeLpt = decimal.Parse(xmlElementChild.GetAttribute("amount")) * new decimal(1, 0, 0, false, 2);
                                }
                                else if (xmlElementChild.LocalName == "BenefitInKind")
                                {
                                    employee.StartingCumulativeMedicalInsurance = decimal.Parse(xmlElementChild.GetAttribute("medicalinsurance")) * new decimal(1, 0, 0, false, 2);
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Loads departments, then merges each employee DBF row into the list that ReadP35 filled,
        /// adding new employees where no match is found. Returns false only when a DBF file cannot
        /// be read.
        /// </summary>
        private static bool ReadEmployees(string departmentsFilePath, List<Department> departments, string employeesFilePath, List<Employee> employees)
        {
            DataTable departmentsDataTable;

            try
            {
                // Any failure to read the department table turns into a false result, which the
                // caller reports as a data-folder error.
                departmentsDataTable = new SageMicropayDbfReader().Read(departmentsFilePath);
            }
            catch
            {
                return false;
            }

            // Maps department codes to departments, so an employee's DEPT code can be linked to
            // its Department object.
            Dictionary<string, Department> departmentDictionary = new Dictionary<string, Department>();

            foreach (DataRow row in departmentsDataTable.Rows)
            {
                // An as-string cast turns DBNull or any non-string value into null, so such rows
                // are skipped by the next check.
                string? code = row["CODE"] as string;
                string? name = row["NAME"] as string;

                if (code is null || name is null)
                {
                    continue;
                }

                Department department = new Department { Name = name };
                departments.Add(department);
                // If a code appears twice, both departments stay in the list, but the code
                // resolves to the later one.
                departmentDictionary[code] = department;
            }

            DataTable employeesDataTable;

            try
            {
                employeesDataTable = new SageMicropayDbfReader().Read(employeesFilePath);
            }
            catch
            {
                return false;
            }

            foreach (DataRow row in employeesDataTable.Rows)
            {
                Employee employee = null;

                {
                    string? name = row["FIRST"] as string;
                    string? surname = row["NAME"] as string;
                    string? ppsNumber = row["RSI_NO"] as string;
                    string? addressLine1 = row["ADDR1"] as string;
                    DateTime? dateOfBirth = row["BIRTH_DATE"] != DBNull.Value ? (DateTime?)row["BIRTH_DATE"] : null;

                    // Matching tries stricter keys first: PPS number, then name with first address
                    // line, then name with date of birth, then a name found exactly once. A null
                    // PPS skips the first step.
                    employee = ppsNumber is null ? null : employees.FirstOrDefault(e => e.PpsNumber == ppsNumber);

                    if (employee is null)
                    {
                        // The employees list also holds employees created from earlier DBF rows,
                        // so a later row can match one of those as well as a P35 employee.
                        employee = employees.FirstOrDefault(e => e.Name == name && e.Surname == surname && e.AddressLine1 == addressLine1);
                    }

                    if (employee is null)
                    {
                        employee = employees.FirstOrDefault(e => e.Name == name && e.Surname == surname && e.DateOfBirth == dateOfBirth);
                    }

                    if (employee is null)
                    {
                        IEnumerable<Employee> employeesWithMatchingNames = employees.Where(e => e.Name == name && e.Surname == surname);
                        // If two or more employees share the name, no match is made and a new
                        // employee is created instead.
                        if (employeesWithMatchingNames.Count() == 1)
                        {
                            employee = employeesWithMatchingNames.First();
                        }
                    }

                    if (employee == null)
                    {
                        employee = new Employee
                        {
                            Name = name,
                            Surname = surname,
                            PpsNumber = ppsNumber,
                            AddressLine1 = addressLine1,
                            DateOfBirth = dateOfBirth
                        };

                        employees.Add(employee);
                    }

                    // If one of these details are missing fill in the missing gap.
                    if (employee.Name == null && name != null)
                    {
                        employee.Name = name;
                    }

                    if (employee.Surname == null && surname != null)
                    {
                        employee.Surname = surname;
                    }

                    if (employee.AddressLine1 == null && addressLine1 != null)
                    {
                        employee.AddressLine1 = addressLine1;
                    }

                    if (employee.AddressLine2 == null && row["ADDR2"] is string)
                    {
                        employee.AddressLine2 = row["ADDR2"] as string;
                    }

                    if (employee.AddressLine3 == null && row["ADDR3"] is string)
                    {
                        employee.AddressLine3 = row["ADDR3"] as string;
                    }

                    if (employee.AddressLine4 == null && row["ADDR4"] is string)
                    {
                        employee.AddressLine4 = row["ADDR4"] as string;
                    }

                    if (!employee.DateOfBirth.HasValue && dateOfBirth.HasValue)
                    {
                        employee.DateOfBirth = dateOfBirth.Value;
                    }

                    // A null gender gives the enum's zero value. "M" gives Male, and any other
                    // string, including lowercase "m", gives Female.
                    employee.GenderId = (row["GENDER"] == DBNull.Value) ? 0 : ((row["GENDER"] as string) == "M") ? GenderId.Male : GenderId.Female;

                    string? emailAddress = row["EMAIL_ADDR"] as string;
                    if (emailAddress is not null)
                    {
                        // Each non-null email in a row adds another primary work entry, so the
                        // matching employee builds up these entries over the rows merged into it.
                        employee.EmailAddresses.Add(new EmailAddress
                        {
                            Type = "Work",
                            Value = emailAddress,
                            IsPrimary = true
                        });
                    }

                    string? phoneNumber = row["TELEPHONE"] as string;
                    if (phoneNumber is not null)
                    {
                        employee.PhoneNumbers.Add(new PhoneNumber
                        {
                            Type = "Home",
                            Value = phoneNumber,
                            IsPrimary = true
                        });
                    }

                    string? mobilePhoneNumber = row["MOBILE"] as string;
                    if (mobilePhoneNumber is not null)
                    {
                        // The mobile number is primary only when the row has no home number.
                        employee.PhoneNumbers.Add(new PhoneNumber
                        {
                            Type = "Mobile",
                            Value = mobilePhoneNumber,
                            IsPrimary = phoneNumber is null
                        });
                    }

                    if (employee.PpsNumber == null && ppsNumber != null)
                    {
                        employee.PpsNumber = ppsNumber;
                    }
                }

                // The DBF works number is used only when the P35 file gave none.
                if (employee.WorksNumber == null && row["EMPLOYEE"] is string)
                {
                    employee.WorksNumber = row["EMPLOYEE"] as string;
                }

                // The director flag is always replaced. It is true only for an exact "Y", and null
                // or other values give false.
                employee.IsDirectorDuringYear = row["DIRECTOR"] as string == "Y";

                // Start and leave dates from the P35 Employment element take priority over the DBF
                // dates.
                if (!employee.StartDate.HasValue && row["START_DATE"] != DBNull.Value)
                {
                    employee.StartDate = DateNullableDateTime(row, "START_DATE");
                }

                if (!employee.LeaveDate.HasValue && row["FIN_DATE"] != DBNull.Value)
                {
                    employee.LeaveDate = DateNullableDateTime(row, "FIN_DATE");
                }

                string? departmentCode = row["DEPT"] as string;
                // A code with no department in the dictionary, or a null code, leaves the employee
                // without a department.
                if (departmentCode is not null && departmentDictionary.ContainsKey(departmentCode))
                {
                    employee.DepartmentAssociations.Add(new EmployeeDepartmentAssociation()
                    {
                        Department = departmentDictionary[departmentCode],
                        Weighting = 1m,
                        IsPrimary = true
                    });
                }

                // Previous-employment pay and tax are the difference between two year-to-date
                // columns. For example, 30000 - 12000 gives 18000.
                employee.PreviousEmploymentPayeablePay = ReadDecimal(row, "GROSS_TY") - ReadDecimal(row, "GROSS_TE");
                employee.PreviousEmploymentPaye = ReadDecimal(row, "TAX_TY") - ReadDecimal(row, "TAX_TE");
                employee.PreviousEmploymentUscablePay = ReadDecimal(row, "GRS_USC_PE");
                employee.PreviousEmploymentUsc = ReadDecimal(row, "USC_PE");
                employee.PreviousEmploymentPrdablePay = ReadDecimal(row, "GRS_PRD_PE");
                employee.PreviousEmploymentPrd = ReadDecimal(row, "PRD_TD_PE");
                // Every employee present in the DBF is set to weekly pay, calculated per period,
                // whatever the source holds.
                employee.PeriodTypeId = PeriodTypeId.Week;
                employee.PaymentCalculationMethodId = PaymentCalculationMethodId.Periodly;
                employee.AnnualRate = ReadDecimal(row, "ANNUAL_PAY");
                employee.HourlyRate = ReadDecimal(row, "HRLY_RATE1");

                decimal hourlyRate2 = ReadDecimal(row, "HRLY_RATE2");
                // Rates 2 to 4 are added as extra named rates only when positive, so zero or
                // missing rates add nothing.
                if (hourlyRate2 > 0)
                {
                    employee.HourlyRates.Add(new HourlyRate()
                    {
                        Description = "Rate 2",
                        Rate = hourlyRate2
                    });
                }

                decimal hourlyRate3 = ReadDecimal(row, "HRLY_RATE3");
                if (hourlyRate3 > 0)
                {
                    employee.HourlyRates.Add(new HourlyRate()
                    {
                        Description = "Rate 3",
                        Rate = hourlyRate3
                    });
                }

                decimal hourlyRate4 = ReadDecimal(row, "HRLY_RATE4");
                if (hourlyRate4 > 0)
                {
                    employee.HourlyRates.Add(new HourlyRate()
                    {
                        Description = "Rate 4",
                        Rate = hourlyRate4
                    });
                }

                // A missing method defaults to "p", and the match ignores case. "s" gives Cash,
                // "q" gives Cheque, and anything else, including the default, gives
                // CreditTransfer.
                string methodOfPayment = ((row["PAY_METHOD"] as string) ?? "p").ToLower();
                employee.PaymentMethodId = methodOfPayment == "s" ? PaymentMethodId.Cash : (methodOfPayment == "q") ? PaymentMethodId.Cheque : PaymentMethodId.CreditTransfer;
                employee.PaymentBankSortCode = row["BANK_CODE"] as string;
                employee.PaymentBankAccountNumber = row["AC_CODE"] as string;
                employee.PaymentBankAccountName = row["AC_NAME"] as string;
                // OR-ing keeps a flag already set from P35 tax basis 3, even when TAX_EXEMPT is
                // not "Y".
                employee.Import_HasPayeExclusionOrder |= row["TAX_EXEMPT"] as string == "Y";
                employee.Import_IsExemptFromUsc = row["USC_EXEMPT"] as string == "Y";
                employee.AnnualPayeCredit = ReadDecimal(row, "YEARLY_TCR");
                employee.AnnualPayeCutOffPoint = ReadDecimal(row, "TAX_CTOFF1");
                employee.AnnualUscCutOffPoint1 = ReadDecimal(row, "USC_CTOFF1");
                // The second cut-off stays nullable, so a missing value stays distinct from zero.
                employee.AnnualUscCutOffPoint2 = ReadNullableDecimal(row, "USC_CTOFF2");
                employee.PrsiSubClassName = row["PRSI_CODE"] as string;

                // A missing status defaults to "d". Only "c", in either case, gives Standard, and
                // every other value gives NotApplicable.
                string? prdCalculationMethod = ((row["PRD_STATUS"] as string) ?? "d").ToLower();
                if (prdCalculationMethod is not null)
                {
                    employee.PrdCalculationMethodId = prdCalculationMethod == "c" ? PrdCalculationMethodId.Standard : PrdCalculationMethodId.NotApplicable;
                }

                employee.AnnualLpt = ReadDecimal(row, "TOTAL_LPT");
                employee.DocumentPassword = row["EMAIL_PASS"] as string;

                string? emergencyContactName = row["EMG_CNTACT"] as string;
                string? emergencyContactPhoneNumber = row["EMG_PHONE"] as string;
                // One emergency contact is added when either the name or the phone is present,
                // even if the other is null.
                if (emergencyContactName != null || emergencyContactPhoneNumber != null)
                {
                    employee.EmergencyContacts.Add(new EmergencyContact()
                    {
                        Name = emergencyContactName,
                        PhoneNumber = emergencyContactPhoneNumber
                    });
                }

                employee.CsoHoursPerWeek = ReadDecimal(row, "CSO_STDHRS");
                // Any non-empty value in the exclusion column counts as excluded.
                employee.CsoIsExcluded = !string.IsNullOrEmpty(row["CSO_EXCLD"] as string);

                employee.StartingCumulativePrdablePay = ReadDecimal(row, "GRS_PRD_TD");
                employee.StartingCumulativePrd = ReadDecimal(row, "PRD_TD");
                employee.StartingCumulativePensionablePay = ReadDecimal(row, "PENS_PAY");
                employee.StartingCumulativeEmployeePension = ReadDecimal(row, "PENS_E_FIN");
                employee.StartingCumulativeEmployerPension = ReadDecimal(row, "PENS_R_FIN");
                // The DBF LPT total is only a fallback, used when the P35 LPTDetails amount is
                // zero or was never set.
                if (employee.StartingCumulativeLpt == 0)
                {
                    employee.StartingCumulativeLpt = ReadDecimal(row, "LPT_YTD");
                }
            }

            // This runs on every employee, including P35 employees that no DBF row matched.
            foreach (Employee employee in employees)
            {
                employee.OnImportFromExternalSource();
            }

            return true;
        }

        /// <summary>
        /// Turns a DBNull date into null; any other value is unboxed as a DateTime.
        /// </summary>
        private static DateTime? DateNullableDateTime(DataRow row, string columnName)
        {
            return (row[columnName] != DBNull.Value) ? (DateTime?)row[columnName] : null;
        }

        /// <summary>
        /// Turns DBNull into 0, so a missing amount adds nothing to the differences above. The
        /// column's value must be a boxed decimal.
        /// </summary>
        private static decimal ReadDecimal(DataRow row, string columnName)
        {
            return (row[columnName] != DBNull.Value) ? (decimal)row[columnName] : 0;
        }

        /// <summary>
        /// Like ReadDecimal, but returns null for DBNull, so callers can tell a missing value from
        /// zero.
        /// </summary>
        private static decimal? ReadNullableDecimal(DataRow row, string columnName)
        {
            return (row[columnName] != DBNull.Value) ? (decimal?)row[columnName] : null;
        }

        #endregion Private Helper
    }
}
