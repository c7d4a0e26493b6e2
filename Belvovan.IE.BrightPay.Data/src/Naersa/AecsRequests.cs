using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Belvovan.IE.Workings;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data.Naersa
{
    /// <summary>
    /// The three exchanges of a contribution (AECS) submission with NAERSA, each addressed by tax
    /// year, employer registration number, payroll run reference and submission ID: the upload,
    /// the status check and the error details. As with the PSR, entity changes and the save run on
    /// the captured synchronization context.
    /// </summary>
    public abstract class AecsRequest : INaersaSubmissionSource
    {
        protected AecsRequest(Entities context, Aecs aecs)
        {
            Context = context;
            Aecs = aecs;
        }

        protected Entities Context { get; }

        protected Aecs Aecs { get; }

        public NaersaSubmissionStatus StatusAfterSuccess { get; protected set; }

        public NaersaResponse NaersaResponse { get; protected set; }

        public abstract string GetPath();

        public virtual string GetContent(CertificateSettings certificateSettings)
        {
            return null;
        }

        public abstract bool ProcessResponse(SynchronizationContext syncContext, DateTime dateTimeSent, int statusCode, Dictionary<string, object> headers, string json);

        protected string GetPath(string operation)
        {
            return string.Format("/contributions/{0}/{1}/{2}/{3}/{4}", operation, Constants.StartOfPayrollCalendar.Year, Uri.EscapeDataString(Context.Employer.EmployerRegistrationNumber ?? string.Empty),
                Uri.EscapeDataString(Aecs.PayrollRunReference), Uri.EscapeDataString(Aecs.SubmissionId));
        }
    }

    /// <summary>
    /// Uploads the request Aecs.Populate built. An acknowledged file leaves the AECS waiting for its
    /// response, with the send time on every association.
    /// </summary>
    public class UploadAecsRequest : AecsRequest
    {
        public UploadAecsRequest(Entities context, Aecs aecs) : base(context, aecs)
        {
            StatusAfterSuccess = NaersaSubmissionStatus.Polling;
        }

        public override string GetPath()
        {
            return GetPath("updatecontributions") + "?fileDate=" + Uri.EscapeDataString((string)JObject.Parse(Aecs.RequestJson)["data"]?["fileDate"] ?? string.Empty);
        }

        /// <summary>
        /// The stored request, with the agent's TAIN when the certificate is an agent's.
        /// </summary>
        public override string GetContent(CertificateSettings certificateSettings)
        {
            var request = JObject.Parse(Aecs.RequestJson);
            if (!string.IsNullOrEmpty(certificateSettings?.Tain))
            {
                request["data"]["agentTAIN"] = certificateSettings.Tain;
            }

            return request.ToString(Formatting.None);
        }

        public override bool ProcessResponse(SynchronizationContext syncContext, DateTime dateTimeSent, int statusCode, Dictionary<string, object> headers, string json)
        {
            if (statusCode != (int)HttpStatusCode.OK)
                return false;
            var response = JsonConvert.DeserializeObject<NaersaResponse<UploadAecsResponseData>>(json);
            NaersaResponse = response;
            if (response?.Data == null || !response.Data.FileAcknowledged)
                return false;

            syncContext.Send(
                s =>
                {
                    Aecs.RequestDateTime = dateTimeSent;
                    Aecs.AcknowledgementDateTime = Context.GetVirtualCurrentDateTime();
                    Aecs.AcknowledgementHeaders = CollectionUtilities.Serialise(headers);
                    Aecs.AcknowledgementJson = json;
                    foreach (var association in Aecs.PayslipAssociations)
                    {
                        association.DateSent = dateTimeSent;
                    }

                    Aecs.Period.UpdateIsAecsWaitingForResponse();
                    Context.SaveChanges();
                },
                null);

            return true;
        }
    }

    public class UploadAecsResponseData
    {
        [JsonProperty("fileAcknowledged")]
        public bool FileAcknowledged { get; set; }

        [JsonProperty("acknowledgementNumber")]
        public string AcknowledgementNumber { get; set; }
    }

    /// <summary>
    /// Asks how far NAERSA has got with the uploaded file: while it is "In-Progress" the submission
    /// keeps checking, otherwise the error details are ready.
    /// </summary>
    public class GetAecsStatusRequest : AecsRequest
    {
        public GetAecsStatusRequest(Entities context, Aecs aecs) : base(context, aecs)
        {
            StatusAfterSuccess = NaersaSubmissionStatus.Polling;
        }

        public override string GetPath()
        {
            return GetPath("checkstatus");
        }

        public override bool ProcessResponse(SynchronizationContext syncContext, DateTime dateTimeSent, int statusCode, Dictionary<string, object> headers, string json)
        {
            if (statusCode != (int)HttpStatusCode.OK)
                return false;
            var response = JsonConvert.DeserializeObject<NaersaResponse<GetAecsStatusResponseData>>(json);
            NaersaResponse = response;
            var status = response?.Data?.ContributionUploadStatus;
            if (string.IsNullOrEmpty(status))
                return false;

            StatusAfterSuccess = string.Equals(status, "In-Progress", StringComparison.OrdinalIgnoreCase) ? NaersaSubmissionStatus.Polling : NaersaSubmissionStatus.ResponseReady;
            return true;
        }
    }

    public class GetAecsStatusResponseData
    {
        [JsonProperty("contributionUploadStatus")]
        public string ContributionUploadStatus { get; set; }
    }

    /// <summary>
    /// Reads the error details and records the outcome, which completes the submission: any error of
    /// the whole file rejects every line, a record error rejects its line, and the other lines are
    /// accepted. An accepted deletion
    /// undoes the payslips whose line items it deleted.
    /// </summary>
    public class GetAecsErrorsRequest : AecsRequest
    {
        public GetAecsErrorsRequest(Entities context, Aecs aecs) : base(context, aecs)
        {
            StatusAfterSuccess = NaersaSubmissionStatus.Complete;
        }

        public override string GetPath()
        {
            return GetPath("errordetails");
        }

        public override bool ProcessResponse(SynchronizationContext syncContext, DateTime dateTimeSent, int statusCode, Dictionary<string, object> headers, string json)
        {
            if (statusCode != (int)HttpStatusCode.OK)
                return false;
            var response = JsonConvert.DeserializeObject<NaersaResponse<GetAecsErrorsResponseData>>(json);
            NaersaResponse = response;
            var isFileRejected = response?.Data?.ContributionErrors?.Count > 0;
            var rejectedLineItemIds = response?.Data?.RecordErrors?.Select(e => e.LineItemId).ToList() ?? new List<string>();

            syncContext.Send(
                s =>
                {
                    var now = Context.GetVirtualCurrentDateTime();
                    Aecs.ResponseDateTime = now;
                    Aecs.ResponseHeaders = CollectionUtilities.Serialise(headers);
                    Aecs.ResponseJson = json;
                    foreach (var association in Aecs.PayslipAssociations)
                    {
                        if (isFileRejected || rejectedLineItemIds.Contains(association.LineItemId, StringComparer.OrdinalIgnoreCase))
                        {
                            association.DateRejected = now;
                            association.DateAccepted = null;
                            association.Payslip.AecsStatus = AecsStatus.Rejected;
                        }
                        else
                        {
                            association.DateAccepted = now;
                            association.Payslip.AecsStatus = AecsStatus.Accepted;
                            association.Payslip.OnAecsAccepted();
                        }
                    }

                    if (Aecs.IsDeletion && !isFileRejected)
                    {
                        var lineItemIds = Aecs.GetLineItemIdsToDelete();
                        foreach (var association in Context.AecsPayslipAssociations.Where(e => lineItemIds.Contains(e.LineItemId)).ToList().Where(e => e.Aecs != Aecs))
                        {
                            association.Payslip.AecsStatus = AecsStatus.NotSent;
                            association.Payslip.OnAecsUndone(true);
                        }
                    }

                    Aecs.Period.UpdateIsAecsWaitingForResponse();
                    Context.SaveChanges();
                },
                null);

            return true;
        }
    }
}
