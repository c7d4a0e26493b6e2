/*
 * Imports a list of employers on a background thread, writing each one to a new data file in a
 * target folder and publishing progress, status text and completion through change-notifying
 * properties. Import creates and starts a BackgroundWorker whose work loop calls ImportFile for
 * each employer, raises FileImported for every file written and counts successes. Progress reports
 * flow through ProgressChanged into Progress and Message. The completion handler sets IsComplete
 * and raises Failed on an exception. Cancel dereferences the worker, so it relies on Import having
 * been called first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    public class ImportableEmployersImporter : INotifyPropertyChanged, INotifyPropertyChanging
    {
        private string _message;
        private double _progress;
        private bool _isComplete;
        private readonly string _importToPath;

        private BackgroundWorker _worker;
        /// <summary>
        /// Counts files written during the work loop and feeds the final summary message.
        /// </summary>
        private volatile int _numberOfSuccessfulImports;

        public event PropertyChangedEventHandler PropertyChanged;

        public event PropertyChangingEventHandler PropertyChanging;

        public event EventHandler<EmployerImportEventArgs> FileImported;

        public event EventHandler Cancelled;

        public event RunWorkerCompletedEventHandler Failed;

        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                // Listeners get PropertyChanging before the field changes and PropertyChanged
                // after it.
                OnPropertyChanging("Message");
                _message = value;
                OnPropertyChanged("Message");
            }
        }

        public double Progress
        {
            get
            {
                return _progress;
            }

            set
            {
                OnPropertyChanging("Progress");
                _progress = value;
                OnPropertyChanged("Progress");
            }
        }

        public bool IsComplete
        {
            get
            {
                return _isComplete;
            }

            set
            {
                OnPropertyChanging("IsComplete");
                _isComplete = value;
                OnPropertyChanged("IsComplete");
            }
        }

        public ImportableEmployersImporter(string importToPath)
        {
            _importToPath = importToPath;
        }

        public void Import(List<ImportableEmployer> employers)
        {
            _worker = new BackgroundWorker();
            _worker.WorkerReportsProgress = true;
            _worker.WorkerSupportsCancellation = true;
            _worker.DoWork += (s, a) =>
            {
                for (int i = 0; i < employers.Count; i++)
                {
                    if (_worker.CancellationPending)
                    {
                        break;
                    }

                    var employer = employers[i];
                    // Progress is reported before the employer's file is written, so with three
                    // employers the values are 33, 66 and 100, reaching 100 as the last one
                    // starts.
                    _worker.ReportProgress((int)Math.Floor(100.0 * (i + 1) / employers.Count), "Importing '" + employer.Name + "'.");

                    // A null result means cancellation was requested, so no event is raised and
                    // the file is not counted.
                    var filePathNameAndRegistrationNumber = ImportFile(employer);

                    if (filePathNameAndRegistrationNumber != null)
                    {
                        // Raised directly on the worker thread, not through the ProgressChanged
                        // handler.
                        FileImported?.Invoke(this, new EmployerImportEventArgs(filePathNameAndRegistrationNumber.Item1, filePathNameAndRegistrationNumber.Item2, filePathNameAndRegistrationNumber.Item3));
                        _numberOfSuccessfulImports++;
                    }
                }

                // When cancelled, Cancelled is raised from the worker thread and the summary
                // message is skipped.
                if (_worker.CancellationPending)
                {
                    Cancelled?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    // The single-employer wording is used only when that one import succeeded;
                    // otherwise the message gives the success count against the total, both as
                    // words.
                    if (employers.Count == 1 && _numberOfSuccessfulImports == 1)
                    {
                        _worker.ReportProgress(100, string.Format("The employer '{0}' was successfully imported.", employers[0].Name));
                    }
                    else
                    {
                        _worker.ReportProgress(100, string.Format("{0} of {1} employers were successfully imported.", Int32Utilities.ToWordString(_numberOfSuccessfulImports, true), Int32Utilities.ToWordString(employers.Count, false)));
                    }
                }
            };
            _worker.ProgressChanged += (s, a) =>
            {
                // The BackgroundWorker raises ProgressChanged through the synchronization context
                // captured when the work started, so these setters raise their change events
                // there.
                Progress = a.ProgressPercentage;
                Message = a.UserState as string;
            };
            _worker.RunWorkerCompleted += (s, a) =>
            {
                // IsComplete is set before Failed or Cancelled is raised, and on success as well.
                IsComplete = true;

                if (a.Error != null)
                {
                    // Error details go to the console only while a debugger is attached; Failed
                    // still receives the full completion arguments.
                    if (Debugger.IsAttached)
                    {
                        Console.WriteLine(a.Error.Message);
                        Console.WriteLine(a.Error.StackTrace);
                    }

                    Failed?.Invoke(this, a);
                }
                else if (a.Cancelled)
                {
                    Cancelled?.Invoke(this, EventArgs.Empty);
                }
            };
            _worker.RunWorkerAsync();
        }

        public bool Cancel()
        {
            // CancelAsync only requests cancellation, which the loop and ImportFile check before
            // each employer. Returns false when no run is in progress.
            if (_worker.IsBusy)
            {
                _worker.CancelAsync();
                return true;
            }

            return false;
        }

        private Tuple<string, string, string> ImportFile(ImportableEmployer importableEmployer)
        {
            // Rechecks cancellation just before writing, so a request arriving after the loop's
            // check skips this file.
            if (_worker == null || _worker.CancellationPending)
            {
                return null;
            }

            var employer = importableEmployer.GetEmployer();
            // The employer name, with invalid filename characters removed and the "bpie26"
            // extension added, is combined with the import folder, then passed to
            // GetSequentialPath.
            var filePath = FileUtilities.GetSequentialPath(Path.Combine(_importToPath, FileUtilities.RemoveInvalidFilenameCharacters(importableEmployer.Name, "") + "." + "bpie26"), 1);
            Entities.CreateDataFile(filePath, employer);

            // Path, name and registration number become Item1 to Item3 for
            // EmployerImportEventArgs. The name is taken from the created employer, not the
            // importable one.
            return new Tuple<string, string, string>(filePath, employer.Name, employer.EmployerRegistrationNumber);
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void OnPropertyChanging(string propertyName)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }
    }
}
