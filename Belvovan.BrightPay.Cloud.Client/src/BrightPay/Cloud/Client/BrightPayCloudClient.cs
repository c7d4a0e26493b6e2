using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Mime;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Net.NetworkInformation;
using Microsoft.WindowsAzure.Storage.Blob;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Common;
using Belvovan.BrightPay.Cloud.Common.Constants;
using Belvovan.BrightPay.Cloud.Common.Services;
using Belvovan.BrightPay.Cloud.Common.Util;
using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.BrightPay.Cloud.Client
{
    /// <summary>
    /// Wraps the private cloud API for use by BrightPay Tools
    /// </summary>
    public class BrightPayCloudClient : IBrightPayCloudClient, IDisposable
    {

        #region Private and Static Members

        /// <summary>
        /// Cached once per process and shared by every client instance. After the first successful
        /// load, later calls to LoadHostProperties return this value without reading configuration
        /// or the network again.
        /// </summary>
        private static HostProperties _hostProperties = null;

        private HostProperties hostProperties = null;

        /// <summary>
        /// Holds the signing key used by SignUtil.SignRequest. When no KeySecret is configured it
        /// becomes an empty array, so requests are still signed, just with no key material.
        /// </summary>
        private byte[] keyBytes = null;

        private CloudClientConfiguration ClientConfiguration { get; set; }

        /// <summary>
        /// Set the cloud configuration for this client instance
        /// </summary>
        /// <param name="config">The cloud client configuration</param>
        public void SetConfiguration(CloudClientConfiguration config)
        {
            // The configuration is stored before it is validated. If validation throws, this
            // instance keeps the rejected configuration and keeps its earlier host properties.
            this.ClientConfiguration = config;

            if (string.IsNullOrWhiteSpace(config.ApplicationName))
                throw new InvalidOperationException("The ApplicationName field of the CloudClientConfiguration cannot be null or empty");
            if (string.IsNullOrWhiteSpace(config.ApplicationVersion))
                throw new InvalidOperationException("The ApplicationVersion field of the CloudClientConfiguration cannot be null or empty");

            if (!string.IsNullOrEmpty(config.KeySecret))
            {
                this.keyBytes = TextService.GetBytes(config.KeySecret);
            }
            else
            {
                this.keyBytes = new byte[0];
            }

            // Host properties are loaded only after both required fields have passed validation. A
            // failure here throws InvalidOperationException out of SetConfiguration.
            this.hostProperties = this.LoadHostProperties();
        }

        #endregion

        #region Fusion API - Legacy

        /// <summary>
        /// Send a payroll file to the cloud
        /// </summary>
        /// <param name="input">The upload input</param>
        /// <returns>An object containing an indication of the success of the operation and the unique log identifier for the operation</returns>
        public ClientUploadPayrollOutput UploadPayrollFile(ClientUploadPayrollInput input)
        {
            this.ValidatePayrollID();
            // The legacy entry point requires a PayrollID, then always takes the indirect path,
            // which can fall back to a direct upload.
            return this.uploadPayrollFileIndirect(input);
        }

        #endregion

        #region Core Communications

        public BrightPayCloudClient.HandleExceptionDelegate ExceptionCallback = null;
        private object exceptionAsync = new object();
        public delegate void HandleExceptionDelegate(CloudClientExceptionData exceptionData);

        public event PayrollRequestsUpdatedEventHandler OnPayrollRequestsUpdated;

        /// <summary>
        /// Perform communications with the remote server
        /// </summary>
        /// <param name="input">The processing input</param>
        /// <returns>Object containing the request item and response data</returns>
        private ProcessRequestOutput ProcessRequest(ProcessRequestInput input)
        {
            var output = new ProcessRequestOutput();

            HttpWebResponse response = null;
            HttpWebRequest request = null;

            // The action URL is resolved from host properties, so SetConfiguration must have run
            // first or hostProperties is null.
            var sUrl = this.hostProperties.GetActionUrl(input.ClientAction);
            request = this.BuildRequest(sUrl, input.ClientAction, input.TimeoutSeconds);

            // Is this a retry?

            if (input.IsRetry)
            {
                // The retry flag is sent on every request, as "true" or "false", never left out.
                request.Headers.Add("bp-is-retry", "true");
            }
            else
            {
                request.Headers.Add("bp-is-retry", "false");
            }

            // Set non-standard headers

            if (input.Headers != null)
            {
                foreach (var key in input.Headers.Keys)
                {
                    // Custom headers are added after the standard ones. Headers.Add throws if a
                    // name is invalid or restricted for HttpWebRequest.
                    request.Headers.Add(key, input.Headers[key]);
                }
            }

            // Pack any payload object into the request

            if (input.Payload != null)
            {
                // PackObjectToRequest sets the payload hash, signs the request and writes the
                // body. Anything that changes headers must happen before this point.
                output.PayloadSize = this.PackObjectToRequest(request, input.Payload);
            }

            // When Sign is true, GetResponse signs the request again just before sending.
            response = this.GetResponse(request, input.Sign);
            output.Response = response;

            return output;
        }

        /// <summary>
        /// Excute communications with the remote server
        /// </summary>
        /// <typeparam name="T">The type of the output parameter</typeparam>
        /// <param name="input">The processing input</param>
        /// <returns>An object containing the results of the processing</returns>
        private T ProcessRequestWithOutput<T>(ProcessRequestInput input) where T : BaseOutput, new()
        {
            T output = default(T);

            try
            {
                var result = this.ProcessRequest(input);

                // An OK response with no body is a success with nothing more to report.
                if (result.Response.StatusCode == HttpStatusCode.OK)
                {
                    if (result.Response.ContentLength > 0)
                    {
                        output = this.UnpackObjectFromResponse<T>(result.Response);
                    }
                    else
                    {
                        output = new T() { Result = CloudResult.Success };
                    }
                }
                else
                {
                    // Any non-OK status is mapped to a typed result by GetNonSuccessOutput instead
                    // of throwing.
                    output = this.GetNonSuccessOutput<T>(result.Response);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    // Errors from the logging action itself are not logged. LogClientErrorInternal
                    // calls LogClientMessage, which goes through this method, so logging its own
                    // failures would recurse.
                    if (input.ClientAction != "log-client-message")
                    {
                        this.LogClientErrorInternal(ex, input);
                    }
                }
                catch
                {
                    // Ignore any error during the error logging
                }

                // Every exception becomes a ClientError result carrying the exception, so public
                // callers never see it thrown. The web statuses below then narrow the result to
                // ConnectionError.
                output = new T() { Result = CloudResult.ClientError, ClientException = ex };

                // Refine details of unsuccessful result based on exception type

                if (ex is WebException && (((WebException)ex).Status == WebExceptionStatus.NameResolutionFailure ||
                    ((WebException)ex).Status == WebExceptionStatus.ConnectFailure ||
                    ((WebException)ex).Status == WebExceptionStatus.SendFailure ||
                    ((WebException)ex).Status == WebExceptionStatus.Timeout ||
                    ((WebException)ex).Status == WebExceptionStatus.UnknownError))
                {
                    output.Result = CloudResult.ConnectionError;
                }
            }

            return output;
        }

        /// <summary>
        /// Build web request for communications with remote host
        /// </summary>
        /// <param name="sUrl">Remote URL</param>
        /// <param name="sClientAction">The request action</param>
        /// <param name="iTimeoutSeconds">Number of seconds to allow for a timeout</param>
        /// <returns>The request object</returns>
        private HttpWebRequest BuildRequest(string sUrl, string sClientAction, int iTimeoutSeconds = 60)
        {
            var request = RequestUtil.BuildRequest(this.hostProperties.HostName, sUrl, "POST", MediaTypeNames.Application.Octet,
                MediaTypeNames.Application.Octet, iTimeoutSeconds);

            // Starts as an empty POST so requests without a payload are valid. PackObjectToRequest
            // overwrites this with the real length.
            request.ContentLength = 0;

            RequestUtil.SetHeader(request, "bp-client-action", sClientAction);

            RequestUtil.SetHeader(request, BrightPayHttpHeaders.Application, this.ClientConfiguration.ApplicationName);
            RequestUtil.SetHeader(request, BrightPayHttpHeaders.ApplicationVersion, this.ClientConfiguration.ApplicationVersion);
            RequestUtil.SetHeader(request, BrightPayHttpHeaders.ComputerName, EnvironmentService.ComputerName);
            // The computer identifier is computed once per process and then cached.
            RequestUtil.SetHeader(request, BrightPayHttpHeaders.ComputerIdentifier, this.getComputerIdentifier());
            RequestUtil.SetHeader(request, BrightPayHttpHeaders.PayrollID, this.ClientConfiguration.PayrollID);
            RequestUtil.SetHeader(request, BrightPayHttpHeaders.LocalUser, EnvironmentService.UserName);
            RequestUtil.SetHeader(request, BrightPayHttpHeaders.JurisdictionCode, CloudContext.JurisdictionCode);
            RequestUtil.SetHeader(request, BrightPayHttpHeaders.YearEnding, CloudContext.YearEnding.ToString());
            RequestUtil.SetHeader(request, BrightPayHttpHeaders.OperatingSystemName, OperatingSystemInfo.Name);
            RequestUtil.SetHeader(request, BrightPayHttpHeaders.OperatingSystemVersion, OperatingSystemInfo.Version);

            return request;
        }

        /// <summary>
        /// Execute web request and get response
        /// </summary>
        /// <param name="request">The optionally signed web request</param>
        /// <returns>The remote host response</returns>
        private HttpWebResponse GetResponse(HttpWebRequest request, bool bSign = true)
        {
            if (bSign)
            {
                SignUtil.SignRequest(request, this.ClientConfiguration.KeyID, this.keyBytes);
            }
            return (HttpWebResponse)request.BetterGetResponse();
        }

        /// <summary>
        /// Write payload to a web request
        /// </summary>
        /// <param name="request">The request</param>
        /// <param name="obj">The object to pack in to the request as the payload</param>
        /// <param name="bIndirectPayload">Indicates whether the payload is going directly to the remote host or indirectly via a client. For direct 
        /// transmission the content length will be written to the request.</param>
        /// <returns>The integer size of the written data</returns>
        private int PackObjectToRequest(HttpWebRequest request, object obj, bool bIndirectPayload = false)
        {
            // Package the object in to a binary array

            var requestBytes = CompressionService.PackObject(obj);

            // Calculate the SHA256 hash of the file content

            byte[] hashBytes = SignUtil.CalculateSHA256Hash(requestBytes, 0, requestBytes.Length);

            // Convert the hash to hex

            string sHash = SignUtil.GetHexCodeString(hashBytes);

            // Add the payload hash header

            RequestUtil.SetHeader(request, BrightPayHttpHeaders.PayloadHash, sHash);

            // Signing happens after the payload hash header is set, so the signature can cover the
            // hash of the body about to be written.
            SignUtil.SignRequest(request, this.ClientConfiguration.KeyID, this.keyBytes);

            // Write the file content to the request

            request.ContentLength = requestBytes.Length;

            using (var requestStream = request.GetRequestStream())
            {
                // ContentLength is already set to the exact array length. Writing a different
                // number of bytes would fail the request.
                requestStream.Write(requestBytes, 0, requestBytes.Length);
                requestStream.Close();
            }

            // The returned size is the packed, compressed size, not the size of the original
            // object.
            return requestBytes.Length;
        }

        /// <summary>
        /// Read and unpack the response payload
        /// </summary>
        /// <typeparam name="T">The type of the expected returned object</typeparam>
        /// <param name="response">The web response which contains the packed payload</param>
        /// <returns>The typed object</returns>
        private T UnpackObjectFromResponse<T>(HttpWebResponse response)
        {
            T output = default(T);

            // Get the remote host data

            byte[] readBuffer = new byte[4096];
            var readLength = 0;
            // The whole response body is buffered in memory before unpacking, so memory use grows
            // with the payload size.
            MemoryStream stream = new MemoryStream();

            using (var readStream = response.GetResponseStream())
            {
                while (true)
                {
                    readLength = readStream.Read(readBuffer, 0, readBuffer.Length);
                    if (readLength > 0)
                    {
                        stream.Write(readBuffer, 0, readLength);
                    }
                    else
                    {
                        break;
                    }
                }
                readStream.Close();

                // Unpackage the bytes in to the object

                output = CompressionService.UnpackObject<T>(stream.GetBuffer());
            }

            return output;
        }

        #endregion

        #region 1.2 API

        /// <summary>
        /// Setup a new cloud connection for a client
        /// </summary>
        /// <param name="input">The connect input</param>
        /// <returns>An output object containing the client ID allocated.</returns>
        public ClientConnectOutput ConnectClient(ClientConnectInput input)
        {
            ClientConnectOutput output = null;

            var headers = new Dictionary<string, string>();
            // Only the setup action sends the key secret as a password header. Every other action
            // relies on the signature.
            headers.Add(BrightPayHttpHeaders.Password, this.ClientConfiguration.KeySecret);

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "setup-client-connection",
                Payload = input,
                Headers = headers
            };

            output = this.ProcessRequestWithOutput<ClientConnectOutput>(processInput);

            return output;
        }

        /// <summary>
        /// Validate the current client API connection
        /// </summary>
        /// <returns>An output object containing the result of the operation</returns>
        public ValidateApplicationConnectionOutput ValidateApplicationConnection()
        {
            ValidateApplicationConnectionOutput output = null;

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "validate-application-connection",
                Payload = null,
                Headers = new Dictionary<string, string>()
            };

            output = this.ProcessRequestWithOutput<ValidateApplicationConnectionOutput>(processInput);

            return output;
        }

        /// <summary>
        /// Validate the current connection to a cloud payroll
        /// </summary>
        /// <returns>An output object containing the result of the operation</returns>
        public ValidatePayrollConnectionOutput ValidatePayrollConnection()
        {
            ValidatePayrollConnectionOutput output = null;

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "validate-payroll-connection",
                Payload = null,
                Headers = new Dictionary<string, string>()
            };

            output = this.ProcessRequestWithOutput<ValidatePayrollConnectionOutput>(processInput);

            return output;
        }

        /// <summary>
        /// Send a payroll file to the cloud
        /// </summary>
        /// <param name="input">The upload input</param>
        /// <returns>An object containing an indication of the success of the operation and the unique log identifier for the operation</returns>
        private ClientUploadPayrollOutput uploadPayrollFile(ClientUploadPayrollInput input)
        {
            // This is the direct path, where the file travels inside the signed payload. It is
            // used when the service reports FileTooLarge for the indirect route.
            var output = new ClientUploadPayrollOutput();

            // Create the cloud process request

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "upload-payroll-data",
                Payload = input,
                TimeoutSeconds = 120
            };

            // Make the request

            output = this.ProcessRequestWithOutput<ClientUploadPayrollOutput>(processInput);

            return output;
        }

        /// <summary>
        /// Upload the payroll file indirectly. This will upload directly to Azure regardless of file size.
        /// </summary>
        /// <param name="input">The upload input object</param>
        /// <returns>An output object containing the result of the upload</returns>
        private ClientUploadPayrollOutput uploadPayrollFileIndirect(ClientUploadPayrollInput input)
        {
            var output = new ClientUploadPayrollOutput()
            {
                Result = CloudResult.Indeterminate
            };

            // Get the file content and remove it from the input object so that we don't send the content from the client - that would defeat the object!

            var content = input.File;

            // The file bytes are removed so only the metadata is sent with the upload request. The
            // bytes are restored right after, whatever result comes back.
            input.File = null;

            // Create the cloud process request

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "request-payroll-db-upload",
                Payload = input,
                TimeoutSeconds = 120
            };

            // Make the request

            RequestPayrollDbUploadOutput requestOutput = null;

            requestOutput = this.ProcessRequestWithOutput<RequestPayrollDbUploadOutput>(processInput);

            // Restore the file to the input object

            input.File = content;

            // FileTooLarge switches to the direct upload. Any other non-success result is returned
            // as is, and nothing is uploaded or confirmed.
            if (requestOutput.Result == CloudResult.FileTooLarge)
                return this.uploadPayrollFile(input); // File is too large for direct upload, try normal upload
            else if (requestOutput.Result != CloudResult.Success)
                return new ClientUploadPayrollOutput()
                {
                    Result = requestOutput.Result,
                    ErrorLogID = requestOutput.ErrorLogID,
                    Message = requestOutput.Message,
                    ClientException = requestOutput.ClientException
                };


            // Upload the file

            byte[] bytes = null;
            Exception uploadException = null;
            string md5 = string.Empty;

            try
            {
                // Order matters: compress, then encrypt with the key supplied by the service, then
                // hash. The MD5 covers the encrypted bytes that are actually stored.
                var bytesBeforeEncryption = CompressionService.Compress(input.File);

                var encryptor = new AesEncryptor(requestOutput.EncryptKey);

                bytes = encryptor.Encrypt(bytesBeforeEncryption, 0, bytesBeforeEncryption.Length);

                // The MD5 digest is base64 encoded because Azure blob ContentMD5 expects that
                // form.
                md5 = Convert.ToBase64String(MD5.Create().ComputeHash(bytes));

                var azureBlob = new CloudBlockBlob(new Uri(requestOutput.PutUrl));
                // Azure checks the uploaded content against this MD5, so a corrupted transfer
                // fails inside the try block instead of being stored.
                azureBlob.Properties.ContentMD5 = md5;

                var stream = new MemoryStream(bytes);
                stream.Position = 0;

                using (stream)
                {
                    azureBlob.UploadFromStream(stream);
                }
            }
            catch (Exception ex)
            {
                // Upload failures are captured rather than thrown, so the confirmation below still
                // tells the service that this PayrollDataFileID did not complete.
                uploadException = ex;
            }

            // Send confirmation of upload

            var confirmInput = new ConfirmPayrollDbUploadInput()
            {
                PayrollDataFileID = requestOutput.PayrollDataFileID
            };

            if (uploadException == null)
            {
                // The length confirmed is the length of the compressed, encrypted blob, not the
                // original file size.
                confirmInput.CompressedLength = bytes.Length;
                confirmInput.UploadCompleted = true;
                confirmInput.ContentMD5 = md5;
                confirmInput.DocumentAvailabilityNotifications = input.DocumentAvailabilityNotifications;
            }
            else
            {
                // On failure only the exception type and message are sent. UploadCompleted false
                // tells the service to discard the pending upload.
                confirmInput.ErrorDetail = string.Format("{0} - {1}", uploadException.GetType().ToString(), uploadException.Message);
                confirmInput.UploadCompleted = false;
            }

            var confirmProcessInput = new ProcessRequestInput()
            {
                ClientAction = "confirm-payroll-db-upload",
                Payload = confirmInput,
                TimeoutSeconds = 120
            };

            var confirmOutput = (ConfirmPayrollDbUploadOutput)null;

            confirmOutput = this.ProcessRequestWithOutput<ConfirmPayrollDbUploadOutput>(confirmProcessInput);

            // A local upload failure takes priority over the confirmation result. The confirm
            // output is ignored in that case.
            if (uploadException != null)
            {
                output.Result = CloudResult.UploadError;
                output.ClientException = uploadException;
            }
            else
            {
                // On a successful upload, the final result is whatever the service says when the
                // upload is confirmed.
                output.Result = confirmOutput.Result;
                output.Message = confirmOutput.Message;
                output.ErrorLogID = confirmOutput.ErrorLogID;
                output.ClientException = confirmOutput.ClientException;
            }

            return output;
        }

        /// <summary>
        /// Get a list of payrolls which are associated with this client's account
        /// </summary>
        /// <param name="input">The request input</param>
        /// <returns>An object containing list of payrolls and indication of operation result.</returns>
        public ClientGetPayrollListOutput GetPayrollList(ClientGetPayrollListInput input)
        {
            ClientGetPayrollListOutput output = null;

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "get-payroll-list",
                Payload = input,
                TimeoutSeconds = 120
            };

            output = this.ProcessRequestWithOutput<ClientGetPayrollListOutput>(processInput);

            return output;
        }

        /// <summary>
        /// Get a list of payrolls which are associated with the current account or the associated owner
        /// </summary>
        /// <param name="input">The request input</param>
        /// <returns>An object containing list of payrolls and indication of operation result.</returns>
        public ClientGetPayrollVersionsOutput GetPayrollVersions(ClientGetPayrollVersionsInput input)
        {
            ClientGetPayrollVersionsOutput output = null;

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "get-payroll-versions",
                Payload = input,
                TimeoutSeconds = 120
            };

            output = this.ProcessRequestWithOutput<ClientGetPayrollVersionsOutput>(processInput);

            return output;
        }

        /// <summary>
        /// Connect to a new cloud payroll, create if necessary
        /// </summary>
        /// <param name="input">The client input object</param>
        /// <returns>An output object containing an indication of the success of the operation and the unique log identifier for the operation</returns>
        public ClientConnectToPayrollOutput ConnectToPayroll(ClientConnectToPayrollInput input)
        {
            ClientConnectToPayrollOutput output = null;

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "connect-to-payroll",
                Payload = input,
                TimeoutSeconds = 120
            };

            output = this.ProcessRequestWithOutput<ClientConnectToPayrollOutput>(processInput);

            return output;
        }

        /// <summary>
        /// Validate the connection with the selected payroll
        /// </summary>
        /// <returns>An output object containing the result of the operation</returns>
        public ValidatePayrollConnectionOutput ValidatePayrollConnection(ClientValidatePayrollConnectionInput input)
        {
            ValidatePayrollConnectionOutput output = null;

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "validate-payroll-connection",
                Payload = input,
                TimeoutSeconds = 120
            };

            output = this.ProcessRequestWithOutput<ValidatePayrollConnectionOutput>(processInput);

            return output;
        }

        /// <summary>
        /// Download a payroll file for an authorized user
        /// </summary>
        /// <param name="input">The client input object</param>
        /// <returns>The payroll file and an indication of the result of the operation are contained in the output object</returns>
        public ClientDownloadPayrollOutput DownloadPayroll(ClientDownloadPayrollInput input)
        {
            ClientDownloadPayrollOutput output = null;

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "download-payroll-data",
                Payload = input,
                TimeoutSeconds = 20 * 60 // 20 mins
            };

            output = this.ProcessRequestWithOutput<ClientDownloadPayrollOutput>(processInput);

            return output;
        }

        /// <summary>
        /// Disconnect from the currently connected payroll
        /// </summary>
        /// <param name="input">The client input object</param>
        /// <returns>An indication of the result of the operation and the unique log identifier for the operation</returns>
        public ClientDisconnectPayrollOutput DisconnectPayroll(ClientDisconnectPayrollInput input)
        {
            ClientDisconnectPayrollOutput output = null;

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "disconnect-payroll",
                Payload = input,
                TimeoutSeconds = 120
            };

            output = this.ProcessRequestWithOutput<ClientDisconnectPayrollOutput>(processInput);

            return output;
        }

        /// <summary>
        /// Submit a translation string and optional exception
        /// </summary>
        /// <param name="input">The client input object</param>
        /// <returns>An indication of the result of the operation and the unique log identifier for the operation</returns>
        public ClientLogOutput LogClientMessage(ClientLogInput input)
        {
            ClientLogOutput output = null;

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "log-client-message",
                Payload = input,
                TimeoutSeconds = 120
            };

            output = this.ProcessRequestWithOutput<ClientLogOutput>(processInput);

            return output;
        }

        /// <summary>
        /// Log a client error
        /// </summary>
        /// <param name="ex">The Exception</param>
        /// <param name="requestInput">Indicates what the client was doing when the excpetion was thrown</param>
        private void LogClientErrorInternal(Exception ex, ProcessRequestInput requestInput)
        {
            // Stays empty unless the remote log call succeeds. It is only used to cross-reference
            // the event log entry.
            var sLogID = string.Empty;

            // Create the template

            var sTemplate = "Error processing client action: " + requestInput.ClientAction;

            // Create the input

            var input = new ClientLogInput();

            input.CloudPayrollID = this.ClientConfiguration.PayrollID;
            input.ExceptionMessage = ex.Message;
            input.ExceptionType = ex.GetType().ToString();
            input.ExceptionDetail = ExceptionHelper.GetExceptionDetail(ex);
            input.LogType = (short)CloudClientResultType.Exception;
            // The hash is taken from the template, which holds only the action name. All errors
            // for the same action therefore share one hash, whatever the exception.
            input.MessageTemplateHash = IdentityService.GetHashString(sTemplate, false);
            input.Message = sTemplate;
            input.ClientAction = requestInput.ClientAction;

            try
            {
                // A payload that cannot be serialized is replaced with a placeholder, so the error
                // is still logged.
                input.Payload = XmlService.ObjectToXml(requestInput.Payload);
            }
            catch
            {
                input.Payload = "Error serializing payload";
            }

            // Log to remote server

            try
            {
                // If this call fails, ProcessRequestWithOutput does not log again, because of the
                // log-client-message check above.
                var output = this.LogClientMessage(input);
                if (output.Result == CloudResult.Success)
                    sLogID = output.ClientLogID;
            }
            catch
            {
                // Ignore error from this action
            }

            // Also log to EventLog

            try
            {
                var sbEventLogEntry = new StringBuilder();

                sbEventLogEntry.AppendLine(input.Message);

                if (!string.IsNullOrWhiteSpace(input.CloudPayrollID))
                {
                    sbEventLogEntry.Append("Payroll ID: ").AppendLine(input.CloudPayrollID);
                }

                if (!string.IsNullOrEmpty(sLogID))
                {
                    sbEventLogEntry.Append("Client Log ID: ").AppendLine(sLogID);
                }

                sbEventLogEntry.Append(input.ExceptionType).Append(" - ").AppendLine(input.ExceptionMessage);
                sbEventLogEntry.AppendLine();

                sbEventLogEntry.Append(input.ExceptionDetail);

                // Writes under the "BrightPay-Cloud" source with event ID 1001. Any failure here,
                // for example a source that cannot be registered without rights, is swallowed.
                EventLog.WriteEntry(LoggingConstants.EventLogSourceName, sbEventLogEntry.ToString(), EventLogEntryType.Error, LoggingConstants.BrightPayClientLogEventID);
            }
            catch
            {
                // Ignore errors
            }
        }

        /// <summary>
        /// Validate the current cloud service endpoint.
        /// </summary>
        /// <returns>An output object containing any service messages</returns>
        public ClientValidationServiceOutput ValidateService()
        {
            // The 5-second timeout keeps the service check quick when the endpoint cannot be
            // reached.
            ClientValidationServiceOutput output = null;

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "validate-service",
                Payload = null,
                TimeoutSeconds = 5
            };

            output = this.ProcessRequestWithOutput<ClientValidationServiceOutput>(processInput);

            return output;
        }

        public ClientInitialiseDemoPayrollOutput InitialiseDemoPayroll(ClientInitialiseDemoPayrollInput input)
        {
            ClientInitialiseDemoPayrollOutput output = null;

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "initialise-demo-payroll",
                Payload = input,
                TimeoutSeconds = 120
            };

            output = this.ProcessRequestWithOutput<ClientInitialiseDemoPayrollOutput>(processInput);

            return output;
        }

        public ClientCompleteDemoPayrollOutput CompleteDemoPayroll(ClientCompleteDemoPayrollInput input)
        {
            ClientCompleteDemoPayrollOutput output = null;

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "complete-demo-payroll",
                Payload = input,
                TimeoutSeconds = 120
            };

            output = this.ProcessRequestWithOutput<ClientCompleteDemoPayrollOutput>(processInput);

            return output;
        }

        /// <summary>
        /// Get the URL of the web interface for account management
        /// </summary>
        public ClientGetManageAccountUrlOutput GetManageAccountUrl(ClientGetManageAccountUrlInput input)
        {
            ClientGetManageAccountUrlOutput output = null;

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "get-manage-payroll-url",
                Payload = input,
                TimeoutSeconds = 60
            };

            output = this.ProcessRequestWithOutput<ClientGetManageAccountUrlOutput>(processInput);

            return output;
        }

        /// <summary>
        /// Get the quantity of employer slots available for the BrightPay evaluation period
        /// </summary>
        public ClientQueryAvailableEmployerSlotsOutput QueryAvailableEmployerSlots()
        {
            ClientQueryAvailableEmployerSlotsOutput output = null;

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "query-available-employer-slots",
                Payload = null,
                TimeoutSeconds = 60
            };

            output = this.ProcessRequestWithOutput<ClientQueryAvailableEmployerSlotsOutput>(processInput);

            return output;
        }

        /// <summary>
        /// Ask to be told when the user holding the payroll's edit session closes it
        /// </summary>
        public ClientRequestPayrollEditSessionNotificationOutput RequestPayrollEditSessionNotification(ClientRequestPayrollEditSessionNotificationInput input)
        {
            ClientRequestPayrollEditSessionNotificationOutput output = null;

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "request-payroll-edit-session-notification",
                Payload = input,
                TimeoutSeconds = 60
            };

            output = this.ProcessRequestWithOutput<ClientRequestPayrollEditSessionNotificationOutput>(processInput);

            return output;
        }

        /// <summary>
        /// Open an edit session on the payroll, unless another user holds one and it is not forced
        /// </summary>
        public ClientOpenPayrollEditSessionOutput OpenPayrollEditSession(ClientOpenPayrollEditSessionInput input)
        {
            ClientOpenPayrollEditSessionOutput output = null;

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "open-payroll-edit-session",
                Payload = input,
                TimeoutSeconds = 60
            };

            output = this.ProcessRequestWithOutput<ClientOpenPayrollEditSessionOutput>(processInput);

            return output;
        }

        /// <summary>
        /// Keep the edit session alive, learning whether it was closed and who is waiting for it
        /// </summary>
        public ClientUpdatePayrollEditSessionOutput UpdatePayrollEditSession(ClientUpdatePayrollEditSessionInput input)
        {
            ClientUpdatePayrollEditSessionOutput output = null;

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "update-payroll-edit-session",
                Payload = input,
                TimeoutSeconds = 60
            };

            output = this.ProcessRequestWithOutput<ClientUpdatePayrollEditSessionOutput>(processInput);

            return output;
        }

        /// <summary>
        /// Check that the edit session is still the one open on the payroll
        /// </summary>
        public ClientValidatePayrollEditSessionOutput ValidatePayrollEditSession(ClientValidatePayrollEditSessionInput input)
        {
            ClientValidatePayrollEditSessionOutput output = null;

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "validate-payroll-edit-session",
                Payload = input,
                TimeoutSeconds = 60
            };

            output = this.ProcessRequestWithOutput<ClientValidatePayrollEditSessionOutput>(processInput);

            return output;
        }

        /// <summary>
        /// Close the edit session, so that another user may open one
        /// </summary>
        public ClientClosePayrollEditSessionOutput ClosePayrollEditSession(ClientClosePayrollEditSessionInput input)
        {
            ClientClosePayrollEditSessionOutput output = null;

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "close-payroll-edit-session",
                Payload = input,
                TimeoutSeconds = 60
            };

            output = this.ProcessRequestWithOutput<ClientClosePayrollEditSessionOutput>(processInput);

            return output;
        }

        private HostProperties LoadHostProperties()
        {
            // The static cache short-circuits every source below. A failed load is not cached, so
            // the next call tries again.
            if (_hostProperties != null) return _hostProperties;

            HostProperties properties = null;
            Exception lastException = null;

            // Check configuration file setting for reference to local host properties

            var sHostProperties = ConfigurationManager.AppSettings["cloud_api_host_properties"];

            // An explicit app setting takes precedence over discovery. If that file cannot be
            // loaded, this throws with no fallback to discovery or the cache.
            if (!string.IsNullOrWhiteSpace(sHostProperties))
            {
                try
                {
                    properties = XmlService.LoadObject<HostProperties>(sHostProperties, false);
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException("Failed to load cloud host properties from specified file", ex);
                }
            }
            else
            {
                // Load host properties from auto discovery

                try
                {
                    var webRequest = WebRequest.Create("https://storage1.payroll-host.example/host-properties/_cloudapihost.xml");

                    var response = (HttpWebResponse)webRequest.BetterGetResponse();

                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        // The read is sized by ContentLength, so it depends on the server sending
                        // that header.
                        var xml = TextService.ReadString(response.GetResponseStream(), (int)response.ContentLength);
                        properties = XmlService.ObjectFromXml<HostProperties>(xml);

                        // A successful discovery is saved to host_properties.xml in the current
                        // working directory as the fallback cache.
                        XmlService.SaveObject(properties, "host_properties.xml", false);
                    }
                }
                catch (Exception ex)
                {
                    lastException = ex;
                }

                // Load host properties from a local file

                if (properties == null)
                {
                    // The cached file is read only when discovery threw or returned a non-OK
                    // status.
                    if (File.Exists("host_properties.xml"))
                    {
                        try
                        {
                            properties = XmlService.LoadObject<HostProperties>("host_properties.xml", false);
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                // An unreadable cache file is deleted so it is not read again.
                                // Later loads then depend on discovery until it succeeds and
                                // rewrites the file.
                                File.Delete("host_properties.xml");
                            }
                            catch
                            {
                                // Ignore
                            }

                            throw new InvalidOperationException("Failed to load cloud host properties from cache", ex);
                        }
                    }
                }
            }

            // lastException is null when discovery returned a non-OK status without throwing, and
            // no cache file existed.
            if (properties == null)
                throw new InvalidOperationException("Failed to load cloud host properties", lastException);

            _hostProperties = properties;

            return properties;
        }

        /// <summary>
        /// Get a hashed identifier for this computer, based on the fixed disk and the computer name
        /// </summary>
        /// <returns>The computer identifier</returns>
        private string getComputerIdentifier()
        {
            lock (_computerIdentifier)
            {
                // The identifier is computed once per process. The empty string means not yet
                // computed.
                if (!string.IsNullOrWhiteSpace(_computerIdentifier))
                    return _computerIdentifier;

                var sIdentifier = string.Empty;

                try
                {
                    var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");

                    foreach (ManagementBaseObject drive in searcher.Get())
                    {
                        var propertyNames = drive.Properties
                            .Cast<PropertyData>()
                            .Select(p => p.Name)
                            .ToList();

                        // Only the first drive whose MediaType contains "fixed" is used. Its
                        // serial number is preferred; otherwise its size plus model is used.
                        if (propertyNames.Contains("MediaType") && drive["MediaType"] != null && drive["MediaType"].ToString().ToLower().Contains("fixed"))
                        {
                            if (propertyNames.Contains("SerialNumber") && drive["SerialNumber"] != null)
                            {
                                sIdentifier = drive["SerialNumber"].ToString();
                                break;
                            }

                            if (propertyNames.Contains("Size") && drive["Size"] != null)
                            {
                                // Example: a Size of 500107862016 and a Model of "DiskX" give
                                // "500107862016DiskX" before the computer name is appended.
                                sIdentifier = drive["Size"].ToString();
                                if (propertyNames.Contains("Model") && drive["Model"] != null)
                                    sIdentifier += drive["Model"].ToString();
                                break;
                            }
                        }
                    }
                }
                catch
                {
                    // Ignore errors reading the disk details
                }

                // The computer name is always appended. If no disk details could be read, the
                // identifier is the hash of the name alone.
                sIdentifier += EnvironmentService.ComputerName;
                sIdentifier = IdentityService.GetHashString(sIdentifier, true);

                _computerIdentifier = sIdentifier;
            }

            return _computerIdentifier;
        }

        /// <summary>
        /// Ensure that a payroll ID has been configured
        /// </summary>
        private void ValidatePayrollID()
        {
            if (string.IsNullOrWhiteSpace(this.ClientConfiguration.PayrollID))
                throw new InvalidOperationException("The PayrollID field of the CloudClientConfiguration must be set for this operation");
        }

        private static bool ConnectedToInternet
        {
            get
            {
                try
                {
                    using (var client = new WebClient())
                    {
                        using (client.OpenRead("http://www.google.com"))
                        {
                            return true;
                        }
                    }
                }
                catch
                {
                    return false;
                }
            }
        }

        private void HandleException(Exception ex, CloudClientExceptionType exceptionType, ClientPayrollRequestItem requestItem = null)
        {
            try
            {
                // Callback invocations are serialised by the lock. The handler may be called from
                // the polling thread or from thread-pool workers.
                if (ExceptionCallback != null)
                {
                    lock (this.exceptionAsync)
                    {
                        ExceptionCallback.Invoke(new CloudClientExceptionData
                        {
                            Exception = ex,
                            ExceptionType = exceptionType,
                            RequestItem = requestItem
                        });
                    }
                }
            }
            catch
            {
                // Ignore possible errors in the callback handler
            }
        }

        /// <summary>
        /// Get any current payroll requests
        /// </summary>
        public List<ClientPayrollRequestItem> PayrollRequests
        {
            get
            {
                // Null until the first requests callback runs. After that it is a fresh snapshot
                // of pending requests only, replaced on each update.
                return _visibleRequests;
            }
        }

        private static string _computerIdentifier = string.Empty;

        private List<ClientPayrollRequestItem> _payrollRequests = new List<ClientPayrollRequestItem>();
        private List<ClientPayrollRequestItem> _visibleRequests = null;
        private Thread requestPollingThread = null;
        /// <summary>
        /// Starts at -1 before any request has been seen. After each poll it holds the highest
        /// Sequence received, and it is sent as CurrentSequence.
        /// </summary>
        private long iRequestSequence = -1;
        private bool bStopPolling = false;

        private void DoRequestsCallback()
        {
            try
            {
                // Update callback data

                lock (this._payrollRequests)
                {
                    // A new list is built each time, so a list already handed to subscribers is
                    // never changed. The event is raised while the request lock is held.
                    this._visibleRequests = this._payrollRequests
                        .Where(r => r.Status == PayrollRequestStatus.Pending)
                        .ToList();

                    this.OnPayrollRequestsUpdated(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex, CloudClientExceptionType.RequestsCallback);
            }
        }

        public void CompletePayrollRequest_old(ClientCompletePayrollRequestInput completeInput)
        {
            ThreadPool.QueueUserWorkItem(this.CompletePayrollRequestWorker, completeInput);
        }

        private void CompletePayrollRequestWorker(object _completeInput)
        {
            var completeInput = (ClientCompletePayrollRequestInput)null;
            var request = (ClientPayrollRequestItem)null;

            try
            {
                completeInput = (ClientCompletePayrollRequestInput)_completeInput;
                // getRequest returns null for an unknown ID. Status and CompletionData are only
                // updated on a request this client already holds.
                request = this.getRequest(completeInput.RequestID);

                var processInput = new ProcessRequestInput
                {
                    ClientAction = "complete-payroll-request",
                    Payload = completeInput
                };

                var output = this.ProcessRequest(processInput);

                if (output.Response.StatusCode == HttpStatusCode.OK)
                {
                    request.Status = completeInput.Status;
                    request.CompletionData = completeInput.CompletionData;
                }
                else
                {
                    // A non-OK status is turned into an exception so it is reported through the
                    // exception callback like any other failure.
                    throw new HttpListenerException((int)output.Response.StatusCode, "HTTP exception marking request complete");
                }
            }
            catch (Exception ex)
            {
            
                this.HandleException(ex, CloudClientExceptionType.CompleteRequest, request);
            }

            // Subscribers are notified whether or not completion succeeded.
            this.DoRequestsCallback();
        }

        /// <summary>
        /// This version runs on the caller's thread and does not touch the local request list.
        /// Errors go to ExceptionCallback and are not thrown.
        /// </summary>
        public void CompletePayrollRequest(ClientCompletePayrollRequestInput input)
        {
            var request = (ClientPayrollRequestItem)null;

            try
            {
                var processInput = new ProcessRequestInput
                {
                    ClientAction = "complete-payroll-request",
                    Payload = input
                };

                var output = this.ProcessRequest(processInput);

                if (output.Response.StatusCode != HttpStatusCode.OK)
                {
                    throw new HttpListenerException((int)output.Response.StatusCode, "HTTP exception marking request complete");
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex, CloudClientExceptionType.CompleteRequest, request);
            }
        }

        /// <summary>
        /// Start cloud poll for notifications
        /// </summary>
        public void StartRequestPolling()
        {
            // Each call creates a new thread. The loop exits at once if polling has already been
            // stopped, because bStopPolling is never reset.
            this.requestPollingThread = new Thread(this.requestPollWorker);
            this.requestPollingThread.Start();
        }

        /// <summary>
        /// Stop cloud polling
        /// </summary>
        public void StopRequestPolling()
        {
            if (!this.bStopPolling)
            {
                // One-way: after this, polling cannot be restarted on this instance, and later
                // calls do nothing.
                this.bStopPolling = true;

                if (this.requestPollingThread != null)
                {
                    // Blocks until the worker finishes its current request and returns from its
                    // pause.
                    this.requestPollingThread.Join();
                }
            }
        }

        private int iPollPeriod = 0;

        private void requestPollWorker()
        {
            try
            {
                while (!this.bStopPolling)
                {
                    try
                    {
                        var input = new ClientGetPayrollRequestsInput
                        {
                            CurrentSequence = this.iRequestSequence
                        };

                        var output = (ClientGetPayrollRequestsOutput)null;

                        var processInput = new ProcessRequestInput
                        {
                            ClientAction = "get-payroll-requests",
                            Payload = input
                        };

                        var processOutput = this.ProcessRequest(processInput);

                        if (processOutput.Response.StatusCode == HttpStatusCode.OK)
                        {
                            output = this.UnpackObjectFromResponse<ClientGetPayrollRequestsOutput>(processOutput.Response);

                            // The server sets the wait before the next poll, and this overrides
                            // the 30-second fallback set after an error.
                            this.iPollPeriod = output.PollPeriodSeconds;

                            // Store any new requests

                            if (output.Requests.Count > 0)
                            {
                                // Update the sequence number

                                this.iRequestSequence = output.Requests.Select(r => r.Sequence).Max();

                                // Add new requests to existing list

                                this.addRequests(output.Requests);

                                // Perform callback

                                this.DoRequestsCallback();
                            }
                        }
                        else
                        {
                            // A non-OK status is turned into an exception so the catch below
                            // applies the fallback poll period.
                            throw new HttpListenerException((int)processOutput.Response.StatusCode, "HTTP exception marking request as viewed");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure, including an unpack error, waits 30 seconds before the next
                        // attempt instead of using the last server value.
                        this.iPollPeriod = 30;  // Default to 30 secs on any exception

                        this.HandleException(ex, CloudClientExceptionType.PollRequests);
                    }

                    // The stop flag is passed by reference so the pause can see a stop request
                    // made while it waits.
                    ThreadService.Pause(this.iPollPeriod, ref this.bStopPolling);
                }
            }
            catch (Exception ex)
            {
                // Reached only if something outside the inner try fails. Polling then ends for
                // good.
                this.HandleException(ex, CloudClientExceptionType.PollRequests);
            }
        }

        /// <summary>
        /// Get current requests, optionally with a starting sequence number
        /// </summary>
        public ClientGetPayrollRequestsOutput GetPayrollRequests(ClientGetPayrollRequestsInput input)
        {
            ClientGetPayrollRequestsOutput output = null;

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "get-payroll-requests",
                Payload = input
            };

            output = this.ProcessRequestWithOutput<ClientGetPayrollRequestsOutput>(processInput);

            return output;
        }

        /// <summary>
        /// Mark the payroll request as viewed
        /// </summary>
        public void MarkPayrollRequestViewed(string sRequestID)
        {
            // Returns immediately. The server call, the local Viewed flag and the callback all
            // happen on a thread-pool thread.
            ThreadPool.QueueUserWorkItem(this.markAsViewedWorker, sRequestID);
        }

        private void markAsViewedWorker(object _requestID)
        {
            var request = (ClientPayrollRequestItem)null;
            var sRequestID = string.Empty;

            try
            {
                sRequestID = _requestID as string;
                request = this.getRequest(sRequestID);

                // An unknown request ID sends nothing, but subscribers are still notified below.
                if (request != null)
                {
                    // Prepare input payload

                    var input = new ClientMarkPayrollRequestAsViewedInput();
                    input.RequestID = request.RequestID;

                    var processInput = new ProcessRequestInput
                    {
                        ClientAction = "payroll-request-viewed",
                        Payload = input
                    };

                    var output = this.ProcessRequest(processInput);

                    if (output.Response.StatusCode == HttpStatusCode.OK)
                    {
                        // The local Viewed flag is set only after the server accepts the change,
                        // so it does not run ahead of the server.
                        request.Viewed = true;
                    }
                    else
                    {
                        throw new HttpListenerException((int)output.Response.StatusCode, "HTTP exception marking request as viewed");
                    }
                }
            }
            catch (Exception ex)
            {
                this.HandleException(ex, CloudClientExceptionType.MarkRequestAsViewed, request);
            }
            
            this.DoRequestsCallback();
        }

        /// <summary>
        /// Retrieve a request with the specified request ID
        /// </summary>
        /// <param name="sRequestID">The request ID</param>
        /// <returns>The request, or null if not found</returns>
        private ClientPayrollRequestItem getRequest(string sRequestID)
        {
            ClientPayrollRequestItem request = null;

            lock (this._payrollRequests)
            {
                request = this._payrollRequests
                    .Where(r => r.RequestID == sRequestID)
                    .FirstOrDefault();
            }

            return request;
        }

        /// <summary>
        /// Add new requests to the request list
        /// </summary>
        /// <param name="requests">The requests to add</param>
        private void addRequests(List<ClientPayrollRequestItem> requests)
        {
            lock (this._payrollRequests)
            {
                foreach (var request in requests)
                {
                    // getRequest takes the same lock again. Monitor locks are re-entrant on the
                    // same thread, so this does not deadlock.
                    var currentRequest = this.getRequest(request.RequestID);
                    if (currentRequest != null)
                    {
                        // A request ID seen again replaces the stored item, so the newer server
                        // copy wins and no duplicates build up.
                        this._payrollRequests.Remove(currentRequest);
                    }

                    this._payrollRequests.Add(request);
                }

                // Sort the list

                this._payrollRequests = this._payrollRequests
                    .OrderBy(req => req.Sequence)
                    .ToList();
            }
        }

        /// <summary>
        /// Remove a request from the list
        /// </summary>
        /// <param name="request">The request to remove</param>
        private void removeRequest(ClientPayrollRequestItem request)
        {
            lock (this._payrollRequests)
            {
                this._payrollRequests.Remove(request);
            }
        }

        /// <summary>
        /// Send a set of external commands to the cloud
        /// </summary>
        /// <param name="input">The command input data</param>
        /// <returns>An output object containing an indication of the success of the operation</returns>
        public ClientSendCommandsOutput SendCommands(ClientSendCommandsInput input)
        {
            ClientSendCommandsOutput output = null;

            var processInput = new ProcessRequestInput()
            {
                ClientAction = "send-commands",
                Payload = input,
                TimeoutSeconds = 120
            };

            output = this.ProcessRequestWithOutput<ClientSendCommandsOutput>(processInput);

            return output;
        }
        #endregion

        #region Disposal

        public void Dispose()
        {
            try
            {
                // Disposal only stops polling. Errors, such as a failed join, are ignored.
                this.StopRequestPolling();
            }
            catch
            {
                // Ignore
            }
        }

        #endregion

        #region Extension Functions

        private T GetNonSuccessOutput<T>(HttpWebResponse response) where T : BaseOutput, new()
        {
            var output = new T();

            // 401 and 403 map to Unauthorized, and every other non-OK status maps to ServerError,
            // unless the header below overrides it.
            if ((response.StatusCode == HttpStatusCode.Unauthorized) || (response.StatusCode == HttpStatusCode.Forbidden))
            {
                output.Result = CloudResult.Unauthorized;
            }
            else
            {
                output.Result = CloudResult.ServerError;
            }

            // Get error data

            if (response.Headers.AllKeys.Contains(BrightPayHttpHeaders.CloudResult))
            {
                try
                {
                    var sCloudResult = response.Headers[BrightPayHttpHeaders.CloudResult];
                    // Enum.Parse accepts a case-sensitive name or a numeric string. Anything else
                    // throws and gives Indeterminate.
                    output.Result = (CloudResult)Enum.Parse(typeof(CloudResult), sCloudResult);
                }
                catch
                {
                    output.Result = CloudResult.Indeterminate;
                }
            }

            if (response.Headers.AllKeys.Contains(BrightPayHttpHeaders.ErrorMessage))
            {
                try
                {
                    // Message and ErrorLogID are copied only when the server sends them; otherwise
                    // they keep their default values.
                    output.Message = response.Headers[BrightPayHttpHeaders.ErrorMessage];
                }
                catch
                {
                    // Ignore errors in this block
                }
            }

            if (response.Headers.AllKeys.Contains(BrightPayHttpHeaders.ErrorLogID))
            {
                try
                {
                    output.ErrorLogID = response.Headers[BrightPayHttpHeaders.ErrorLogID];
                }
                catch
                {
                    // Ignore errors in this block
                }
            }

            return output;
        }

        #endregion

    }
}
