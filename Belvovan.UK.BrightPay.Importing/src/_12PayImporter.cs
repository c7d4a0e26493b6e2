using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Belvovan.Utilities;

namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// Imports 12Pay payrolls from the Full Payment Submissions (FPS) 12Pay saves: each file becomes a new data file,
    /// named after it, with the employer's references and the employees the FPS holds (and, if asked, their
    /// year-to-date figures). The work runs on a BackgroundWorker that reports progress and can be cancelled.
    /// </summary>
    public class _12PayImporter : INotifyPropertyChanged, INotifyPropertyChanging
    {
        private readonly string _importToPath;
        private readonly bool _importYearToDateTotals;
        private BackgroundWorker _worker;
        private string _message;
        private string _additionalInformation;
        private double _progress;

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;
        public event EventHandler<BrightPayImportEventArgs> FileImported;
        public event EventHandler Cancelled;
        public event RunWorkerCompletedEventHandler Failed;

        public string Message
        {
            get => _message;
            set
            {
                PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(nameof(Message)));
                _message = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Message)));
            }
        }

        public string AdditionalInformation
        {
            get => _additionalInformation;
            set
            {
                PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(nameof(AdditionalInformation)));
                _additionalInformation = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AdditionalInformation)));
            }
        }

        public double Progress
        {
            get => _progress;
            set
            {
                PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(nameof(Progress)));
                _progress = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Progress)));
            }
        }

        public _12PayImporter(string importToPath, bool importYearToDateTotals)
        {
            _importToPath = importToPath;
            _importYearToDateTotals = importYearToDateTotals;
        }

        public void Import(string[] filePaths)
        {
            _worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _worker.DoWork += (s, a) =>
            {
                int numberOfSuccessfulImports = 0;
                for (int i = 0; i < filePaths.Length && !_worker.CancellationPending; i++)
                {
                    _worker.ReportProgress((int)Math.Floor(100.0 * i / filePaths.Length), $"Importing '{Path.GetFileName(filePaths[i])}'.");
                    FileImported?.Invoke(this, ImportFile(filePaths[i]));
                    numberOfSuccessfulImports++;
                }

                if (_worker.CancellationPending)
                {
                    a.Cancel = true;
                    return;
                }

                _worker.ReportProgress(100, $"{numberOfSuccessfulImports.ToWordString(true)} employer{(numberOfSuccessfulImports == 1 ? " was" : "s were")} successfully imported from 12Pay.");
            };
            _worker.ProgressChanged += (s, a) =>
            {
                Progress = a.ProgressPercentage;
                Message = (string)a.UserState;
            };
            _worker.RunWorkerCompleted += (s, a) =>
            {
                if (a.Error != null)
                {
                    Failed?.Invoke(this, a);
                }
                else if (a.Cancelled)
                {
                    Cancelled?.Invoke(this, EventArgs.Empty);
                }
            };
            _worker.RunWorkerAsync();
        }

        /// <summary>
        /// False when no import is running.
        /// </summary>
        public bool Cancel()
        {
            if (_worker == null || !_worker.IsBusy)
            {
                return false;
            }

            _worker.CancelAsync();
            return true;
        }

        private BrightPayImportEventArgs ImportFile(string filePath)
        {
            XElement empRefs;
            System.Collections.Generic.List<FpsReader.FpsEmployee> fpsEmployees;
            try
            {
                empRefs = XDocument.Load(filePath).Descendants().First(e => e.Name.LocalName == "EmpRefs");
                fpsEmployees = FpsReader.Read(filePath);
            }
            catch (Exception)
            {
                throw new Exception($"The file '{filePath}' could not be read. Please ensure it is a Full Payment Submission (FPS) file saved by 12Pay.");
            }

            var employer = new Employer
            {
                Name = Path.GetFileNameWithoutExtension(filePath),
                Profile = _importYearToDateTotals ? EmployerProfile.SpecificPeriod : EmployerProfile.NewEmployer,
                EmployerPayeOfficeNumber = empRefs.Elements().FirstOrDefault(e => e.Name.LocalName == "OfficeNo")?.Value,
                EmployerPayeReferenceNumber = empRefs.Elements().FirstOrDefault(e => e.Name.LocalName == "PayeRef")?.Value,
                AccountsOfficeReference = empRefs.Elements().FirstOrDefault(e => e.Name.LocalName == "AORef")?.Value
            };
            var employees = fpsEmployees.Select(e => e.ToEmployee(_importYearToDateTotals)).ToList();

            string dataFilePath = FileUtilities.GetSequentialPath(Path.Combine(_importToPath, $"{FileUtilities.RemoveInvalidFilenameCharacters(employer.Name, "")}.bpuk25"), 1);
            Entities.CreateDataFile(dataFilePath, employer, employees);
            return new BrightPayImportEventArgs(dataFilePath, employer.Name, employer.EmployerPayeOfficeNumber + "/" + employer.EmployerPayeReferenceNumber);
        }
    }
}
