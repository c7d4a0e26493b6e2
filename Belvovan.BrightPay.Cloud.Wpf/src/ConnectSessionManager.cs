using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Belvovan.BrightPay.Cloud.Client;
using Belvovan.BrightPay.Cloud.Client.Async;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Client.PayrollRequests;
using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.BrightPay.Cloud.Wpf
{
    /// <summary>
    /// Keeps this computer's edit session on an employer file linked to BrightPay Connect, with the
    /// service's edit-session actions (CloudService keeps the session in the session file the cloud
    /// client reads, EditSessionData). Opening tells of another user's open session, which the user
    /// may take over, of this computer's last session where another user took it over, and of a
    /// newer version in BrightPay Connect than the file on this computer; while
    /// open, the session is updated every minute, which tells of another user taking it over and of
    /// users waiting for it; closing ends it.
    /// </summary>
    public class ConnectSessionManager
    {
        private static readonly TimeSpan UpdateInterval = TimeSpan.FromMinutes(1);

        private readonly IApplicationWithCloudClient _application;
        private readonly IWindowWithCloudContext _window;
        private readonly DispatcherTimer _timer;
        /// <summary>The users waiting for the session who have been shown.</summary>
        private readonly List<string> _waitingUsers = new List<string>();

        /// <summary>The cloud id of the session this manager opened, or null.</summary>
        private string _cloudId;

        public ConnectSessionManager(IApplicationWithCloudClient application, IWindowWithCloudContext window)
        {
            _application = application;
            _window = window;
            _timer = new DispatcherTimer { Interval = UpdateInterval };
            _timer.Tick += Timer_Tick;
        }

        private CloudEmployer Employer => new CloudEmployer { CloudId = _window.Context.Employer.CloudId, Name = _window.Context.Employer.Name };

        /// <summary>
        /// Opens the session, unless the employer is not linked on this computer or the user is not
        /// signed in. A session of this computer that is still open on the service carries on.
        /// Where another user has a session open, the user may take it over; otherwise no session is
        /// opened (and automatic sync stays off).
        /// </summary>
        public void OpenSession()
        {
            IContext context = _window.Context;
            string cloudId = context?.Employer?.CloudId;
            if (string.IsNullOrEmpty(cloudId) || !_application.CloudClient.IsSignedIn || !CloudPayrollInfo.Exists(cloudId))
                return;

            EditSessionData session = EditSessionData.LoadEditSession(cloudId);
            if (session?.State == PayrollEditSessionStateEnum.SessionForciblyClosed)
            {
                ConnectSessionInfo otherSession = new ConnectSessionInfo(session.OtherSessionInfo);
                new SessionClosedByOtherUserDialog(Employer, otherSession, otherSession.LastSyncTime) { Owner = _window as Window }.ShowDialog();
            }
            else if (session != null && CloudService.ValidatePayrollEditSession(new ClientValidatePayrollEditSessionInput { CloudPayrollID = cloudId, SessionID = session.SessionID }).Result == CloudResult.Success)
            {
                Start(cloudId);
                return;
            }

            var input = new ClientOpenPayrollEditSessionInput { CloudPayrollID = cloudId };
            ClientOpenPayrollEditSessionOutput output = CloudService.OpenPayrollEditSession(input);
            if (output.Result == CloudResult.PayrollEditSessionInProgress)
            {
                SessionOtherSessionInProgressDialog dialog = new SessionOtherSessionInProgressDialog(Employer, new ConnectSessionInfo(output.CurrentSessionInfo)) { Owner = _window as Window };
                if (dialog.ShowDialog() != true || !dialog.ForceSession)
                    return;

                input.ForceSession = true;
                output = CloudService.OpenPayrollEditSession(input);
            }

            if (output.Result == CloudResult.Success)
                Start(cloudId);
        }

        private void Start(string cloudId)
        {
            _cloudId = cloudId;
            _waitingUsers.Clear();
            _timer.Start();
            CheckVersion(cloudId);
        }

        /// <summary>
        /// Where BrightPay Connect holds a version uploaded after this computer's last upload (or
        /// restore), the user chooses between it and the file on this computer.
        /// </summary>
        private void CheckVersion(string cloudId)
        {
            ClientGetPayrollVersionsOutput versions = CloudService.GetPayrollVersions(new ClientGetPayrollVersionsInput { CloudPayrollID = cloudId, LastVersionOnly = true });
            ClientPayrollVersionItem version = versions.Result == CloudResult.Success ? versions.Versions?.OrderByDescending(v => v.Timestamp).FirstOrDefault() : null;
            PayrollStatus status = CloudService.GetPayrollStatusRecord(cloudId);
            if (version == null || status == null || version.Timestamp <= status.LastUploadTimestamp)
                return;

            var backup = new Backup(version.VersionID, version.Timestamp, version.Username, version.UserDisplayName, version.FinalisedTo);
            new SessionVersionConflictDialog(Employer, backup, _window.Context.FilePath) { Owner = _window as Window }.ShowDialog();
        }

        /// <summary>
        /// Updates the session on a worker thread with the time the file was last saved; the
        /// outcome is shown on this thread.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs args)
        {
            EditSessionData session = EditSessionData.LoadEditSession(_cloudId);
            if (session == null || session.State != PayrollEditSessionStateEnum.Valid)
                return;

            _timer.Stop();
            string cloudId = _cloudId;
            Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
            var input = new ClientUpdatePayrollEditSessionInput { CloudPayrollID = cloudId, SessionID = session.SessionID, LastModifiedTime = File.GetLastWriteTimeUtc(_window.Context.FilePath) };
            ThreadPool.QueueUserWorkItem(state =>
            {
                ClientUpdatePayrollEditSessionOutput output = CloudService.UpdatePayrollEditSession(input);
                dispatcher.BeginInvoke(new Action(() => OnUpdated(cloudId, output)));
            });
        }

        private void OnUpdated(string cloudId, ClientUpdatePayrollEditSessionOutput output)
        {
            if (_cloudId != cloudId)
                return;

            if (output.Result == CloudResult.PayrollEditSessionClosed)
            {
                ConnectSessionInfo otherSession = new ConnectSessionInfo(output.CurrentSessionInfo);
                new SessionClosedByOtherUserDialog(Employer, otherSession, otherSession.LastSyncTime) { Owner = _window as Window }.ShowDialog();
                return;
            }

            foreach (PayrollEditSessionWaitingUserInfo waitingUser in output.WaitingUsers ?? new List<PayrollEditSessionWaitingUserInfo>())
            {
                if (_waitingUsers.Contains(waitingUser.Username))
                    continue;
                _waitingUsers.Add(waitingUser.Username);
                new SessionOtherUserWaitingDialog(Employer, waitingUser) { Owner = _window as Window }.ShowDialog();
            }

            _timer.Start();
        }

        /// <summary>Closes the session this manager opened, if any.</summary>
        public void CloseSession()
        {
            _timer.Stop();
            if (_cloudId == null)
                return;

            // A session another user has closed meanwhile stays on file (marked so), so the next open tells of it.
            EditSessionData session = EditSessionData.LoadEditSession(_cloudId);
            if (session != null)
                CloudService.ClosePayrollEditSession(new ClientClosePayrollEditSessionInput { CloudPayrollID = _cloudId, SessionID = session.SessionID });
            _cloudId = null;
        }
    }
}
