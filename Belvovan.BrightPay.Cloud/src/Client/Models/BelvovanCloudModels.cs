using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

using Belvovan.BrightPay.Cloud.Common;

namespace Belvovan.BrightPay.Cloud.Client.Models
{
    #region Base

    public class BaseOutput
    {   
        /// <summary>
        /// If no exception is raised, this property will indicate the outcome of
        /// an operation at the application level. e.g. For a connectToPayroll service
        /// method this will indicate if the service report successfully connected at
        /// the application level. A false result can occur where the client fails to
        /// connect due to an incorrect client key or invalid customer credentials.
        ///
        /// Undefined: Will be the value if a service method has not set this value.
        /// Success: Indicates that the service has succeeded without error conditions.
        /// Warning: Success with some error condition
        /// Error: Some expected error exception, one handled by the service code.
        /// </summary>
        public CloudResult Result { get; set; }
        /// <summary>
        /// Attached message related to the result.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// For calls that result in Result=Error, this value should be reported to the customer
        /// service represenative as part of the error process. This 
        /// field links the customer back to a log entry maintained by Belvovan containing
        /// details fo the error condition. This can assist with resovling the issue more quickly.
        /// </summary>
        public string ErrorLogID { get; set; }

        public string Url { get; set; }
        public string UrlText { get; set; }
        /// <summary>
        /// Exception types do not serialise through XmlSerializer, so this property stays off the
        /// wire and is only filled in on the client side.
        /// </summary>
        [XmlIgnore]
        public Exception ClientException { get; set; } // If the service call failed due to an exception being thrown, the exception will be in the <clientException> element of the xml content - to support exception handling for clients who support javascript and are unable to be raised against non 200 response errors.

        public BaseOutput()
        {
            // A reply where no service method set Result reads as Undefined rather than as the
            // enum's first value.
            Result = CloudResult.Undefined;
        }
        // Copies only the base output properties from the input to this instnace.
        public void CopyPropertiesFrom(BaseOutput input)
        {
            ErrorLogID = input.ErrorLogID;
            Message = input.Message;
            Url = input.Url;
            Result = input.Result;
        }
    }
    #endregion
    #region ClientConnect / DisconnectClient

    public class ClientConnectInput
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string CustomerID { get; set; }
        public bool EnforceRemoteAddress { get; set; }
        public string TwoFactorAction { get; set; }
        public string TwoFactorSendCodeOption { get; set; }
        public string TwoFactorVerificationCode { get; set; }
        public string TwoFactorCompletedStamp { get; set; }

        /// <summary>
        /// If yes, server uses alternate APIs for certain requests, e.g. login by verification code.
        /// </summary>
        public bool TwoFactorSupported { get; set; }
    }

    public class ClientConnectOutput : BaseOutput
    {
        /// <summary>
        /// The key name of the client uses the customer's username and key unique to the client/service.
        /// </summary>
        public string KeyName { get; set; }

        /// <summary>
        /// This secret should be stored securly in local configuration and used subsequently
        /// to gain a customer service instance for retrieval of customer specific pay run result
        /// data.
        /// </summary>
        public string Secret { get; set; }

        /// <summary>
        /// There might be multiple company logins for a given customer, this is the ID of the
        /// customer who has been logged into.
        /// </summary>
        public string CustomerID { get; set; }

        /// <summary>
        /// For users with access multiple logins, this collection holds the items the user can
        /// login to. A customer id should only be provided on request if the collection only contains
        /// a single entry.
        /// </summary>
        public List<ClientCustomerOption> CustomerOptions { get; set; }

        /// <summary>
        /// If true, indicates that the payroll supports request a 2FA code via SMS
        /// </summary>
        public bool TwoFactorViaSmsEnabled { get; set; }

        /// <summary>
        /// If TwoFactorAction=Login, the TwoFactorCompletedStamp is set to incate that the user
        /// has completed 2FA the stamp expires after a few mintes so it is only valid for a given
        /// client connect, on exactly the same CustomerID as that which completed 2FA.
        /// NB.
        /// </summary>        
        public string TwoFactorCompletedStamp { get; set; }

        /// <summary>
        /// The username has a save 2FA state
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// The display name of the login to await the 2FA stamp.
        /// </summary>
        public string UserDisplayName { get; set; }
    }

    public class DisconnectClientOutput : BaseOutput
    {
        public DisconnectClientOutput()
        {
        }
    }

    public class ClientCustomerOption
    {
        public string CustomerID { get; set; }
        public string CustomerName { get; set; }
    }

    public class ClientGetPayrollListInput
    {
        public string ClientApplication { get; set; }
        public string JurisdictionCode { get; set; }
        public int YearEnding { get; set; }
    }

    public class ClientGetPayrollListOutput : BaseOutput
    {
        public List<ClientGetPayrollDetailsOutput> Payrolls { get; set; }
    }

    public class ClientGetPayrollDetailsOutput
    {
        public string CloudID { get; set; }
        public string PayrollName { get; set; }
        public string PayeOfficeNumber { get; set; }
        public string PayeReferenceNumber { get; set; }
        public string EmployerRegistrationNumber { get; set; }
        public string ClientApplication { get; set; }
        public int Year { get; set; }
    }

    public class ClientConnectToPayrollInput
    {
        public ClientConnectToPayrollInput()
        {
            // New connect requests default to UK and to a confidential employer unless the caller
            // overrides these values.
            JurisdictionCode = "UK";    // Default is UK
            IsConfidentialEmployer = true;
        }

        public string PayrollName { get; set; }
        public string PayeOfficeNumber { get; set; }
        public string PayeReference { get; set; }
        public string EmployerRegistrationNumber { get; set; }
        public bool IsConfidentialEmployer { get; set; }
        //DB Path will not be in form uploadpayroll / senddatafromaccess but will be in form "D:\documents and settings\payroll exe"
        public string DbPath { get; set; }
        //order code for defining number of employees
        public string OrderCode { get; set; }

        public bool CreateIfNotExist { get; set; }
        public string JurisdictionCode { get; set; }
    }

    public class ClientConnectToPayrollOutput : BaseOutput
    {
        public string CloudPayrollID { get; set; }
        /// <summary>
        /// This will record the actual result of the order code update operation. Failure
        /// could arise due to an invalid or expired order code or other problem accessing the order
        /// code from the payroll data (e.g. check password must be set to allow sub-directory update
        /// </summary>
        public CloudResult OrderCodeResult { get; set; }
        public string OrderCodeMessage { get; set; }
        /// <summary>
        /// Will indicate whether this was the connection to an existing payroll, or the first connection, which
        /// can be used to automatically create some evidence data stored in the backend database.
        /// </summary>
        public bool ExistingPayroll { get; set; }
    }        
    #endregion

    #region ValidatePayrollConnection 

    public class ClientValidatePayrollConnectionInput
    {
        public string CloudPayrollID { get; set; }
        public string DbPath { get; set; }
    }

    public class ClientValidatePayrollConnectionBatchInput
    {
        public List<ClientValidatePayrollConnectionInput> Payrolls { get; set; }
    }
    
    public class ClientValidatePayrollConnectionBatchOutput : BaseOutput
    {
        public List<ValidatePayrollConnectionOutput> Payrolls { get; set; }
    }

#endregion
    #region Disconnect Pay Run
    public class ClientDisconnectPayrollInput
    {
        public string CloudPayrollID { get; set; }
    }

    public class ClientDisconnectPayrollOutput : BaseOutput
    {
        public ClientDisconnectPayrollOutput()
        {
        }
    }
    #endregion
    #region ApplicationSettings

    public class CloudApplicationSettings
    {
        /// <summary>
        /// The frequency with which uploads should occur in milliseconds, this value translated from minutes by the caller
        /// </summary>
        public int DatabaseUploadPeriod { get; set; }
    }

    public class CloudClientConfiguration
    {
        public string KeyID { get; set; }
        public string KeySecret { get; set; }
        public string ApplicationName { get; set; }
        public string ApplicationVersion { get; set; }
        public string PayrollID { get; set; }
        public string SessionID { get; set; }
    }

    #endregion
    #region AdHocQueryService

    public class ClientAdHocQuery
    {
        public string QueryType { get; set; }
        public string QueryText { get; set; }
        public int QueryVersion { get; set; }
        public string QueryResult { get; set; }
        public bool Success { get; set; }
    }

    public class ClientGetAdHocQueryListOutput : BaseOutput
    {
        public List<ClientAdHocQuery> QueryItems { get; set; }
    }
    #endregion
    #region UploadPayrollDatabase

    public class ClientUploadPayrollInput
    {
        public string PayrollName { get; set; }
        public string PayeOfficeNumber { get; set; }
        public string PayeReference { get; set; }
        public string EmployerRegistrationNumber { get; set; }
        public DateTime AeStagingDate { get; set; }
        public string FinalisedTo { get; set; }
        public string CloudPayrollID { get; set; }
        public string DbPath { get; set; }
        public string FileName { get; set; }
        public byte[] File { get; set; }
        public DateTime FileTimestamp { get; set; }
        public long Length { get; set; }
        public bool IsFullBackup { get; set; }
        public bool UpdatePayrollServices { get; set; }
        public int YearEnding { get; set; }
        public DocumentAvailabilityNotifications DocumentAvailabilityNotifications { get; set; }

        /// <summary>
        /// If set, this provides a unique identifier on the client, which can be checked to ensure multiple retry attempts only
        /// result in a single pay run uploaded. This ID is also logged against the payrollid cloud table, to help cross reference
        /// client and server data.
        /// </summary>
        public string ClientSyncID { get; set; }

        public string FullPayeReference
        {
            get
            {
                // Both parts are trimmed and upper-cased, then joined with a slash. Example: " 123
                // " and "ab456" give "123/AB456". Both PayeOfficeNumber and PayeReference must be
                // non-null or this getter throws.
                return PayeOfficeNumber.Trim().ToUpper() + "/" + PayeReference.Trim().ToUpper();
            }
        }

        public List<ClientAdHocQuery> QueryItems { get; set; }

        public List<ConnectEmployeeCountItem> EmployeeCounts { get; set; }
    }

    public class ConnectEmployeeCountItem
    {
        public long PeriodTypeID { get; set; }
        public int EmployeeCount { get; set; }
    }

    public class ClientUploadPayrollOutput : BaseOutput
    {
        public DateTime LastSyncTime { get; set; }
        public string VersionID { get; set; }
    }

    public class RequestPayrollDbUploadOutput : BaseOutput
    {
        public string PutUrl { get; set; }
        public string PayrollDataFileID { get; set; }
        public string EncryptKey { get; set; }
        /// <summary>
        /// The time the upload was recorded in the a/s service (timezone in git config change 3618ba548de78e98fca06dbcf8c7a97ede4ac536)
        /// </summary>
        public DateTime LastSyncTime { get; set; }
    }

    public class ConfirmPayrollDbUploadInput
    {
        public string PayrollDataFileID { get; set; }
        public long CompressedLength { get; set; }
        public string ErrorDetail { get; set; }
        public bool UploadCompleted { get; set; }
        public string ContentMD5 { get; set; }
        public DocumentAvailabilityNotifications DocumentAvailabilityNotifications { get; set; }
    }

    public class ConfirmPayrollDbUploadOutput : BaseOutput
    {
        /// <summary>
        /// The time the upload was recorded in the a/s service (timezone in git config change 3618ba548de78e98fca06dbcf8c7a97ede4ac536). This value may be used by client to set the PC time to this time, and further
        /// updates calculated on the basis of the servers time. This is to make the logic resilient to the PC users time zone - not so important now we migrate off the desktop PC to the cloud.
        /// </summary>
        public DateTime LastSyncTime { get; set; }
        public string VersionID { get; set; }
    }
    #endregion
    #region DownloadPayrollDatabse
    /// <summary>
    /// Input to the get versons call which will return an xml data packet
    /// listing availble versions.
    /// </summary>
    public class ClientGetPayrollVersionsInput
    {
        /// <summary>
        /// Identity of the payroll to process
        /// </summary>
        public string CloudPayrollID { get; set; }
        /// <summary>
        /// Optional, if set only version for the given tax year are returned
        /// </summary>
        public int? YearEnding { get; set; }
        /// <summary>
        /// If true, just return the last version uploaded for each year, otherwise return all versions
        /// </summary>
        public bool LastVersionOnly { get; set; }
    }

    public class ClientPayrollVersionItem
    {
        /// <summary>
        /// The foreign key to the pay run Id
        /// </summary>
        public string PayrollID { get; set; }
        /// <summary>
        /// A unique ID for this version
        /// </summary>
        public string VersionID { get; set; }
        /// <summary>
        /// Time taken from the local pc time on upload
        /// </summary>
        public DateTime Timestamp { get; set; }
        /// <summary>
        /// Name of the user as recorded on the client, not necessarily the user account
        /// they are processing payroll with.
        /// </summary>
        public string UserDisplayName { get; set; }
        /// <summary>
        /// Username of the user as recorded on the client, not necessarily the user account
        /// they are processing payroll with.
        /// </summary>
        public string Username { get; set; }
        /// <summary>
        /// Computer name from which update was recorded.
        /// </summary>
        public string ComputerName { get; set; }
        /// <summary>
        /// IP of the host from which the update was recorded
        /// </summary>
        public string RemoteAddress { get; set; }
        /// <summary>
        /// The backup file name stored for the backup
        /// </summary>
        public string FinalisedTo { get; set; }

        public string ClientSyncID { get; set; }
    }

    public class ClientGetPayrollVersionsOutput : BaseOutput
    {
        public List<ClientPayrollVersionItem> Versions { get; set; }
    }

    /// <summary>
    /// Input to downloa pay run call to retrieve a specific backup file to download to the client
    /// </summary>
    public class ClientDownloadPayrollInput
    {
        public string CloudPayrollID { get; set; }
        public string PayrollDataFileID { get; set; }
    }
    /// <summary>
    /// The binary data returned for a payroll download
    /// </summary>
    public class ClientDownloadPayrollOutput : BaseOutput
    {
        public byte[] PayrollData { get; set; }
        /// <summary>
        /// This backup file is without the path, so return format may be "D:\dir\file.zip" will be in 
        /// the outpurequest as "file.zip".
        /// </summary>
        public string BackupFilename { get; set; }
    }
    #endregion

    #region PayrollRequests
    public class ClientPayrollRequestItem
    {
        public string RequestID { get; set; }
        public string PayrollID { get; set; }
        public string EmployeeID { get; set; }
        /// <summary>
        /// Indentifies the request, such as a filter or a task prompt or a file acquisition request.
        /// </summary>
        public PayrollRequestTypeEnum Type { get; set; }
        /// <summary>
        /// Indictates what should be done with the returned requests, by the client. A new request returned is silently
        /// loaded onto the client.
        /// </summary>
        public PayrollRequestStatus Status { get; set; }
        /// <summary>
        /// Once an employer-completion task has been completed, the status will be set to complete
        /// </summary>
        public PayrollRequestApprovalStatus CompletionStatus { get; set; }
        public string Data { get; set; }
        public string CompletionData { get; set; }
        public DateTime Timestamp { get; set; }
        public bool Viewed { get; set; }
        public long Sequence { get; set; }
        public bool Error { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class ClientGetPayrollRequestsInput
    {
        /// <summary>
        /// The client maintains its own concept of a sequence number, to keep track of the activity in dispatched requests
        /// that have changed. However changes may occur external to the client, for example the posting of a document, and these
        /// wont be reported on the client because the dispatch was a one-off task. This sequence number is used by the client to
        /// check whether the local dispatch sequence number is in-sync with the server, and if not to invoke the task to provide
        /// the client with all of its outstanding requests - from which any external change will be detected.
        /// </summary>
        public long CurrentSequence { get; set; }

        public bool IncludeCompleted { get; set; }
    }

    public class ClientGetPayrollRequestsOutput : BaseOutput
    {
        public List<ClientPayrollRequestItem> Requests { get; set; }
        public int PollPeriodSeconds { get; set; }
        public int UploadPeriodMinutes { get; set; }
        public long CurrentSequence { get; set; }
    }

    public class ClientMarkPayrollRequestAsViewedInput
    {
        public string RequestID { get; set; }
    }

    public class ClientCompletePayrollRequestInput
    {
        public string RequestID { get; set; }
        public string CompletionData { get; set; }
        /// <summary>
        /// A public field rather than a property; XmlSerializer still writes public fields, so it
        /// travels with the other members.
        /// </summary>
        public PayrollRequestStatus Status;
        public ClientCompletePayrollRequestInput()
        {
            // Defaults to an empty string rather than null, so a request with no completion data
            // still carries a value.
            CompletionData = string.Empty;
        }
    }

    #endregion
    #region WebLoginRequests

    public class ResetEmployeePasswordData
    {
        public string EmployeeID { get; set; }
        public string NewPassword { get; set; }
    }

    #endregion
    #region LeaveRequests

    /// <summary>
    /// Defines the strings used to hold leave durations in LeaveRequestItem
    /// </summary>
    public class LeaveDurations
    {
        /// <summary>
        /// These exact strings are compared by the leave conversion and description code, so
        /// changing one breaks matching for durations that were already stored.
        /// </summary>
        public const string FullDay = "full-day";
        public const string HalfDayAM = "half-day-am";
        public const string HalfDayPM = "half-day-pm";

        /// <summary>
        /// Only the three named durations are recognised: full day is 1, either half day is 0.5.
        /// Null, empty or any other text gives 0.
        /// </summary>
        public static decimal ConvertToDays(string leaveDuration)
        {
            decimal retVal = 0;
            if (leaveDuration == FullDay)
                retVal = 1;
            else if ((leaveDuration == HalfDayAM) || (leaveDuration == HalfDayPM))
                retVal = 0.5M;
            return retVal;
        }

        public static decimal ConvertToHours(string leaveDuration)
        {
            decimal retVal = 0;
            // When parsing fails, TryParse sets the out value to 0, so text that is not a number
            // returns 0. The number is read in the current culture.
            decimal.TryParse(leaveDuration, out retVal);
            return retVal;
        }
        
        /// <summary>
        /// Parses leave durations stored as the old v1 string format ('full-day', etc.) to a
        /// decimal number of days, or leave durations already converted to a decimal number of
        /// hours to a decimal. Durations may still be stored as strings in files because we don't
        /// know the hours in an employee's working day at that point.
        /// </summary>
        /// <param name="leaveDuration"></param>
        /// <returns></returns>
        public static decimal Parse(string leaveDuration)
        {
            decimal retVal = 0;
            if (!decimal.TryParse(leaveDuration, out retVal))
                retVal = ConvertToDays(leaveDuration);
            return retVal;
        }
    }

    /// <summary>
    /// Defines the strings used to hold leave types in LeaveRequestItem.
    /// WARNING - if these are ever changed, a magic will be needed to find
    /// anywhere they are stored and update them (in lots of binary serialized files).
    /// </summary>
    public class LeaveTypes
    {
        /// <summary>
        /// These exact strings are compared by the description code, so changing one stops leave
        /// that was already stored from matching.
        /// </summary>
        public const string AnnualLeave = "annual-leave";
        public const string UnpaidLeave = "unpaid-leave";
        public const string CancelLeave = "cancel-leave";
        public const string SickLeave = "sick-leave";
        public const string Absent = "absent";
        public const string Strike = "strike";
        public const string UserDefined1 = "user-defined-1";
        public const string UserDefined2 = "user-defined-2";
        public const string UserDefined3 = "user-defined-3";
        public const string UserDefined4 = "user-defined-4";
        public const string UserDefined5 = "user-defined-5";
        public const string UserDefined6 = "user-defined-6";
        public const string UserDefined7 = "user-defined-7";
        public const string UserDefined8 = "user-defined-8";
        public const string UserDefined9 = "user-defined-9";
    }

    public class LeaveRequestData
    {
        public string EmployeeID { get; set; }
        public List<LeaveRequestItem> Items { get; set; }
        public string Comments { get; set; }
        /// <summary>
        /// This string holds xml specific to a given pay-run connection. See the context Belvovan.BrightPay.Common.Models.LeaveRequestDetail which implements this
        /// </summary>
        public string RequestDetail { get; set; }

        /// <summary>
        /// Holds the cached date ranges. It stays null until DateRanges is first read.
        /// </summary>
        private List<Tuple<LeaveRequestItem, LeaveRequestItem>> _dateRanges = null;

        /// <summary>
        /// Only the annual and unpaid leave types get a label. For any other type, or any duration
        /// not listed, that part of the line is left blank, but the date is still written. Items
        /// must not be null.
        /// </summary>
        public string _Description
        {
            get
            {
                var retVal = new StringBuilder();
                foreach (LeaveRequestItem entry in Items)
                {
                    switch (entry.Duration)
                    {
                        case LeaveDurations.HalfDayAM:
                            retVal.Append("Half-day AM");
                            break;
                        case LeaveDurations.HalfDayPM:
                            retVal.Append("Half-day PM");
                            break;
                        case LeaveDurations.FullDay:
                            retVal.Append("Full Day");
                            break;
                    }
                    retVal.Append(" ").Append(entry.Date.ToString("dd-MM-yyyy"));
                    retVal.Append(" - ");
                    switch (entry.Type)
                    {
                        case LeaveTypes.AnnualLeave:
                            retVal.Append("Annual Leave");
                            break;
                        case LeaveTypes.UnpaidLeave:
                            retVal.Append("Unpaid Leave");
                            break;
                    }
                    retVal.AppendLine();
                }
                return (retVal.ToString());
            }
        }

        private string GetRangeDescription(Tuple<LeaveRequestItem, LeaveRequestItem> range)
        {
            var retVal = new StringBuilder();
            // This is an inclusive day count taken from the first and last dates of the range.
            // Example: the 3rd to the 5th gives 2 + 1 = 3. Single-entry ranges always give 1.
            int numDays = (int)(range.Item2.Date - range.Item1.Date).TotalDays + 1;
            string plural = (numDays > 1) ? "s" : string.Empty;
            // The text for a cancelled range ignores the duration, but the dates are still
            // appended below.
            if (range.Item1.Type == LeaveTypes.CancelLeave)
                retVal.Append("Cancelled leave");
            else
            {
                switch (range.Item1.Duration)
                {
                    case LeaveDurations.HalfDayAM:
                        retVal.AppendFormat("{0} half-day{1} (AM)", numDays, plural);
                        break;
                    case LeaveDurations.HalfDayPM:
                        retVal.AppendFormat("{0} half-day{1} (PM)", numDays, plural);
                        break;
                    case LeaveDurations.FullDay:
                        retVal.AppendFormat("{0} full day{1}", numDays, plural);
                        break;
                    // Any duration that is not one of the named day strings is treated as a number
                    // of hours and printed as stored. The plural "s" is dropped only when it
                    // parses to exactly 1, so both "1" and "1.0" read "hour", while text that does
                    // not parse (which converts to 0) reads "hours".
                    default:
                        string value = range.Item1.Duration;
                        // Detect a duration stored as hours and parse that out to the hours (rather than default V2 default value "2")
                        plural = (LeaveDurations.ConvertToHours(range.Item1.Duration) == 1M) ? string.Empty : "s";
                        retVal.AppendFormat("{0} hour{1}", value, plural);
                        break;
                }
            }
            if (numDays > 1)
            {
                retVal.Append(" from ").Append(range.Item1.Date.ToString("dd-MM-yyyy"));
                retVal.Append(" to ");
                retVal.Append(range.Item2.Date.ToString("dd-MM-yyyy"));
            }
            else
                retVal.Append(" on ").Append(range.Item1.Date.ToString("dd-MM-yyyy"));
            retVal.AppendLine();
            return retVal.ToString();
        }

        public string Description
        {
            get
            {
                var retVal = new StringBuilder();
                foreach (Tuple<LeaveRequestItem, LeaveRequestItem> range in DateRanges)
                {
                    // A null pair ends the description at that point. The ranges that follow it
                    // are not described.
                    if (range == null)
                        break;
                    retVal.AppendLine(GetRangeDescription(range));
                }
                return retVal.ToString();
            }            
        }
        
        /// <summary>
        /// Built once on first read and cached in _dateRanges, so Items must be complete before
        /// Description is first read. Later changes to Items are not reflected. Items must not be
        /// null.
        /// </summary>
        private IEnumerable<Tuple<LeaveRequestItem, LeaveRequestItem>> DateRanges
        {
            get
            {
                var ranges = new List<LeaveRequestItem>();
                if (_dateRanges == null)
                {
                    // Walks the items in date order and groups consecutive full days into one
                    // (first, last) pair. Every other duration gets a pair of its own. Example:
                    // full days on the 1st, 2nd and 3rd, a half day on the 4th, and a full day on
                    // the 6th give (1st–3rd), (4th–4th), (6th–6th). The half day flushes the open
                    // run before it is added.
                    _dateRanges = new List<Tuple<LeaveRequestItem, LeaveRequestItem>>();
                    // Sort the items by date, so we only have to consider sequentially increasing dates
                    foreach (LeaveRequestItem entry in Items.OrderBy(i => i.Date))
                    {
                        // We only combine a range of full days into a range description, all other ranges will be a described on their lonesome for simplicity
                        // Actually, in fact since client app only allows selection of a full day of leave, this code will almost never apply, but keep it without
                        // testing, because it just might be useful on a new client like an ESS portal that allows a range of half day date selection.
                        if (entry.Duration != LeaveDurations.FullDay)
                        {
                            if (ranges.Count > 0) // flush the existing ranges
                            {
                                _dateRanges.Add(new Tuple<LeaveRequestItem, LeaveRequestItem>(ranges[0], ranges[ranges.Count - 1]));
                                ranges.Clear();
                            }
                            _dateRanges.Add(new Tuple<LeaveRequestItem, LeaveRequestItem>(entry, entry));
                        }
                        else
                        {
                            // A full day extends the open run only if it falls exactly one day
                            // after the run's last date. Two entries on the same date therefore do
                            // not merge; the second one closes the run and starts a new one.
                            if ((ranges.Count == 0) || (ranges[ranges.Count - 1].Date == entry.Date.AddDays(-1)))
                            {
                                // The dates are sequential, merge into a range
                                ranges.Add(entry);
                            }
                            else if (ranges.Count > 0) // non-sequential condition met
                            {
                                // Flush the current range
                                _dateRanges.Add(new Tuple<LeaveRequestItem, LeaveRequestItem>(ranges[0], ranges[ranges.Count - 1]));
                                ranges.Clear();
                                ranges.Add(entry);
                            }
                        }
                    }
                    // Always at the end, we should still have the last range to examine
                    if (ranges.Count > 0)
                    {
                        // The loop adds a run to the result only when a later item breaks it, so
                        // the run still open after the last item is flushed here.
                        _dateRanges.Add(new Tuple<LeaveRequestItem, LeaveRequestItem>(ranges[0], ranges[ranges.Count - 1]));
                        ranges.Clear();
                    }
                }
                return _dateRanges;
            }
        }
    }

    public class LeaveRequestItem
    {
        public DateTime Date { get; set; }
        public string Type { get; set; }
        public string Duration { get; set; }
    }
    #endregion
    #region Update Details

    public class EditDetailString
    {
        public string Original { get; set; }
        public string Value { get; set; }

        public void InitValue(string sValue)
        {
            // A null value is stored as an empty string, so a field that was null and is later
            // cleared does not count as Modified.
            string tempValue = sValue == null ? string.Empty : sValue;

            this.Original = tempValue;
            this.Value = tempValue;
        }

        public EditDetailString()
        {
            this.Original = string.Empty;
            this.Value = string.Empty;
        }

        public bool Modified
        {
            get
            {
                // This is an exact, case-sensitive comparison, so a change in letter case or
                // surrounding spaces counts as a modification.
                return (this.Original != this.Value);
            }
        }
    }

    public class EditDetailCountry
    {
        public string Original { get; set; }
        public string Value { get; set; }
        public string OriginalCountryName {get;set;}

        public void InitValue(long? iCountryID)
        {
            // Both null and 0 are treated as "no country" and stored as "0". Any other ID is
            // stored as text and used as an index into CodesUtility.CountryCodes, so it must be a
            // valid index there.
            if (iCountryID != null && iCountryID != 0)
            {
                this.Original = iCountryID.ToString();
                this.Value = iCountryID.ToString();
                // The nullable ID is cast to int for the lookup, so an ID above the int range
                // would not index correctly.
                this.OriginalCountryName = CodesUtility.CountryCodes[(int)iCountryID.Value];
            }
            else
            {
                this.Original = "0";
                this.Value = "0";
            }
        }

        public EditDetailCountry()
        {
            this.Original = string.Empty;
            // OriginalCountryName is not reset when InitValue receives null or 0, so it keeps any
            // earlier value, or string.Empty from this constructor.
            this.Value = string.Empty;
            this.OriginalCountryName = string.Empty;
        }

        public bool Modified 
        {
            get
            {
                return ((this.Original != this.Value));
            }
        }
    }

    public class EditDetailsData
    {
        public string EmployeeID { get; set; }

        public EditDetailString Address1 { get; set; }
        public EditDetailString Address2 { get; set; }
        public EditDetailString Address3 { get; set; }
        public EditDetailString Address4 { get; set; }
        public EditDetailString PostCode { get; set; }
        public EditDetailCountry Country { get; set; }
        public EditDetailString EmailAddress { get; set; }
        public EditDetailString Phone { get; set; }
        public EditDetailString Mobile { get; set; }

        public int EmergenceContactID { get; set; }

        public EditDetailString EmergencyName { get; set; }
        public EditDetailString EmergencyRelationship { get; set; }
        public EditDetailString EmergencyPhone { get; set; }
        public EditDetailString EmergencyMobile { get; set; }
        public EditDetailString EmergencyAddress { get; set; }
        public EditDetailString EmergencyAdditionalInformation { get; set; }

        public EditDetailString Nationality { get; set; }
        public EditDetailString PassportNumber { get; set; }

        public EditDetailsData()
        {
            EmployeeID = string.Empty;
            EmergenceContactID = 0;

            Address1 = new EditDetailString();
            Address2 = new EditDetailString();
            Address3 = new EditDetailString();
            Address4 = new EditDetailString();
            PostCode = new EditDetailString();
            Country = new EditDetailCountry();
            EmailAddress = new EditDetailString();
            Phone = new EditDetailString();
            Mobile = new EditDetailString();
            
            EmergencyName = new EditDetailString();
            EmergencyRelationship = new EditDetailString();
            EmergencyPhone = new EditDetailString();
            EmergencyMobile = new EditDetailString();
            EmergencyAddress = new EditDetailString();
            EmergencyAdditionalInformation = new EditDetailString();

            Nationality = new EditDetailString();
            PassportNumber = new EditDetailString();
        }

        /// <summary>
        /// Lists only the fields whose value differs from the original; the result is an empty
        /// string when nothing changed. Country is shown as its stored ID, not its name.
        /// EmergenceContactID and EmployeeID are never listed.
        /// </summary>
        public string _Description
        {
            get
            {
                StringBuilder s = new StringBuilder();

                if (this.Address1.Modified) s.AppendFormat("Address Line 1 changed from \"{0}\" to \"{1}\"", this.Address1.Original, this.Address1.Value).AppendLine();
                if (this.Address2.Modified) s.AppendFormat("Address Line 2 changed from \"{0}\" to \"{1}\"", this.Address2.Original, this.Address2.Value).AppendLine();
                if (this.Address3.Modified) s.AppendFormat("Address Line 3 changed from \"{0}\" to \"{1}\"", this.Address3.Original, this.Address3.Value).AppendLine();
                if (this.Address4.Modified) s.AppendFormat("Address Line 4 changed from \"{0}\" to \"{1}\"", this.Address4.Original, this.Address4.Value).AppendLine();
                if (this.PostCode.Modified) s.AppendFormat("Post code changed from \"{0}\" to \"{1}\"", this.PostCode.Original, this.PostCode.Value).AppendLine();
                if (this.Country.Modified) s.AppendFormat("Country changed from \"{0}\" to \"{1}\"", this.Country.Original, this.Country.Value).AppendLine();
                if (this.EmailAddress.Modified) s.AppendFormat("Email address changed from \"{0}\" to \"{1}\"", this.EmailAddress.Original, this.EmailAddress.Value).AppendLine();
                if (this.Phone.Modified) s.AppendFormat("Phone changed from \"{0}\" to \"{1}\"", this.Phone.Original, this.Phone.Value).AppendLine();
                if (this.Mobile.Modified) s.AppendFormat("Mobile changed from \"{0}\" to \"{1}\"", this.Mobile.Original, this.Mobile.Value).AppendLine();

                if (this.EmergencyName.Modified) s.AppendFormat("Emergency contact name changed from \"{0}\" to \"{1}\"", this.EmergencyName.Original, this.EmergencyName.Value).AppendLine();
                if (this.EmergencyRelationship.Modified) s.AppendFormat("Emergency contact relationship changed from \"{0}\" to \"{1}\"", this.EmergencyRelationship.Original, this.EmergencyRelationship.Value).AppendLine();
                if (this.EmergencyPhone.Modified) s.AppendFormat("Emergency contact phone changed from \"{0}\" to \"{1}\"", this.EmergencyPhone.Original, this.EmergencyPhone.Value).AppendLine();
                if (this.EmergencyMobile.Modified) s.AppendFormat("Emergency mobile phone changed from \"{0}\" to \"{1}\"", this.EmergencyMobile.Original, this.EmergencyMobile.Value).AppendLine();
                if (this.EmergencyAddress.Modified) s.AppendFormat("Emergency contact address changed from \"{0}\" to \"{1}\"", this.EmergencyAddress.Original, this.EmergencyAddress.Value).AppendLine();
                if (this.EmergencyAdditionalInformation.Modified) s.AppendFormat("Emergency contact additional information changed from \"{0}\" to \"{1}\"", this.EmergencyAdditionalInformation.Original, this.EmergencyAdditionalInformation.Value).AppendLine();

                if (this.Nationality.Modified) s.AppendFormat("Nationality changed from \"{0}\" to \"{1}\"", this.Nationality.Original, this.Nationality.Value).AppendLine();
                if (this.PassportNumber.Modified) s.AppendFormat("Passport number changed from \"{0}\" to \"{1}\"", this.PassportNumber.Original, this.PassportNumber.Value).AppendLine();

                return (s.ToString());
            }
        }

        /// <summary>
        /// Same selection of fields as _Description, but shows only the new values.
        /// </summary>
        public string Description
        {
            get
            {
                StringBuilder s = new StringBuilder();

                if (this.Address1.Modified) s.AppendFormat("Address Line 1 changed to \"{0}\".", this.Address1.Value).AppendLine();
                if (this.Address2.Modified) s.AppendFormat("Address Line 2 changed to \"{0}\".", this.Address2.Value).AppendLine();
                if (this.Address3.Modified) s.AppendFormat("Address Line 3 changed to \"{0}\".", this.Address3.Value).AppendLine();
                if (this.Address4.Modified) s.AppendFormat("Address Line 4 changed to \"{0}\".", this.Address4.Value).AppendLine();
                if (this.PostCode.Modified) s.AppendFormat("Post code changed to \"{0}\".", this.PostCode.Value).AppendLine();
                if (this.Country.Modified) s.AppendFormat("Country changed to \"{0}\".", this.Country.Value).AppendLine();
                if (this.EmailAddress.Modified) s.AppendFormat("Email address changed to \"{0}\".", this.EmailAddress.Value).AppendLine();
                if (this.Phone.Modified) s.AppendFormat("Phone changed to \"{0}\".", this.Phone.Value).AppendLine();
                if (this.Mobile.Modified) s.AppendFormat("Mobile changed to \"{0}\".", this.Mobile.Value).AppendLine();

                if (this.EmergencyName.Modified) s.AppendFormat("Emergency contact name changed to \"{0}\".", this.EmergencyName.Value).AppendLine();
                if (this.EmergencyRelationship.Modified) s.AppendFormat("Emergency contact relationship changed to \"{0}\".", this.EmergencyRelationship.Value).AppendLine();
                if (this.EmergencyPhone.Modified) s.AppendFormat("Emergency contact phone changed to \"{0}\".", this.EmergencyPhone.Value).AppendLine();
                if (this.EmergencyMobile.Modified) s.AppendFormat("Emergency mobile phone changed to \"{0}\".", this.EmergencyMobile.Value).AppendLine();
                if (this.EmergencyAddress.Modified) s.AppendFormat("Emergency contact address changed to \"{0}\".", this.EmergencyAddress.Value).AppendLine();
                if (this.EmergencyAdditionalInformation.Modified) s.AppendFormat("Emergency contact additional information changed to \"{0}\".", this.EmergencyAdditionalInformation.Value).AppendLine();

                if (this.Nationality.Modified) s.AppendFormat("Nationality changed to \"{0}\".", this.Nationality.Value).AppendLine();
                if (this.PassportNumber.Modified) s.AppendFormat("Passport number changed to \"{0}\".", this.PassportNumber.Value).AppendLine();

                return (s.ToString());
            }
        }
    }

    #endregion
    #region RevenuePaymentRequests

    public class RevenuePaymentRequestData
    {
        public long RevenuePaymentID { get; set; }
        public decimal AmountPaid { get; set; }
        public DateTime PaymentDate { get; set; }

        public string PaymentDateString
        {
            get
            {
                return this.PaymentDate.Date.ToString("dd/MM/yyyy");
            }
            set
            {
                // The setter accepts one- or two-digit day and month numbers, so it can read back
                // the getter's "dd/MM/yyyy" form as well as forms like "5/3/2020". Parsing uses
                // the invariant culture. Input that does not match throws a FormatException.
                this.PaymentDate = DateTime.ParseExact(value, "d/M/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public string PaymentRequestID { get; set; }
        public string StatusText { get; set; }
    }

    #endregion
    #region ValidationService

    public class ClientValidationServiceOutput : BaseOutput
    {
        public List<string> ErrorMessages { get; set; }
    }

    public class ValidateApplicationConnectionOutput : BaseOutput
    {
        public string UserName { get; set; }
        public string DisplayName { get; set; }
    }

    public class ValidatePayrollConnectionOutput : BaseOutput
    {
        public string CloudPayrollID { get; set; }
        public DateTime LastSyncTime { get; set; }
    }
    
    #endregion
    #region Log

    public class ClientLogInput
    {
        public string Message { get; set; }
        public string ClientAction { get; set; }
        public string Payload { get; set; }
        public string MessageTemplateHash { get; set; }
        public string ExceptionType { get; set; }
        public string ExceptionMessage { get; set; }
        public string ExceptionDetail { get; set; }
        public string CloudPayrollID { get; set; }
        public short LogType { get; set; }
    }

    public class ClientLogOutput : BaseOutput
    {
        public string ClientLogID { get; set; }
    }
    #endregion
    #region StartServices

    public class StartServicesOutput : BaseOutput
    {
        public StartServicesOutput(){
        }
    }
    #endregion
}
