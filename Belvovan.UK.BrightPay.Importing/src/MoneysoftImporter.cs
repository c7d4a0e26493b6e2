/*
 * Converts Moneysoft payroll data files into BrightPay data files, one per selected file, on a
 * BackgroundWorker so the caller can keep running while it works. For each file, separate passes
 * over the text first pull the pay event list, the full payment submissions and the department
 * list into fields. Nested readers then collect the employer, employee and CIS subcontractor
 * sections and hand them to ImportEmployer. That method maps fixed line offsets onto Employer,
 * Department, Employee and Subcontractor objects, optionally applies year-to-date figures from the
 * submissions, and writes the data file. Progress, completion, failure and cancellation reach the
 * host only through its delegate properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using Belvovan.UK.BrightPay.Data;
using Belvovan.UK.BrightPay.Data.Importing;
using Belvovan.UK.Workings;
using Belvovan.Utilities;
using NationalInsuranceTable = Belvovan.UK.BrightPay.Data.NationalInsuranceTable;

namespace Belvovan.UK.BrightPay.Importing
{
    /// <summary>
    /// Implements IImporter: the host supplies every input and output through the delegate
    /// properties, and Import starts the work and returns before it finishes.
    /// </summary>
    public class MoneysoftImporter : IImporter
    {
        /// <summary>
        /// One record from the pay event list: the employee Id it belongs to, plus the tax code and
        /// NI letter that ImportEmployees copies onto the employee with the same Id.
        /// </summary>
        public class PayItems
        {
            public long Id { get; set; }
            public string TaxCode { get; set; }
            public NationalInsuranceTable NiLetter { get; set; }
            public decimal Gross { get; set; }

        }
        /// <summary>
        /// A department name read from the department list; ImportDepartments turns each one into a
        /// Department, and ImportEmployees links employees to those Departments by name.
        /// </summary>
        public class DepartmentNames
        {
            public string name { get; set; }
        }
        /// <summary>
        /// Base date to which Moneysoft day counts are added for birth, start and leave dates, so a
        /// stored 1 gives the day after it.
        /// </summary>
        private static DateTime _firstDate = new DateTime(1899, 12, 30);
        /// <summary>
        /// Created anew by each Import call, and also read by Cancel, NextStep and IsCancelled.
        /// </summary>
        private BackgroundWorker _worker;
        /// <summary>
        /// Incremented once per written data file; nothing here resets it, so the summary counts
        /// every employer this instance has imported.
        /// </summary>
        private volatile int _numberOfSuccessfulImports;
        /// <summary>
        /// Step counter behind the percentages in NextStep: the progress handler sets it from a
        /// report's Step, and NextStep pre-increments it.
        /// </summary>
        private volatile int _currentStep;
        /// <summary>
        /// Four steps per file plus one; this is the divisor in GetPercentage.
        /// </summary>
        private volatile int _totalNumberOfSteps;
        private const int NumberOfStepsPerEmployer = 4;
        /// <summary>
        /// Pause in milliseconds before each NextStep report, chosen by Import from the number of
        /// files.
        /// </summary>
        private volatile int _sleepBetweenSteps;
        /// <summary>
        /// Slashes become hyphens so the name can be found as a plain substring of each selected
        /// path, folder names included.
        /// </summary>
        private string _nameOfPreviousYear = "2024/25".Replace('/', '-');
        /// <summary>
        /// Replaced by each ImportPayItems call and emptied at the end of each ImportEmployer.
        /// </summary>
        private List<PayItems> _payItems;
        /// <summary>
        /// Replaced by ImportDepartmentList and passed into ImportEmployer, which clears it after
        /// converting.
        /// </summary>
        private List<DepartmentNames> _departmentNames;
        /// <summary>
        /// Employees of the submission most recently parsed by ReadFpsSubmissons.
        /// </summary>
        List<Data.FpsReader.FpsEmployee> fpsEmployees;
        /// <summary>
        /// Hold whole submission lists, not single employees: the last submission with any employee
        /// on a week number, and likewise for month numbers. ImportEmployer empties these lists
        /// with Clear, which keeps the reference, so a later file without such a submission finds
        /// an empty list rather than null.
        /// </summary>
        List<Data.FpsReader.FpsEmployee> FpsWeeklyEmployee = null;
        List<Data.FpsReader.FpsEmployee> FpsMonthlyEmployee = null;
        /// <summary>
        /// Every submission list parsed for the current file; emptied after each employer.
        /// </summary>
        private List<List<Data.FpsReader.FpsEmployee>> _fpsEmployeeList = new List<List<Data.FpsReader.FpsEmployee>>();
        /// <summary>
        /// Set again for each selected file, so only employers from a matching file get the
        /// upgraded tax code treatment.
        /// </summary>
        bool _isPrevousYear = false;

        public string ProductName => "Moneysoft Payroll Manager";

        /// <summary>
        /// Called in ImportEmployer without a null check, as are IsImportYearToDateAmounts and
        /// OnProgress, so the host must set all three before Import.
        /// </summary>
        public Func<string> GetOutputDirectoryPath { get; set; }
        public Func<ImporterInputRequest, string[]> GetInputFilePaths { get; set; }
        public Func<List<ImporterOption>, List<ImporterOption>> GetSelectedOptions { get; set; }
        public Func<bool> IsImportYearToDateAmounts { get; set; }
        public Action<ImporterProgress> OnProgress { get; set; }
        /// <summary>
        /// Optional; receives the path of each data file written.
        /// </summary>
        public Action<string> OnFileImported { get; set; }
        public Action OnCancelled { get; set; }
        public Action<string> OnFailed { get; set; }

        /// <summary>
        /// Asks the host for files and sets up progress pacing. It then runs all parsing and
        /// conversion on a BackgroundWorker and returns at once; results arrive only through the
        /// callbacks.
        /// </summary>
        public void Import()
        {
            if (GetInputFilePaths == null)
            {
                throw new NullReferenceException("'GetInputFilePaths' function cannot be null.");
            }

            // Select Moneysoft data files to import.
            var filePaths = GetInputFilePaths(new ImporterInputRequest
            {
                Instructions = "Select one or more Moneysoft data files",
                WindowsFileSelectionFilter = "Moneysoft Data Files|*.pay;*.pbu",
                IsMultipleFilesAccepted = true
            });

            // Cancelled?
            if (filePaths == null ||
                filePaths.Length == 0)
            {
                // Invoked without a null check, so OnCancelled must be set whenever the host may
                // return no files.
                OnCancelled();
                return;
            }

            // Set the total number of steps to use.
            _totalNumberOfSteps = (NumberOfStepsPerEmployer * filePaths.Length) + 1;

            // The more imports, the faster the progress to prevent GUI slowing.
            if (filePaths.Length > 25)
            {
                _sleepBetweenSteps = 0;
            }
            else if (filePaths.Length > 10)
            {
                _sleepBetweenSteps = 25;
            }
            else
            {
                _sleepBetweenSteps = 50;
            }

            // Progress and cancellation support are switched on because DoWork reports per-file
            // and per-step progress and checks CancellationPending.
            _worker = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = true,
            };

            // Runs on a pool thread. Any exception thrown here ends the work and reaches
            // RunWorkerCompleted as a.Error, which becomes an OnFailed call.
            _worker.DoWork += delegate (object s, DoWorkEventArgs a)
            {
                for (var i = 0; i < filePaths.Length; i++)
                {
                    // Cancellation is checked here once per file and again after each employer
                    // import, while NextStep checks it between the steps inside ImportEmployer.
                    if (_worker.CancellationPending)
                    {
                        break;
                    }

                    var moneysoftFile = filePaths[i];

                    // The percentage follows file position: the second of four files (i = 1)
                    // reports floor(100 × 1 / 4) = 25. Step resets the step counter to the start
                    // of this file's block.
                    _worker.ReportProgress(
                        (int)Math.Floor(100.0 * i / filePaths.Length),
                        new ProgressReport
                        {
                            Message = $"Importing '{Path.GetFileName(moneysoftFile)}'.",
                            AdditionalInformation = "Reading file...",
                            Step = i * NumberOfStepsPerEmployer
                        });

                    //check if moneysoft file is for the previous year 
                    _isPrevousYear = false;
                    // Substring match against the whole path, so a folder name containing the
                    // previous-year name also marks the file.
                    if (filePaths[i].Contains(_nameOfPreviousYear))
                    {
                        _isPrevousYear = true;
                    }

                    var employer = new List<string>();

                    // Each of these three calls reopens the file from the start and stores its
                    // result in fields that ImportEmployer reads. They must run before the nested
                    // readers below reach the import.
                    GetPayItems(filePaths[i]);

                    GetFpsSubmissons(filePaths[i]);

                    GetDeparments(filePaths[i]);


                    // Read employer(s) - there is always just one in a single data file.
                    using (var streamReader = new StreamReader(filePaths[i]))
                    {
                        // Lines before the first line containing "Employer" are skipped, and that
                        // line itself is not stored, so employer[0] is the line after it; the
                        // employer offsets in ImportEmployer count from there.
                        var hasStartedEmployer = false;
                        var employees = new List<string>();

                        while (!streamReader.EndOfStream)
                        {
                            var line = streamReader.ReadLine();

                            if (!hasStartedEmployer)
                            {
                                hasStartedEmployer = line.Contains("Employer");
                                continue;
                            }

                            // Are we starting employees of new employer?
                            if (line.Contains("Department List"))
                            {
                                // On the department marker a second reader starts over from the
                                // top of the file to collect the employee section. Afterwards the
                                // outer reader keeps appending lines to employer.
                                using (var employeeReader = new StreamReader(filePaths[i]))
                                {
                                    bool hasStartedEmployees = false;
                                    
                                    var employeeNames = new List<string>();
                                    while (!employeeReader.EndOfStream)
                                    {
                                        var employeeLine = employeeReader.ReadLine();

                                        if (!hasStartedEmployees)
                                        {
                                            hasStartedEmployees = employeeLine.Contains("Employee List");
                                            continue;
                                        }

                                        // Ready to import?
                                        if (employeeLine.Contains("CIS Subcontractor List"))
                                        {
                                            // The employee count is the second collected line, the
                                            // first being the line right after the "Employee List"
                                            // marker. ElementAt throws if fewer than two lines
                                            // were collected.
                                            var numberOfEmployees = Convert.ToInt32(employeeNames.ElementAt(1));

                                            // A third reader starts from the top again to collect
                                            // the subcontractor section. The subcontractor marker
                                            // line has not yet been added to employeeNames, so the
                                            // employee list ends just before it.
                                            using (var subcontractorReader = new StreamReader(filePaths[i]))
                                            {
                                                var hasStartedSubcontractors = false;
                                                var subcontractors = new List<string>();

                                                while (!subcontractorReader.EndOfStream)
                                                {
                                                    var subcontractorLine = subcontractorReader.ReadLine();

                                                    if (!hasStartedSubcontractors)
                                                    {
                                                        hasStartedSubcontractors = subcontractorLine.Contains("CIS Subcontractor List");
                                                        continue;
                                                    }

                                                    // Ready to import to BrightPay?
                                                    if (subcontractorLine.Contains("Pay Event List"))
                                                    {
                                                        // Same layout: the second line collected after the
                                                        // marker is the subcontractor count.
                                                        var numberOfSubcontractors = Convert.ToInt32(subcontractors.ElementAt(1));

                                                        // Import the data into BrightPay?
                                                        var outputFile = ImportEmployer(employer, employeeNames, numberOfEmployees, subcontractors, numberOfSubcontractors, _departmentNames);

                                                        // A null result means NextStep saw cancellation. The
                                                        // break ends only this subcontractor reader; the
                                                        // outer readers carry on to the end of the file, and
                                                        // the check at the top of the for loop then stops
                                                        // further files.
                                                        if (_worker.CancellationPending)
                                                        {
                                                            break;
                                                        }

                                                        if (outputFile != null)
                                                        {
                                                            // OnFileImported is optional; the count feeds the
                                                            // summary message.
                                                            OnFileImported?.Invoke(outputFile);
                                                            _numberOfSuccessfulImports++;
                                                        }


                                                    }

                                                    // The marker line is appended as well, after the
                                                    // import has already used the list.
                                                    subcontractors.Add(subcontractorLine);
                                                }
                                            }
                                        }

                                        employeeNames.Add(employeeLine);
                                    }
                                }
                            }

                            employer.Add(line);
                        }
                    }
                }

                // A cancelled import is reported through RunWorkerCompleted.
                a.Cancel = _worker.CancellationPending;

                // Reset progress to 100% - finished.
                _worker.ReportProgress(100, new ProgressReport
                {
                    Message = $"{Int32Utilities.ToWordString(_numberOfSuccessfulImports, true)} employer{(_numberOfSuccessfulImports == 1 ? " was" : "s were")} successfully imported from Moneysoft.",
                    AdditionalInformation = (_numberOfSuccessfulImports == 0
                            ? null
                            : $"{(_numberOfSuccessfulImports == 1 ? "It has" : "They have")} been added to the list of employers in BrightPay.")
                });
            };

            // BackgroundWorker raises this through the synchronization context captured by
            // RunWorkerAsync, which in a UI application is the UI thread. UserState is either a
            // ProgressReport from DoWork or a plain string from NextStep.
            _worker.ProgressChanged += delegate (object s, ProgressChangedEventArgs a)
            {
                
                var report = a.UserState as ProgressReport;

                if (report != null)
                {
                    // OnProgress is invoked without a null check.
                    OnProgress.Invoke(new ImporterProgress
                    {
                        Value = a.ProgressPercentage,
                        Message = report.Message,
                        AdditionalInformation = report.AdditionalInformation
                    });

                    if (report.Step.HasValue)
                    {
                        // Brings the step counter back to this file's block, so the next NextStep
                        // increment counts from there.
                        _currentStep = report.Step.Value;
                    }

                    return;
                }

                // Strings come from NextStep and are passed on as AdditionalInformation with no
                // main message.
                var message = a.UserState as string;

                if (message != null)
                {
                    OnProgress.Invoke(new ImporterProgress
                    {
                        Value = a.ProgressPercentage,
                        Message = null,
                        AdditionalInformation = message
                    });
                }
            };

            // An error takes precedence over cancellation. When neither occurred nothing is
            // called, because the final summary was already sent as progress.
            _worker.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs a)
            {
                // Failed due to error?
                if (a.Error != null)
                {
                    // Error details are written to the console only while a debugger is attached.
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        Console.WriteLine(a.Error.Message);
                        Console.WriteLine(a.Error.StackTrace);
                    }

                    OnFailed?.Invoke(a.Error.Message);
                    return;
                }

                // Cancelled by user?
                if (a.Cancelled)
                {
                    OnCancelled?.Invoke();
                }
            };

            _worker.RunWorkerAsync();
        }

        /// <summary>
        /// Requests cancellation and returns true only while the worker is running. The import
        /// stops at its next CancellationPending check, not immediately.
        /// </summary>
        public bool Cancel()
        {
            if (_worker != null &&
                _worker.IsBusy)
            {
                _worker.CancelAsync();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Explicit interface member that forwards to the public Cancel and discards its result.
        /// </summary>
        void IImporter.Cancel() => Cancel();


        /// <summary>
        /// Collects the lines after the "Pay Event List" marker and parses them with ImportPayItems
        /// when a line containing "PrevYearPayList" is reached. If that marker never appears,
        /// _payItems is not replaced for this file.
        /// </summary>
        private void GetPayItems(string payrollItems)
        {
            using (var reader = new StreamReader(payrollItems))
            {
                var isInPayEventList = false;
                var payslipItems = new List<string>();

                while (!reader.EndOfStream)
                {
                    var line = reader.ReadLine();

                    if (!isInPayEventList)
                    {
                        isInPayEventList = line.Contains("Pay Event List");
                        continue;
                    }
                    // ImportPayItems edits this list in place, and later lines are appended to
                    // whatever remains.
                    if (line.Contains("PrevYearPayList"))
                    {
                        ImportPayItems(payslipItems);
                    }
                    payslipItems.Add(line);
                }
            }
        }

        /// <summary>
        /// Collects lines from after "Department List" up to the first line containing "Agent",
        /// parses them with ImportDepartmentList and stops. There is no end-of-stream check:
        /// ReadLine returns null at the end, so a file lacking either marker throws in Contains,
        /// and the import fails through OnFailed.
        /// </summary>
        private void GetDeparments(string departmentsList)
        {
            var departments = new List<string>();
            using (var reader = new StreamReader(departmentsList))
            {
                var isInDepartmentList = false;

                var isDepartmentListEnded = false;
                while (!isDepartmentListEnded)
                {
                    var line = reader.ReadLine();

                    if (!isInDepartmentList)
                    {
                      isInDepartmentList  = line.Contains("Department List");
                        continue;
                    }
                    isDepartmentListEnded = line.Contains("Agent");
                    if (isDepartmentListEnded)
                    {
                        ImportDepartmentList(departments);
                    }
                    departments.Add(line);

                }

            }
           

        }

        /// <summary>
        /// Gathers raw submission lines. The first line containing "MSList" is kept as a header,
        /// followed by every later line that contains "FullPaymentSubmission" but not "Error". Each
        /// line containing "StringTable" triggers parsing of the items gathered so far.
        /// </summary>
        private void GetFpsSubmissons(string fpsSubmissons)
        {
            using (var reader = new StreamReader(fpsSubmissons))
            {
                var fpsEvent = false;
                var fpsItems = new List<string>();

                while (!reader.EndOfStream)
                {
                    var line = reader.ReadLine();

                    if (!fpsEvent)
                    {
                        fpsEvent = line.Contains("MSList");
                        if (fpsEvent)
                        {
                            fpsItems.Add(line);
                        }
                    }

                    else
                    {

                        // Checked before the add below, so a line containing both markers is not
                        // part of the batch parsed on that line.
                        if (line.Contains("StringTable"))
                        {
                            ReadFpsSubmissons(fpsItems);
                        }

                        if (line.Contains("FullPaymentSubmission") && !line.Contains("Error"))
                        {
                            fpsItems.Add(line);
                        }
                    }
                }
            }


        }

        /// <summary>
        /// Parses each submission by writing it to fps.xml in the temp folder and reading it back
        /// with FpsReader.Read. The same temp path is overwritten for every item and deleted after
        /// each read.
        /// </summary>
        private void ReadFpsSubmissons(List<string> fpsItems)
        {
            // Removes the "MSList" header line that GetFpsSubmissons stored first.
            fpsItems.RemoveAt(0);

            foreach (string itm in fpsItems)
            {
                // The "~~~03" sequences are removed before the text is written out.
                string item = itm.Replace("~~~03", string.Empty);

                File.WriteAllText(Path.Combine(Path.GetTempPath(), "fps.xml"), item);

                string path = Path.Combine(Path.GetTempPath(), "fps.xml");



                fpsEmployees = Data.FpsReader.Read(path);
                // Classifies the whole submission, not each employee. The first employee with a
                // week number of 1 or more assigns the full list to FpsWeeklyEmployee, and one
                // with a month number does the same for FpsMonthlyEmployee. Because continue moves
                // on to the next employee, one submission can be stored under both.
                foreach (var fpsEmployee in fpsEmployees)
                {
                    var weeklyPeriod = fpsEmployee.WeekNumber;
                    if (weeklyPeriod >= 1)
                    {
                        FpsWeeklyEmployee = fpsEmployees;
                        continue;
                    }
                    var monthlyPeriod = fpsEmployee.MonthNumber;
                    if (monthlyPeriod >= 1)
                    {
                        FpsMonthlyEmployee = fpsEmployees;
                        continue;
                    }
                }

                _fpsEmployeeList.Add(fpsEmployees);
                File.Delete(path);
            }



        }


        /// <summary>
        /// Parses the department section. The count is the second line; after the first two lines
        /// are dropped, each record's name sits at offset 2. Each record drops six lines and then,
        /// unless it was the last, discards lines until one containing "Department", so the next
        /// record starts at offset 0. A count of 0 leaves the list empty.
        /// </summary>
        private void ImportDepartmentList(List<string> departments)
        {
            _departmentNames = new List<DepartmentNames>();
            // Convert.ToInt64 throws FormatException if the count line is not a number.
            var numberOfDeps = Convert.ToInt64(departments.ElementAt(1));
            departments.RemoveRange(0, 2);

            int i = 0;

            while (i != numberOfDeps)
            {
                i++;
                var dept = new DepartmentNames();

                dept.name = departments.ElementAt(2);
                _departmentNames.Add(dept);
                departments.RemoveRange(0, 6);


                if (i != numberOfDeps)
                {
                    // Substring match, so any line containing the word realigns the list;
                    // ElementAt throws if the list runs out first.
                    while (!departments.ElementAt(0).Contains("Department"))
                    {
                        departments.RemoveAt(0);
                    }
                }



            }


        }

        /// <summary>
        /// Rebuilds _payItems in the same pattern as ImportDepartmentList. The count is on the
        /// second line; each record then yields its Id at offset 4, tax code at 10 and NI letter at
        /// 11. Sixteen lines are dropped, then lines are skipped to the next one containing "Pay
        /// Event".
        /// </summary>
        private void ImportPayItems(List<string> payslipItems)
        {

            _payItems = new List<PayItems>();

            var numberOfPayItems = Convert.ToInt64(payslipItems.ElementAt(1));

            payslipItems.RemoveRange(0, 2);

            int i = 0;

            while (i != numberOfPayItems)
            {
                i++;

                var payItem = new PayItems();

                payItem.Id = Convert.ToInt64(payslipItems.ElementAt(4));

                // When the line at offset 10 contains "F", it is removed, so offsets 10 and 11
                // then read the two lines that followed it.
                if (payslipItems.ElementAt(10).Contains("F"))
                {
                    payslipItems.RemoveAt(10);
                }

                payItem.TaxCode = payslipItems.ElementAt(10);

                // An NI letter that Enum.TryParse cannot turn into a NationalInsuranceTable falls
                // back to A.
                payItem.NiLetter = Enum.TryParse(payslipItems.ElementAt(11), out NationalInsuranceTable result) ? result : NationalInsuranceTable.A;

                _payItems.Add(payItem);

                // Drops the sixteen fixed fields, then skips to the next "Pay Event" line, but not
                // after the last record.
                payslipItems.RemoveRange(0, 16);

                if (i != numberOfPayItems)
                {
                    while (!payslipItems.ElementAt(0).Contains("Pay Event"))
                    {
                        payslipItems.RemoveAt(0);
                    }

                }


            }


        }

        /// <summary>
        /// Converts one employer's collected sections in five progress steps. Before each step a
        /// cancellation check can make the method return null. After conversion it clears the
        /// section lists (which are the caller's own lists), the pay items, the department names
        /// and the submission lists. It then settles tax codes, writes the data file and returns
        /// its path.
        /// </summary>
        private string ImportEmployer(List<string> employerItems, List<string> employeeItems, int employeeCount, List<string> subcontractorItems, int subcontractorCount, List<DepartmentNames> deparmentNames)

        {
            // Parse employer.
            var employer = new Employer
            {
                Profile = IsImportYearToDateAmounts()
                    ? EmployerProfile.SpecificPeriod
                    : EmployerProfile.NewEmployer
            };

            // Parse employees.
            var employees = new List<Employee>();
            var subcontractors = new List<Subcontractor>();
            var departments = new List<Department>();


            // STEP 1.

            if (!NextStep("Importing employer..."))
            {
                return null;
            }

            // The overload that takes the employer lines and the Employer to fill.
            ImportEmployer(employerItems, employer);


            // STEP 2.

            if (!NextStep("Importing Departments.."))
            {
                return null;
            }

            // Departments must exist before ImportEmployees runs, because it links each employee
            // to one by name.
            ImportDepartments(deparmentNames, departments);

            // STEP 3.

            if (!NextStep("Importing employees..."))
            {
                return null;
            }

            // employeeCount is passed by value, so leavers dropped inside ImportEmployees reduce
            // only that method's copy.
            ImportEmployees(employeeItems, employees, employeeCount, departments);

            // STEP 4.
            if (!NextStep("Importing Subcontractors..."))
            {
                return null;
            }

            ImportSubcontactors(subcontractorItems, subcontractors, subcontractorCount);

            employeeItems.Clear();

            employerItems.Clear();

            subcontractorItems.Clear();

            deparmentNames.Clear();

            _payItems.Clear();

            _fpsEmployeeList.Clear();

            // These lists are also held in _fpsEmployeeList. They are cleared rather than set to
            // null, so the references survive into the next file.
            if (FpsMonthlyEmployee != null)
            {
                FpsMonthlyEmployee.Clear();
            }
            if (FpsWeeklyEmployee != null)
            {
                FpsWeeklyEmployee.Clear();
            }

            // STEP 5.

            // Create data file from the collections.
            foreach (var emp in employees)
            {
                // Tax code rules, in order. On a previous-year file, any non-empty code goes
                // through UpgradeTaxCode. Otherwise, a code of exactly "F" becomes "1257L" with NI
                // table A. Any code still empty then gets "1257L". So "F" on a previous-year file
                // is upgraded, not replaced.
                if (_isPrevousYear && !string.IsNullOrEmpty(emp.TaxCode))
                {
                    emp.TaxCode = Constants.Tax.UpgradeTaxCode(emp.TaxCode);
                }
                else if (emp.TaxCode == "F")
                {
                    emp.NationalInsuranceTable = NationalInsuranceTable.A;
                    emp.TaxCode = "1257L";
                }

                if (string.IsNullOrEmpty(emp.TaxCode))
                {
                    emp.TaxCode = "1257L";
                }

                // Called once each employee's tax code is final and before the data file is
                // written.
                emp.OnImportFromExternalSource();
            }

            // Fifth and last progress step for this employer.
            if (!NextStep("Creating 2025/26 data file..."))
            {
                return null;
            }

            // Get unique file path to ensure there is no existing file with the same name.
            var dataFilePath = FileUtilities.GetSequentialPath(Path.Combine(GetOutputDirectoryPath(), $"{FileUtilities.RemoveInvalidFilenameCharacters(employer.Name, "")}.bpuk25"), 1);

            // Create data file.
            Entities.CreateDataFile(dataFilePath, employer, new IEnumerable[] { departments, employees, subcontractors });

            // Returned so Import can pass it to OnFileImported and count the import. The file name
            // is the employer name with invalid file-name characters removed, made unique by
            // GetSequentialPath.
            return dataFilePath;
        }

        /// <summary>
        /// Makes one Department per collected name, keeping their order. Duplicate names give
        /// duplicate departments, and ImportEmployees then links each employee to the first match.
        /// </summary>
        private void ImportDepartments(List<DepartmentNames> deparmentNames, List<Department> departments)
        {

            foreach (var dept in deparmentNames)
            {
                var department = new Department();
                department.Name = dept.name;
                departments.Add(department);
            }
        }


        /// <summary>
        /// Copies fixed offsets of the employer section onto the Employer, where offset 0 is the
        /// line after the "Employer" marker. ElementAt throws if the section has fewer than 32
        /// lines.
        /// </summary>
        private void ImportEmployer(List<string> moneysoftEmployer, Employer employer)
        {
            employer.Name = moneysoftEmployer.ElementAt(1);
            employer.AddressLine1 = moneysoftEmployer.ElementAt(7);
            employer.AddressLine2 = moneysoftEmployer.ElementAt(8);
            employer.AddressLine3 = moneysoftEmployer.ElementAt(9);
            employer.AddressLine4 = moneysoftEmployer.ElementAt(10);
            employer.PostCode = moneysoftEmployer.ElementAt(11);
            employer.AccountsOfficeReference = moneysoftEmployer.ElementAt(20);
            employer.Utr = moneysoftEmployer.ElementAt(29);
            employer.CotaxReference = moneysoftEmployer.ElementAt(30);
            employer.PayrollGivingReference = moneysoftEmployer.ElementAt(31);
            employer.EmployerPayeOfficeNumber = moneysoftEmployer.ElementAt(18);
            employer.EmployerPayeReferenceNumber = moneysoftEmployer.ElementAt(19);
        }

        /// <summary>
        /// Reads records from the employee section until the count is reached, each at fixed
        /// offsets from the front of the list. Variable stretches are realigned by deleting lines
        /// until a line of the expected shape sits at 23, 107 and 571. After each record 1243 lines
        /// are dropped. Pay items and then year-to-date figures are applied at the end.
        /// </summary>
        private void ImportEmployees(List<string> employeeItems, List<Employee> employees, int employeeCount, List<Department> departments)
        {
            // Drops the line after the marker and the count line.
            employeeItems.RemoveRange(0, 2);

            // employeeCount falls by one for each leaver dropped below, so the loop ends once
            // every remaining employee has been added.
            while (employees.Count != employeeCount)
            {
                var employee = new Employee
                {
                    MinimumWageProfile = MinimumWageProfile.NationalMinimumWage,
                    StudentLoanPlan = StudentLoanPlan.NotApplicable,
                    PostgraduateLoanPlan = PostgraduateLoanPlan.NotApplicable,
                    PeriodRate = 0,
                    IsMondayWorked = true,
                    IsTuesdayWorked = true,
                    IsWednesdayWorked = true,
                    IsThursdayWorked = true,
                    IsFridayWorked = true,
                    LeaveYearStartDay = 1,
                    AnnualLeaveEntitlementCalculationMethod = AnnualLeaveEntitlementCalculationMethod.NumberOfAnnualLeaveDaysInYear,
                    HoursWorkedStatus = HoursWorkedStatus.Other,
                    PaymentCalculationMethod = PaymentCalculationMethod.Periodly,
                    AnnualRate = 0
                };

                // Offset 1 is the Id later matched against PayItems.Id.
                employee.Id = Convert.ToInt64(employeeItems.ElementAt(1));

                employee.Name = employeeItems.ElementAt(2);
                employee.MiddleName = employeeItems.ElementAt(3);
                employee.Surname = employeeItems.ElementAt(4);

                if (!string.IsNullOrEmpty(employeeItems.ElementAt(6)))
                {
                    employee.PhoneNumbers.Add(new PhoneNumber
                    {
                        Value = employeeItems.ElementAt(6),
                        Type = "Home",
                        IsPrimary = true
                    });
                }

                if (!string.IsNullOrEmpty(employeeItems.ElementAt(7)))
                {
                    employee.PhoneNumbers.Add(new PhoneNumber
                    {
                        Value = employeeItems.ElementAt(7),
                        Type = "Personal Mobile",
                        IsPrimary = false
                    });
                }

                if (!string.IsNullOrEmpty(employeeItems.ElementAt(8)))
                {
                    employee.EmailAddresses.Add(new EmailAddress
                    {
                        Value = employeeItems.ElementAt(8),
                        IsPrimary = true,
                        Type = "Work"
                    });
                }

                employee.AddressLine1 = employeeItems.ElementAt(10);
                employee.AddressLine2 = employeeItems.ElementAt(11);
                employee.AddressLine3 = employeeItems.ElementAt(12);
                employee.AddressLine4 = employeeItems.ElementAt(13);
                employee.PostCode = employeeItems.ElementAt(14);
                employee.NationalInsuranceNumber = Constants.Nic.FormatNino(employeeItems.ElementAt(15));
               
                // The works number doubles as the payroll ID that year-to-date matching compares
                // with an FPS PayId.
                employee.WorksNumber = employeeItems.ElementAt(16);
                employee.FpsPayrollId = employeeItems.ElementAt(16);

               // Removes lines at 23 until one of exactly one character sits there, which shifts
               // every later offset; an empty line at 23 is removed too. The period codes are 0
               // week, 1 fortnight, 2 four-week and 3 month; any other single character leaves
               // PeriodTypeId as initialised.
               while (employeeItems.ElementAt(23).Length != 1) {
                    employeeItems.RemoveAt(23);
                }

                if (employeeItems.ElementAt(23) == "0")
                {
                    employee.PeriodTypeId = PeriodTypeId.Week;
                }
                else if (employeeItems.ElementAt(23) == "1")
                {
                    employee.PeriodTypeId = PeriodTypeId.Fortnight;
                }
                else if (employeeItems.ElementAt(23) == "2")
                {
                    employee.PeriodTypeId = PeriodTypeId.FourWeek;
                }
                else if (employeeItems.ElementAt(23) == "3")
                {
                    employee.PeriodTypeId = PeriodTypeId.Month;
                }

                // Codes 0 and 1 give credit transfer, 2 gives cheque, and anything else gives
                // cash.
                if (employeeItems.ElementAt(24) == "0" || employeeItems.ElementAt(24) == "1")
                {
                    employee.PaymentMethod = PaymentMethod.CreditTransfer;
                }
                else if (employeeItems.ElementAt(24) == "2")
                {
                    employee.PaymentMethod = PaymentMethod.Cheque;
                }
                else
                {
                    employee.PaymentMethod = PaymentMethod.Cash;
                }

                employee.PaymentBankName = employeeItems.ElementAt(26);
                employee.PaymentBankSortCode = RemoveWhitespace(employeeItems.ElementAt(28));

                // Replaces the sort code assigned above with a dashed form. After whitespace is
                // removed, a dash goes in at 4 before the one at 2, so the first insert does not
                // move the second position: "12 34 56" becomes "123456", then "1234-56", then
                // "12-34-56". A code shorter than four characters makes Insert throw.
                string bankCode = RemoveWhitespace(employeeItems.ElementAt(28));
                if (!string.IsNullOrEmpty(bankCode))
                {
                    bankCode = bankCode.Insert(4, "-").Insert(2, "-");
                }
                employee.PaymentBankSortCode = bankCode;
                


                employee.PaymentBankAccountName = employeeItems.ElementAt(29);
                // Only the account number is trimmed; the other bank fields are kept as read.
                employee.PaymentBankAccountNumber = employeeItems.ElementAt(30).Trim();
                employee.PaymentBankReference = employeeItems.ElementAt(31);

                // Realigns at 107 by removing lines until one of exactly five characters is there.
                // It then removes single-character lines at 571, so the title comes from the first
                // line there that is not one character long.
                while (employeeItems.ElementAt(107).Length != 5) {
                    employeeItems.RemoveAt(107);
                }

                while (employeeItems.ElementAt(571).Length == 1)
                {
                    employeeItems.RemoveAt(571);
                }

                employee.Title = employeeItems.ElementAt(571);

                // A "T" at 572 gives Male; any other value, empty included, gives Female.
                employee.Gender = employeeItems.ElementAt(572) == "T" ? Gender.Male : Gender.Female;

                var dateOfBirth = employeeItems.ElementAt(573);

            if (!string.IsNullOrEmpty(employeeItems.ElementAt(573)))
            {
                employee.DateOfBirth = _firstDate.AddDays(Convert.ToDouble(employeeItems.ElementAt(573)));
            }

                employee.JobTitle = employeeItems.ElementAt(574);


                // The flags at 584 and 586 are set only for "T"; any other value leaves the
                // defaults.
                if (employeeItems.ElementAt(584) == "T")
                {
                    employee.IsDirectorDuringYear = true;
                }

                if (employeeItems.ElementAt(586) == "T")
                {
                    employee.IsUsingAlternateDirectorNICalculation = true;
                }

                if (employeeItems.ElementAt(577) != "0")
                {
                    employee.StartDate = _firstDate.AddDays(Convert.ToDouble(employeeItems.ElementAt(577)));
                }

                if (employeeItems.ElementAt(578) != "0")
                {
                    employee.LeaveDate = _firstDate.AddDays(Convert.ToDouble(employeeItems.ElementAt(578)));
                }

                // An employee who left before the payroll calendar starts is not added, and the
                // target count drops by one so the loop can still end.
                if (employee.LeaveDate < Constants.StartOfPayrollCalendar)
                {
                    employeeCount--;
                }
                else
                {
                    // Offset 19 is compared exactly with department names; with no match the
                    // employee gets no department.
                    var department = departments.FirstOrDefault(e => e.Name == employeeItems.ElementAt(19));

                    if (department != null)
                    {
                        employee.DepartmentAssociations.Add(new EmployeeDepartmentAssociation
                        {
                            Department = department,
                            IsPrimary = true,
                            Weighting = 1.0m
                        });
                    }
                    employees.Add(employee);
                }

                // Each record is 1243 lines once the realignments above have taken out their extra
                // lines; the search below then finds the start of the next record.
                employeeItems.RemoveRange(0, 1243);

                if (employees.Count != employeeCount)
                {
                    // Skipped after the last expected employee, where the list may hold no further
                    // record marker.
                    while (!employeeItems.ElementAt(0).Contains("01========== Employee"))
                    {
                        employeeItems.RemoveAt(0);
                    }

                }
            }
            // Pay items overwrite the tax code and NI letter of every employee whose Id matches;
            // employees without a pay item keep their values.
            foreach (var item in _payItems)
            {
                foreach (var moneysoftUserPayroll in employees.Where(n => n.Id == item.Id))
                {
                    moneysoftUserPayroll.TaxCode = (item.TaxCode);
                    moneysoftUserPayroll.NationalInsuranceTable = item.NiLetter;
                }
            }




            // Weekly, fortnightly and four-weekly employees are matched against the weekly
            // submission, monthly ones against the monthly submission. A key is tried only when
            // the one before it is missing: payroll ID, then NI number, then date of birth. Once a
            // key is present, the others are not tried even if it finds nothing. Each matching
            // record is applied in turn.
            if (IsImportYearToDateAmounts())
            {


                // Driven from the employee side: for each non-monthly employee, the first key
                // present decides the search.
                foreach (var emp in employees.Where(n => n.PeriodTypeId == PeriodTypeId.Week || n.PeriodTypeId == PeriodTypeId.Fortnight || n.PeriodTypeId == PeriodTypeId.FourWeek))
                {


                    if (FpsWeeklyEmployee != null)
                    {

                        if (!string.IsNullOrEmpty(emp.FpsPayrollId))
                        {
                            foreach (var item in FpsWeeklyEmployee.Where(n => n.PayId == emp.FpsPayrollId))
                            {

                                ImportYearToDate(emp, item);
                            }
                            continue;
                        }
                        if (!string.IsNullOrEmpty(emp.NationalInsuranceNumber))
                        {
                            foreach (var item in FpsWeeklyEmployee.Where(n => n.Nino == emp.NationalInsuranceNumber))
                            {

                                ImportYearToDate(emp, item);
                            }
                            continue;
                        }
                        // Reached only when both the payroll ID and the NI number are empty.
                        if (emp.DateOfBirth != null)
                        {
                            foreach (var item in FpsWeeklyEmployee.Where(n => n.BirthDate == emp.DateOfBirth))
                            {

                                ImportYearToDate(emp, item);
                            }
                        }
                    }
                }
                // Driven from the submission side: each monthly FPS record searches monthly
                // employees by its own first present key. So a record without a PayId but with an
                // NI number is matched by NI number, even if the employee has a payroll ID.
                if (FpsMonthlyEmployee != null)
                {
                    foreach (var fpsEmployee in FpsMonthlyEmployee)
                    {
                        if (!string.IsNullOrEmpty(fpsEmployee.PayId))
                        {
                            foreach (var emp in employees.Where(n => n.FpsPayrollId == fpsEmployee.PayId && n.PeriodTypeId == PeriodTypeId.Month))
                            {
                                ImportYearToDate(emp, fpsEmployee);
                            }
                            continue;
                        }
                        if (!string.IsNullOrEmpty(fpsEmployee.Nino))
                        {
                            foreach (var emp in employees.Where(n => n.NationalInsuranceNumber == fpsEmployee.Nino && n.PeriodTypeId == PeriodTypeId.Month))
                            {
                                ImportYearToDate(emp, fpsEmployee);
                            }
                            continue;
                        }
                        // With no PayId or NI number, birth date is the last key, and a record
                        // whose birth date matches several monthly employees updates all of them.
                        var dob = fpsEmployee.BirthDate;
                        foreach (var emp in employees.Where(n => n.DateOfBirth == fpsEmployee.BirthDate && n.PeriodTypeId == PeriodTypeId.Month))
                        {
                            ImportYearToDate(emp, fpsEmployee);
                        }


                    }
                }

            }

        }

        /// <summary>
        /// Copies one FPS record's cumulative figures onto the employee as starting values and adds
        /// one NI table summary. Repeated calls overwrite the scalar values but add a further
        /// summary each time.
        /// </summary>
        private void ImportYearToDate(Employee emp, Data.FpsReader.FpsEmployee fpsEmployee)
        {
            emp.IsPeriodOneBasis = fpsEmployee.IsWeek1;

            emp.NationalInsuranceTable = fpsEmployee.NiLetter;
            emp.TaxCode = fpsEmployee.TaxCode;
            emp.StartingCumulativeGrossPay = fpsEmployee.TaxablePay;
            emp.StartingCumulativeTaxablePay = fpsEmployee.TaxablePay;
            emp.StartingCumulativeTax = fpsEmployee.Tax;
            emp.StartingCumulativeStudentLoanDeduction = fpsEmployee.StudentLoan;
            emp.StartingCumulativePostgraduateLoanDeduction = fpsEmployee.PostgraduateLoan;
            emp.StartingCumulativeEmployeePension = fpsEmployee.EePension;
            emp.StartingCumulativeStatutoryMaternityPay = fpsEmployee.SMPYTD;
            emp.StartingCumulativeStatutoryAdoptionPay = fpsEmployee.SAPYTD;
            emp.StartingCumulativeStatutoryPaternityPay = fpsEmployee.SPPYTD;
            emp.StartingCumulativeStatutorySharedParentalPay = fpsEmployee.SHPPYTD;
            emp.StartingCumulativeStatutoryParentalBereavementPay = fpsEmployee.SPBPYTD;
            emp.StartingCumulativeStatutoryNeonatalCarePay = fpsEmployee.SNCPYTD;

            // The total contribution is TotalNicYtd plus EeNicYtd, and the employee share is
            // EeNicYtd alone; for 300 and 200 the summary holds 500 and 200.
            emp.StartingNationalInsuranceTableSummaries.Add(new StartingNationalInsuranceTableSummary
            {
                NationalInsuranceTable = fpsEmployee.NiLetter,
                NicablePay = fpsEmployee.GrossEarningsNIC,
                EarningsToLel = fpsEmployee.AtLELYTD,
                EarningsFromLelToPt = fpsEmployee.LELtoPTYTD,
                EarningsFromPtToUel = fpsEmployee.PTtoUELYTD,
                TotalNIContribution = fpsEmployee.TotalNicYtd + fpsEmployee.EeNicYtd,
                EmployeeNIContribution = fpsEmployee.EeNicYtd


            });
        }

        /// <summary>
        /// Drops the line after the marker and the count line, then reads records at fixed offsets
        /// in 123-line blocks. Unlike the employee reader, this one never searches for a record
        /// marker: the next record is taken to start right after the dropped lines, plus any "F"
        /// lines removed at 111.
        /// </summary>
        private void ImportSubcontactors(List<string> subcontactorItems, List<Subcontractor> subcontractors, int subconttractorCount)
        {
            subcontactorItems.RemoveRange(0, 2);

            // A count of 0 reads nothing; the loop compares the count with the number of
            // subcontractors added so far.
            while (subcontractors.Count != subconttractorCount)
            {
                var subcontractor = new Subcontractor
                {
                    PaymentScheduleType = SubcontractorPaymentScheduleType.AllTaxPeriods,
                };

                subcontractor.Name = subcontactorItems.ElementAt(2);
                subcontractor.MiddleName = subcontactorItems.ElementAt(3);
                subcontractor.Surname = subcontactorItems.ElementAt(4);

                if (!string.IsNullOrEmpty(subcontactorItems.ElementAt(6)))
                {
                    subcontractor.PhoneNumbers.Add(new PhoneNumber
                    {
                        Value = subcontactorItems.ElementAt(6),
                        Type = "Work",
                        IsPrimary = true
                    });
                }

                if (!string.IsNullOrEmpty(subcontactorItems.ElementAt(7)))
                {
                    subcontractor.PhoneNumbers.Add(new PhoneNumber
                    {
                        Value = subcontactorItems.ElementAt(7),
                        Type = "Personal mobile",
                        IsPrimary = false
                    });
                }

                if (!string.IsNullOrEmpty(subcontactorItems.ElementAt(8)))
                {
                    subcontractor.EmailAddresses.Add(new EmailAddress
                    {
                        Value = subcontactorItems.ElementAt(8),
                        Type = "Work",
                        IsPrimary = true
                    });
                }
                subcontractor.DocumentPassword = subcontactorItems.ElementAt(22);
                subcontractor.AddressLine1 = subcontactorItems.ElementAt(10);
                subcontractor.AddressLine2 = subcontactorItems.ElementAt(11);
                subcontractor.AddressLine3 = subcontactorItems.ElementAt(12);
                subcontractor.AddressLine4 = subcontactorItems.ElementAt(13);
                subcontractor.PostCode = subcontactorItems.ElementAt(14);
                subcontractor.Nino = subcontactorItems.ElementAt(15);
                subcontractor.WorksNumber = subcontactorItems.ElementAt(16);

                // Only "0" gives a monthly tax period; every other value, empty included, gives
                // weekly.
                if (subcontactorItems.ElementAt(23) == "0")
                {
                    subcontractor.TaxPeriodTypeId = TaxPeriodTypeId.Month;
                }
                else
                {
                    subcontractor.TaxPeriodTypeId = TaxPeriodTypeId.Week;
                }

                // Bank details are copied only for credit transfer codes 0 and 1. Codes 2 and 4
                // give cheque, 3 gives cash, and any other code leaves PaymentMethod as
                // initialised. The sort code loses its whitespace but, unlike the employee's, gets
                // no dashes.
                if (subcontactorItems.ElementAt(24) == "0" || subcontactorItems.ElementAt(24) == "1")
                {
                    subcontractor.PaymentMethod = PaymentMethod.CreditTransfer;

                    subcontractor.PaymentBankName = subcontactorItems.ElementAt(26);
                    subcontractor.PaymentBankSortCode = RemoveWhitespace(subcontactorItems.ElementAt(28));
                    subcontractor.PaymentBankAccountName = subcontactorItems.ElementAt(29);
                    subcontractor.PaymentBankAccountNumber = subcontactorItems.ElementAt(30);
                    subcontractor.PaymentBankReference = subcontactorItems.ElementAt(31);
                }
                else if (subcontactorItems.ElementAt(24) == "2" || subcontactorItems.ElementAt(24) == "4")
                {
                    subcontractor.PaymentMethod = PaymentMethod.Cheque;
                }
                else if (subcontactorItems.ElementAt(24) == "3")
                {
                    subcontractor.PaymentMethod = PaymentMethod.Cash;
                }
                // Lines of exactly "F" at 111 are removed so the trading name is read from the
                // first other line; an empty one falls back to first name and surname.
                while (subcontactorItems.ElementAt(111) == "F")
                {
                    subcontactorItems.RemoveAt(111);
                }
                if (!string.IsNullOrEmpty(subcontactorItems.ElementAt(111)))
                {
                    subcontractor.TradingName = subcontactorItems.ElementAt(111);
                }
                else
                {
                    subcontractor.TradingName = subcontractor.Name + " " + subcontractor.Surname;
                }
                // Type code at 122: 0 is sole trader; 1 (company) and 2 (partnership) both take
                // the registration number at 113. Code 3 is a partnership with its name and UTR at
                // 116 and 117. Any other code leaves Type unchanged.
                if (subcontactorItems.ElementAt(122) == "0")
                {
                    subcontractor.Type = SubcontractorType.SoleTrader;
                }
                if (subcontactorItems.ElementAt(122) == "1")
                {
                    subcontractor.Type = SubcontractorType.Company;
                    subcontractor.Crn = subcontactorItems.ElementAt(113);
                }
                if (subcontactorItems.ElementAt(122) == "2")
                {
                    subcontractor.Type = SubcontractorType.Partnership;
                    subcontractor.Crn = subcontactorItems.ElementAt(113);
                }
                if (subcontactorItems.ElementAt(122) == "3")
                {
                    subcontractor.Type = SubcontractorType.Partnership;
                    subcontractor.PartnershipName = subcontactorItems.ElementAt(116);
                    subcontractor.PartnershipUtr = subcontactorItems.ElementAt(117);
                }
                subcontractor.Utr = subcontactorItems.ElementAt(115);
                
                // A non-empty VAT number at 114 also marks the subcontractor as VAT registered.
                if (!string.IsNullOrEmpty(subcontactorItems.ElementAt(114)))
                {
                    subcontractor.IsVatRegistered = true;
                    subcontractor.VatNumber = (subcontactorItems.ElementAt(114));
                }

                

                subcontractors.Add(subcontractor);



                // Only the 123-line block is dropped here, so the "F" lines removed at 111 above
                // are not replaced by anything.
                subcontactorItems.RemoveRange(0, 123);
            }
        }

        /// <summary>
        /// Keeps every character for which Char.IsWhiteSpace is false, so inner spaces go too: " 12
        /// 34 " becomes "1234". A null input throws in ToCharArray.
        /// </summary>
        static string RemoveWhitespace(string input)
        {
            return new string(input.ToCharArray()
                .Where(c => !Char.IsWhiteSpace(c))
                .ToArray());
        }

        /// <summary>
        /// Returns false without reporting when cancellation is pending, which makes ImportEmployer
        /// return null. Otherwise it pauses, advances the step counter and reports the new
        /// percentage, passing info as a plain string.
        /// </summary>
        private bool NextStep(string info)
        {
            if (IsCancelled())
            {
                return false;
            }

            if (_sleepBetweenSteps > 0)
            {
                Thread.Sleep(_sleepBetweenSteps);
            }

            _worker.ReportProgress(GetPercentage(_totalNumberOfSteps, ++_currentStep), info);

            return true;
        }

        /// <summary>
        /// A worker not yet created counts as not cancelled.
        /// </summary>
        private bool IsCancelled()
        {
            return _worker != null &&
                _worker.CancellationPending;
        }

        /// <summary>
        /// Rounds down: step 5 of 13 gives floor(500 / 13) = 38.
        /// </summary>
        private static int GetPercentage(int numberOfSteps, int step)
        {
            return (int)Math.Floor(step * 100.0 / numberOfSteps);
        }
    }
}
