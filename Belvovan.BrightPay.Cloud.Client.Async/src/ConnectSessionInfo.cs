/*
 * Turns a PayrollEditSessionInfo into a ConnectSessionInfo with settable properties. In the
 * conversion, sentinel timestamps become nulls and an online flag is derived from the time since
 * the last update. The parameterless constructor leaves every property at its default so callers
 * can fill them in.
 */
using System;

using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Common.Services;

namespace Belvovan.BrightPay.Cloud.Client.Async
{
    public class ConnectSessionInfo
    {
        public String Username { get; set; }
        public String UserDisplayName { get; set; }
        public String RemoteAddress { get; set; }
        public String ComputerName { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime? LastUpdatedTime { get; set; }
        public DateTime? LastModifiedTime { get; set; }
        public DateTime? LastSyncTime { get; set; }
        public String SessionID { get; set; }
        public String UserFirstName { get; set; }
        public Boolean NotificationRequested { get; set; }
        public Boolean IsOnline { get; set; }

        public ConnectSessionInfo()
        {

        }

        /// <summary>
        /// The argument is dereferenced straight away, so a null input throws
        /// NullReferenceException.
        /// </summary>
        public ConnectSessionInfo(PayrollEditSessionInfo payrollEditSessionInfo)
        {
            ComputerName = payrollEditSessionInfo.ComputerName;
            // A timestamp at or before DateTimeService.NullDate counts as unset and is stored as
            // null. Only later values are kept, and the same rule is applied to all three optional
            // times.
            LastModifiedTime = payrollEditSessionInfo.LastModifiedTime > DateTimeService.NullDate ? payrollEditSessionInfo.LastModifiedTime : (DateTime?)null;
            LastUpdatedTime = payrollEditSessionInfo.LastUpdatedTime > DateTimeService.NullDate ? payrollEditSessionInfo.LastUpdatedTime : (DateTime?)null;
            LastSyncTime = payrollEditSessionInfo.LastSyncTime > DateTimeService.NullDate ? payrollEditSessionInfo.LastSyncTime : (DateTime?)null;
            RemoteAddress = payrollEditSessionInfo.RemoteAddress;
            SessionID = payrollEditSessionInfo.SessionID;
            // StartTime is copied as given, with no sentinel check, because it is not nullable.
            StartTime = payrollEditSessionInfo.StartTime;
            UserDisplayName = payrollEditSessionInfo.UserDisplayName;
            Username = payrollEditSessionInfo.Username;
            UserFirstName = payrollEditSessionInfo.UserFirstName;
            NotificationRequested = payrollEditSessionInfo.NotificationRequested;
            // A session counts as online when its last update is less than 5 minutes old. For
            // example, 4.9 minutes gives true and 5.0 gives false. This check reads the raw
            // LastUpdatedTime, not the nullable copy.
            IsOnline = DateTimeService.TimeSinceUTC(payrollEditSessionInfo.LastUpdatedTime).TotalMinutes < 5;
        }
    }
}
