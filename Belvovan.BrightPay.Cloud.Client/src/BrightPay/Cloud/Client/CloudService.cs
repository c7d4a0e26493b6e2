using System;
using System.Collections.Generic;
using System.Linq;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Client.PayrollRequests;
using Belvovan.BrightPay.Cloud.Common.Services;
using Belvovan.BrightPay.Cloud.Data;
using System.IO;
using System.Text;
using System.Diagnostics;

namespace Belvovan.BrightPay.Cloud.Client
{
    public static class CloudService
    {
        /// <summary>
        /// Signature of the host-supplied callback that returns the payrolls currently open.
        /// GetOpenPayrolls and GetContextForPayroll throw until an instance is assigned to
        /// GetOpenPayrollsCallback.
        /// </summary>
        public delegate List<IContext> GetOpenPayrollsDelegate();

        /// <summary>
        /// The single running request service, or null when stopped. It is created and cleared only
        /// under startStopAsync, in StartServices and StopServices. ProcessRequests reads it to
        /// decide whether requests are forwarded or simply answered with Success.
        /// </summary>
        private static PayrollRequestService payrollRequestService;
        /// <summary>
        /// Held for the whole of SavePayrollToCloud and around each ProcessRequests call, so in
        /// this class an upload and request processing never run at the same time.
        /// </summary>
        private static readonly object modifyUploadSync = new object();
        /// <summary>
        /// Serialises StartServices and StopServices, so two concurrent starts cannot each create a
        /// service and a stop cannot interleave with a start.
        /// </summary>
        private static readonly object startStopAsync = new object();
        /// <summary>
        /// Must be set by the host before GetOpenPayrolls or GetContextForPayroll is called. Both
        /// throw InvalidOperationException otherwise, and neither turns that into an output.
        /// </summary>
        public static GetOpenPayrollsDelegate GetOpenPayrollsCallback = null;

        /// <summary>
        /// Window within which HandleException treats a repeat of the same comment text as a
        /// duplicate and skips logging it again.
        /// </summary>
        private const int DuplicateErrorThresholdMinutes = 10;
        /// <summary>
        /// Time each comment text was last seen by IsDuplicateError. The key is the comment alone,
        /// so different payrolls or exception types sharing one comment count as the same error.
        /// Entries are only added or updated here, never removed.
        /// </summary>
        private static readonly Dictionary<string, DateTime> recentErrors = new Dictionary<string, DateTime>();
        /// <summary>
        /// Cloud log ID last returned for each comment. A caller whose error is suppressed as a
        /// duplicate gets this earlier ID instead of a fresh one.
        /// </summary>
        private static readonly Dictionary<string, string> recentErrorLogIDs = new Dictionary<string, string>();

        #region Public APIs to consumers of this class

        public static ClientConnectOutput Connect(ClientConnectInput input)
        {
            ClientConnectOutput output;
            try
            {
                // The supplied username and password serve directly as key ID and secret. The
                // saved registration is not read here, so Connect works before any registration
                // exists.
                CloudClientConfiguration config = GetConfigurationForApplicationConnection(input.Username, input.Password);
                IBrightPayCloudClient client = CloudClientFactory.CreateClient(config);
                output = client.ConnectClient(input);
                // Only on success are the returned customer ID, key name and secret saved. Later
                // calls build their configuration from this saved key, never from the username and
                // password.
                if (output.Result == CloudResult.Success)
                {
                    CloudApplicationInfo info = new CloudApplicationInfo
                    {
                        CustomerID = output.CustomerID,
                        KeyName = output.KeyName,
                        KeySecret = output.Secret
                    };
                    CloudApplicationInfo.Save(info);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown while saving the registration, becomes a
                // ClientException output instead of propagating to the caller.
                output = HandleException<ClientConnectOutput>(ex, string.Empty, null, "Error calling CloudService.Connect");
            }
            return output;
        }

        public static DisconnectClientOutput Disconnect()
        {
            DisconnectClientOutput output = new DisconnectClientOutput();
            try
            {
                // No cloud call is made. Success only means the local registration removal did not
                // throw.
                CloudApplicationInfo.Delete();
                output.Result = CloudResult.Success;
            }
            catch (Exception ex)
            {
                output = HandleException<DisconnectClientOutput>(ex, string.Empty, null, "Error calling CloudService.Disconnect");
            }
            return output;
        }

        public static ValidateApplicationConnectionOutput ValidateApplicationConnection()
        {
            ValidateApplicationConnectionOutput output;
            try
            {
                // An unregistered install is answered locally, with no client created and no
                // service call.
                if (!CloudApplicationInfo.Exists)
                {
                    return new ValidateApplicationConnectionOutput { Result = CloudResult.ApplicationNotRegistered };
                }
                CloudApplicationInfo info = CloudApplicationInfo.Load();
                CloudClientConfiguration config = GetConfigurationFromCloudInfo(info);
                IBrightPayCloudClient client = CloudClientFactory.CreateClient(config);
                output = client.ValidateApplicationConnection();
                // A credentials mismatch deletes the saved registration, so the rejected key is
                // not sent again by later calls.
                if (output.Result == CloudResult.CredentialsMismatch)
                    CloudApplicationInfo.Delete();
            }
            catch (Exception ex)
            {
                output = HandleException<ValidateApplicationConnectionOutput>(ex, string.Empty, null, "Error calling CloudService.ValidateApplicationConnection");
            }
            return output;
        }

        public static ClientValidationServiceOutput ValidateService()
        {
            ClientValidationServiceOutput output;
            try
            {
                if (!CloudApplicationInfo.Exists)
                {
                    return new ClientValidationServiceOutput { Result = CloudResult.ApplicationNotRegistered };
                }
                CloudApplicationInfo info = CloudApplicationInfo.Load();
                CloudClientConfiguration config = GetConfigurationFromCloudInfo(info);
                IBrightPayCloudClient client = CloudClientFactory.CreateClient(config);
                // The output is passed back unchanged. Unlike ValidateApplicationConnection, no
                // result here alters local state.
                output = client.ValidateService();
            }
            catch (Exception ex)
            {
                output = HandleException<ClientValidationServiceOutput>(ex, string.Empty, null, "Error calling CloudService.ValidateService");
            }
            return output;
        }

        public static ClientConnectToPayrollOutput ConnectPayroll(ClientConnectToPayrollInput input)
        {
            ClientConnectToPayrollOutput output;
            try
            {
                if (!CloudApplicationInfo.Exists)
                {
                    return new ClientConnectToPayrollOutput { Result = CloudResult.ApplicationNotRegistered };
                }
                CloudApplicationInfo info = CloudApplicationInfo.Load();
                CloudClientConfiguration config = GetConfigurationFromCloudInfo(info);
                IBrightPayCloudClient client = CloudClientFactory.CreateClient(config);
                // A successful connect stores the returned cloud payroll ID together with the
                // database path and name from the input. ValidatePayrollConnection later accepts
                // the link only while that stored path matches.
                output = client.ConnectToPayroll(input);
                if (output.Result == CloudResult.Success)
                {
                    CloudPayrollInfo payrollInfo = new CloudPayrollInfo
                    {
                        CloudPayrollID = output.CloudPayrollID,
                        DbPath = input.DbPath,
                        Name = input.PayrollName
                    };
                    CloudPayrollInfo.Save(payrollInfo);
                }
            }
            catch (Exception ex)
            {
                // The input is passed so its serialised form is attached as the payload of the
                // cloud log entry.
                output = HandleException<ClientConnectToPayrollOutput>(ex, string.Empty, input, "Error calling CloudService.ConnectPayroll");
            }
            return output;
        }

        public static ClientDisconnectPayrollOutput DisconnectPayroll(ClientDisconnectPayrollInput input)
        {
            ClientDisconnectPayrollOutput output = null;
            try
            {   
                // There is no registration check here. If Load gives null,
                // GetConfigurationFromCloudInfo builds a configuration with an empty key name and
                // secret, and the service call still goes ahead.
                CloudApplicationInfo info = CloudApplicationInfo.Load();
                CloudClientConfiguration config = GetConfigurationFromCloudInfo(info);
                IBrightPayCloudClient client = CloudClientFactory.CreateClient(config);
                output = client.DisconnectPayroll(input);
                if (output.Result == CloudResult.Success)
                {
                    // The local payroll record is removed only after the service confirms. A
                    // failed disconnect leaves it, so the payroll still counts as connected
                    // locally.
                    CloudPayrollInfo.Delete(input.CloudPayrollID); 
                }
            }
            catch (Exception ex)
            {
                output = HandleException<ClientDisconnectPayrollOutput>(ex, string.Empty, null, "Error calling CloudService.DisconnectPayroll");
            }
            return output;
        }

        public static ValidatePayrollConnectionOutput ValidatePayrollConnection(ClientValidatePayrollConnectionInput input)
        {
            ValidatePayrollConnectionOutput output = null;
            try
            {
                if (!CloudApplicationInfo.Exists)
                {
                    return new ValidatePayrollConnectionOutput { Result = CloudResult.ApplicationNotRegistered };
                }
                // Null covers two cases: no record for the ID, or a record saved for a different
                // database path. Both give CloudIdentifierNotValid without contacting the service.
                CloudPayrollInfo info = GetCloudPayrollInfo(input.CloudPayrollID, input.DbPath);
                if (info == null)
                {
                    return new ValidatePayrollConnectionOutput { Result = CloudResult.CloudIdentifierNotValid };
                }
                CloudApplicationInfo appInfo = CloudApplicationInfo.Load();
                // This call passes the payroll record, so the configuration carries the stored
                // cloud payroll ID as well as the application key.
                CloudClientConfiguration config = GetConfigurationFromCloudInfo(appInfo, info);
                IBrightPayCloudClient client = CloudClientFactory.CreateClient(config);
                output = client.ValidatePayrollConnection(input);
                // Either result means the service no longer accepts this link.
                // ResetPayrollConnection drops the local record and rewrites the output's result
                // and message in place.
                if (output.Result == CloudResult.CredentialsMismatch || output.Result == CloudResult.CloudResourceNotFound)
                {
                    ResetPayrollConnection(output, input.CloudPayrollID, input.DbPath);
                }
            }
            catch (Exception ex)
            {
                output = HandleException<ValidatePayrollConnectionOutput>(ex, input.CloudPayrollID, input, "Error calling CloudService.ValidatePayrollConnection");
            }
            return output;
        }

        public static ClientGetPayrollListOutput GetPayrollList()
        {
            ClientGetPayrollListOutput output = null;
            try
            {
                // Registration is tested here by Load returning null rather than by Exists, as in
                // the methods above.
                CloudApplicationInfo appInfo = CloudApplicationInfo.Load();
                if (appInfo == null)
                    return new ClientGetPayrollListOutput { Result = CloudResult.ApplicationNotRegistered };
                CloudClientConfiguration config = GetConfigurationFromCloudInfo(appInfo);
                IBrightPayCloudClient client = CloudClientFactory.CreateClient(config);
                // The request carries a fixed application name and the current jurisdiction code
                // from CloudContext.
                output = client.GetPayrollList(new ClientGetPayrollListInput{ ClientApplication="brightpay", JurisdictionCode=CloudContext.JurisdictionCode});
            }
            catch (Exception ex)
            {
                output = HandleException<ClientGetPayrollListOutput>(ex, string.Empty, null, "Error calling CloudService.GetPayrollList");
            }
            return output;
        }

        public static ClientGetPayrollVersionsOutput GetPayrollVersions(ClientGetPayrollVersionsInput input)
        {
            ClientGetPayrollVersionsOutput output = null;
            try
            {
                CloudApplicationInfo appInfo = CloudApplicationInfo.Load();
                if (appInfo == null)
                    return new ClientGetPayrollVersionsOutput { Result = CloudResult.ApplicationNotRegistered };
                CloudClientConfiguration config = GetConfigurationFromCloudInfo(appInfo);
                IBrightPayCloudClient client = CloudClientFactory.CreateClient(config);
                // The configuration has no payroll ID. The payroll is identified only through the
                // input.
                output = client.GetPayrollVersions(input);
            }
            catch (Exception ex)
            {
                // The input's payroll ID is attached to any logged error, together with the
                // serialised input.
                output = HandleException<ClientGetPayrollVersionsOutput>(ex, input.CloudPayrollID, input, "Error calling CloudService.GetPayrollVersions");
            }
            return output;
        }

        public static ClientRequestPayrollEditSessionNotificationOutput RequestPayrollEditSessionNotification(ClientRequestPayrollEditSessionNotificationInput input)
        {
            ClientRequestPayrollEditSessionNotificationOutput output = null;
            try
            {
                CloudApplicationInfo appInfo = CloudApplicationInfo.Load();
                if (appInfo == null)
                    return new ClientRequestPayrollEditSessionNotificationOutput { Result = CloudResult.ApplicationNotRegistered };
                // The payroll ID comes from the saved payroll record. If Load returns null for
                // this ID, the configuration goes out with an empty payroll ID.
                CloudClientConfiguration config = GetConfigurationFromCloudInfo(appInfo, CloudPayrollInfo.Load(input.CloudPayrollID));
                IBrightPayCloudClient client = CloudClientFactory.CreateClient(config);
                output = client.RequestPayrollEditSessionNotification(input);
            }
            catch (Exception ex)
            {
                output = HandleException<ClientRequestPayrollEditSessionNotificationOutput>(ex, input.CloudPayrollID, input, "Error calling CloudService.RequestPayrollEditSessionNotification");
            }
            return output;
        }

        /// <summary>
        /// The session opened is kept in the session file (EditSessionData), which the later session
        /// calls and the automatic synchronisation read.
        /// </summary>
        public static ClientOpenPayrollEditSessionOutput OpenPayrollEditSession(ClientOpenPayrollEditSessionInput input)
        {
            ClientOpenPayrollEditSessionOutput output = null;
            try
            {
                CloudApplicationInfo appInfo = CloudApplicationInfo.Load();
                if (appInfo == null)
                    return new ClientOpenPayrollEditSessionOutput { Result = CloudResult.ApplicationNotRegistered };
                // Same configuration pattern as RequestPayrollEditSessionNotification: application
                // key plus the stored payroll ID when a record exists.
                CloudClientConfiguration config = GetConfigurationFromCloudInfo(appInfo, CloudPayrollInfo.Load(input.CloudPayrollID));
                IBrightPayCloudClient client = CloudClientFactory.CreateClient(config);
                output = client.OpenPayrollEditSession(input);
                // The session file is written only on success, so a failed open leaves any earlier
                // session file for this payroll as it was.
                if (output.Result == CloudResult.Success)
                {
                    // The start time is now and the last-modified time is the null date until
                    // changes are recorded. The version ID is null when the service sent no
                    // current version. The state starts as Valid.
                    EditSessionData.SaveEditSession(new EditSessionData
                    {
                        SessionID = output.CurrentSessionInfo.SessionID,
                        CloudPayrollID = input.CloudPayrollID,
                        StartTime = DateTimeService.CurrentTimeUTC,
                        LastModifiedTime = DateTimeService.NullDate,
                        VersionID = output.CurrentVersionInfo?.VersionID,
                        State = PayrollEditSessionStateEnum.Valid
                    });
                }
            }
            catch (Exception ex)
            {
                output = HandleException<ClientOpenPayrollEditSessionOutput>(ex, input.CloudPayrollID, input, "Error calling CloudService.OpenPayrollEditSession");
            }
            return output;
        }

        /// <summary>
        /// A session another user has closed (by opening their own) is marked so in the session file,
        /// with that user's session, and automatic synchronisation stops.
        /// </summary>
        public static ClientUpdatePayrollEditSessionOutput UpdatePayrollEditSession(ClientUpdatePayrollEditSessionInput input)
        {
            ClientUpdatePayrollEditSessionOutput output = null;
            try
            {
                CloudApplicationInfo appInfo = CloudApplicationInfo.Load();
                if (appInfo == null)
                    return new ClientUpdatePayrollEditSessionOutput { Result = CloudResult.ApplicationNotRegistered };
                CloudClientConfiguration config = GetConfigurationFromCloudInfo(appInfo, CloudPayrollInfo.Load(input.CloudPayrollID));
                IBrightPayCloudClient client = CloudClientFactory.CreateClient(config);
                output = client.UpdatePayrollEditSession(input);
                // For this result, CurrentSessionInfo in the output describes the session that
                // took over. It is stored in the session file alongside the forced-close state.
                if (output.Result == CloudResult.PayrollEditSessionClosed)
                {
                    MarkEditSessionClosed(input.CloudPayrollID, output.CurrentSessionInfo);
                }
            }
            catch (Exception ex)
            {
                output = HandleException<ClientUpdatePayrollEditSessionOutput>(ex, input.CloudPayrollID, input, "Error calling CloudService.UpdatePayrollEditSession");
            }
            return output;
        }

        public static ClientValidatePayrollEditSessionOutput ValidatePayrollEditSession(ClientValidatePayrollEditSessionInput input)
        {
            ClientValidatePayrollEditSessionOutput output = null;
            try
            {
                CloudApplicationInfo appInfo = CloudApplicationInfo.Load();
                if (appInfo == null)
                    return new ClientValidatePayrollEditSessionOutput { Result = CloudResult.ApplicationNotRegistered };
                CloudClientConfiguration config = GetConfigurationFromCloudInfo(appInfo, CloudPayrollInfo.Load(input.CloudPayrollID));
                IBrightPayCloudClient client = CloudClientFactory.CreateClient(config);
                // This call only forwards the request. The session file is neither read nor
                // changed, whatever the result.
                output = client.ValidatePayrollEditSession(input);
            }
            catch (Exception ex)
            {
                output = HandleException<ClientValidatePayrollEditSessionOutput>(ex, input.CloudPayrollID, input, "Error calling CloudService.ValidatePayrollEditSession");
            }
            return output;
        }

        /// <summary>
        /// The session file goes with the session, except where another user closed the session
        /// meanwhile: it then stays, marked closed, so that the next open tells of it.
        /// </summary>
        public static ClientClosePayrollEditSessionOutput ClosePayrollEditSession(ClientClosePayrollEditSessionInput input)
        {
            ClientClosePayrollEditSessionOutput output = null;
            try
            {
                CloudApplicationInfo appInfo = CloudApplicationInfo.Load();
                if (appInfo == null)
                    return new ClientClosePayrollEditSessionOutput { Result = CloudResult.ApplicationNotRegistered };
                CloudClientConfiguration config = GetConfigurationFromCloudInfo(appInfo, CloudPayrollInfo.Load(input.CloudPayrollID));
                IBrightPayCloudClient client = CloudClientFactory.CreateClient(config);
                // The service is asked to close the session before any local change. The local
                // outcome is decided after the try block.
                output = client.ClosePayrollEditSession(input);
            }
            catch (Exception ex)
            {
                output = HandleException<ClientClosePayrollEditSessionOutput>(ex, input.CloudPayrollID, input, "Error calling CloudService.ClosePayrollEditSession");
            }
            // This check is outside the try, so it also runs after an exception. HandleException's
            // ClientException result is not PayrollEditSessionClosed, so the session file is then
            // deleted. The early ApplicationNotRegistered return skips this step and leaves the
            // file in place.
            if (output.Result == CloudResult.PayrollEditSessionClosed)
                MarkEditSessionClosed(input.CloudPayrollID, output.CurrentSessionInfo);
            else
                EditSessionData.DeleteEditSession(input.CloudPayrollID);
            return output;
        }

        private static void MarkEditSessionClosed(string sCloudPayrollID, PayrollEditSessionInfo otherSessionInfo)
        {
            // Nothing happens when no session file exists for the payroll. Otherwise the saved
            // session keeps its IDs and times and only gains the forced-close state and the other
            // session's details.
            EditSessionData session = EditSessionData.LoadEditSession(sCloudPayrollID);
            if (session != null)
            {
                session.State = PayrollEditSessionStateEnum.SessionForciblyClosed;
                session.OtherSessionInfo = otherSessionInfo;
                EditSessionData.SaveEditSession(session);
            }
        }

        public static ClientDownloadPayrollOutput DownloadPayroll(ClientDownloadPayrollInput input)
        {
            ClientDownloadPayrollOutput output = null;
            try
            {
                CloudApplicationInfo appInfo = CloudApplicationInfo.Load();
                if (appInfo == null)
                    return new ClientDownloadPayrollOutput { Result = CloudResult.ApplicationNotRegistered };
                // The configuration has no payroll ID, so the input alone names the payroll.
                // Nothing is written locally; what the service returns is handed back as is.
                CloudClientConfiguration config = GetConfigurationFromCloudInfo(appInfo);
                IBrightPayCloudClient client = CloudClientFactory.CreateClient(config);
                output = client.DownloadPayroll(input);
            }
            catch (Exception ex)
            {
                output = HandleException<ClientDownloadPayrollOutput>(ex, input.CloudPayrollID, input, "Error calling CloudService.DownloadPayroll");
            }
            return output;
        }


        public static ClientQueryAvailableEmployerSlotsOutput QueryAvailableEmployerSlots()
        {
            ClientQueryAvailableEmployerSlotsOutput output = null;

            try
            {
                // There is no registration check. A missing registration yields a configuration
                // with empty credentials, and the service's answer decides the result.
                CloudApplicationInfo appInfo = CloudApplicationInfo.Load();
                CloudClientConfiguration config = GetConfigurationFromCloudInfo(appInfo);
                IBrightPayCloudClient client = CloudClientFactory.CreateClient(config);
                output = client.QueryAvailableEmployerSlots();
            }
            catch (Exception ex)
            {
                output = HandleException<ClientQueryAvailableEmployerSlotsOutput>(ex, string.Empty, null, "Error calling CloudService.QueryAvailableEmployerSlots");
            }

            return output;
        }

        #endregion

        #region CloudClientConfig constructors

        private static CloudClientConfiguration GetConfigurationForAnonymousConnection()
        {
            // Empty key and payroll ID. In this class it is used only by LaunchDemoPayroll, to
            // request a demo payroll before any demo key exists.
            return new CloudClientConfiguration
            {
                ApplicationName = "brightpay",
                ApplicationVersion = VersionConstants.BrightPayVersion,
                KeyID = string.Empty,
                KeySecret = string.Empty,
                PayrollID = string.Empty,
            };
        }

        private static CloudClientConfiguration GetConfigurationForDemoPayroll(ClientInitialiseDemoPayrollOutput input)
        {
            // Uses the access key and demo payroll ID returned by InitialiseDemoPayroll. The
            // upload and completion calls therefore act on that demo payroll and not on the saved
            // registration.
            return new CloudClientConfiguration
            {
                ApplicationName = "brightpay",
                ApplicationVersion = VersionConstants.BrightPayVersion,
                KeyID = input.AccessKetID,
                KeySecret = input.AccessKeySecret,
                PayrollID = input.DemoPayrollID,
            };

        }

        private static CloudClientConfiguration GetConfigurationForApplicationConnection(string sUsername, string sPassword)
        {
            // Used only by Connect. Unlike GetConfigurationFromCloudInfo, nothing comes from saved
            // files.
            return new CloudClientConfiguration
            {
                ApplicationName = "brightpay",
                ApplicationVersion = VersionConstants.BrightPayVersion,
                KeyID = sUsername,
                KeySecret = sPassword,
                PayrollID = string.Empty
            };
        }

        private static CloudClientConfiguration GetConfigurationFromCloudInfo(CloudApplicationInfo appInfo, CloudPayrollInfo payrollInfo = null)
        {
            // A null appInfo gives an empty key name and secret, and a null payrollInfo leaves the
            // payroll ID empty. Example: a saved registration with no payroll record yields the
            // registration's key and an empty payroll ID, the form used by the account-level calls
            // here.
            string sKeyName = string.Empty, sKeySecret = string.Empty;
            if (appInfo != null)
            {
                sKeyName = appInfo.KeyName;
                sKeySecret = appInfo.KeySecret;
            }
            var clientConfiguration = new CloudClientConfiguration
            {
                ApplicationName = "brightpay",
                ApplicationVersion = VersionConstants.BrightPayVersion,
                KeyID = sKeyName,
                KeySecret = sKeySecret,
                PayrollID = string.Empty
            };
            if (payrollInfo != null)
            {
                clientConfiguration.PayrollID = payrollInfo.CloudPayrollID;
            }
            return clientConfiguration;
        }

        private static CloudPayrollInfo GetCloudPayrollInfo(string sCloudPayrollID, string sDbPath)
        {
            CloudPayrollInfo info = null;
            // The existence check comes first, so Load is reached only for an ID with a saved
            // record.
            if (!CloudPayrollInfo.Exists(sCloudPayrollID))
            {
                return null;
            }
            info = CloudPayrollInfo.Load(sCloudPayrollID);
            // The comparison uses C# string equality, which is exact and ordinal: a path differing
            // only in letter case or separator style does not match, and the record is treated as
            // absent.
            if (info.DbPath != sDbPath)
            {
                return null;
            }
            return info;
        }


        #endregion

        #region BrightPayLocal Specific Functions

        /// <summary>
        /// The database check runs before the lock, and an unreadable database ends in a
        /// ClientException result. The service is created and started only when none is running;
        /// otherwise calls just report Success.
        /// </summary>
        public static StartServicesOutput StartServices()
        {
            StartServicesOutput output = new StartServicesOutput();
            try { 
                // When the application is not registered, ValidateLocalCloudDatabase returns true,
                // so the service is started even for an unregistered install. A failed check
                // throws and ends in a ClientException output.
                if (!ValidateLocalCloudDatabase())
                {
                    throw new InvalidOperationException("Unable to access local cloud settings");
                }
                // Creation and start happen inside the lock, so concurrent callers create at most
                // one service. Later calls find the field set and only report Success.
                lock (startStopAsync)
                {
                    if (payrollRequestService == null)
                    {
                        // The service is created in the BrightPay mode of
                        // PayrollRequestServiceMode. Start runs before the instance is visible to
                        // other StartServices callers.
                        payrollRequestService = new PayrollRequestService(PayrollRequestServiceMode.BrightPay);
                        payrollRequestService.Start();
                    }
                    output.Result = CloudResult.Success;
                }
            }
            catch (Exception ex)
            {
                output = HandleException<StartServicesOutput>(ex, string.Empty, null, "Error calling CloudService.StartServices");
            }
            return output;
        }

        /// <summary>
        /// The instance is released after Stop. A later StartServices therefore creates and starts
        /// a new one, and until then ProcessRequests passes no requests on.
        /// </summary>
        public static StopServicesOutput StopServices()
        {
            StopServicesOutput output;
            try
            {
                output = new StopServicesOutput();
                // Stop runs before the field is cleared, inside the same lock as StartServices. If
                // Stop throws, the field keeps the instance and the output becomes
                // ClientException, so a later StopServices will try again.
                lock (startStopAsync)
                {
                    if (payrollRequestService != null)
                    {
                        payrollRequestService.Stop();
                        payrollRequestService = null;
                    }
                }
                output.Result = CloudResult.Success;
            }
            catch (Exception ex)
            {
                output = HandleException<StopServicesOutput>(ex, string.Empty, null, "Error calling CloudService.StopServices");
            }
            return output;
        }
        #endregion

        #region SavePayrollToCloud

        public static List<IContext> GetOpenPayrolls()
        {
            List<IContext> contexts;
            if (GetOpenPayrollsCallback != null)
            {
                contexts = GetOpenPayrollsCallback();
            }
            else
            {
                // This is thrown rather than returned as an output. GetContextForPayroll and other
                // callers receive the exception directly.
                throw new InvalidOperationException("GetOpenPayrollsCallback has not been set");
            }
            return contexts;
        }

        public static IContext GetContextForPayroll(string cloudID)
        {
            var contexts = GetOpenPayrolls();
            // Matching is exact on the employer's cloud ID. The result is null when no open
            // payroll has that ID, and the first in callback order when several do.
            return contexts.Where(c => c.Employer.CloudId == cloudID).FirstOrDefault();
        }

        public static bool ReadyToSavePayrollToCloud(SavePayrollToCloudInput input)
        {
            // A missing registration or payroll record gives false rather than an error, so
            // callers treat an unlinked payroll as having nothing to upload.
            CloudApplicationInfo appInfo = CloudApplicationInfo.Load();
            if (appInfo == null)
            {
                return false;
            }
            CloudPayrollInfo payrollInfo = CloudPayrollInfo.Load(input.CloudPayrollID);
            if (payrollInfo == null)
            {
                return false;
            }
            return _readyToSavePayrollToCloud(payrollInfo, input.Context.FilePath, input.Force);
        }

        private static bool _readyToSavePayrollToCloud(CloudPayrollInfo cloudPayrollInfo, string sEntitiesFilePath, bool bIgnoreElapsedTime = false)
        {
            // The upload period and the last uploaded file timestamp both come from the local
            // status record for this payroll.
            PayrollStatus status = CloudDBContext.GetPayrollStatus(cloudPayrollInfo.CloudPayrollID);
            DateTime modified = FileService.GetLastModifiedUtc(sEntitiesFilePath);
            DateTime lastUploaded = status.LastUploadFileTimestamp;

            // An unchanged file is never ready, even when Force is set.
            if (modified > lastUploaded) // file has changed
            {
                if (bIgnoreElapsedTime)
                {
                    return true;
                }
                // Elapsed time is measured from the stored timestamp of the last uploaded file,
                // not from when that upload was sent. Example: stored timestamp 10:00, file
                // changed at 10:05, UploadPeriodMinutes 15. At 10:12 the result is false (12
                // minutes), at 10:16 it is true (16 > 15), and with Force it is true at once.
                if (DateTimeService.TimeSince(lastUploaded).TotalMinutes > status.UploadPeriodMinutes) // ...a little while ago
                {
                    return true;
                }
            }
            return false;
        }

        public static SavePayrollToCloudOutput SavePayrollToCloud(SavePayrollToCloudInput input)
        {
            // These are declared outside the lock and try so the finally block can tell whether a
            // snapshot folder was made.
            string snapshotFile = string.Empty;
            string snapshotFolder = string.Empty;
            // The output starts as InternalError with Uploaded false, so any path that sets no
            // result reports a failure.
            SavePayrollToCloudOutput output = new SavePayrollToCloudOutput
            {
                Result = CloudResult.InternalError,
                Uploaded = false
            };
            // Returns inside the lock still pass through finally. The default error message is
            // therefore filled in for ApplicationNotRegistered and CloudIdentifierNotValid as
            // well.
            lock (modifyUploadSync)
            {
                try
                {
                    CloudApplicationInfo appInfo = CloudApplicationInfo.Load();
                    if (appInfo == null)
                    {
                        output.Result = CloudResult.ApplicationNotRegistered;
                        return output;
                    }
                    CloudPayrollInfo payrollInfo = CloudPayrollInfo.Load(input.CloudPayrollID);
                    if (payrollInfo == null)
                    {
                        output.Result = CloudResult.CloudIdentifierNotValid;
                        return output;
                    }

                    // Nothing to upload counts as Success with Uploaded left false. The finally
                    // block then adds no message.
                    if (!_readyToSavePayrollToCloud(payrollInfo, input.Context.FilePath, input.Force))
                    {
                        output.Result = CloudResult.Success;
                    }
                    else
                    {
                        // A year ending of zero means none was given, and the open context's year
                        // ending is used. The input object itself is changed.
                        if (input.YearEnding == 0)
                        {
                            input.YearEnding = input.Context.YearEnding;
                        }
                        // The configuration is built directly from the stored key and the payroll
                        // record, with the same fields GetConfigurationFromCloudInfo would give.
                        // The client is also created directly rather than through the factory.
                        CloudClientConfiguration clientConfig = new CloudClientConfiguration
                        {
                            ApplicationName = "brightpay",
                            ApplicationVersion = VersionConstants.BrightPayVersion,
                            KeyID = appInfo.KeyName,
                            KeySecret = appInfo.KeySecret,
                            PayrollID = payrollInfo.CloudPayrollID
                        };
                        BrightPayCloudClient cloudClient = new BrightPayCloudClient();
                        cloudClient.SetConfiguration(clientConfig);
                        Console.WriteLine("Uploading \"{0}\"", input.Context.Employer.Name);

                        //create a copy of the payroll file to upload - this avoids any file locking issues
                        snapshotFolder = FolderConstants.CloudPayrollsFolderPath + Path.DirectorySeparatorChar + Path.GetFileName(input.Context.FilePath);
                        // The snapshot folder is named after the payroll file's name under the
                        // cloud payrolls folder. Snapshots of the same file collect there until
                        // cleanupSnapshots trims them to three.
                        FileService.CreateFolder(snapshotFolder);                        
                        snapshotFile = input.Context.CreateSnapshot(snapshotFolder);

                        //create upload request
                        ClientUploadPayrollInput uploadPayrollInput = new ClientUploadPayrollInput();
                        // Each branch fills the fields of its own jurisdiction and blanks the
                        // other's. If neither cast succeeds, those fields keep the defaults of
                        // ClientUploadPayrollInput.
                        IEmployerUK uk = input.Context.Employer as IEmployerUK;
                        IEmployerIE ie = input.Context.Employer as IEmployerIE;

                        uploadPayrollInput.CloudPayrollID = input.CloudPayrollID;
                        uploadPayrollInput.PayrollName = input.Context.Employer.Name;
                        if (uk != null)
                        {
                            uploadPayrollInput.PayeReference = uk.EmployerPayeReferenceNumber;
                            uploadPayrollInput.PayeOfficeNumber = uk.EmployerPayeOfficeNumber;
                            uploadPayrollInput.EmployerRegistrationNumber = string.Empty;
                            uploadPayrollInput.AeStagingDate = DateTimeService.NullDate;
                            if (uk.AeStagingDate.HasValue)
                            {
                                // Only the year, month and day are kept, as midnight UTC. Example:
                                // a staging date of day D at 14:30 is sent as day D at 00:00 UTC.
                                uploadPayrollInput.AeStagingDate = new DateTime(uk.AeStagingDate.Value.Year, uk.AeStagingDate.Value.Month, uk.AeStagingDate.Value.Day, 0, 0, 0, DateTimeKind.Utc).Date;
                            }
                            else
                            {
                                uploadPayrollInput.AeStagingDate = DateTimeService.NullDate;
                            }
                        }
                        if (ie != null)
                        {
                            uploadPayrollInput.PayeReference = string.Empty;
                            uploadPayrollInput.PayeOfficeNumber = string.Empty;
                            uploadPayrollInput.EmployerRegistrationNumber = ie.EmployerRegistrationNumber;
                            uploadPayrollInput.AeStagingDate = DateTimeService.NullDate;
                        }
                        uploadPayrollInput.FinalisedTo = input.Context.Employer.FinalisedTo;
                        // The whole snapshot is read into memory. Length is its byte count, and
                        // the timestamp sent is the snapshot's modified time in UTC, which is
                        // later stored as the last uploaded file timestamp.
                        uploadPayrollInput.File = FileService.ReadAllBytes(snapshotFile);
                        uploadPayrollInput.Length = uploadPayrollInput.File.LongLength;
                        uploadPayrollInput.FileName = Path.GetFileName(snapshotFile);
                        uploadPayrollInput.FileTimestamp = FileService.GetLastModified(snapshotFile).ToUniversalTime();
                        uploadPayrollInput.IsFullBackup = true;
                        uploadPayrollInput.YearEnding = input.YearEnding;
                        uploadPayrollInput.UpdatePayrollServices = false;
                        // Notifications are collected from the live context, not from the
                        // snapshot. Failures inside are logged and yield fewer items; they do not
                        // stop the upload.
                        uploadPayrollInput.DocumentAvailabilityNotifications = ProcessDocumentAvailabilityNotifications(input.Context);

                        //upload
                        ClientUploadPayrollOutput uploadPayrollOutput = cloudClient.UploadPayrollFile(uploadPayrollInput);
                        output.Result = uploadPayrollOutput.Result;
                        // NoUploadRequired is handled like Success: the status timestamps advance,
                        // so the period check in _readyToSavePayrollToCloud restarts from this
                        // snapshot's time.
                        if (uploadPayrollOutput.Result == CloudResult.Success || uploadPayrollOutput.Result == CloudResult.NoUploadRequired)
                        {
                            PayrollStatus status = CloudDBContext.GetPayrollStatus(payrollInfo.CloudPayrollID);
                            status.LastUploadFileTimestamp = uploadPayrollInput.FileTimestamp;
                            status.LastUploadTimestamp = DateTimeService.CurrentTimeUTC;
                            CloudDBContext.UpatePayrollStatus(status);
                            output.Uploaded = true;
                        }
                        else if (uploadPayrollOutput.Result == CloudResult.CredentialsMismatch || uploadPayrollOutput.Result == CloudResult.CloudResourceNotFound)
                        {
                            // The result is read back after the reset, so it becomes
                            // CloudIdentifierMismatch whenever ResetPayrollConnection rewrote it.
                            ResetPayrollConnection(uploadPayrollOutput, input.CloudPayrollID, input.Context.FilePath);
                            output.Result = uploadPayrollOutput.Result;
                            output.Message = uploadPayrollOutput.Message;
                        }
                        else
                        {
                            // Other failures pass the service's message, log ID and client
                            // exception through to the caller. The local status is not updated, so
                            // the next call will attempt the upload again.
                            output.Message = uploadPayrollOutput.Message;
                            output.ErrorLogID = uploadPayrollOutput.ErrorLogID;
                            output.ClientException = uploadPayrollOutput.ClientException;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // No input payload is attached to this log entry; only the payroll ID is
                    // recorded.
                    output = HandleException<SavePayrollToCloudOutput>(ex, input.CloudPayrollID, null, "Error calling CloudService.SavePayrollToCloud");
                }
                finally
                {
                    try
                    {
                        //cleanup snapshot files
                        if (!string.IsNullOrWhiteSpace(snapshotFolder) && FileService.FolderExists(snapshotFolder))
                        {
                            cleanupSnapshots(snapshotFolder);
                        }
                    }
                    catch (Exception ex)
                    {
                        HandleException<SavePayrollToCloudOutput>(ex, input.CloudPayrollID, null, "Error cleaning up snapshot files");
                    }

                    // The generic message appears only when the result is not Success and no
                    // message was supplied.
                    if (output.Result != CloudResult.Success && string.IsNullOrWhiteSpace(output.Message))
                    {
                        output.Message = "An error occurred when synchronising employer data to the cloud.";
                    }
                }
            }
            return output;
        }

        private static void cleanupSnapshots(string sSnapshotFolder)
        {
            // Only files directly in the folder are counted; subfolders are not searched.
            var arrFiles = Directory.GetFiles(sSnapshotFolder);
            var fileInfos = new List<FileInfo>();
            // A file whose FileInfo cannot be created is left out of the count, so it is never
            // deleted here.
            foreach (var sFilePath in arrFiles)
            {
                try
                {
                    fileInfos.Add(new FileInfo(sFilePath));
                }
                catch
                {
                }
            }
            // After sorting by last write time, the three most recent files are kept and the older
            // ones deleted. Example: five snapshots written at 1, 2, 3, 4 and 5 o'clock lose the 1
            // and 2 o'clock files.
            fileInfos = fileInfos.OrderBy(fi => fi.LastWriteTime).ToList();
            while (fileInfos.Count > 3)
            {
                var fileInfo = fileInfos[0];
                fileInfos.RemoveAt(0);
                FileService.DeleteFile(fileInfo.FullName, false);
            }
        }

        public static ProcessRequestsOutput ProcessRequests(IContext context)
        {
            ProcessRequestsOutput output = null;
            string sCloudPayrollID = string.Empty;
            try
            {
                // An unregistered install returns before the context or the request service is
                // touched.
                if (!CloudApplicationInfo.Exists)
                {
                    return new ProcessRequestsOutput { Result = CloudResult.ApplicationNotRegistered };
                }
                // The ID is read before any processing so HandleException can tag a logged error
                // with this payroll.
                sCloudPayrollID = context.Employer.CloudId;

                // With services stopped, nothing is processed and Success is returned. A caller
                // cannot tell from the result that processing was skipped.
                if (payrollRequestService != null)
                {
                    // This shares modifyUploadSync with SavePayrollToCloud, so request processing
                    // waits for an upload in progress and vice versa.
                    lock (modifyUploadSync)
                    {
                        output = payrollRequestService.ProcessRequests(context);
                    }
                }
                else
                {
                    output = new ProcessRequestsOutput { Result = CloudResult.Success };
                }
            }
            catch (Exception ex)
            {
                output = HandleException<ProcessRequestsOutput>(ex, sCloudPayrollID, null, "Error calling CloudService.ProcessRequests");
            }
            return output;
        }
        #endregion

        #region SendCommands

        public static ClientSendCommandsOutput SendCommands(ClientSendCommandsInput input)
        {
            ClientSendCommandsOutput output = null;
            try
            {
                if (!CloudApplicationInfo.Exists)
                {
                    output = new ClientSendCommandsOutput { Result = CloudResult.ApplicationNotRegistered };
                    return output;
                }
                // The payroll record is checked before the registration is loaded, so an unknown
                // payroll ID gives CloudIdentifierNotValid without a service call.
                CloudPayrollInfo payrollInfo = CloudPayrollInfo.Load(input.CloudPayrollID);
                if (payrollInfo == null)
                {
                    output = new ClientSendCommandsOutput { Result = CloudResult.CloudIdentifierNotValid };
                    return output;
                }
                CloudApplicationInfo info = CloudApplicationInfo.Load();
                CloudClientConfiguration config = GetConfigurationFromCloudInfo(info, payrollInfo);
                IBrightPayCloudClient client = CloudClientFactory.CreateClient(config);
                output = client.SendCommands(input);
            }
            catch (Exception ex)
            {
                output = HandleException<ClientSendCommandsOutput>(ex, input.CloudPayrollID, input, "Error calling CloudService.SendCommands");
            }
            return output;
        }


        #endregion

        #region DemoPayroll

        public static LaunchDemoPayrollOutput LaunchDemoPayroll(LaunchDemoPayrollInput input)
        {
            string snapshotFile = string.Empty;
            // The output starts as InternalError. Each failed step copies that step's output into
            // it and returns early.
            LaunchDemoPayrollOutput output = new LaunchDemoPayrollOutput { Result = CloudResult.InternalError };
            try
            {
                //client config
                var config = GetConfigurationForAnonymousConnection();
                BrightPayCloudClient cloudClient = new BrightPayCloudClient();

                //compile demo payroll request
                string sEmployerPayeOfficeNumber = string.Empty;
                string sEmployerPayeReference = string.Empty;
                string sEmployerRegistrationNumber = string.Empty;
                DateTime? aeStagingDate = null;
                string sJurisdictionCode = string.Empty;

                // The jurisdiction code stays empty, and so do both sets of employer fields, when
                // the employer is neither type.
                IEmployerIE ie = input.Context.Employer as IEmployerIE;
                IEmployerUK uk = input.Context.Employer as IEmployerUK;
                if (uk != null)
                {
                    sEmployerPayeOfficeNumber = uk.EmployerPayeOfficeNumber;
                    sEmployerPayeReference = uk.EmployerPayeReferenceNumber;
                    sJurisdictionCode = "UK";
                    aeStagingDate = uk.AeStagingDate;
                }
                if (ie != null)
                {
                    sEmployerRegistrationNumber = ie.EmployerRegistrationNumber;
                    sJurisdictionCode = "IE";
                }
                cloudClient.SetConfiguration(config);
                var initialiseInput = new ClientInitialiseDemoPayrollInput
                {
                    PayeOfficeNumber = sEmployerPayeOfficeNumber,
                    PayeReference = sEmployerPayeReference,
                    EmployerRegistrationNumber = sEmployerRegistrationNumber,
                    JurisdictionCode = sJurisdictionCode,
                    PayrollName = input.Context.Employer.Name
                };
                // Without a successful initialise there is no demo payroll ID or key, so nothing
                // else is attempted.
                var initialiseOutput = cloudClient.InitialiseDemoPayroll(initialiseInput);
                if (initialiseOutput.Result != CloudResult.Success)
                {
                    // CopyPropertiesFrom passes the failing step's result and details through. The
                    // finally block still removes any snapshot.
                    output.CopyPropertiesFrom(initialiseOutput);
                    return output;
                }

                //setup payroll
                var clientConfig = GetConfigurationForDemoPayroll(initialiseOutput);
                BrightPayCloudClient demoCloudClient = new BrightPayCloudClient();
                demoCloudClient.SetConfiguration(clientConfig);
                Console.WriteLine("Uploading \"{0}\"", input.Context.Employer.Name);

                //create a copy of the payroll file to upload - this avoids any file locking issues
                string sSnapshotFolder = FolderConstants.CloudPayrollsFolderPath + Path.DirectorySeparatorChar + Path.GetFileName(input.Context.FilePath);
                FileService.CreateFolder(sSnapshotFolder);
                snapshotFile = input.Context.CreateSnapshot(sSnapshotFolder);

                //create upload request
                ClientUploadPayrollInput uploadPayrollInput = new ClientUploadPayrollInput();
                uploadPayrollInput.CloudPayrollID = initialiseOutput.DemoPayrollID;
                uploadPayrollInput.PayrollName = input.Context.Employer.Name;
                uploadPayrollInput.PayeReference = sEmployerPayeReference;
                uploadPayrollInput.PayeOfficeNumber = sEmployerPayeOfficeNumber;
                uploadPayrollInput.EmployerRegistrationNumber = sEmployerRegistrationNumber;
                if (aeStagingDate.HasValue)
                {
                    // aeStagingDate is set only in the UK branch, so uk is non-null here. The same
                    // midnight-UTC conversion as in SavePayrollToCloud applies.
                    uploadPayrollInput.AeStagingDate = new DateTime(uk.AeStagingDate.Value.Year, uk.AeStagingDate.Value.Month, uk.AeStagingDate.Value.Day, 0, 0, 0, DateTimeKind.Utc).Date;
                }
                else
                {
                    uploadPayrollInput.AeStagingDate = DateTimeService.NullDate;
                }
                uploadPayrollInput.FinalisedTo = input.Context.Employer.FinalisedTo;
                uploadPayrollInput.File = FileService.ReadAllBytes(snapshotFile);
                uploadPayrollInput.Length = uploadPayrollInput.File.LongLength;
                uploadPayrollInput.FileName = Path.GetFileName(snapshotFile);
                uploadPayrollInput.FileTimestamp = FileService.GetLastModified(snapshotFile).ToUniversalTime();
                uploadPayrollInput.IsFullBackup = true;
                // The year ending always comes from the context here, and no document-availability
                // notifications are sent with this upload.
                uploadPayrollInput.YearEnding = input.Context.YearEnding;
                uploadPayrollInput.UpdatePayrollServices = false;

                //upload
                ClientUploadPayrollOutput uploadPayrollOutput = demoCloudClient.UploadPayrollFile(uploadPayrollInput);
                if (uploadPayrollOutput.Result != CloudResult.Success)
                {
                    output.CopyPropertiesFrom(uploadPayrollOutput);
                    return output;
                }

                //complete
                var completeOutput = demoCloudClient.CompleteDemoPayroll(new ClientCompleteDemoPayrollInput { DemoPayrollID = initialiseOutput.DemoPayrollID });
                if (completeOutput.Result != CloudResult.Success)
                {
                    output.CopyPropertiesFrom(completeOutput);
                    return output;
                }
                output.Result = CloudResult.Success;
                output.DemoPayrollUrl = completeOutput.DemoPayrollUrl;
            }
            finally
            {
                //cleanup snapshots
                if (!string.IsNullOrWhiteSpace(snapshotFile))
                {
                    // Only this upload's snapshot file is deleted; the folder and any other
                    // snapshots stay. There is no catch, so exceptions reach the caller after this
                    // cleanup runs.
                    FileService.DeleteFile(snapshotFile, false);
                }
            }
            return output;
        }

        #endregion

        #region GetManageUrl 

        public static GetManageUrlOutput GetManageUrl(GetManageUrlInput input)
        {
            var output = new GetManageUrlOutput();
            try
            {
                //client
                CloudApplicationInfo info;
                if (CloudApplicationInfo.Exists)
                {
                    info = CloudApplicationInfo.Load();
                }
                else
                {
                    return new GetManageUrlOutput { Result = CloudResult.ApplicationNotRegistered };
                }
                CloudClientConfiguration config = GetConfigurationFromCloudInfo(info);
                // The client is built directly rather than through CloudClientFactory, with the
                // account-level configuration carrying no payroll ID.
                IBrightPayCloudClient client = new BrightPayCloudClient();
                client.SetConfiguration(config);
                //request
                var urlOutput = client.GetManageAccountUrl(new ClientGetManageAccountUrlInput
                {
                    PayrollID = input.CloudPayrollID
                });
                // The result and messages are copied first, then the URL, which is taken from
                // ManagePayrollUrl in the service output.
                output.CopyPropertiesFrom(urlOutput);
                output.ManageUrl = urlOutput.ManagePayrollUrl;
            }
            catch (Exception ex)
            {
                output = HandleException<GetManageUrlOutput>(ex, string.Empty, null, "Error calling CloudService.GetManageUrl");
            }
            return output;
        }

        #endregion

        #region DocumentAvailabilityNotifications
        /// <summary>
        /// Each category runs in its own try. A failure in payslips still lets the letters be
        /// collected, and a category that fails part way keeps the items it already added.
        /// </summary>
        private static DocumentAvailabilityNotifications ProcessDocumentAvailabilityNotifications(IContext context)
        {
            var fromDate = DateTimeService.CurrentDateUTC.AddMonths(-1);
            var output = new DocumentAvailabilityNotifications();
            output.DocumentAvailabilityItems = new List<DocumentAvailablityItem>();
            //payslips
            try
            {
                processPayslipNotifications(context, output);
            }
            catch (Exception ex)
            {
                HandleException<BaseOutput>(ex, context.Employer.CloudId, null, "Error processing payslip notifications");
            }
            //AE letters
            if (context.Employer as IEmployerUK != null)
            {
                try
                {
                    processAeLetterNotifications(context, output);
                }
                catch (Exception ex)
                {
                    HandleException<BaseOutput>(ex, context.Employer.CloudId, null, "Error processing AE letter notifications");
                }
            }
            return output;
        }

        private static void processPayslipNotifications(IContext context, DocumentAvailabilityNotifications input)
        {
            var fromDate = DateTimeService.CurrentDateUTC.AddMonths(-1);
            var emptyDictionary = new Dictionary<DateTime, List<string>>();
            // The window starts one month before the current UTC date. There is one item per
            // availability date, carrying a hash of that date's recipient list instead of the
            // recipients themselves.
            var payslipAvailability = context.GetPayslipAvailability(fromDate);
            //payslip availability
            foreach (DateTime availabilityDate in payslipAvailability.Keys)
            {
                // An empty recipient list for a date still produces an item, with the hash of an
                // empty list.
                var availablityItem = new DocumentAvailablityItem
                {
                    AvailabiltyDateTime = availabilityDate,
                    DocumentTypeCode = "PSLP",
                    RecipientsHash = IdentityService.GetHashForStringList(payslipAvailability[availabilityDate])
                };
                input.DocumentAvailabilityItems.Add(availablityItem);
            }
        }

        private static void processAeLetterNotifications(IContext context, DocumentAvailabilityNotifications input)
        {
            // Four letter kinds use the same one-month window, each with its own type code. Items
            // are appended in category order after any payslip items.
            var fromDate = DateTimeService.CurrentDateUTC.AddMonths(-1);
            //enrolment letters
            var aeEnrolments = context.GetAeEnrolledLetterAvailability(fromDate);
            foreach (DateTime availabilityDate in aeEnrolments.Keys)
            {
                var availablityItem = new DocumentAvailablityItem
                {
                    AvailabiltyDateTime = availabilityDate,
                    DocumentTypeCode = "AE_ENROLLED",
                    RecipientsHash = IdentityService.GetHashForStringList(aeEnrolments[availabilityDate])
                };
                input.DocumentAvailabilityItems.Add(availablityItem);
            }
            //already enrolled letters
            var aeAlreadyEnrolments = context.GetAeAlreadyEnrolledLetterAvailability(fromDate);
            foreach (DateTime availabilityDate in aeAlreadyEnrolments.Keys)
            {
                var availablityItem = new DocumentAvailablityItem
                {
                    AvailabiltyDateTime = availabilityDate,
                    DocumentTypeCode = "AE_ALREADY_ENROLLED",
                    RecipientsHash = IdentityService.GetHashForStringList(aeAlreadyEnrolments[availabilityDate])
                };
                input.DocumentAvailabilityItems.Add(availablityItem);
            }
            //postponed letters
            var aePostPoned = context.GetAePostPonedLetterAvailability(fromDate);
            foreach (DateTime availabilityDate in aePostPoned.Keys)
            {
                var availablityItem = new DocumentAvailablityItem
                {
                    AvailabiltyDateTime = availabilityDate,
                    DocumentTypeCode = "AE_POSTPONED",
                    RecipientsHash = IdentityService.GetHashForStringList(aePostPoned[availabilityDate])
                };
                input.DocumentAvailabilityItems.Add(availablityItem);
            }
            //opt in join letters
            var aeOptInJoin = context.GetAeOptInJoinLetterAvailability(fromDate);
            foreach (DateTime availabilityDate in aeOptInJoin.Keys)
            {
                var availablityItem = new DocumentAvailablityItem
                {
                    AvailabiltyDateTime = availabilityDate,
                    DocumentTypeCode = "AE_OPT_IN_JOIN",
                    RecipientsHash = IdentityService.GetHashForStringList(aeOptInJoin[availabilityDate])
                };
                input.DocumentAvailabilityItems.Add(availablityItem);
            }
        }
        #endregion

        #region local db

        public static PayrollStatus GetPayrollStatusRecord(string sDbPath)
        {
            PayrollStatus status;
            try
            {
                // Errors are reported through RaiseCloudClientExceptionEvent with no sender, so no
                // payroll ID is logged, and the caller gets null instead of an exception.
                status = CloudDBContext.GetPayrollStatus(sDbPath);
            }
            catch (Exception ex)
            {
                RaiseCloudClientExceptionEvent(null, ex, "Error calling CloudDB.GetPayrollStatus", null);
                return null;
            }
            return status;
        }

        /// <summary>
        /// Failures are reported and the record is left as it was.
        /// </summary>
        public static void UpdatePayrollStatusRecord(PayrollStatus status)
        {
            try
            {
                CloudDBContext.UpatePayrollStatus(status);
            }
            catch (Exception ex)
            {
                // No sender is given, so the logged error carries no payroll ID. Subscribers to
                // OnCloudClientException are still notified.
                RaiseCloudClientExceptionEvent(null, ex, "Error calling CloudDB.UpatePayrollStatus", null);
            }
        }

        /// <summary>
        /// Validates the local cloud database when the application is registered.
        /// </summary>
        /// <returns></returns>
        public static bool ValidateLocalCloudDatabase()
        {
            // An unregistered install skips the integrity check and passes. This lets
            // StartServices run before any registration exists.
            if (CloudApplicationInfo.Exists)
            {
                return CloudDBContext.ValidateDatabaseIntegrity();
            }
            return true;
        }

        #endregion


        #region Exception Handling 

        private static bool IsDuplicateError(string sComment)
        {
            bool bDuplicate = false;
            // One lock on the dictionary covers the lookup, the comparison and the refresh, so two
            // threads with the same comment cannot both see a stale time.
            lock (recentErrors)
            {
                if (!recentErrors.ContainsKey(sComment))
                {
                    // A first-seen comment is stamped with the null date. It counts as a duplicate
                    // only if the time since that date is under the threshold.
                    recentErrors.Add(sComment, DateTimeService.NullDate);
                }
                var lastOccurred = recentErrors[sComment];
                if (DateTimeService.TimeSince(lastOccurred).TotalMinutes < DuplicateErrorThresholdMinutes)
                {
                    bDuplicate = true;
                }
                // The stamp is refreshed on every call, duplicates included. Example: an error
                // repeating every 5 minutes is logged at 0 and suppressed at 5, 10, 15 and after,
                // for as long as each gap stays under 10 minutes.
                recentErrors[sComment] = DateTimeService.CurrentTimeUTC;
            }
            return bDuplicate;
        }

        private static void StoreRecentErrorLogID(string sComment, string sErrorLogID)
        {
            lock (recentErrorLogIDs)
            {
                // Any earlier ID is overwritten, so a suppressed duplicate reports the ID of the
                // latest occurrence that was logged successfully.
                if (!recentErrorLogIDs.ContainsKey(sComment))
                {
                    recentErrorLogIDs.Add(sComment, sErrorLogID);
                }
                else
                {
                    recentErrorLogIDs[sComment] = sErrorLogID;
                }
            }
        }

        private static string GetRecentErrorLogID(string sComment)
        {
            // The result is empty when cloud logging for this comment has never succeeded.
            string sLogID = string.Empty;
            lock (recentErrorLogIDs)
            {
                if (recentErrorLogIDs.ContainsKey(sComment))
                {
                    sLogID = recentErrorLogIDs[sComment];
                }
            }
            return sLogID;
        }

        private static T HandleException<T>(Exception ex, string sCloudPayrollID, Object input, string sComment) where T : BaseOutput, new()
        {
            // The output always carries Result ClientException and the exception. The logging
            // below can only add an ErrorLogID, and all its failures are swallowed.
            T output = new T();
            string sErrorLogID = string.Empty;
            output.ClientException = ex;
            output.Result = CloudResult.ClientException;
            //log it to cloud
            try
            {
                // A duplicate returns at once with the earlier log ID. Neither a cloud log entry
                // nor an event log entry is written for it.
                if (IsDuplicateError(sComment))
                {
                    output.ErrorLogID = GetRecentErrorLogID(sComment);
                    return output;
                }

                string sExceptionInformation = ExceptionHelper.GetExceptionDetail(ex);
                string sExceptionType = ex.GetType().ToString();
                string sPayload = string.Empty;
                try
                {
                    // The saved registration supplies the key; without one the log call goes out
                    // with empty credentials and may fail silently.
                    CloudApplicationInfo appInfo = CloudApplicationInfo.Load();
                    CloudClientConfiguration config = GetConfigurationFromCloudInfo(appInfo);
                    // The payroll ID may be empty for account-level errors. It is set both on the
                    // configuration and in the log input.
                    config.PayrollID = sCloudPayrollID;
                    ClientLogInput logInput = new ClientLogInput();
                    logInput.CloudPayrollID = sCloudPayrollID;
                    logInput.ExceptionMessage = ex.Message;
                    logInput.ExceptionType = ex.GetType().ToString();
                    logInput.ExceptionDetail = ExceptionHelper.GetExceptionDetail(ex);
                    logInput.LogType = (short)ClientLogType.Exception;
                    // The hash of the comment text lets entries with the same comment be grouped,
                    // while the full comment goes in Message.
                    logInput.MessageTemplateHash = IdentityService.GetHashString(sComment);
                    logInput.Message = sComment;
                    logInput.ClientAction = string.Empty;

                    try
                    {
                        if (input != null)
                        {
                            sPayload = XmlService.ObjectToXml(input);
                            // With a limit of N characters, a longer XML payload is cut to its
                            // first N characters. The stored text is then no longer well-formed
                            // XML.
                            if (sPayload.Length > CloudServiceConstants.MaxClientErrorPayloadSize)
                            {
                                sPayload = sPayload.Substring(0, CloudServiceConstants.MaxClientErrorPayloadSize);
                            }
                        }
                        else
                        {
                            sPayload = string.Empty;
                        }
                    }
                    catch
                    {
                        // This is reached only when serialising a non-null input throws. The
                        // payload then holds just the input's ToString text.
                        sPayload = string.Format("Error serializing {0}", input.ToString());
                    }
                    logInput.Payload = sPayload;
                    IBrightPayCloudClient client = CloudClientFactory.CreateClient(config);
                    var clientLogOut = client.LogClientMessage(logInput);
                    // The ID is stored only when cloud logging succeeds. Otherwise sErrorLogID
                    // stays empty and the event log entry has no client log ID line.
                    if (clientLogOut.Result == CloudResult.Success)
                    {
                        sErrorLogID = clientLogOut.ClientLogID;
                        StoreRecentErrorLogID(sComment, sErrorLogID);
                    }
                }
                catch
                {
                    //dont nest exception throwing
                }

                // write to the event log
                try
                {
                    // Entry layout: the comment, a blank line, optional payroll ID and client log
                    // ID lines, a blank line, the exception type and message, a blank line, then
                    // the full exception detail.
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(sComment).AppendLine();
                    if (!string.IsNullOrWhiteSpace(sCloudPayrollID))
                    {
                        sb.Append("Payroll ID: ").AppendLine(sCloudPayrollID);
                    }
                    if (!string.IsNullOrEmpty(sErrorLogID))
                    {
                        sb.Append("Client Log ID: ").AppendLine(sErrorLogID);
                    }
                    sb.AppendLine().Append(sExceptionType).Append(" - ").AppendLine(ex.Message);
                    sb.AppendLine();
                    sb.Append(sExceptionInformation);
                    // The configured source name and event ID are used. If the write throws, for
                    // example because the event source cannot be created, the exception is
                    // swallowed.
                    EventLog.WriteEntry(LoggingConstants.EventLogSourceName, sb.ToString(), EventLogEntryType.Error, LoggingConstants.CloudServiceEventID);
                }
                catch
                {
                }
            }
            catch { }
            // This is reached for non-duplicates even when both logging steps failed, in which
            // case the ID is empty.
            output.ErrorLogID = sErrorLogID;
            return output;
        }

        private static void ResetPayrollConnection(BaseOutput baseOutput, string sPayrollID, string sDbPath)
        {
            // The local record is deleted first, then looked up again by ID and database path. The
            // message and result are rewritten only when no matching record is found.
            CloudPayrollInfo.Delete(sPayrollID);
            var existingCloudInfo = GetCloudPayrollInfo(sPayrollID, sDbPath);
            if (existingCloudInfo == null)
            {
                // The message depends on the original result: CredentialsMismatch gives the
                // invalid-credentials text, and any other result the possibly-deleted text.
                if (baseOutput.Result == CloudResult.CredentialsMismatch)
                    baseOutput.Message = "The BrightPay Connect status has been reset due to invalid credentials.";
                else
                    baseOutput.Message = "The BrightPay Connect status has been reset for this employer.  The employer may have been deleted from your subscription.";
                // Both cases end as CloudIdentifierMismatch. The caller's output object is changed
                // in place, which SavePayrollToCloud relies on when it reads the result back.
                baseOutput.Result = CloudResult.CloudIdentifierMismatch;
            }
        }

        #region Events for Exception Handling & Batch Process Notification

        /// <summary>
        /// Both events are static, so handlers stay attached for the life of the process until they
        /// are removed.
        /// </summary>
        public static event RequestProcessedHandler OnRequestProcessed;
        public static event CloudClientExceptionHandler OnCloudClientException;

        public static void RaiseRequestProcessedEvent(PayrollRequestProcessor requestProcessor, PayrollRequestProcessedEventArgs e)
        {
            // The processor and its arguments go to subscribers as given; with none attached,
            // nothing happens.
            if (OnRequestProcessed != null)
            {
                OnRequestProcessed(requestProcessor, e);
            }
        }

        public static void RaiseCloudClientExceptionEvent(object sender, Exception ex, string sComment, object input)
        {
            string sCloudPayrollID = string.Empty;
            // The payroll ID is taken from the sender only when it is a PayrollRequestProcessor;
            // otherwise the error is logged without one.
            if (sender as PayrollRequestProcessor != null)
            {
                sCloudPayrollID = ((PayrollRequestProcessor)sender).CloudPayrollID;
            }
            // Logging happens first, so subscribers receive the cloud log ID, an empty ID, or the
            // earlier ID of a suppressed duplicate. Logging also happens when nobody subscribes.
            BaseOutput output = HandleException<BaseOutput>(ex, sCloudPayrollID, input, sComment);
            if (null != OnCloudClientException)
            {
                var args = new CloudClientExceptionEventArgs
                {
                    Exception = ex,
                    Message = sComment,
                    ErrorLogID = output.ErrorLogID,
                    CloudPayrollID = sCloudPayrollID
                };
                OnCloudClientException(sender, args);
            }
        }

        #endregion

        #endregion
    }
}
