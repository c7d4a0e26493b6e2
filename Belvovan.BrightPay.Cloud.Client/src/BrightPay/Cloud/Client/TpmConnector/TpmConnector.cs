/*
 * Wraps CloudService calls in input and output objects for a caller that works with payroll files
 * on this machine. Each CloudResult becomes flags, messages or state strings, and most exceptions
 * go to CloudService.RaiseCloudClientExceptionEvent, so callers get a default-filled output
 * instead of an exception. The cloud client's Offline flag cuts several calls short with cached or
 * empty answers. Edit sessions live in one local session file per cloud payroll ID:
 * OpenPayrollEditSession creates it, UpdatePayrollEditSession refreshes it on the caller's thread
 * or the thread pool, with results cached in a static dictionary, and ClosePayrollEditSession or
 * DisconnectPayroll removes it. Browser sign-in needs BeginSignin before CompleteSignin, linked
 * through a static completion token.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Common;
using Belvovan.BrightPay.Cloud.Common.Services;

namespace Belvovan.BrightPay.Cloud.Client.TpmConnector
{
    /// <summary>
    /// Instances hold only the encryptedPrefix field. The sign-in token, the update-result cache,
    /// the file locker and the environment name are static, so every instance in the process shares
    /// them.
    /// </summary>
    public class TpmConnector
    {
        /// <summary>
        /// Sends the credentials and any two-factor data in one call and maps the CloudResult onto
        /// ConnectOutput. The output starts with Connected false, no customers and an empty
        /// message, so an exception anywhere in the try returns those defaults after the event is
        /// raised.
        /// </summary>
        public ConnectOutput Connect(ConnectInput input)
        {
            var ret = new ConnectOutput()
            {
                Connected = false,
                Message = string.Empty,
                Customers = new CloudCustomerItem[0],
                NumCustomers = 0,
                MultipleCustomers = false,
                Maintenance = false,
            };
            // The popup is disposed when the using block exits, even when the service call throws.
            // The catch then raises the client exception event, and whatever was set on ret so far
            // is returned.
            try
            {
                using (PleaseWaitPopup.Create())
                {
                    // EnforceRemoteAddress is always sent as false from here. The two-factor
                    // fields pass through unchanged, so the caller drives the send-code and verify
                    // steps across repeated Connect calls.
                    var connectInfo = new ClientConnectInput()
                    {
                        Username = input.Username,
                        Password = input.Password,
                        CustomerID = input.CustomerID,
                        EnforceRemoteAddress = false,
                        TwoFactorCompletedStamp = input.TwoFactorCompletedStamp,
                        TwoFactorSendCodeOption = input.TwoFactorSendCodeOption,
                        TwoFactorVerificationCode = input.TwoFactorVerificationCode,
                        TwoFactorAction = input.TwoFactorAction,
                    };

                    var output = CloudService.Connect(connectInfo);

                    // Connected, Maintenance and Offline are each tested against the one result
                    // value, so at most one of them is true for a given reply.
                    ret.Connected = output.Result == CloudResult.Success;
                    ret.Message = output.Message;
                    ret.Maintenance = output.Result == CloudResult.MaintenanceMode;
                    ret.Offline = output.Result == CloudResult.OfflineMode;

                    // SecondFactorAppRequired gives the state string SEND_CODE, and
                    // TwoFactorViaSmsEnabled tells the caller whether SMS is one of the ways the
                    // code can be sent.
                    if (output.Result == CloudResult.SecondFactorAppRequired)
                    {
                        ret.TwoFactorVerificationRequired = true;
                        ret.TwoFactorState = "SEND_CODE";
                        ret.Message = output.Message;
                        ret.TwoFactorViaSmsEnabled = output.TwoFactorViaSmsEnabled;
                    }

                    // Both results keep TwoFactorVerificationRequired set but lead to different
                    // state strings: AttemptExceeded maps to VERIFY and BadVerificationCode maps
                    // to VERIFY_ERROR.
                    if (output.Result == CloudResult.AttemptExceeded || output.Result == CloudResult.BadVerificationCode)
                    {
                        ret.TwoFactorVerificationRequired = true;
                        ret.TwoFactorState = output.Result == CloudResult.AttemptExceeded ? "VERIFY" : "VERIFY_ERROR";
                        ret.TwoFactorViaSmsEnabled = output.TwoFactorViaSmsEnabled;
                        ret.Message = output.Message;
                    }

                    // When the login covers several customers, the options are copied into an
                    // array of the same length, with NumCustomers equal to its size. For example,
                    // three options give NumCustomers 3 and entries Customers[0] to Customers[2].
                    // A chosen CustomerID can then be sent in a later ConnectInput.
                    if (output.Result == CloudResult.MultipleCustomers)
                    {
                        ret.MultipleCustomers = true;
                        ret.NumCustomers = output.CustomerOptions.Count;
                        ret.Customers = new CloudCustomerItem[output.CustomerOptions.Count];
                        for (int i = 0; i < ret.NumCustomers; i++)
                        {
                            ret.Customers[i] = new CloudCustomerItem()
                            {
                                CustomerID = output.CustomerOptions[i].CustomerID,
                                CustomerName = output.CustomerOptions[i].CustomerName
                            };
                        }
                    }

                    // The completed stamp is copied on every reply, not only after two-factor
                    // steps, so the caller can send it back in its next ConnectInput.
                    ret.TwoFactorCompletedStamp = output.TwoFactorCompletedStamp;
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.Connect");
            }
            return ret;
        }

        /// <summary>
        /// Ends the account connection. Failures are only raised as an event, so the caller cannot
        /// tell from the return value whether it worked.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                using (PleaseWaitPopup.Create())
                {
                    CloudService.Disconnect();
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.Disconnect");
            }
        }

        /// <summary>
        /// Reports whether the application is signed in. When the client is offline and saved
        /// application info exists, the answer is built locally as OfflineMode with no network
        /// call. In every other case, including offline with no saved info, the service is asked.
        /// </summary>
        public ApplicationConnectionStatus GetApplicationConnectionStatus()
        {
            ApplicationConnectionStatus ret = new ApplicationConnectionStatus()
            {
                Connected = false,
                DisplayName = string.Empty,
                Username = string.Empty,
            };

            bool doOnlineCheck = true;

            try
            {
                using (PleaseWaitPopup.Create())
                {
                    ValidateApplicationConnectionOutput output = null;

                    if (BrightPayCloudClient.Offline)
                    {
                        var cloudAppInfo = CloudApplicationInfo.Load();
                        if (cloudAppInfo != null)
                        {
                            output = new ValidateApplicationConnectionOutput()
                            {
                                Result = CloudResult.OfflineMode,
                                UserName = cloudAppInfo.Username,
                                DisplayName = cloudAppInfo.UserDisplayName
                            };
                            // doOnlineCheck is cleared only when a local answer was built, so
                            // offline without saved info still falls through to the service call
                            // below.
                            doOnlineCheck = false;
                        }
                    }

                    if (doOnlineCheck) output = CloudService.ValidateApplicationConnection();

                    // The locally built OfflineMode output sets no Message, so the message is
                    // whatever that property defaults to. Connected is true for both Success and
                    // OfflineMode.
                    ret.Message = output.Message;
                    ret.Connected = (output.Result == CloudResult.Success || output.Result == CloudResult.OfflineMode);
                    ret.Maintenance = output.Result == CloudResult.MaintenanceMode;
                    ret.Username = output.UserName;
                    ret.Offline = output.Result == CloudResult.OfflineMode;
                    // GetEnvironmentName caches its answer, so only the first call here costs a
                    // host lookup.
                    ret.EnvironmentName = GetEnvironmentName();
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.GetApplicationConnectionStatus");
            }
            return ret;
        }

        /// <summary>
        /// Static link between BeginSignin and CompleteSignin. It is shared by every instance, so
        /// only one browser sign-in can be pending per process. It is not cleared after completion,
        /// so CompleteSignin can run again with the same token until the next BeginSignin.
        /// </summary>
        private static string completionToken = null;

        /// <summary>
        /// Starts browser sign-in: it asks the service for a sign-in URL and a completion token,
        /// keeps the token, and hands the URL to Process.Start.
        /// </summary>
        public BeginSigninOutput BeginSignin()
        {
            var ret = new BeginSigninOutput();

            // Cleared before anything else, so a failed or throwing request leaves no token from
            // an earlier attempt, and CompleteSignin then reports that no sign-in is in progress.
            completionToken = null;

            try
            {
                using (PleaseWaitPopup.Create())
                {
                    var output = CloudService.RequestBrowserSigninUrl();

                    if (output.Result == CloudResult.Success)
                    {
                        completionToken = output.CompletionToken;
                        // The token was stored first, so it stays in place even if opening the URL
                        // throws. In that case the catch still reports failure.
                        Process.Start(output.SigninUrl);
                        ret.Success = true;
                    }
                    else
                    {
                        ret.Success = false;
                        ret.Message = "Failed to initiate Connect sign-in.";
                    }
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.BeginSignin");
                ret.Success = false;
                ret.Message = "Failed to initiate Connect sign-in.";
            }

            return ret;
        }

        /// <summary>
        /// Finishes the browser flow with the stored token. Success needs both the service
        /// accepting the token and a follow-up GetApplicationConnectionStatus reporting Connected.
        /// If the service accepts the token but the status check fails, the generic failure message
        /// is returned.
        /// </summary>
        public CompleteSigninOutput CompleteSignin()
        {
            var ret = new CompleteSigninOutput();
            string failureMessage = "Failed to complete Connect sign-in.";
            try
            {
                using (PleaseWaitPopup.Create())
                {
                    if (!string.IsNullOrWhiteSpace(completionToken))
                    {
                        var output = CloudService.CompleteBrowserSignin(completionToken);

                        if (output.Result == CloudResult.Success)
                        {
                            // This nested call opens its own PleaseWaitPopup while the one created
                            // above is still open.
                            var appStatus = GetApplicationConnectionStatus();
                            if(appStatus.Connected)
                            {
                                ret.Success = true;
                            }
                            else
                            {
                                ret.Success = false;
                                ret.Message = failureMessage;
                            }
                        }
                        else
                        {
                            ret.Success = false;
                            ret.Message = output.Message;
                        }
                    }
                    else
                    {
                        ret.Success = false;
                        ret.Message = "No sign-in in progress.";
                    }
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.CompleteSignin");
                ret.Success = false;
                ret.Message = failureMessage;
            }

            return ret;
        }

        /// <summary>
        /// Lists the payrolls on the account together with the employer slot counts. Offline
        /// returns the empty defaults at once, and a failed list call leaves them too. A failed
        /// slot query keeps the list but leaves every slot count at zero.
        /// </summary>
        public GetCloudPayrollsOutput GetCloudPayrolls()
        {
            var ret = new GetCloudPayrollsOutput()
            {
                NumPayrolls = 0,
                Payrolls = new CloudPayrollItem[0],
                TotalSlots = 0,
                UsedSlots = 0,
                AvailableSlots = 0,
            };

            try
            {
                if (BrightPayCloudClient.Offline) return ret;

                using (PleaseWaitPopup.Create())
                {
                    var output = CloudService.GetPayrollList();

                    if (output.Result == CloudResult.Success)
                    {
                        // Each server payroll becomes a CloudPayrollItem. IsOpenable needs the
                        // payroll year to equal the one year checked here and the client
                        // application string to match exactly. A payroll from another year or
                        // application is still listed, but marked as not openable.
                        ret.Payrolls = output.Payrolls.Select(x => new CloudPayrollItem()
                        {
                            CloudID = x.CloudID,
                            PayrollName = x.PayrollName,
                            EmployerRegistrationNumber = x.EmployerRegistrationNumber,
                            IsConfidential = x.IsConfidential,
                            IsOpenable = x.Year == 2026 
                                && x.ClientApplication == "belvovan-payroll-manager",
                        }).ToArray();

                        ret.NumPayrolls = ret.Payrolls.Length;

                        var slotsOutput = CloudService.QueryAvailableEmployerSlots();

                        if (slotsOutput.Result == CloudResult.Success)
                        {
                            ret.TotalSlots = slotsOutput.TotalSlots;
                            ret.AvailableSlots = slotsOutput.AvailableSlots;
                            // UsedSlots is derived rather than read: TotalSlots 10 with
                            // AvailableSlots 3 gives UsedSlots 7.
                            ret.UsedSlots = ret.TotalSlots - ret.AvailableSlots;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.GetCloudPayrolls");
            }
            return ret;
        }

        /// <summary>
        /// Links a local payroll to the cloud and asks the service to create it if it is missing.
        /// The jurisdiction code is fixed, and the local data path is sent as DbPath.
        /// </summary>
        public ConnectPayrollOutput ConnectPayroll(ConnectPayrollInput input)
        {
            var ret = new ConnectPayrollOutput()
            {
                Connected = false,
                CloudPayrollID = string.Empty,
                Maintenance = false,
                Message = string.Empty,
            };
            try
            {
                using (PleaseWaitPopup.Create())
                {
                    var output = CloudService.ConnectPayroll(new ClientConnectToPayrollInput()
                    {
                        JurisdictionCode = "IE",
                        PayrollName = input.PayrollName,
                        EmployerRegistrationNumber = input.EmployerRegistrationNumber,
                        DbPath = input.DataPath,
                        CreateIfNotExist = true,
                        OrderCode = input.OrderCode,
                        IsConfidentialEmployer = input.IsConfidentialEmployer,
                    });
                    
                    // A null reply leaves the defaults, with Connected false and an empty
                    // CloudPayrollID. ResultCode exposes the raw CloudResult as an integer for
                    // results that have no flag of their own. EmployerAlreadyExists carries the
                    // service's ExistingPayroll answer.
                    if(output != null)
                    {
                        ret.CloudPayrollID = output.CloudPayrollID;
                        ret.Connected = output.Result == CloudResult.Success;
                        ret.Maintenance = output.Result == CloudResult.MaintenanceMode;
                        ret.Message = output.Message;
                        ret.ResultCode = (int)output.Result;
                        ret.Offline = output.Result == CloudResult.OfflineMode;
                        ret.EmployerAlreadyExists = output.ExistingPayroll;
                    }
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.ConnectPayroll");
            }
            return ret;
        }

        /// <summary>
        /// Closes the local edit session first, which deletes this payroll's session file and
        /// cached update result, then asks the service to disconnect. The method returns nothing,
        /// so failures show only through the exception event.
        /// </summary>
        public void DisconnectPayroll(DisconnectPayrollInput input)
        {
            ClientDisconnectPayrollOutput output = null;
            try
            {

                // ClosePayrollEditSession shows its own popup, so the two popups appear one after
                // the other rather than nested.
                ClosePayrollEditSession(new CloseTpmPayrollEditSessionInput()
                {
                    CloudPayrollID = input.CloudPayrollID,
                });

                using (PleaseWaitPopup.Create())
                {
                    output = CloudService.DisconnectPayroll(new ClientDisconnectPayrollInput()
                    {
                        CloudPayrollID = input.CloudPayrollID,
                    });
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.DisconnectPayroll");
            }
        }

        /// <summary>
        /// Checks one cloud payroll's link. The default output is what the caller gets back if an
        /// exception is thrown.
        /// </summary>
        public PayrollConnectionStatus GetPayrollConnectionStatus(GetPayrollConnectionStatusInput input)
        {
            var ret = new PayrollConnectionStatus()
            {
                Connected = false,
                Maintenance = false,
                Message = string.Empty,
                LastSyncTime = string.Empty,
            };

            try
            {
                // When offline and local info exists for this payroll, a new status is returned
                // with Connected and Offline true and LastSyncTime set to the text offline.
                // Message and Maintenance are left at the type's defaults. Offline without local
                // info falls through to the online check.
                if (BrightPayCloudClient.Offline)
                {
                    var payrollInfo = CloudService.GetCloudPayrollInfo(input.CloudPayrollID);
                    if (payrollInfo != null)
                    {
                        return new PayrollConnectionStatus()
                        {
                            Connected = true,
                            Offline = true,
                            LastSyncTime = "offline"
                        };
                    }
                }

                using (PleaseWaitPopup.Create())
                {
                    // DbPath is sent empty, so only the cloud payroll ID identifies the payroll in
                    // this check.
                    var output = CloudService.ValidatePayrollConnection(new ClientValidatePayrollConnectionInput()
                    {
                        CloudPayrollID = input.CloudPayrollID,
                        DbPath = string.Empty,
                    });

                    // NullDate means no sync time came back. Only a real time is converted to
                    // local time and formatted; otherwise LastSyncTime stays empty.
                    if (output.LastSyncTime != DateTimeService.NullDate) ret.LastSyncTime = output.LastSyncTime.ToLocalTime().ToString();

                    ret.Message = output.Message;
                    ret.Connected = (output.Result == CloudResult.Success || output.Result == CloudResult.OfflineMode);
                    ret.Maintenance = output.Result == CloudResult.MaintenanceMode;
                    ret.Offline = output.Result == CloudResult.OfflineMode;
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.GetPayrollConnectionStatus");
            }
            return ret;
        }
        
        /// <summary>
        /// Uploads the export XML together with the backup file for one payroll. Offline and
        /// missing files return early with a message. Otherwise the payroll's edit session, if
        /// there is one, supplies the session ID and receives the new version ID after a successful
        /// upload.
        /// </summary>
        public SaveTpmPayrollToCloudOutput SaveTpmPayrollToCloud(SaveTpmPayrollToCloudInput input)
        {
            var ret = new SaveTpmPayrollToCloudOutput()
            {
                Saved = false,
                Message = string.Empty,
                LastSyncTime = string.Empty,
                Maintenance = false,
            };
            
            try
            {
                // The offline reply is a new object, so LastSyncTime and Maintenance take the
                // type's defaults rather than the values set above.
                if (BrightPayCloudClient.Offline) return new SaveTpmPayrollToCloudOutput()
                {
                    Saved = false,
                    Message = "Employer data has not been saved to Connect - the connection is offline.",
                };

                // Both files are checked before any network work. The first missing one is named
                // in the message, and no upload is attempted.
                if (!FileService.FileExists(input.BelvovanExportXmlFile))
                {
                    ret.Message = "Cannot find the file " + input.BelvovanExportXmlFile;
                    return ret;
                }

                if (!FileService.FileExists(input.BelvovanBackupFile))
                {
                    ret.Message = "Cannot find the file " + input.BelvovanBackupFile;
                    return ret;
                }

                EditSessionData editSession = null;
                string sessionID = string.Empty;
                // With no session file, sessionID stays empty and the upload is sent without a
                // session.
                editSession = getEditSession(input.CloudPayrollID);
                if (editSession != null)
                {
                    // An offline session is first reopened on the server.
                    // tryConvertToOnlineSession changes only this in-memory copy, and that copy is
                    // written back only in the branch after a successful upload.
                    if (editSession.State == PayrollEditSessionStateEnum.Offline)
                    {
                        tryConvertToOnlineSession(editSession);
                    }
                    sessionID = editSession.SessionID;
                }

                
                using (PleaseWaitPopup.Create())
                {
                    // Force is always true here. The export XML is sent as the main file, and the
                    // backup is sent as an additional file relative to BaseDirectoryForBackupFile.
                    var output = CloudService.SavePayrollToCloud(new SavePayrollToCloudInput()
                    {
                        CloudPayrollID = input.CloudPayrollID,
                        SessionID = sessionID,
                        ExportXmlFile = input.BelvovanExportXmlFile,
                        AdditionalFiles = new List<string>() { input.BelvovanBackupFile },
                        AdditionalFilesBaseDirectory = input.BaseDirectoryForBackupFile,
                        Force = true,
                        EmployerName = input.EmployerName,
                        EmployerRegistrationNumber = input.EmployerRegistrationNumber,
                        YearEnding = input.YearEnding,
                        ApplicationVersion = input.Version,
                        EmployeeCounts = input.EmployeeCounts,
                    });

                    // PartialSuccess also counts as saved, so Saved being true does not mean every
                    // part was accepted. Message carries the service's detail in either case.
                    ret.Saved = (output.Result == CloudResult.Success || output.Result == CloudResult.PartialSuccess);
                    ret.Maintenance = output.Result == CloudResult.MaintenanceMode;
                    ret.Message = output.Message;

                    if (output.LastSyncTime != DateTimeService.NullDate) ret.LastSyncTime = output.LastSyncTime.ToLocalTime().ToString();

                    // Storing ClientSyncID as the session's VersionID keeps the local session in
                    // step with the version just uploaded. continueWithExistingLocalSessionFile
                    // later compares this value with the caller's ClientSyncID to decide whether
                    // the session can be reused.
                    if (ret.Saved && editSession != null)
                    {
                        editSession.VersionID = output.ClientSyncID;
                        EditSessionData.SaveEditSession(editSession);
                    }
                }                
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.SaveTpmPayrollToCloud");
                // An exception replaces any service message with this fixed one. Saved keeps
                // whatever value it had before the throw.
                ret.Message = "Failed to save employer data to the cloud";
            }
            return ret;
        }

        /// <summary>
        /// Lists the stored versions of a payroll, or only the latest when LastVersionOnly is set.
        /// Offline returns an empty list. The popup covers the whole method, including that early
        /// return.
        /// </summary>
        public GetPayrollVersionsOutput GetPayrollVersions(GetPayrollVersionsInput input)
        {
            var ret = new GetPayrollVersionsOutput();
            ret.Versions = new List<PayrollVersionItem>();

            using (PleaseWaitPopup.Create())
            {
                if (BrightPayCloudClient.Offline) return new GetPayrollVersionsOutput()
                {
                    Versions = new List<PayrollVersionItem>(),
                };

                try
                {
                    var output = CloudService.GetPayrollVersions(new ClientGetPayrollVersionsInput()
                    {
                        CloudPayrollID = input.CloudPayrollID,
                        LastVersionOnly = input.LastVersionOnly,
                    });

                    // Versions are appended one at a time, so an exception part-way through leaves
                    // the items already converted in the list. Each timestamp is converted to
                    // local time and formatted as text.
                    foreach (var item in output.Versions)
                    {
                        ret.Versions.Add(new PayrollVersionItem()
                        {
                            VersionID = item.VersionID,
                            Timestamp = DateTimeService.FormatDateTime(item.Timestamp.ToLocalTime()),
                            ComputerName = item.ComputerName,
                            RemoteAddress = item.RemoteAddress,
                            UserDisplayName = item.UserDisplayName,
                            UserName = item.Username,
                            ClientSyncID = item.ClientSyncID,
                            FinalisedTo = item.FinalisedTo,
                        });
                    }
                }
                catch (Exception ex)
                {
                    CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.DisconnectPayroll");
                }
            }
            return ret;
        }
        /// <summary>
        /// Downloads one stored version and writes it into RestoreToFolder. Restored and
        /// Maintenance come from the reply even when no file is written.
        /// </summary>
        public RestorePayrollOutput RestorePayroll(RestorePayrollInput input)
        {
            var ret = new RestorePayrollOutput()
            {
                Restored = false,
                Maintenance = false,
                Message = string.Empty,
                RestoredFilePath = string.Empty,
            };
            try
            {

                using (PleaseWaitPopup.Create())
                {
                    var output = CloudService.DownloadPayroll(new ClientDownloadPayrollInput()
                    {
                        CloudPayrollID = input.CloudPayrollID,
                        PayrollDataFileID = input.VersionID,
                    });
                    ret.Message = output.Message;
                    ret.Restored = output.Result == CloudResult.Success;
                    ret.Maintenance = output.Result == CloudResult.MaintenanceMode;

                    if (output.Result == CloudResult.Success)
                    {
                        // Only the file-name part of the server's backup name is kept, so the file
                        // always lands directly in RestoreToFolder. For example, folder R and
                        // backup name dir\payroll.bak give R\payroll.bak.
                        var restoredFilePath = string.Format("{0}\\{1}", input.RestoreToFolder, System.IO.Path.GetFileName(output.BackupFilename));
                        // The folder is created if needed, and any existing file with that name is
                        // removed before the downloaded bytes are written. RestoredFilePath is set
                        // only after the write returns.
                        FileService.CreateFolderForFilePath(restoredFilePath);
                        if (System.IO.File.Exists(restoredFilePath))
                        {
                            System.IO.File.Delete(restoredFilePath);
                        }
                        System.IO.File.WriteAllBytes(restoredFilePath, output.PayrollData);
                        ret.RestoredFilePath = restoredFilePath;
                    }
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.RestorePayroll");
            }
            return ret;
        }

        /// <summary>
        /// Returns the VersionID of the first entry from a last-version-only query, or an empty
        /// string when there is none. Offline it is always empty, because GetPayrollVersions then
        /// returns an empty list.
        /// </summary>
        private string getMostRecentVersionID(string cloudPayrollID)
        {
            string ret = string.Empty;

            var versions = GetPayrollVersions(new GetPayrollVersionsInput()
            {
                LastVersionOnly = true,
                CloudPayrollID = cloudPayrollID,
            });

            if (versions.Versions.Count > 0)
            {
                ret = versions.Versions[0].VersionID;
            }

            return ret;
        }

        /// <summary>
        /// Sends employer details and the export XML path to start a demo payroll and returns its
        /// URL. On an exception the output keeps its defaults.
        /// </summary>
        public LaunchDemoOutput LaunchDemo(LaunchDemoInput input)
        {
            var ret = new LaunchDemoOutput();
            try
            {
                using (PleaseWaitPopup.Create())
                {
                    var launchDemoInput = new LaunchDemoPayrollInput()
                    {
                        EmployerName = input.EmployerName,
                        EmployerRegistrationNumber = input.EmployerRegistrationNumber,
                        BelvovanExportXml = input.BelvovanExportXmlFile,
                        YearEnding = input.YearEnding,
                        ApplicationVersion = input.Version,
                    };
                    var output = CloudService.LaunchDemoPayroll(launchDemoInput);

                    ret.Success = output.Result == CloudResult.Success;
                    ret.Maintenance = output.Result == CloudResult.MaintenanceMode;
                    ret.Message = output.Message;
                    ret.DemoPayrollUrl = output.DemoPayrollUrl;
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.LaunchDemoPayroll");
            }
            return ret;
        }

        /// <summary>
        /// Asks for a management URL for one cloud payroll. Success, maintenance and message come
        /// straight from the reply.
        /// </summary>
        public GetManageUrlOutput GetManageUrl(GetManageUrlInput input)
        {
            var ret = new GetManageUrlOutput();
            try
            {
                using (PleaseWaitPopup.Create())
                {
                    var output = CloudService.GetManageUrl(new ClientGetManageAccountUrlInput()
                    {
                        PayrollID = input.CloudPayrollID,
                    });

                    ret.Success = output.Result == CloudResult.Success;
                    ret.Maintenance = output.Result == CloudResult.MaintenanceMode;
                    ret.Message = output.Message;
                    ret.ManageUrl = output.ManagePayrollUrl;
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.GetManageUrl");
            }
            return ret;
        }

        /// <summary>
        /// Sends a support request, with an optional attached file, and always returns a message
        /// when it does not succeed.
        /// </summary>
        public CreateTpmSupportRequestOutput CreateSupportRequest(CreateTpmSupportRequestInput input)
        {
            var ret = new CreateTpmSupportRequestOutput();

            try
            {               
                // The attachment is read once and the bytes thrown away, only to learn early
                // whether the file can be opened. If it cannot, the fixed message is returned
                // without contacting the service.
                if (!string.IsNullOrWhiteSpace(input.Attachment))
                {
                    try
                    {
                        FileService.ReadAllBytes(input.Attachment);
                    }
                    catch
                    {
                        ret.Message = "Unable read the attached file.  It may be open in another application.";
                        return ret;
                    }
                }
                using (PleaseWaitPopup.Create())
                {                   
                    var output = CloudService.CreateSupportRequest(new CreateSupportRequestInput()
                    {
                        Attachment = input.Attachment,
                        Company = input.Company,
                        ContactName = input.ContactName,
                        Email = input.Email,
                        EmployerFile = input.EmployerFile,
                        LicenseType = input.LicenseType,
                        Message = input.Message,
                        Phone = input.Phone,
                        Reference = input.Reference,
                        ApplicationVersion=input.ApplicationVersion
                    });

                    // Only Success sets Success. The service's message is not copied, so a failed
                    // reply reaches the caller as the unknown-error text below.
                    ret.Success = output.Result == CloudResult.Success;
                }
            }
            catch (Exception ex)
            {
                // The exception's own message is passed on to the caller.
                ret.Message = ex.Message;
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.CreateSupportRequest");
            }

            // Makes sure every failure path ends with a non-blank message, whatever left it empty.
            if(!ret.Success && string.IsNullOrWhiteSpace(ret.Message))
            {
                ret.Message = "An unknown error has occurred.";
            }

            return ret;
        }

        /// <summary>
        /// Asks whether the licence key and employer registration number qualify for onboarding. No
        /// popup is shown, and an exception leaves IsEligible at its default.
        /// </summary>
        public QueryOnboardingEligibilityOutput QueryOnboardingEligibility(QueryOnboardingEligibilityInput input)
        {
            var ret = new QueryOnboardingEligibilityOutput();
            
            try
            {
                var output = CloudService.QueryOnboardingEligibility(new ClientQueryOnboardingEligibilityInput()
                {
                    LicenseKey = input.LicenseKey,
                    EmployerRegistrationNumber = input.EmployerRegistrationNumber,
                });

                ret.IsEligible = output.IsEligible;
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.QueryOnboardingEligibility");
            }

            return ret;
        }

        /// <summary>
        /// Starts subscription setup from the user's details. A bad registration number or year
        /// ending sets InvalidInput, a setup that cannot go ahead sets SetupNotPossible, and any
        /// other failure carries only the service message.
        /// </summary>
        public BeginSetupSubscriptionOutput BeginSetupSubscription(SetupSubscriptionInput input)
        {
            var ret = new BeginSetupSubscriptionOutput();

            try
            {
                var output = CloudService.BeginSetupSubscription(new ClientSetupSubscriptionInput()
                {
                    CompanyName = input.CompanyName,
                    EmailAddress = input.EmailAddress,
                    EmployerRegistrationNumber = input.EmployerRegistrationNumber,
                    FirstName = input.FirstName,
                    LastName = input.LastName,
                    LicenseKey = input.LicenseKey,
                    Password = input.Password,
                    YearEnding = input.YearEnding,
                });

                if(output.Result == CloudResult.Success)
                {
                    ret.Success = true;
                }
                else if(output.Result == CloudResult.InvalidEmployerRegistrationNumberOrYearEnding)
                {
                    ret.InvalidInput = true;
                    ret.Message = output.Message;
                }
                else if (output.Result == CloudResult.SetupSubscriptionNotPossible)
                {
                    ret.SetupNotPossible = true;
                    ret.Message = output.Message;
                }
                else
                {
                    ret.Message = output.Message;
                }
            }
            catch (Exception ex)
            {
                // The exception message becomes the reply message, so the unknown-error fallback
                // below applies only if that message is blank too.
                ret.Message = ex.Message; 
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.BeginSetupSubscription");
            }

            if (!ret.Success && string.IsNullOrWhiteSpace(ret.Message))
            {
                ret.Message = "An unknown error has occurred.";
            }

            return ret;
        }

        /// <summary>
        /// Completes setup with the same input shape as BeginSetupSubscription. UserNotFound gets
        /// its own flag; every other failure just carries the service message.
        /// </summary>
        public EndSetupSubscriptionOutput EndSetupSubscription(SetupSubscriptionInput input)
        {
            var ret = new EndSetupSubscriptionOutput();

            try
            {
                var output = CloudService.EndSetupSubscription(new ClientSetupSubscriptionInput()
                {
                    CompanyName = input.CompanyName,
                    EmailAddress = input.EmailAddress,
                    EmployerRegistrationNumber = input.EmployerRegistrationNumber,
                    FirstName = input.FirstName,
                    LastName = input.LastName,
                    LicenseKey = input.LicenseKey,
                    Password = input.Password,
                    YearEnding = input.YearEnding,
                });

                if (output.Result == CloudResult.Success)
                {
                    ret.Success = true;
                }
                else if (output.Result == CloudResult.UserNotFound)
                {
                    ret.UserNotFound = true;
                    ret.Message = output.Message;
                }
                else
                {
                    ret.Message = output.Message;
                }

            }
            catch (Exception ex)
            {
                ret.Message = ex.Message;
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.EndSetupSubscription");
            }

            if (!ret.Success && string.IsNullOrWhiteSpace(ret.Message))
            {
                ret.Message = "An unknown error has occurred.";
            }

            return ret;
        }

        /// <summary>
        /// Looks up confidentiality through the full payroll list. When offline, or when the list
        /// cannot be fetched, IsConfidential keeps its default.
        /// </summary>
        public QueryIsConfidentialEmployerOutput QueryIsConfidentialEmployer(QueryIsConfidentialEmployerInput input)
        {
            var ret = new QueryIsConfidentialEmployerOutput();
            try
            {
                var payrolls = GetCloudPayrolls();
                foreach (var payroll in payrolls.Payrolls)
                {
                    // Both the registration number and the payroll name must match under
                    // TextService.StringsEqualNoSpaces. The first matching payroll decides, and
                    // the loop stops there.
                    if (
                        TextService.StringsEqualNoSpaces(payroll.EmployerRegistrationNumber, input.EmployerRegistrationNumber) &&
                        TextService.StringsEqualNoSpaces(payroll.PayrollName, input.EmployerName)
                        )
                    {
                        ret.IsConfidential = payroll.IsConfidential;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.IsConfidentialEmployer");
            }
            return ret;
        }

        /// <summary>
        /// Claims the edit session for a payroll. A local session file that is still usable
        /// short-cuts to Success without opening a new one. Otherwise the service decides, and only
        /// Success and OfflineMode write a new session file. Any other result, or an exception,
        /// returns Failure.
        /// </summary>
        public OpenTpmPayrollEditSessionOutput OpenPayrollEditSession(OpenTpmPayrollEditSessionInput input)
        {
            var ret = new OpenTpmPayrollEditSessionOutput()
            {
                Result = vbPayrollEditSessionResultEnum.Failure,
            };
            // Clear any prior update session result for this payroll.
            clearUpdateSessionResult(input.CloudPayrollID);

            // Avoid processes having to reconnect to an existing session they already have
            if (continueWithExistingLocalSessionFile(input.CloudPayrollID, input.ClientSyncID))
            {
                // Reuse needs a Valid local session for the same version whose immediate update
                // succeeded or found no network; see continueWithExistingLocalSessionFile.
                ret.Result = vbPayrollEditSessionResultEnum.Success;
                return ret;
            }

            using (PleaseWaitPopup.Create())
            {
                try
                {
                    // ForceSession and SuppressVersionCheck are passed straight through to the
                    // service.
                    var output = CloudService.OpenPayrollEditSession(new ClientOpenPayrollEditSessionInput()
                    {
                        CloudPayrollID = input.CloudPayrollID,
                        ClientSyncID = input.ClientSyncID,
                        ForceSession = input.ForceSession,
                        SuppressVersionCheck = input.SuppressVersionCheck,
                    });

                    if (output.Result == CloudResult.Success)
                    {
                        // input.ClientSyncID is overwritten with the latest version's ID, and
                        // AddSession stores that value as the session's VersionID. A later reuse
                        // check therefore compares against the latest version rather than the one
                        // the caller supplied.
                        if (input.SuppressVersionCheck)
                        {
                            // the version check was suppressed, so just create a session using the latest version
                            input.ClientSyncID = getMostRecentVersionID(input.CloudPayrollID);
                        }
                        // The server's session ID goes into the new file. A background update is
                        // queued right away, so a result can be cached without waiting for the
                        // next timer-driven update.
                        AddSession(input, output.CurrentSessionInfo.SessionID);
                        ret.Result = vbPayrollEditSessionResultEnum.Success;

                        // start updating in the background to save waiting for the next update interval
                        updatePayrollEditSessionInBackground(new UpdateTpmPayrollEditSessionInput()
                        {
                            CloudPayrollID = input.CloudPayrollID,
                        });
                    }
                    else if (output.Result == CloudResult.PayrollEditSessionInProgress)
                    {
                        // Another session holds the payroll, so its details are returned with the
                        // result.
                        ret.Result = vbPayrollEditSessionResultEnum.PayrollEditSessionInProgress;
                        ret.CurrentSessionInfo = new TpmPayrollEditSessionInfo(output.CurrentSessionInfo);
                    }
                    else if (output.Result == CloudResult.BadVersion)
                    {
                        // The local copy is older than the cloud's current version. That version's
                        // details are converted in the same way GetPayrollVersions converts its
                        // items.
                        ret.Result = vbPayrollEditSessionResultEnum.LocalPayrollVersionOutOfDate;
                        ret.CurrentVersionInfo = new PayrollVersionItem()
                        {
                            VersionID = output.CurrentVersionInfo.VersionID,
                            Timestamp = DateTimeService.FormatDateTime(output.CurrentVersionInfo.Timestamp.ToLocalTime()),
                            ComputerName = output.CurrentVersionInfo.ComputerName,
                            RemoteAddress = output.CurrentVersionInfo.RemoteAddress,
                            UserDisplayName = output.CurrentVersionInfo.UserDisplayName,
                            UserName = output.CurrentVersionInfo.Username,
                            ClientSyncID = output.CurrentVersionInfo.ClientSyncID,
                            FinalisedTo = output.CurrentVersionInfo.FinalisedTo,
                        };
                    }
                    else if(output.Result == CloudResult.OfflineMode)
                    {
                        // With the service unreachable, a local offline session is created under a
                        // new GUID. Later updates and saves try to turn it into an online session.
                        AddSession(input, string.Empty, true);
                        ret.Result = vbPayrollEditSessionResultEnum.Success;
                        ret.OfflineSessionCreated = true;
                    }
                }
                catch (Exception ex)
                {
                    CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.OpenTpmPayrollEditSession");
                }
            }
            return ret;
        }

        /// <summary>
        /// Any session file that is not reused is deleted here, so when this returns false the
        /// caller starts with no session file for the payroll.
        /// </summary>
        private bool continueWithExistingLocalSessionFile(string cloudPayrollID, string versionID)
        {
            /* this function will check if there is a local session file
             * if there is then it checks if it's valid for the current state,
             * - online
             * - has not been forcibly closed
             * - using the same (i.e. most recent at the time of opening) version
             */
            bool ret = false;
            
            EditSessionData session = EditSessionData.LoadEditSession(cloudPayrollID);

            if (session != null)
            {
                // Offline and forcibly closed sessions are never reused, even for the same
                // version, and a session stored for another version is dropped. For example,
                // stored VersionID v1 with a caller ClientSyncID of v2 gives false.
                if (
                    session.State == PayrollEditSessionStateEnum.Offline ||
                    session.State == PayrollEditSessionStateEnum.SessionForciblyClosed
                    )
                {
                    ret = false;
                }
                else if (session.VersionID != versionID)
                {
                    ret = false;
                }
                else if (session.State == PayrollEditSessionStateEnum.Valid)
                {
                    // Only a Valid session for the same version gets here. The immediate update
                    // confirms the session with the server and refreshes its file, and a missing
                    // network still counts as reusable.
                    var output = updatePayrollEditSession_Internal(new UpdateTpmPayrollEditSessionInput()
                    {
                        CloudPayrollID = cloudPayrollID,
                    });

                    if ((int)output.Result == (int)PayrollEditSessionResultEnum.Success || output.Result == vbPayrollEditSessionResultEnum.NoNetworkConnection) ret = true;
                }

                if (!ret) EditSessionData.DeleteEditSession(cloudPayrollID);
            }

            return ret;
        }

        /// <summary>
        /// Writes a new session file for the payroll, replacing any existing one. An empty session
        /// ID, as in the offline case, is replaced by a new GUID, so every file has an ID.
        /// StartTime is the current UTC time, and LastModifiedTime starts at NullDate so the first
        /// folder scan sets it.
        /// </summary>
        private void AddSession(OpenTpmPayrollEditSessionInput input, string _sessionID, bool offline = false)
        {
            string sessionID = string.IsNullOrEmpty(_sessionID) ? IdentityService.NewGuidIdentity : _sessionID;
            var session = new EditSessionData()
            {
                CloudPayrollID = input.CloudPayrollID,
                FolderPath = input.FolderPath,
                State = offline ? PayrollEditSessionStateEnum.Offline : PayrollEditSessionStateEnum.Valid,
                StartTime = DateTimeService.CurrentTimeUTC,
                LastModifiedTime = DateTimeService.NullDate,
                SessionID = sessionID,
                VersionID = input.ClientSyncID,
            };

            // The old file is deleted before XmlService writes the new one at the path
            // EditSessionData gives.
            FileService.DeleteFile(session.FilePath);
            XmlService.SaveObject(session, session.FilePath);
        }

        /// <summary>
        /// Keeps the edit session alive. Timer calls go to the background path and get a cached
        /// answer straight away. Other calls run the update now and get its own result.
        /// </summary>
        public UpdateTpmPayrollEditSessionOutput UpdatePayrollEditSession(UpdateTpmPayrollEditSessionInput input)
        {
            var ret = new UpdateTpmPayrollEditSessionOutput()
            {
                Result = vbPayrollEditSessionResultEnum.Failure,
            };
            try
            {
                if (input.FromTimer)
                {
                    // We want to update in background and return early
                    ret = updatePayrollEditSession_Background(input);
                }
                else
                {
                    ret = updatePayrollEditSession_Internal(input);
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.UpdateTpmPayrollEditSession");
            }
            return ret;
        }

        /// <summary>
        /// The cache is read right after the work is queued, and the queued work is not awaited, so
        /// the returned result can come from an earlier run. With nothing cached, the result is
        /// Success.
        /// </summary>
        private UpdateTpmPayrollEditSessionOutput updatePayrollEditSession_Background(UpdateTpmPayrollEditSessionInput input)
        {
            // This method updates the session in the background, returning the last update result from the cache
            var ret = new UpdateTpmPayrollEditSessionOutput()
            {
                Result = vbPayrollEditSessionResultEnum.Failure,
            };

            try
            {
                updatePayrollEditSessionInBackground(input);
                ret = getUpdateSessionResult(input.CloudPayrollID);
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.UpdateTpmPayrollEditSession");
            }

            return ret;
        }

        /// <summary>
        /// Runs the update on a thread-pool thread and caches its output under the payroll ID.
        /// updatePayrollEditSession_Internal catches its own exceptions, so it always returns an
        /// output to store.
        /// </summary>
        private void updatePayrollEditSessionInBackground(UpdateTpmPayrollEditSessionInput input)
        {
            ThreadPool.QueueUserWorkItem((e) =>
            {
                var output = updatePayrollEditSession_Internal(input);
                storeUpdateSessionResult(input.CloudPayrollID, output);
            });
        }

        /// <summary>
        /// Does one update round trip and writes the session back. If no session file is found, the
        /// first use of the session throws, and the catch leaves the result at Failure with nothing
        /// saved.
        /// </summary>
        private UpdateTpmPayrollEditSessionOutput updatePayrollEditSession_Internal(UpdateTpmPayrollEditSessionInput input)
        {
            var ret = new UpdateTpmPayrollEditSessionOutput()
            {
                Result = vbPayrollEditSessionResultEnum.Failure,
            };
            // This method updates the session immediately
            try
            {
                var session = EditSessionData.LoadEditSession(input.CloudPayrollID);

                // The folder scan runs first, so the service is sent the latest write time of the
                // payroll's files.
                updateLastModifiedTime(session);

                if (session.State == PayrollEditSessionStateEnum.Offline) // if offline try and open online now
                {
                    tryConvertToOnlineSession(session);
                }

                // This is checked after the conversion attempt, so an offline session the server
                // has just rejected is reported as closed in the same call. OtherSessionInfo holds
                // whatever the step that set this state stored, which is nothing after a
                // BadVersion conversion.
                if (session.State == PayrollEditSessionStateEnum.SessionForciblyClosed)
                {
                    ret.Result = vbPayrollEditSessionResultEnum.PayrollEditSessionClosed;
                    ret.CurrentSessionInfo = new TpmPayrollEditSessionInfo(session.OtherSessionInfo);
                }
                else if (session.State != PayrollEditSessionStateEnum.Offline)
                {
                    // Reached for Valid sessions, including one just converted from offline.
                    var output = CloudService.UpdatePayrollEditSession(new ClientUpdatePayrollEditSessionInput()
                    {
                        CloudPayrollID = session.CloudPayrollID,
                        SessionID = session.SessionID,
                        LastModifiedTime = session.LastModifiedTime,
                    });

                    if (output.Result == CloudResult.Success)
                    {
                        ret.Result = vbPayrollEditSessionResultEnum.Success;
                        // WaitingUsers copies each waiting user's username and display name from
                        // the reply.
                        ret.WaitingUsers = output.WaitingUsers
                            .Select(u => new TpmPayrollEditSessionWaitingUserInfo() { Username = u.Username, DisplayName = u.DisplayName }).ToList();
                    }
                    else if (output.Result == CloudResult.PayrollEditSessionClosed)
                    {
                        // The state and the other session's info are saved in the file, so later
                        // updates report the session as closed without asking the server, and a
                        // reuse check deletes the file.
                        session.State = PayrollEditSessionStateEnum.SessionForciblyClosed;
                        session.OtherSessionInfo = output.CurrentSessionInfo;
                        ret.Result = vbPayrollEditSessionResultEnum.PayrollEditSessionClosed;
                        ret.CurrentSessionInfo = new TpmPayrollEditSessionInfo(output.CurrentSessionInfo);
                    }
                    else if (output.Result == CloudResult.OfflineMode)
                    {
                        // Losing the network mid-session counts as success, and the session's
                        // state is left unchanged for the next attempt.
                        ret.Result = vbPayrollEditSessionResultEnum.Success;
                    }
                }
                else
                {
                    // A session that is still offline after the conversion attempt also counts as
                    // success.
                    ret.Result = vbPayrollEditSessionResultEnum.Success;
                }
                // Saved on every path that reaches here, including results left at Failure.
                EditSessionData.SaveEditSession(session);
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.updatePayrollEditSession_Internal");
            }

            return ret;
        }

        // Provide a way for background update calls to cache their result for later retrieval (e.g. from the next foreground update call)
        private static Dictionary<string, UpdateTpmPayrollEditSessionOutput> lastSessionUpdateResultDictionary = new Dictionary<string, UpdateTpmPayrollEditSessionOutput>();

        /// <summary>
        /// Adds or replaces the cached result for one payroll. It locks the dictionary itself,
        /// because thread-pool work and the caller's thread both use it.
        /// </summary>
        private static void storeUpdateSessionResult(string cloudPayrollID, UpdateTpmPayrollEditSessionOutput updateOutput)
        {
            lock (lastSessionUpdateResultDictionary)
            {
                if (!lastSessionUpdateResultDictionary.ContainsKey(cloudPayrollID))
                {
                    lastSessionUpdateResultDictionary.Add(cloudPayrollID, updateOutput);
                }
                else
                {
                    lastSessionUpdateResultDictionary[cloudPayrollID] = updateOutput;
                }
            }
        }

        /// <summary>
        /// With no cached entry this returns a new Success result, so a timer update made before
        /// any background run finishes looks successful.
        /// </summary>
        private static UpdateTpmPayrollEditSessionOutput getUpdateSessionResult(string cloudPayrollID)
        {
            lock (lastSessionUpdateResultDictionary)
            {
                if (lastSessionUpdateResultDictionary.ContainsKey(cloudPayrollID))
                {
                    return lastSessionUpdateResultDictionary[cloudPayrollID];
                }
                else
                {
                    return new UpdateTpmPayrollEditSessionOutput()
                    {
                        Result = vbPayrollEditSessionResultEnum.Success,
                    };
                }
            }
        }

        /// <summary>
        /// Called when a session opens or closes, so a result from the previous session cannot be
        /// returned for a new one.
        /// </summary>
        private static void clearUpdateSessionResult(string cloudPayrollID)
        {
            lock (lastSessionUpdateResultDictionary)
            {
                if (lastSessionUpdateResultDictionary.ContainsKey(cloudPayrollID))
                {
                    lastSessionUpdateResultDictionary.Remove(cloudPayrollID);
                }
            }
        }

        /// <summary>
        /// Releases the server session and removes the local file. With no file, nothing is sent
        /// and the result stays Failure. On OfflineMode the file is kept only for an online
        /// session, so the release can be tried again, while an offline session's file is removed;
        /// in both cases the result stays Failure.
        /// </summary>
        public CloseTpmPayrollEditSessionOutput ClosePayrollEditSession(CloseTpmPayrollEditSessionInput input)
        {
            var ret = new CloseTpmPayrollEditSessionOutput()
            {
                Result = vbPayrollEditSessionResultEnum.Failure,
            };
            bool clearSession = true;

            using (PleaseWaitPopup.Create())
            {
                try
                {
                    var session = EditSessionData.LoadEditSession(input.CloudPayrollID);
                    if (session != null)
                    {
                        var output = CloudService.ClosePayrollEditSession(new ClientClosePayrollEditSessionInput()
                        {
                            CloudPayrollID = input.CloudPayrollID,
                            SessionID = session.SessionID,
                        });

                        if (output.Result == CloudResult.Success)
                        {
                            ret.Result = vbPayrollEditSessionResultEnum.Success;
                        }
                        else if (output.Result == CloudResult.OfflineMode)
                        {
                            if (session.State != PayrollEditSessionStateEnum.Offline)
                            {
                                // check again later
                                clearSession = false;
                            }
                        }
                        else if (output.Result == CloudResult.PayrollEditSessionClosed)
                        {
                            ret.Result = vbPayrollEditSessionResultEnum.PayrollEditSessionClosed;
                            ret.CurrentSessionInfo = new TpmPayrollEditSessionInfo(output.CurrentSessionInfo);
                        }

                    }
                }
                catch (Exception ex)
                {
                    CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.CloseTpmPayrollEditSession");
                }
                finally
                {
                    // This runs even after an exception, so the file is removed unless OfflineMode
                    // chose to keep it, and the cached update result is always cleared.
                    if (clearSession) EditSessionData.DeleteEditSession(input.CloudPayrollID);
                    // Clear any prior update session result for this payroll.
                    clearUpdateSessionResult(input.CloudPayrollID);
                }
            }
            return ret;
        }

        /// <summary>
        /// Works like AddSession, but holds EditSessionData.SyncLock, uses EditSessionData's own
        /// delete and save, and sets neither StartTime nor VersionID.
        /// </summary>
        private void saveNewSessionData(OpenTpmPayrollEditSessionInput input, string _sessionID, bool offline = false)
        {
            lock (EditSessionData.SyncLock)
            {
                string sessionID = string.IsNullOrEmpty(_sessionID) ? IdentityService.NewGuidIdentity : _sessionID;
                var session = new EditSessionData()
                {
                    CloudPayrollID = input.CloudPayrollID,
                    FolderPath = input.FolderPath,
                    State = offline ? PayrollEditSessionStateEnum.Offline : PayrollEditSessionStateEnum.Valid,
                    LastModifiedTime = DateTimeService.NullDate,
                    SessionID = sessionID,
                };

                EditSessionData.DeleteEditSession(input.CloudPayrollID);
                EditSessionData.SaveEditSession(session);
            }
        }

        /// <summary>
        /// Loads the session file under EditSessionData.SyncLock. Callers treat null as no session.
        /// </summary>
        private EditSessionData getEditSession(string cloudPayrollID)
        {
            EditSessionData ret = null;

            lock (EditSessionData.SyncLock)
            {
                ret = EditSessionData.LoadEditSession(cloudPayrollID);
            }

            return ret;
        }

        /// <summary>
        /// Asks the service for a notification about this payroll's edit session. Only Success
        /// changes the result from Failure, and no popup is shown.
        /// </summary>
        public RequestTpmPayrollEditSessionNotificationOutput RequestPayrollEditSessionNotification(RequestTpmPayrollEditSessionNotificationInput input)
        {
            var ret = new RequestTpmPayrollEditSessionNotificationOutput()
            {
                Result = vbPayrollEditSessionResultEnum.Failure,
            };
            try
            {
                var output = CloudService.RequestPayrollEditSessionNotification(new ClientRequestPayrollEditSessionNotificationInput()
                {
                    CloudPayrollID = input.CloudPayrollID,
                });

                if (output.Result == CloudResult.Success) ret.Result = vbPayrollEditSessionResultEnum.Success;
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.RequestPayrollEditSessionNotification");
            }
            return ret;
        }

        /// <summary>
        /// Tries to reopen an offline session on the server for the version it started from,
        /// without forcing and with the version check on. Only the object passed in changes, and
        /// callers save it. BadVersion and a session held elsewhere both end as forcibly closed,
        /// but only the second records the holder. Other results, including OfflineMode, leave the
        /// state offline.
        /// </summary>
        private void tryConvertToOnlineSession(EditSessionData session)
        {
            try
            {
                var output = CloudService.OpenPayrollEditSession(new ClientOpenPayrollEditSessionInput()
                {
                    CloudPayrollID = session.CloudPayrollID,
                    ForceSession = false,
                    SuppressVersionCheck = false,
                    ClientSyncID = session.VersionID,
                });

                if (output.Result == CloudResult.Success)
                {
                    session.SessionID = output.CurrentSessionInfo.SessionID;
                    session.State = PayrollEditSessionStateEnum.Valid;
                }
                else if (output.Result == CloudResult.BadVersion)
                {
                    session.State = PayrollEditSessionStateEnum.SessionForciblyClosed;
                }
                else if (output.Result == CloudResult.PayrollEditSessionInProgress)
                {
                    session.State = PayrollEditSessionStateEnum.SessionForciblyClosed;
                    session.OtherSessionInfo = output.CurrentSessionInfo;
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in TpmConnector.tryConvertToOnlineSession");
            }
        }

        /// <summary>
        /// Raises LastModifiedTime to the newest UTC write time among the files directly in
        /// FolderPath. Subfolders are not scanned, and the value never goes down. For example,
        /// NullDate and files written at 09:00 and 10:00 UTC leave 10:00. A missing folder throws
        /// to the caller.
        /// </summary>
        private void updateLastModifiedTime(EditSessionData session)
        {
            // iterate the files in the folder to get the modified time
            // to make sure that we have the most recent modified time

            var files = System.IO.Directory.GetFiles(session.FolderPath);

            foreach (string fileName in files)
            {
                var modifiedAt = System.IO.File.GetLastWriteTimeUtc(fileName);
                if (modifiedAt > session.LastModifiedTime && modifiedAt > session.LastModifiedTime)
                {
                    session.LastModifiedTime = modifiedAt;
                }
            }
        }

        public bool IsValidEmail(string email)
        {
            return TextService.IsValidEmail(email);
        }

        /// <summary>
        /// Returns a fixed literal rather than reading the assembly's version metadata.
        /// </summary>
        public string QueryAssemblyVersion()
        {
            return "2026-01-07";
        }

        /// <summary>
        /// Marks text made by the two Encrypt methods. The Decrypt methods strip it when it is
        /// present, so they accept values with or without it.
        /// </summary>
        string encryptedPrefix = "_enc:";

        /// <summary>
        /// Encrypts through TextService.EncryptStringAES with the computer identifier as the key.
        /// DecryptString uses the same identifier, so the pair round-trips on a machine whose
        /// identifier has not changed.
        /// </summary>
        public string EncryptString(string data)
        {
            string key = BrightPayCloudClient.getComputerIdentifier();
            string ret = string.Empty;
            ret = encryptedPrefix + Belvovan.BrightPay.Cloud.Common.Services.TextService.EncryptStringAES(data, key);
            return ret;
        }

        /// <summary>
        /// Same as EncryptString, but with a key supplied by the caller. DecryptStringWithKey with
        /// that key reverses it.
        /// </summary>
        public string EncryptStringWithKey(string data, string key)
        {
            string ret = string.Empty;
            ret = encryptedPrefix + Belvovan.BrightPay.Cloud.Common.Services.TextService.EncryptStringAES(data, key);
            return ret;
        }

        public string DecryptString(string data)
        {
            string key = BrightPayCloudClient.getComputerIdentifier();
            string ret = string.Empty;
            // StartsWith is called on data directly, so data must not be null.
            if (data.StartsWith(encryptedPrefix)) data = data.Substring(encryptedPrefix.Length);
            ret = Belvovan.BrightPay.Cloud.Common.Services.TextService.DecryptStringAES(data, key);
            return ret;
        }

        public string DecryptStringWithKey(string data, string key)
        {
            string ret = string.Empty;
            if (data.StartsWith(encryptedPrefix)) data = data.Substring(encryptedPrefix.Length);
            ret = Belvovan.BrightPay.Cloud.Common.Services.TextService.DecryptStringAES(data, key);
            return ret;
        }

        /// <summary>
        /// XORs starting from the first character of the key.
        /// </summary>
        static string Xor(string value, string key)
        {
            return Xor(value, key, 0);
        }

        /// <summary>
        /// XORs each character with the key, cycling through it. A seed of 0 starts at key[0]. Any
        /// other seed starts at (key length + seed) modulo the value length, wrapped into the key.
        /// For example, key length 4, seed 3 and value length 5 give 2, so the characters use
        /// key[2], key[3], key[0], key[1], key[2]. Applying it twice with the same key and seed
        /// restores the input.
        /// </summary>
        static string Xor(string value, string key, int seed)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            char[] chArray = value.ToCharArray();
            int num = seed == 0 ? 0 : (key.Length + seed) % chArray.Length;
            if (num >= key.Length)
                num %= key.Length;
            for (int index = 0; index < chArray.Length; ++index)
            {
                chArray[index] = (char)(chArray[index] ^ key[num]);
                num = (num + 1) % key.Length;
            }
            return new string(chArray);
        }

        /// <summary>
        /// Pads s with random characters from charset until it reaches upToLength; a string already
        /// that long comes back unchanged. Insert positions run from 0 to Length-1, so the last
        /// original character always stays last. Null or empty input is returned as it is.
        /// </summary>
        private static string IntersperseRandomChars(string s, char[] charset, int upToLength)
        {
            if (string.IsNullOrEmpty(s))
                return s;
            var rnd = new Random();
            while (s.Length < upToLength)
            {
                var randChar = charset[rnd.Next(0, charset.Length)];

                s = s.Insert(rnd.Next(0, s.Length), randChar.ToString());
            }
            return s;
        }

        /// <summary>
        /// Builds a URL-safe scrambled form of the licence. Random charset characters are mixed in
        /// until the length grows by 16 to 48, since Random.Next excludes its upper bound. The
        /// result is XORed with the fixed key from position 0, encoded as UTF-8, then Base64, then
        /// percent-escaped. A 10-character licence grows to 26 to 58 characters before the XOR.
        /// </summary>
        public string EncryptLicenseForUrl(string license)
        {
            string charset = "!@#$%^&*()][}{';|:/.,?><`~¡€¢∞§¶•ªº–≠…æ«≤≥œ∑®†¥øπ˚¬∆©ƒ∂ßåΩ≈ç√∫µ≤";
            string key = "XOR_KEY_PLACEHOLDER";
            return Uri.EscapeDataString(
                Convert.ToBase64String(
                    Encoding.UTF8.GetBytes(
                        Xor(
                            IntersperseRandomChars(license, charset.ToCharArray(), (license.Length + new Random().Next(16,49)))
                            , key
                        )
                    )
                )
            );
        }
        /// <summary>
        /// Static, so every instance shares one locker.
        /// </summary>
        private static FileBasedLocker fileBasedLocker = new FileBasedLocker();

        /// <summary>
        /// Any exception from the locker is swallowed, so callers never see a lock failure. Unlock
        /// takes the same symbol and also swallows exceptions.
        /// </summary>
        public void Lock(string lockSymbol)
        {
            try
            {
                fileBasedLocker.Lock(lockSymbol, 5);
            }
            catch
            {
                // If the Dotfuscator Folder cannot be created for some reason this will fail
                // That is not a problem since it will just mean that we don't gain anything by locking the library, but it's still usable unlocked
            }
        }

        public void Unlock(string lockSymbol)
        {
            try
            {
                fileBasedLocker.Unlock(lockSymbol);
            }
            catch
            {
                // As per the above
            }
        }

        /// <summary>
        /// Filled on the first call and never reset, so the label is fixed for the life of the
        /// process.
        /// </summary>
        private static string _environmentName = null;

        /// <summary>
        /// Maps the service host name to a short label. localhost, test1 and test2 match as
        /// prefixes, and two hosts match exactly: the first maps to an empty string and the second
        /// to Staging. Any other host name is returned as it stands.
        /// </summary>
        public static string GetEnvironmentName()
        {
            if(_environmentName == null)
            {
                // A new cloud client is created only to read its host properties.
                var c = new BrightPayCloudClient();
                var props = c.GetHostProperties();
                var host = props.HostName;

                if (host.StartsWith("localhost"))
                {
                    _environmentName = "Localhost";
                }
                else if (host.StartsWith("test1"))
                {
                    _environmentName = "Test 1";
                }
                else if (host.StartsWith("test2"))
                {
                    _environmentName = "Test 2";
                }
                else if (host == "primary.service-host.example")
                {
                    _environmentName = "";
                }
                else if (host == "preview.service-host.example")
                {
                    _environmentName = "Staging";
                }
                else
                {
                    _environmentName = host;
                }
            }

            return _environmentName;
        }
    }
}
