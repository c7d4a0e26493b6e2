/*
 * Wraps calls to a remote PAYE employer REST API in methods that take an input object and return
 * an output object with a success flag and an error message, instead of throwing. Each API method
 * builds a fresh configuration from GetConfiguration and sets the certificate thumbprint as the
 * access token. It also attaches a new RosHistoryLog carrying the operation name and identifiers,
 * calls one of the generated API classes, and wraps the result. Failures raise a cloud client
 * exception event and are translated into the output's message and fallback result. The static
 * endpoint, license key and registration number are shared by every instance. Certificate, logging
 * and history query methods work locally and call no endpoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using RestSharp;
using Belvovan.BrightPay.Cloud.Client.ROS.Common;
using Belvovan.BrightPay.Cloud.Client.ROS.Logging;
using Belvovan.BrightPay.Cloud.Client.ROS.ModelExtended;
using Belvovan.BrightPay.Cloud.Client.ROS.Services;
using Belvovan.BrightPay.Cloud.Client.TpmConnector;
using Belvovan.BrightPay.Cloud.Common.Services;
using Belvovan.ROS.Api;
using Belvovan.ROS.Client;
using Belvovan.ROS.Custom;
using Belvovan.ROS.Model;
using Belvovan.BrightPay.Cloud.Client.ROS.Custom;


namespace Belvovan.BrightPay.Cloud.Client.ROS
{
    /// <summary>
    /// Every field and property is static, so instances differ only in which methods are called on
    /// them; settings made through one instance are seen by all.
    /// </summary>
    public class RevenueServicesConnector
    {
        /// <summary>
        /// Sent as the application name argument on every remote call made by this class, so the
        /// server sees the same name whichever operation runs.
        /// </summary>
        public const string appName = "BelvovanPayrollManager";
        /// <summary>
        /// Static and read each time GetConfiguration runs, so SetRosEndPoint changes the target
        /// for configurations built afterwards, while one already built keeps the old value.
        /// </summary>
        private static string basePath = "https://softwaretest.ros.ie/paye-employers/v1/rest";




        /// <summary>
        /// ServicePointManager.SecurityProtocol is process-wide, so constructing any instance
        /// restricts every connection in the process that relies on it to TLS 1.2 only, replacing
        /// any other protocol flags.
        /// </summary>
        public RevenueServicesConnector()
        {
            // Enfore TLS1.2
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// A new configuration per call keeps one operation's access token and history log off
        /// another's. Dates in requests are formatted as yyyy-MM-dd.
        /// </summary>
        private static Belvovan.ROS.Client.Configuration GetConfiguration()
        {
            return new Belvovan.ROS.Client.Configuration()
            {
                UserAgent = "Swagger-Codegen/1.0.0/csharp",
                BasePath = basePath,
                DefaultHeader = new System.Collections.Concurrent.ConcurrentDictionary<string, string>(),
                ApiKey = new System.Collections.Concurrent.ConcurrentDictionary<string, string>(),
                ApiKeyPrefix = new System.Collections.Concurrent.ConcurrentDictionary<string, string>(),
                DateTimeFormat = "yyyy-MM-dd",
                Timeout = 100000
            };
        }

        // So we can set sandbox endpoint
        public void SetRosEndPoint(string endpoint)
        {
            // There is no locking, and the value applies to every instance. Calls already running
            // keep the configuration they built.
            basePath = endpoint;
        }

        /// <summary>
        /// Looks up RPNs for an employer, optionally filtered by employee IDs and last update date.
        /// On success the rate lists are sorted by Index. Any exception, including parse failures,
        /// becomes an output with Success false.
        /// </summary>
        public LookupRPNOutput LookUpRPNByEmployer(LookupRPNInput input)
        {
            // Everything inside, from parsing the input to sorting the response, is covered by the
            // catch below, so callers get an output object rather than an exception.
            try
            {

                // The popup lives only for the call and is disposed when the using block exits, on
                // success or on exception.
                using (PleaseWaitPopup popup = PleaseWaitPopup.CreateHidden())
                {
                    Belvovan.ROS.Client.Configuration config = GetConfiguration();
                    // The thumbprint is carried as the access token; the generated client is left
                    // to use it when authenticating the request.
                    config.AccessToken = input.CertificateThumbprint;
                    config.ApiClient.HistoryLog = new Custom.RosHistoryLog();
                    config.ApiClient.HistoryLog.OperationName = "LookUpRPNByEmployer";
                    // The raw comma-separated string is logged as one entry, so "A1,B2" is logged
                    // as a single item "A1,B2", while the request below sends two IDs.
                    config.ApiClient.HistoryLog.EmployeeIDs = new List<string> { input.EmployeeIDs };

                    PAYEEmployersRPNRESTAPIApi apiInstance = new PAYEEmployersRPNRESTAPIApi(config);
                    // Blank or whitespace input sends null, which means no employee filter.
                    // "A1,B2" becomes ["A1", "B2"]. Parts are not trimmed, so "A1, B2" yields "
                    // B2".
                    List<string> employeeIDs = string.IsNullOrWhiteSpace(input.EmployeeIDs) ? null : input.EmployeeIDs.Split(',').ToList();
                    DateTime? dateLastUpdated = null;
                    // DateTime.Parse uses the current culture; text it cannot parse throws
                    // FormatException, which the catch turns into a failed output.
                    if (!string.IsNullOrWhiteSpace(input.DateLastUpdated))
                        dateLastUpdated = DateTime.Parse(input.DateLastUpdated);

                    var rpnResult = apiInstance.LookUpRPNByEmployer(input.EmployerRegistrationNumber, input.TaxYear, appName, input.SoftwareVersion, dateLastUpdated, input.AgentTain, employeeIDs);

                    // Sorts each RPN's rate lists in place before the response is wrapped, so
                    // callers see them ordered by Index.
                    this.processLookupRPNResponse(rpnResult);


                    return new LookupRPNOutput { LookupRPNResponse = rpnResult, Success = true, ErrorMessage = string.Empty };
                }
            }
            catch (Exception ex)
            {
                // The event is raised before translation, so listeners see the original exception
                // together with the input.
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in RevenueServicesConnector.LookUpRPNByEmployer", input);
                TranslatedExceptionInfo<LookupRPNResponse> ei =
                    new TranslatedExceptionInfo<LookupRPNResponse>(ex, "LookUpRPNByEmployer", input.SoftwareVersion);
                // The translated result lets callers still inspect a response object on failure,
                // alongside the translated message.
                return new LookupRPNOutput { Success = false, ErrorMessage = ei.Message, LookupRPNResponse = ei.Result };
            }
        }

        /// <summary>
        /// Same flow as LookUpRPNByEmployer, but for a specific employee. The EmployeeIDs string is
        /// passed through unsplit, and there is no date filter.
        /// </summary>
        public LookupRPNOutput LookUpRpnByEmployee(LookupRPNInput input)
        {
            try
            {

                using (PleaseWaitPopup popup = PleaseWaitPopup.CreateHidden())
                {
                    Belvovan.ROS.Client.Configuration config = GetConfiguration();
                    config.AccessToken = input.CertificateThumbprint;
                    config.ApiClient.HistoryLog = new Custom.RosHistoryLog();
                    config.ApiClient.HistoryLog.OperationName = "LookUpRpnByEmployee";
                    config.ApiClient.HistoryLog.EmployeeIDs = new List<string> { input.EmployeeIDs };

                    PAYEEmployersRPNRESTAPIApi apiInstance = new PAYEEmployersRPNRESTAPIApi(config);
                    // The ID string goes straight to the API as one argument. Blank input is not
                    // converted to null here, unlike the employer lookup.
                    var rpnResult = apiInstance.LookUpRPNByEmployee(input.EmployerRegistrationNumber, input.TaxYear, input.EmployeeIDs, appName, input.SoftwareVersion, input.AgentTain);

                    this.processLookupRPNResponse(rpnResult);

                    return new LookupRPNOutput { LookupRPNResponse = rpnResult, Success = true, ErrorMessage = string.Empty };
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in RevenueServicesConnector.LookUpRpnByEmployee", input);
                TranslatedExceptionInfo<LookupRPNResponse> ei =
                    new TranslatedExceptionInfo<LookupRPNResponse>(ex, "LookUpRPNByEmployee", input.SoftwareVersion);
                return new LookupRPNOutput { Success = false, ErrorMessage = ei.Message, LookupRPNResponse = ei.Result };
            }
        }

        /// <summary>
        /// Requests new RPNs for the listed employees under a freshly generated request ID, then
        /// sorts the returned rates as the lookups do.
        /// </summary>
        public CreateRPNOutput CreateNewRPN(CreateRPNInput input)
        {
            try
            {

                using (PleaseWaitPopup popup = PleaseWaitPopup.CreateHidden())
                {
                    Belvovan.ROS.Client.Configuration config = GetConfiguration();
                    config.AccessToken = input.CertificateThumbprint;
                    config.ApiClient.HistoryLog = new Custom.RosHistoryLog();
                    config.ApiClient.HistoryLog.OperationName = "CreateNewRPN";
                    // Employees and each EmployeeID must be non-null. Otherwise Select throws, and
                    // the catch reports it as a failed output before any request is sent.
                    config.ApiClient.HistoryLog.EmployeeIDs = input.Employees.Select(e => e.EmployeeID.EmploymentID).ToList();
                    PAYEEmployersRPNRESTAPIApi apiInstance = new PAYEEmployersRPNRESTAPIApi(config);

                    // Generate RequestID Guid - used to match responses
                    string newGuid = Belvovan.BrightPay.Cloud.Common.Services.IdentityService.NewGuidIdentity;
                    // A new ID is generated on every call, so retrying the same employees produces
                    // a request with a different ID.
                    NewRPN newRpn = new NewRPN(newGuid, input.Employees);

                    var response = apiInstance.NewRpn(input.EmployerRegistrationNumber, input.TaxYear, appName, input.SoftwareVersion, input.AgentTain, newRpn);
                    // Sorting happens only after a successful response; an exception from NewRpn
                    // skips it and goes to the catch.
                    this.processNewRPNResponse(response);
                    return new CreateRPNOutput { Success = true, ErrorMessage = string.Empty, NewRPNResponse = response };
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in RevenueServicesConnector.CreateNewPRI", input);
                TranslatedExceptionInfo<NewRPNResponse> ei =
                    new TranslatedExceptionInfo<NewRPNResponse>(ex, "CreateTemporaryRpn", input.SoftwareVersion);
                return new CreateRPNOutput { Success = false, ErrorMessage = ei.Message, NewRPNResponse = ei.Result };
            }
        }

        /// <summary>
        /// Submits a payroll submission supplied as JSON for a given run reference and submission
        /// ID. It records payslip details in the history log first.
        /// </summary>
        public CreatePayrollSubmissionOutput CreatePayrollSubmission(CreatePayrollSubmissionInput input)
        {
            try
            {

                using (PleaseWaitPopup popup = PleaseWaitPopup.CreateHidden())
                {
                    // Deserialization runs inside the try, so malformed JSON becomes a failed
                    // output. A JSON literal null leaves submission null, and the Payslips check
                    // below then throws into the catch.
                    PayrollSubmission submission = JsonConvert.DeserializeObject<PayrollSubmission>(input.PayrollSubmissionJson);
                    Belvovan.ROS.Client.Configuration config = GetConfiguration();
                    config.AccessToken = input.CertificateThumbprint;
                    config.ApiClient.HistoryLog = new Custom.RosHistoryLog();
                    config.ApiClient.HistoryLog.OperationName = "CreatePayrollSubmission";
                    config.ApiClient.HistoryLog.PayrollRunReference = input.PayrollRunReference;
                    config.ApiClient.HistoryLog.SubmissionID = input.SubmissionID;
                    // The payslip fields are logged only when there is at least one payslip;
                    // otherwise the log keeps only the run reference and submission ID.
                    if (submission.Payslips != null && submission.Payslips.Count > 0)
                    {
                        // Payslips without an EmployeeID are skipped, so the logged ID count can
                        // be smaller than the payslip count.
                        config.ApiClient.HistoryLog.EmployeeIDs = submission.Payslips.Where(p => p.EmployeeID != null).Select(p => p.EmployeeID.EmploymentID).ToList();
                        // Frequency and period are taken from the first payslip only. A missing
                        // PayPeriod is logged as -1.
                        config.ApiClient.HistoryLog.PayFrequency = submission.Payslips[0].PayFrequency.ToString();
                        config.ApiClient.HistoryLog.PayPeriod = submission.Payslips[0].PayPeriod.HasValue ? submission.Payslips[0].PayPeriod.Value : -1;
                    }
                    PAYEEmployersPayrollRESTAPIApi apiInstance = new PAYEEmployersPayrollRESTAPIApi(config);
                    PayrollSubmissionResult response = null;
                    // The deserialized object is sent as the body rather than the original JSON
                    // text, so fields the model does not map are dropped.
                    response = apiInstance.CreatePayrollSubmission(input.EmployerRegistrationNumber, input.TaxYear, input.PayrollRunReference, input.SubmissionID, appName, input.SoftwareVersion, input.AgentTain, submission);

                    return new CreatePayrollSubmissionOutput { Success = true, ErrorMessage = string.Empty, Result = response };
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in RevenueServicesConnector.CreatePayrollSubmission", input);
                TranslatedExceptionInfo<PayrollSubmissionResult> ei =
                    new TranslatedExceptionInfo<PayrollSubmissionResult>(ex, "CreatePayrollSubmission", input.SoftwareVersion);
                return new CreatePayrollSubmissionOutput { Success = false, ErrorMessage = ei.Message, Result = ei.Result };
            }
        }

        /// <summary>
        /// Asks whether a payroll run, identified by its run reference, is complete. It wraps the
        /// response or a translated failure.
        /// </summary>
        public CheckPayrollRunCompleteOutput CheckPayrollRunComplete(CheckPayrollRunCompleteInput input)
        {
            try
            {

                using (PleaseWaitPopup popup = PleaseWaitPopup.CreateHidden())
                {
                    Belvovan.ROS.Client.Configuration config = GetConfiguration();
                    config.AccessToken = input.CertificateThumbprint;
                    config.ApiClient.HistoryLog = new Custom.RosHistoryLog();
                    config.ApiClient.HistoryLog.OperationName = "CheckPayrollRunComplete";
                    config.ApiClient.HistoryLog.PayrollRunReference = input.PayrollRunReference;
                    PAYEEmployersPayrollRESTAPIApi apiInstance = new PAYEEmployersPayrollRESTAPIApi(config);
                    CheckPayrollRunResponse response = null;
                    // The response is returned as received; interpreting completion status is left
                    // to the caller.
                    response = apiInstance.CheckPayrollRunComplete(input.EmployerRegistrationNumber, input.TaxYear, input.PayrollRunReference, appName, input.SoftwareVersion, input.AgentTain);
                    return new CheckPayrollRunCompleteOutput { Success = true, ErrorMessage = string.Empty, Result = response };
                }
            }
            catch (Exception ex)
            {

                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in RevenueServicesConnector.CheckPayrollRunComplete", input);
                TranslatedExceptionInfo<CheckPayrollRunResponse> ei =
                    new TranslatedExceptionInfo<CheckPayrollRunResponse>(ex, "CheckPayrollRunComplete", input.SoftwareVersion);
                return new CheckPayrollRunCompleteOutput { Success = false, ErrorMessage = ei.Message, Result = ei.Result };
            }
        }

        /// <summary>
        /// Asks whether one submission within a payroll run is complete. Both the run reference and
        /// the submission ID are logged and sent.
        /// </summary>
        public CheckPayrollSubmissionCompleteOutput CheckPayrollSubmissionComplete(CheckPayrollSubmissionCompleteInput input)
        {
            try
            {

                using (PleaseWaitPopup popup = PleaseWaitPopup.CreateHidden())
                {
                    Belvovan.ROS.Client.Configuration config = GetConfiguration();
                    config.AccessToken = input.CertificateThumbprint;
                    config.ApiClient.HistoryLog = new Custom.RosHistoryLog();
                    config.ApiClient.HistoryLog.OperationName = "CheckPayrollSubmissionComplete";
                    config.ApiClient.HistoryLog.PayrollRunReference = input.PayrollRunReference;
                    config.ApiClient.HistoryLog.SubmissionID = input.SubmissionID;
                    PAYEEmployersPayrollRESTAPIApi apiInstance = new PAYEEmployersPayrollRESTAPIApi(config);
                    CheckPayrollSubmissionResponse response = null;
                    response = apiInstance.CheckPayrollSubmissionComplete(input.EmployerRegistrationNumber, input.TaxYear, input.PayrollRunReference, input.SubmissionID, appName, input.SoftwareVersion, input.AgentTain);
                    return new CheckPayrollSubmissionCompleteOutput { Success = true, ErrorMessage = string.Empty, Result = response };
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in RevenueServicesConnector.CheckPayrollSubmissionComplete", input);
                TranslatedExceptionInfo<CheckPayrollSubmissionResponse> ei =
                    new TranslatedExceptionInfo<CheckPayrollSubmissionResponse>(ex, "CheckPayrollSubmissionComplete", input.SoftwareVersion);
                return new CheckPayrollSubmissionCompleteOutput { Success = false, ErrorMessage = ei.Message, Result = ei.Result };
            }
        }

        /// <summary>
        /// Looks up payroll return details for an employer between two dates. It uses the period
        /// return API rather than the RPN or payroll APIs.
        /// </summary>
        public LookUpPayrollReturnByPeriodOutput LookUpPayrollReturnByPeriod(LookUpPayrollReturnByPeriodInput input)
        {
            try
            {

                using (PleaseWaitPopup popup = PleaseWaitPopup.CreateHidden())
                {
                    Belvovan.ROS.Client.Configuration config = GetConfiguration();
                    config.AccessToken = input.CertificateThumbprint;
                    config.ApiClient.HistoryLog = new Custom.RosHistoryLog();
                    config.ApiClient.HistoryLog.OperationName = "LookUpPayrollReturnByPeriod";
                    PeriodReturnRESTAPIApi apiInstance = new PeriodReturnRESTAPIApi(config);
                    // Both dates are required. A null string makes DateTime.Parse throw
                    // ArgumentNullException, and bad text throws FormatException; both end in a
                    // failed output.
                    DateTime? periodStartDate = DateTime.Parse(input.PeriodStartDate);
                    DateTime? periodEndDate = DateTime.Parse(input.PeriodEndDate);
                    LookupPayrollDetailsByReturnPeriodResponse response = null;
                    response = apiInstance.LookUpPayrollReturnByPeriod(input.EmployerRegistrationNumber, periodStartDate, periodEndDate, appName, input.SoftwareVersion, input.AgentTain);
                    return new LookUpPayrollReturnByPeriodOutput { Success = true, ErrorMessage = string.Empty, Result = response };
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in RevenueServicesConnector.LookUpPayrollReturnByPeriod", input);
                TranslatedExceptionInfo<LookupPayrollDetailsByReturnPeriodResponse> ei =
                    new TranslatedExceptionInfo<LookupPayrollDetailsByReturnPeriodResponse>(ex, "LookUpPayrollReturnByPeriod", input.SoftwareVersion);
                return new LookUpPayrollReturnByPeriodOutput { Success = false, ErrorMessage = ei.Message, Result = ei.Result };

            }
        }

        /// <summary>
        /// Tests the connection and credentials. Unlike the other API methods, it builds its error
        /// message itself and also reports an error code.
        /// </summary>
        public RosHandshakeOutput Handshake(RosHandshakeInput input)
        {
            try
            {
                using (PleaseWaitPopup popup = PleaseWaitPopup.CreateHidden())
                {
                    Belvovan.ROS.Client.Configuration config = GetConfiguration();
                    config.AccessToken = input.CertificateThumbprint;
                    config.ApiClient.HistoryLog = new Custom.RosHistoryLog();
                    config.ApiClient.HistoryLog.OperationName = "Handshake";
                    PAYEEmployersHandshakeConnectionTestRESTAPIApi apiInstance = new PAYEEmployersHandshakeConnectionTestRESTAPIApi(config);
                    // Blank values become null so that the optional registration number and agent
                    // TAIN are sent as absent rather than empty.
                    string employerRegistrationNumber = string.IsNullOrWhiteSpace(input.EmployerRegistrationNumber) ? null : input.EmployerRegistrationNumber;

                    string agentTain = string.IsNullOrWhiteSpace(input.AgentTain) ? null : input.AgentTain;

                    // The return value is not used; success means only that the call did not
                    // throw.
                    apiInstance.HandshakeEndpoint(appName, input.SoftwareVersion, employerRegistrationNumber, agentTain);

                    return new RosHandshakeOutput { Success = true };
                }
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in RevenueServicesConnector.Handshake", input);

                // For an ApiException it first tries to read the error body as an NewRPNResponse
                // and report the first validation error's description.
                if (ex is ApiException)
                {
                    ApiException aex = ex as ApiException;
                    string errormessage = string.Empty;
                    // A non-JSON body, a null body or result, null ValidationErrors or an empty
                    // list all throw here. The empty catch then falls through to the generic
                    // ApiException message.
                    try
                    {
                        NewRPNResponse responseContent = JsonConvert.DeserializeObject<NewRPNResponse>(aex.ErrorContent);
                        errormessage = responseContent.ValidationErrors[0].Description;
                        return new RosHandshakeOutput { Success = false, ErrorMessage = errormessage, ErrorCode = aex.ErrorCode };
                    }
                    catch
                    {
                        // Ignore


                    }

                    return new RosHandshakeOutput { Success = false, ErrorMessage = aex.Message, ErrorCode = aex.ErrorCode };
                }
                else
                {
                    // Non-API failures, such as connection errors thrown before a response, report
                    // error code 0.
                    return new RosHandshakeOutput { Success = false, ErrorMessage = ex.Message, ErrorCode = 0 };
                }


            }
        }


        /// <summary>
        /// Loads a certificate file with the hashed password, rejects it if expired, and otherwise
        /// installs it, returning its thumbprint and expiry.
        /// </summary>
        public InstallCertificateOutput InstallCertificate(InstallCertificateInput input)
        {
            InstallCertificateOutput ret = new InstallCertificateOutput();
            try
            {
                X509Certificate2 cert = null;
                // The same hashed value is used both to load the file for checking and to install
                // it below.
                string md5Pwd = Belvovan.ROS.SignUtil.GetMD5(input.Password); //Password is hashed
                try
                {
                    cert = CertificateUtil.LoadCertificate(input.FilePath, md5Pwd);
                }
                catch (Exception ex)
                {
                    // One specific HResult is mapped to the InvalidPassword flag. Any other load
                    // failure is raised as an event and reported with its message and HResult.
                    switch (ex.HResult)
                    {
                        case -2147024810:
                            ret.InvalidPassword = true;
                            ret.ErrorMessage = "Invalid password";
                            break;

                        default:
                            CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in RevenueServicesConnector.InstallCertificate", input: null);
                            ret.ErrorMessage = string.Format("An error occurred when attempting to load the certificate - {0} ({1})", ex.Message, ex.HResult);

                            break;
                    }

                }

                // cert stays null when loading failed, so the method returns ret with only the
                // error fields set above.
                if (cert != null)
                {
                    // Check expiry and if not expired, install
                    if (cert.NotAfter > DateTimeService.CurrentDateUTC)
                    {
                        // The file is installed again from disk rather than from the loaded
                        // object. The thumbprint and expiry returned come from the installed
                        // certificate's info.
                        CertificateInfo certInfo = CertificateUtil.InstallCertificateFile(input.FilePath, md5Pwd);
                        ret.Thumbprint = certInfo.Thumbprint;
                        ret.Expires = certInfo.ValidUntil;
                        ret.Success = true;
                    }
                    else
                    {
                        ret.Expired = true;
                        ret.Expires = cert.NotAfter;
                        // The expiry date is rendered with the format "dd MMMM yyyy", giving a
                        // two-digit day, the full month name and a four-digit year.
                        ret.ErrorMessage = string.Format("Cerificate expired on {0}", cert.NotAfter.ToString("dd MMMM yyyy"));
                    }

                }

                return ret;

            }
            catch (Exception ex)
            {
                // Catches failures outside the load step, such as installation errors, and returns
                // a fresh output instead of the partly filled one.
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in RevenueServicesConnector.InstallCertificate", input: null);
                return new InstallCertificateOutput { Success = false, ErrorMessage = ex.Message };
            }

        }

        /// <summary>
        /// Reports whether a certificate with the given thumbprint is present, and when it expires.
        /// </summary>
        public CheckCertificateOutput CheckCertificate(CheckCertificateInput input)
        {
            try
            {
                CheckCertificateOutput ret = new CheckCertificateOutput();

                // Check if certificate exists
                CertificateInfo cert = CertificateUtil.GetCertificateInfo(input.Thumbprint);
                // When no certificate is found, ret is returned with Exists and the other fields
                // left at their defaults.
                if (cert != null)
                {
                    ret.Thumbprint = cert.Thumbprint;
                    ret.Exists = true;
                    // Expired only when ValidUntil is strictly before the current UTC time, taken
                    // from DateTime.UtcNow rather than DateTimeService.
                    ret.Expired = cert.ValidUntil < DateTime.UtcNow;
                    ret.Expires = cert.ValidUntil;
                }

                return ret;
            }
            catch (Exception ex)
            {
                CloudService.RaiseCloudClientExceptionEvent(this, ex, "An error occurred in RevenueServicesConnector.CheckCertificate", input);
                return new CheckCertificateOutput { Success = false, ErrorMessage = ex.Message };
            }

        }

        /// <summary>
        /// RestLogger.EnableLogging is static, so this switches logging for every instance.
        /// </summary>
        public void EnableLogging()
        {
            RestLogger.EnableLogging = true;
        }

        public void DisableLogging()
        {
            RestLogger.EnableLogging = false;
        }

        /// <summary>
        /// Delegates the folder cleanup to RestLogger.
        /// </summary>
        public void CleanupLogFolder()
        {
            RestLogger.CleanupLogFolder();
        }

        /// <summary>
        /// Static, so the last value set through any instance is the one every instance sees.
        /// </summary>
        public static string LicenseKey { get; set; }

        public void SetLicenseKey(string licenseKey)
        {
            LicenseKey = licenseKey;
        }

        /// <summary>
        /// Static like LicenseKey; SetEmployerRegistrationNumber overwrites it for all instances.
        /// </summary>
        public static string EmployerRegistrationNumber { get; set; }

        public void SetEmployerRegistrationNumber(string employerRegistrationNumber)
        {
            EmployerRegistrationNumber = employerRegistrationNumber;
        }

        /// <summary>
        /// Queries the local transaction history recorded by RosHistoryLog and calls no remote
        /// endpoint. There is no try/catch, so a date DateTime.Parse cannot read throws to the
        /// caller.
        /// </summary>
        public RosLogQueryOutput RosLogQuery(RosLogQueryInput input)
        {
            RosLogQueryOutput output = new RosLogQueryOutput();
            // Blank FromDate or ToDate maps to DateTimeService.NullDate. The remaining filters are
            // copied unchanged.
            RosQueryInput q = new RosQueryInput
            {
                FromDate = string.IsNullOrWhiteSpace(input.FromDate) ? DateTimeService.NullDate : DateTime.Parse(input.FromDate),
                ToDate = string.IsNullOrWhiteSpace(input.ToDate) ? DateTimeService.NullDate : DateTime.Parse(input.ToDate),
                PayPeriod = input.PayPeriod,
                SubmissionID = input.SubmissionID,
                PayrollRunReference = input.PayrollRunReference,
                Operation = input.Operation
            };
            // A fresh RosHistoryLog is created just to run the query; it is not one of the logs
            // attached to API calls.
            RosHistoryLog log = new RosHistoryLog();
            List<RosTransaction> transactions = log.Query(q);
            output.Results = transactions;
            return output;

        }

        #region Helper Functions
        /// <summary>
        /// Sorts each returned RPN's USC and tax rate lists by Index. A null Rpns list is skipped.
        /// </summary>
        private void processLookupRPNResponse(LookupRPNResponse response)
        {
            // Only a null Rpns list is skipped. A null rate list inside an RPN makes OrderBy throw
            // ArgumentNullException, which the calling method's catch reports as a failure.
            if (response.Rpns != null)
            {
                foreach (RPN rpn in response.Rpns)
                {
                    rpn.UscRates = this.sortUscRates(rpn.UscRates);
                    rpn.TaxRates = this.sortTaxRates(rpn.TaxRates);
                }
            }
        }

        /// <summary>
        /// Same sorting as processLookupRPNResponse, applied to the new RPN response type.
        /// </summary>
        private void processNewRPNResponse(NewRPNResponse response)
        {
            if (response.Rpns != null)
            {
                foreach (RPN rpn in response.Rpns)
                {
                    rpn.UscRates = this.sortUscRates(rpn.UscRates);
                    rpn.TaxRates = this.sortTaxRates(rpn.TaxRates);
                }
            }
        }

        /// <summary>
        /// OrderBy is a stable sort, so rates with equal Index keep their server order. Indexes 3,
        /// 1, 2 come back as 1, 2, 3 in a new list.
        /// </summary>
        private List<USCRate> sortUscRates(List<USCRate> unsorted)
        {
            return unsorted.OrderBy(e => e.Index).ToList();
        }

        private List<RPNTaxRate> sortTaxRates(List<RPNTaxRate> unsorted)
        {
            return unsorted.OrderBy(e => e.Index).ToList();
        }

        /// <summary>
        /// Builds one "Error code: description" line per error. Each line ends with a newline,
        /// including the last, and an empty sequence returns an empty string.
        /// </summary>
        public static string ValidationErrorSummary(IEnumerable<IError> errors)
        {
            StringBuilder sb = new StringBuilder();

            foreach (IError error in errors)
            {

                sb.AppendLine(string.Format("Error {0}: {1}", error.Code, error.Description));

            }
            return sb.ToString();
        }
        #endregion
    }
}
