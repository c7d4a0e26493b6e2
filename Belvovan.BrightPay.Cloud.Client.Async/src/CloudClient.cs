using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Common.Services;
using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.BrightPay.Cloud.Client.Async
{
    /// <summary>
    /// Runs the CloudService calls on worker threads and reports each outcome through events,
    /// raised on the synchronisation context the client was created on (the UI thread of the
    /// application). Each call takes a client generated identity that comes back in the event
    /// args, so a caller can pick out the events of its own calls.
    /// </summary>
    public class CloudClient
    {
        readonly SynchronizationContext _synchronizationContext;
        readonly object _sync = new object();
        List<CloudEmployer> _employers = new List<CloudEmployer>();
        /// <summary>
        /// The backup most recently downloaded for each identity, until its file times are restored.
        /// </summary>
        readonly Dictionary<string, Backup> _downloadedBackups = new Dictionary<string, Backup>();

        public event EventHandler SigningIn;
        public event EventHandler SignedIn;
        public event EventHandler<SignInFailedEventArgs> SignInFailed;
        public event EventHandler RetrievingEmployers;
        public event EventHandler RetrievedEmployers;
        public event EventHandler<CloudClientErrorEventArgs> RetrieveEmployersFailed;
        public event EventHandler<CloudClientEventArgs> ConnectingEmployer;
        public event EventHandler<ConnectedEmployerEventArgs> ConnectedEmployer;
        public event EventHandler<ConnectEmployerFailedEventArgs> ConnectEmployerFailed;
        public event EventHandler<CloudClientEventArgs> ValidatingEmployer;
        public event EventHandler<ValidateEmployerEventArgs> ValidatedEmployer;
        public event EventHandler<ValidateEmployerFailedEventArgs> ValidateEmployerFailed;
        public event EventHandler<CloudClientEventArgs> SynchronisingEmployer;
        public event EventHandler<CloudClientEventArgs> SynchronisedEmployer;
        public event EventHandler<SynchroniseFailedEventArgs> SynchroniseFailed;
        public event EventHandler<CloudClientEventArgs> DownloadingBackup;
        public event EventHandler<DownloadedBackupEventArgs> DownloadedBackup;
        public event EventHandler<CloudClientErrorEventArgs> DownloadBackupFailed;
        public event EventHandler<CloudClientEventArgs> RequestingSessionNotification;
        public event EventHandler<CloudClientEventArgs> RequestedSessionNotification;
        public event EventHandler<CloudClientErrorEventArgs> RequestSessionNotificationFailed;
        public event EventHandler ProcessedEmployeeRequests;

        public CloudClient()
        {
            _synchronizationContext = SynchronizationContext.Current;
        }

        /// <summary>
        /// Signed in while the access key issued by the service at sign in is stored.
        /// </summary>
        public bool IsSignedIn
        {
            get { return CloudApplicationInfo.Exists; }
        }

        /// <summary>
        /// Signs in with the user's BrightPay Connect email address and password; the service's
        /// access key is stored for the later calls.
        /// </summary>
        public void SignIn(string username, string password)
        {
            Raise(SigningIn);
            Run(() =>
            {
                ClientConnectOutput output = CloudService.Connect(new ClientConnectInput { Username = username, Password = password });
                if (output.Result == CloudResult.Success)
                    Raise(SignedIn);
                else
                    Raise(SignInFailed, new SignInFailedEventArgs(output));
            },
            failed =>
            {
                var output = new ClientConnectOutput();
                output.CopyPropertiesFrom(failed);
                Raise(SignInFailed, new SignInFailedEventArgs(output));
            });
        }

        #region Employers

        /// <summary>
        /// Reloads the employers of the signed in account. An employer whose cloud payroll is for a
        /// tax year before the current one is Pending; one linked on this computer is Connected;
        /// the others are Idle.
        /// </summary>
        public void RetrieveEmployers()
        {
            Raise(RetrievingEmployers);
            Run(() =>
            {
                ClientGetPayrollListOutput output = CloudService.GetPayrollList();
                if (output.Result != CloudResult.Success)
                {
                    Raise(RetrieveEmployersFailed, new CloudClientErrorEventArgs(output, null));
                    return;
                }
                List<CloudEmployer> employers = (output.Payrolls ?? new List<ClientGetPayrollDetailsOutput>())
                    .Select(p => new CloudEmployer
                    {
                        CloudId = p.CloudID,
                        Name = p.PayrollName,
                        State = p.Year < CloudContext.YearEnding ? CloudEmployerState.Pending
                            : CloudPayrollInfo.Exists(p.CloudID) ? CloudEmployerState.Connected : CloudEmployerState.Idle
                    })
                    .ToList();
                lock (_sync)
                    _employers = employers;
                Raise(RetrievedEmployers);
            },
            failed => Raise(RetrieveEmployersFailed, new CloudClientErrorEventArgs(failed, null)));
        }

        /// <summary>
        /// The employers of the signed in account, as last retrieved.
        /// </summary>
        public List<CloudEmployer> Employers
        {
            get
            {
                lock (_sync)
                    return _employers.ToList();
            }
        }

        /// <summary>
        /// Whether the last retrieved employers hold this cloud id with an employer matching the predicate.
        /// </summary>
        public bool HasEmployer(string cloudId, Func<CloudEmployer, bool> predicate)
        {
            lock (_sync)
                return _employers.Any(e => e.CloudId == cloudId && predicate(e));
        }

        /// <summary>
        /// Links the employer's file to the chosen employer of the account or, when none is
        /// chosen, to a new one.
        /// </summary>
        public void ConnectEmployer(string identity, IContext context, CloudEmployer employer)
        {
            IEmployerUK uk = context.Employer as IEmployerUK;
            IEmployerIE ie = context.Employer as IEmployerIE;
            var input = new ClientConnectToPayrollInput
            {
                PayrollName = employer != null ? employer.Name : context.Employer.Name,
                PayeOfficeNumber = uk?.EmployerPayeOfficeNumber,
                PayeReference = uk?.EmployerPayeReferenceNumber,
                EmployerRegistrationNumber = ie?.EmployerRegistrationNumber,
                DbPath = context.FilePath,
                CreateIfNotExist = employer == null,
                JurisdictionCode = CloudContext.JurisdictionCode
            };
            Raise(ConnectingEmployer, new CloudClientEventArgs(identity));
            Run(() =>
            {
                ClientConnectToPayrollOutput output = CloudService.ConnectPayroll(input);
                if (output.Result == CloudResult.Success)
                    Raise(ConnectedEmployer, new ConnectedEmployerEventArgs(output.CloudPayrollID, identity));
                else
                    Raise(ConnectEmployerFailed, new ConnectEmployerFailedEventArgs(output.Result == CloudResult.SubscriptionError, output, identity));
            },
            failed => Raise(ConnectEmployerFailed, new ConnectEmployerFailedEventArgs(false, failed, identity)));
        }

        /// <summary>
        /// Checks that the employer's file is still linked, on this computer, to its cloud employer.
        /// A link the service no longer knows is reset.
        /// </summary>
        public void ValidateEmployer(string identity, IContext context)
        {
            var employer = new CloudEmployer { CloudId = context.Employer.CloudId, Name = context.Employer.Name, State = CloudEmployerState.Validating };
            var input = new ClientValidatePayrollConnectionInput { CloudPayrollID = employer.CloudId, DbPath = context.FilePath };
            Raise(ValidatingEmployer, new CloudClientEventArgs(identity));
            Run(() =>
            {
                ValidatePayrollConnectionOutput output = CloudService.ValidatePayrollConnection(input);
                employer.State = output.Result == CloudResult.Success ? CloudEmployerState.Connected : CloudEmployerState.Error;
                if (output.Result == CloudResult.Success)
                    Raise(ValidatedEmployer, new ValidateEmployerEventArgs(identity, employer));
                else
                    Raise(ValidateEmployerFailed, new ValidateEmployerFailedEventArgs(output, identity, output.Result == CloudResult.CloudIdentifierMismatch));
            },
            failed => Raise(ValidateEmployerFailed, new ValidateEmployerFailedEventArgs(failed, identity, false)));
        }

        #endregion

        #region Synchronisation

        /// <summary>
        /// Whether the employer's file has changed since its last upload and, unless forced, the
        /// upload period has passed.
        /// </summary>
        public bool IsDueSynchronisation(IContext context, bool force)
        {
            return CloudService.ReadyToSavePayrollToCloud(CreateSaveInput(context, force));
        }

        /// <summary>
        /// Automatic synchronisation stops once the employer's edit session on this computer has
        /// been closed by another user: uploading would overwrite their version.
        /// </summary>
        public bool IsSuppressingAutomaticSync(IContext context)
        {
            string cloudId = context.Employer.CloudId;
            if (string.IsNullOrEmpty(cloudId))
                return false;

            EditSessionData session = EditSessionData.LoadEditSession(cloudId);
            return session != null && session.State == PayrollEditSessionStateEnum.SessionForciblyClosed;
        }

        /// <summary>
        /// Uploads the employer's file when it is due (or always, when forced).
        /// </summary>
        public void Synchronise(string identity, IContext context, bool force)
        {
            Raise(SynchronisingEmployer, new CloudClientEventArgs(identity));
            Run(() =>
            {
                SavePayrollToCloudOutput output = CloudService.SavePayrollToCloud(CreateSaveInput(context, force));
                if (output.Result == CloudResult.Success || output.Result == CloudResult.NoUploadRequired)
                    Raise(SynchronisedEmployer, new CloudClientEventArgs(identity));
                else
                    Raise(SynchroniseFailed, new SynchroniseFailedEventArgs(output, identity, false));
            },
            failed => Raise(SynchroniseFailed, new SynchroniseFailedEventArgs(failed, identity, false)));
        }

        static SavePayrollToCloudInput CreateSaveInput(IContext context, bool force)
        {
            return new SavePayrollToCloudInput
            {
                CloudPayrollID = context.Employer.CloudId,
                Context = context,
                YearEnding = context.YearEnding,
                Force = force
            };
        }

        #endregion

        #region Backups

        /// <summary>
        /// Downloads the data of the employer's most recent cloud version.
        /// </summary>
        public void DownloadMostRecentBackup(CloudEmployer employer, string identity)
        {
            Raise(DownloadingBackup, new CloudClientEventArgs(identity));
            Run(() =>
            {
                ClientGetPayrollVersionsOutput versions = CloudService.GetPayrollVersions(new ClientGetPayrollVersionsInput
                {
                    CloudPayrollID = employer.CloudId,
                    LastVersionOnly = true
                });
                if (versions.Result != CloudResult.Success)
                {
                    Raise(DownloadBackupFailed, new CloudClientErrorEventArgs(versions, identity));
                    return;
                }

                ClientPayrollVersionItem version = (versions.Versions ?? new List<ClientPayrollVersionItem>())
                    .OrderByDescending(v => v.Timestamp)
                    .FirstOrDefault();
                if (version == null)
                {
                    Raise(DownloadBackupFailed, new CloudClientErrorEventArgs(new BaseOutput
                    {
                        Result = CloudResult.CloudResourceNotFound,
                        Message = "There is no backup of " + employer.Name + " in BrightPay Connect."
                    }, identity));
                    return;
                }

                ClientDownloadPayrollOutput download = CloudService.DownloadPayroll(new ClientDownloadPayrollInput
                {
                    CloudPayrollID = employer.CloudId,
                    PayrollDataFileID = version.VersionID
                });
                if (download.Result != CloudResult.Success)
                {
                    Raise(DownloadBackupFailed, new CloudClientErrorEventArgs(download, identity));
                    return;
                }

                lock (_sync)
                    _downloadedBackups[identity] = new Backup(version.VersionID, version.Timestamp, version.Username, version.UserDisplayName, version.FinalisedTo);
                Raise(DownloadedBackup, new DownloadedBackupEventArgs(download.PayrollData, identity));
            },
            failed => Raise(DownloadBackupFailed, new CloudClientErrorEventArgs(failed, identity)));
        }

        /// <summary>
        /// Called once the backup downloaded under this identity is written to its file: records
        /// that file's time as the employer's last uploaded file, since the restored file is the
        /// cloud's version (copies of the file keep its time), and the backup's date as the last
        /// upload.
        /// </summary>
        public void SetFileTimeForRestoredBackup(CloudEmployer employer, string identity)
        {
            Backup backup;
            lock (_sync)
            {
                if (!_downloadedBackups.TryGetValue(identity, out backup))
                    return;
                _downloadedBackups.Remove(identity);
            }

            var status = CloudService.GetPayrollStatusRecord(employer.CloudId);
            if (status == null)
                return;
            status.LastUploadFileTimestamp = DateTimeService.CurrentTimeUTC;
            status.LastUploadTimestamp = backup.Date;
            CloudService.UpdatePayrollStatusRecord(status);
        }

        #endregion

        #region Edit sessions

        /// <summary>
        /// Asks the service to tell this user when the user holding the employer's edit session
        /// closes it.
        /// </summary>
        public void RequestSessionNotification(string identity, string cloudId)
        {
            Raise(RequestingSessionNotification, new CloudClientEventArgs(identity));
            Run(() =>
            {
                ClientRequestPayrollEditSessionNotificationOutput output = CloudService.RequestPayrollEditSessionNotification(new ClientRequestPayrollEditSessionNotificationInput
                {
                    CloudPayrollID = cloudId
                });
                if (output.Result == CloudResult.Success)
                    Raise(RequestedSessionNotification, new CloudClientEventArgs(identity));
                else
                    Raise(RequestSessionNotificationFailed, new CloudClientErrorEventArgs(output, identity));
            },
            failed => Raise(RequestSessionNotificationFailed, new CloudClientErrorEventArgs(failed, identity)));
        }

        #endregion

        #region Employee requests

        /// <summary>
        /// Applies the employee requests downloaded for the employer to its open context. This runs
        /// on the caller's thread, which owns the context.
        /// </summary>
        public void ProcessEmployeeRequests(IContext context)
        {
            CloudService.ProcessRequests(context);
            Raise(ProcessedEmployeeRequests);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Runs the work on a worker thread; an exception is logged and reported as a failed output.
        /// </summary>
        void Run(Action work, Action<BaseOutput> failed)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    work();
                }
                catch (Exception ex)
                {
                    CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in CloudClient", null);
                    failed(new BaseOutput { Result = CloudResult.ClientException, Message = ex.Message, ClientException = ex });
                }
            });
        }

        void Raise(EventHandler handler)
        {
            if (handler != null)
                Post(() => handler(this, EventArgs.Empty));
        }

        void Raise<T>(EventHandler<T> handler, T args)
        {
            if (handler != null)
                Post(() => handler(this, args));
        }

        void Post(Action action)
        {
            if (_synchronizationContext != null)
                _synchronizationContext.Post(state => action(), null);
            else
                action();
        }

        #endregion
    }
}
