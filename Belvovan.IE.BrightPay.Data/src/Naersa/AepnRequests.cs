using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Newtonsoft.Json;

namespace Belvovan.IE.BrightPay.Data.Naersa
{
    /// <summary>
    /// Downloads the employer's auto-enrolment pre-notifications (AEPNs) from NAERSA, a batch at a
    /// time, and keeps each on its employee. After the last batch the period records the lookup and
    /// its open payslips are checked against the AEPNs, as after an RPN lookup. NaersaSubmission
    /// sends the one instance as its status request (no upload, no error details): StatusAfterSuccess
    /// stays Polling while batches are left.
    /// </summary>
    public class DownloadAepnsRequest : INaersaSubmissionSource
    {
        private readonly Entities _context;
        private readonly Period _period;

        public DownloadAepnsRequest(Entities context, Period period)
        {
            _context = context;
            _period = period;
        }

        public int BatchNumber { get; private set; } = 1;

        public NaersaSubmissionStatus StatusAfterSuccess { get; private set; } = NaersaSubmissionStatus.Polling;

        public NaersaResponse NaersaResponse { get; private set; }

        public string GetPath()
        {
            return "/aepn/downloadpayrollaepn/" + Uri.EscapeDataString(_context.Employer.EmployerRegistrationNumber ?? string.Empty) + "?batchNumber=" + BatchNumber;
        }

        public string GetContent(CertificateSettings certificateSettings)
        {
            return null;
        }

        public bool ProcessResponse(SynchronizationContext syncContext, DateTime dateTimeSent, int statusCode, Dictionary<string, object> headers, string json)
        {
            if (statusCode != (int)HttpStatusCode.OK)
                return false;
            var response = JsonConvert.DeserializeObject<NaersaResponse<DownloadAepnsResponseData>>(json);
            NaersaResponse = response;
            var aepns = response?.Data?.AepnResponseBody?.AepnDataset;
            if (aepns == null)
                return false;

            bool isLastBatch = response.Data.BatchNumber >= response.Data.MaxBatchNumber;
            syncContext.Send(
                s =>
                {
                    var now = _context.GetVirtualCurrentDateTime();
                    foreach (var aepn in aepns)
                    {
                        Aepn.CreateFromNaersaAepnResult(_context, aepn, dateTimeSent, now, headers);
                    }

                    if (isLastBatch && _period != null)
                    {
                        _period.MostRecentAepnLookupDate = now;
                        foreach (var payslip in _period.Payslips.Where(e => e.IsOpen && !e.IsScheduled))
                        {
                            payslip.CheckAepnRetrievedOrMatchedStatus(true, false);
                        }
                    }

                    _context.SaveChanges();
                },
                null);

            BatchNumber = response.Data.BatchNumber + 1;
            StatusAfterSuccess = isLastBatch ? NaersaSubmissionStatus.Complete : NaersaSubmissionStatus.Polling;
            return true;
        }
    }

    public class DownloadAepnsResponseData
    {
        [JsonProperty("batchNumber")]
        public int BatchNumber { get; set; }

        [JsonProperty("maxBatchNumber")]
        public int MaxBatchNumber { get; set; }

        [JsonProperty("aepnResponseBody")]
        public AepnResponseBody AepnResponseBody { get; set; }
    }

    public class AepnResponseBody
    {
        [JsonProperty("aepnDataset")]
        public List<AepnResultData> AepnDataset { get; set; }
    }
}
