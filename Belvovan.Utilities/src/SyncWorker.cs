/*
 * Runs a BackgroundWorker-style job synchronously on the calling thread. RunWorker clears the
 * cancellation flag, raises DoWork, and captures any exception the handlers throw. It then raises
 * RunWorkerCompleted with that error and the cancellation flag. Cancel and ReportProgress are
 * meant to be called from inside DoWork handlers, and each throws unless the matching Worker*
 * switch is on.
 */
using System;
using System.ComponentModel;

namespace Belvovan.Utilities
{
    public class SyncWorker
    {
        public SyncWorker()
        {
            
        }
        
        private bool _IsBusy;
        /// <summary>
        /// Read and written without a lock. It is true only while RunWorker is executing.
        /// </summary>
        public bool IsBusy { get { return _IsBusy; } }

        private bool _CancellationPending;
        public bool CancellationPending {
            get {
                lock (CancellationLock) {
                    return _CancellationPending;
                }
            }
        }

        /// <summary>
        /// Public so a DoWork handler can hold the same lock while it checks CancellationPending
        /// and acts on it, with no Cancel call landing in between.
        /// </summary>
        public object CancellationLock { get; } = new object();

        public bool WorkerReportsProgress { get; set; }
        public bool WorkerSupportsCancellation { get; set; }
        
        public event DoWorkEventHandler DoWork;
        protected virtual void OnDoWork(DoWorkEventArgs e)
        {
            DoWork?.Invoke(this, e);
        }

        public event ProgressChangedEventHandler ProgressChanged;
        protected virtual void OnProgressChanged(ProgressChangedEventArgs e)
        {
            ProgressChanged?.Invoke(this, e);
        }

        public event RunWorkerCompletedEventHandler RunWorkerCompleted;
        protected virtual void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            RunWorkerCompleted?.Invoke(this, e);
        }

        /// <summary>
        /// Only sets the flag, so DoWork handlers must poll CancellationPending to stop early.
        /// </summary>
        public void Cancel()
        {
            lock (CancellationLock) {
                if (!WorkerSupportsCancellation) {
                    throw new InvalidOperationException();
                }
                // The flag is cleared when the next run starts.
                _CancellationPending = true;
            }
        }

        /// <summary>
        /// Raises ProgressChanged at once on the caller's thread, passing no user state.
        /// </summary>
        public void ReportProgress(int percentProgress)
        {
            if (!WorkerReportsProgress) {
                throw new InvalidOperationException();
            }
            OnProgressChanged(new ProgressChangedEventArgs(percentProgress, null));
        }

        public void ReportProgress(int percentProgress, Object userState)
        {
            if (!WorkerReportsProgress) {
                throw new InvalidOperationException();
            }
            OnProgressChanged(new ProgressChangedEventArgs(percentProgress, userState));
        }

        public void RunWorker()
        {
            // A nested call, for example from a DoWork handler, returns immediately without
            // running or raising anything.
            if (_IsBusy) {
                return;
            }
            _IsBusy = true;
            lock (CancellationLock) {
                _CancellationPending = false;
            }

            Exception error = null;
            try {
                OnDoWork(new DoWorkEventArgs(null));
            }
            catch (Exception ex) {
                error = ex;
            }
            finally {
                // The cancelled flag is read after DoWork returns, so a Cancel during the run
                // reports true even if the handler finished its work. The result passed is always
                // null.
                OnRunWorkerCompleted(new RunWorkerCompletedEventArgs(null, error, CancellationPending));
                _IsBusy = false;
            }

        }

    }
}
