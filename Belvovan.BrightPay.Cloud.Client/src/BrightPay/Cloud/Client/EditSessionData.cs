/*
 * Persists one cloud payroll edit session per payroll as an XML file in the sessions folder, named
 * after the cloud payroll ID. The static helpers load, save and delete that file under one
 * process-wide lock so these operations do not interleave. An instance's FilePath is derived from
 * CloudPayrollID, so that ID must be set before saving.
 */
using System;
using System.Management;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Common.Services;

namespace Belvovan.BrightPay.Cloud.Client
{
    /// <summary>
    /// Use a file to track a cloud payroll edit session
    /// </summary>
    public class EditSessionData
    {
        /// <summary>
        /// A unique session ID
        /// </summary>
        public string SessionID { get; set; }

        public string CloudPayrollID { get; set; }

        public DateTime LastModifiedTime { get; set; }

        public DateTime StartTime { get; set; }

        public string VersionID { get; set; }

        public PayrollEditSessionStateEnum State { get; set; }

        public PayrollEditSessionInfo OtherSessionInfo { get; set; }

        /// <summary>
        /// Recomputed on every read, so changing CloudPayrollID changes where the session will be
        /// saved.
        /// </summary>
        public string FilePath => GetFilePath(CloudPayrollID);

        /// <summary>
        /// One lock is shared by every payroll's session, so file operations for different payrolls
        /// are also serialized.
        /// </summary>
        public static object SyncLock = new object();

        public static string GetFilePath(string cloudPayrollID)
        {
            // For the ID "p1" the path is the sessions folder followed by "\p1.session", giving
            // one file per payroll that each save overwrites.
            return $@"{FolderConstants.SessionsFolderPath}\{cloudPayrollID}.session";
        }


        public static EditSessionData LoadEditSession(string cloudPayrollID)
        {
            // Stays null when no session file exists for the payroll, so callers must handle a
            // null result.
            EditSessionData retVal = null;
            var filePath = GetFilePath(cloudPayrollID);

            lock (SyncLock)
            {
                if (System.IO.File.Exists(filePath))
                {
                    retVal = XmlService.LoadObject<EditSessionData>(filePath, false);
                }
            }

            return retVal;
        }

        public static void SaveEditSession(EditSessionData session)
        {
            lock (SyncLock)
            {
                XmlService.SaveObject(session, session.FilePath, false);
            }
        }

        public static void DeleteEditSession(string cloudPayrollID)
        {
            lock (SyncLock)
            {
                FileService.DeleteFile(GetFilePath(cloudPayrollID), false);
            }
        }

        public static bool Exists(string cloudPayrollID)
        {
            return FileService.FileExists(GetFilePath(cloudPayrollID));
        }
    }
}
