/*
 * Defines the request and result shapes for cloud payroll work: listing payrolls with slot counts,
 * connecting and disconnecting a payroll, checking its sync status, saving and listing versions,
 * restoring one, launching a demo and fetching a manage URL. Input and output classes are paired
 * by name. Most outputs carry Maintenance and Message alongside a success flag. Collections are
 * exposed as arrays or lists and also through an index getter and a count, so callers can walk
 * them one element at a time.
 */
using System;
using System.Collections.Generic;
using Belvovan.BrightPay.Cloud.Client.Models;

namespace Belvovan.BrightPay.Cloud.Client.TpmConnector
{
    public class CloudPayrollItem
    {
        public string CloudID { get; set; }
        public string PayrollName { get; set; }
        public string EmployerRegistrationNumber { get; set; }
        public bool IsConfidential { get; set; }
        public bool IsOpenable { get; set; }
    }

    public class GetCloudPayrollsOutput
    {
        public CloudPayrollItem[] Payrolls { get; set; }
        /// <summary>
        /// Set independently of Payrolls rather than derived from its length, so the two must be
        /// filled together.
        /// </summary>
        public int NumPayrolls { get; set; }
        public int TotalSlots { get; set; }
        public int AvailableSlots { get; set; }
        public int UsedSlots { get; set; }
        /// <summary>
        /// Returns Payrolls[i] with no checks, so it throws if the array is null or i is outside
        /// its bounds.
        /// </summary>
        public CloudPayrollItem GetPayrollItem(int i)
        {
            return this.Payrolls[i];
        }
    }

    public class ConnectPayrollInput
    {
        public string PayrollName { get; set; }
        public string EmployerRegistrationNumber { get; set; }
        public string DataPath { get; set; }
        public string OrderCode { get; set; }
        public bool IsConfidentialEmployer { get; set; }
    }

    public class ConnectPayrollOutput
    {
        public bool Connected { get; set; }
        public bool Maintenance { get; set; }
        public string CloudPayrollID { get; set; }
        public string Message { get; set; }
        public int ResultCode { get; set; }
        public bool Offline { get; set; }
        public bool EmployerAlreadyExists { get; set; }
    }

    public class DisconnectPayrollInput
    {
        public string EmployerName { get; set; }
        public string CloudPayrollID { get; set; }
    }

    #region Sync

    public class GetPayrollConnectionStatusInput
    {
        public string CloudPayrollID { get; set; }
    }

    public class PayrollConnectionStatus
    {
        public bool Connected { get; set; }
        public bool Maintenance { get; set; }
        public string Message { get; set; }
        public string LastSyncTime { get; set; }
        public bool Offline { get; set; }
    }

    #endregion

    #region Version management

    public class SaveTpmPayrollToCloudInput
    {
        public string CloudPayrollID { get; set; }
        public string BelvovanExportXmlFile { get; set; }
        public string BelvovanBackupFile { get; set; }
        public string BaseDirectoryForBackupFile { get; set; }
        public string EmployerName { get; set; }
        public string EmployerRegistrationNumber { get; set; }
        public int YearEnding { get; set; }
        public string Version { get; set; }

        /// <summary>
        /// Stays null until the first AddEmployeeCountItem call unless it is assigned directly.
        /// </summary>
        public List<ConnectEmployeeCountItem> EmployeeCounts { get; set; }

        public void AddEmployeeCountItem(int periodTypeID, int employeeCount)
        {
            // Creates the list on first use, so callers can add entries without initialising it.
            // Repeated periodTypeID values are not merged: adding (1, 12) and then (1, 5) leaves
            // two entries.
            if (this.EmployeeCounts == null)
                this.EmployeeCounts = new List<ConnectEmployeeCountItem>();

            this.EmployeeCounts.Add(new ConnectEmployeeCountItem { PeriodTypeID = periodTypeID, EmployeeCount = employeeCount });
        }
    }

    public class SaveTpmPayrollToCloudOutput
    {
        public bool Saved { get; set; }
        public bool Maintenance { get; set; }
        public string Message { get; set; }
        public string LastSyncTime { get; set; }
    }

    public class GetPayrollVersionsInput
    {
        public string CloudPayrollID { get; set; }
        public bool LastVersionOnly { get; set; }
    }

    public class GetPayrollVersionsOutput
    {
        public List<PayrollVersionItem> Versions { get; set; }

        /// <summary>
        /// Computed from Versions.Count on each read, so it throws if Versions is null. A list
        /// holding three versions gives 3.
        /// </summary>
        public int NumVersions { get { return Versions.Count; } }

        /// <summary>
        /// Valid indexes run from 0 to NumVersions-1. Anything outside that range throws from the
        /// list indexer.
        /// </summary>
        public PayrollVersionItem GetVersionItem(int index)
        {
            return this.Versions[index];
        }
    }

    public class PayrollVersionItem
    {
        public string Timestamp { get; set; }
        public string VersionID { get; set; }
        public string ComputerName { get; set; }
        public string UserName { get; set; }
        public string UserDisplayName { get; set; }
        public string RemoteAddress { get; set; }
        public string ClientSyncID { get; set; }
        public string FinalisedTo { get; set; }
    }

    public class RestorePayrollInput
    {
        public string CloudPayrollID { get; set; }
        public string VersionID { get; set; }
        public string RestoreToFolder { get; set; }
    }

    public class RestorePayrollOutput
    {
        public bool Restored { get; set; }
        public bool Maintenance { get; set; }
        public string Message { get; set; }
        public string RestoredFilePath { get; set; }
    }

    #endregion

    #region Demos and Manage

    public class LaunchDemoInput
    {
        public string BelvovanExportXmlFile { get; set; }
        public string EmployerName { get; set; }
        public string EmployerRegistrationNumber { get; set; }
        public int YearEnding { get; set; }
        public string Version { get; set; }
    }

    public class LaunchDemoOutput
    {
        public bool Success { get; set; }
        public string DemoPayrollUrl { get; set; }
        public bool Maintenance { get; set; }
        public string Message { get; set; }
    }

    public class GetManageUrlInput
    {
        public string CloudPayrollID { get; set; }
    }

    public class GetManageUrlOutput
    {
        public bool Success { get; set; }
        public string ManageUrl { get; set; }
        public bool Maintenance { get; set; }
        public string Message { get; set; }
    }

    #endregion
}
