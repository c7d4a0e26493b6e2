using System;
using System.Windows;
using Belvovan.BrightPay.Cloud.Client;
using Belvovan.BrightPay.Cloud.Client.Async;
using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.BrightPay.Cloud.Wpf
{
    /// <summary>
    /// Keeps this computer's edit session on an employer file linked to BrightPay Connect, as the
    /// session file the cloud client reads (EditSessionData). Opening shows the session dialogs
    /// when the file records another user's session; closing removes the session.
    /// </summary>
    public class ConnectSessionManager
    {
        private readonly IApplicationWithCloudClient _application;
        private readonly IWindowWithCloudContext _window;

        /// <summary>The cloud id of the session this manager opened, or null.</summary>
        private string _cloudId;

        public ConnectSessionManager(IApplicationWithCloudClient application, IWindowWithCloudContext window)
        {
            _application = application;
            _window = window;
        }

        /// <summary>
        /// Opens the session, unless the employer is not linked or the user is not signed in.
        /// Where another user closed this computer's session, the user is told and the session
        /// stays closed (automatic sync stays off). Where another user has a session open, the
        /// user may take it over; otherwise no session is opened.
        /// </summary>
        public void OpenSession()
        {
            IContext context = _window.Context;
            string cloudId = context?.Employer?.CloudId;
            if (string.IsNullOrEmpty(cloudId) || !_application.CloudClient.IsSignedIn)
                return;

            CloudEmployer employer = new CloudEmployer { CloudId = cloudId, Name = context.Employer.Name };
            EditSessionData session = EditSessionData.LoadEditSession(cloudId);
            if (session?.OtherSessionInfo != null)
            {
                ConnectSessionInfo otherSession = new ConnectSessionInfo(session.OtherSessionInfo);
                if (session.State == PayrollEditSessionStateEnum.SessionForciblyClosed)
                {
                    new SessionClosedByOtherUserDialog(employer, otherSession, otherSession.LastSyncTime) { Owner = _window as Window }.ShowDialog();
                    return;
                }

                SessionOtherSessionInProgressDialog dialog = new SessionOtherSessionInProgressDialog(employer, otherSession) { Owner = _window as Window };
                if (dialog.ShowDialog() != true || !dialog.ForceSession)
                    return;
            }

            EditSessionData.SaveEditSession(new EditSessionData
            {
                SessionID = Guid.NewGuid().ToString(),
                CloudPayrollID = cloudId,
                StartTime = DateTime.Now,
                LastModifiedTime = DateTime.Now,
                VersionID = session?.VersionID,
                State = PayrollEditSessionStateEnum.Valid
            });
            _cloudId = cloudId;
        }

        /// <summary>Closes the session this manager opened, if any.</summary>
        public void CloseSession()
        {
            if (_cloudId == null)
                return;

            // A session another user has closed meanwhile stays on file, so the next open tells of it.
            EditSessionData session = EditSessionData.LoadEditSession(_cloudId);
            if (session == null || session.State != PayrollEditSessionStateEnum.SessionForciblyClosed)
                EditSessionData.DeleteEditSession(_cloudId);
            _cloudId = null;
        }
    }
}
