using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Belvovan.IE.BrightPay.Data.Naersa
{
    /// <summary>
    /// A pension contribution (AECS) upload as Aecs.Populate writes it to RequestJson: the submission
    /// header and either the contribution lines or, for a deletion, the line item ids to delete.
    /// </summary>
    public class UploadAecsRequestData
    {
        [JsonProperty("data")]
        public RequestData Data { get; set; }

        public class RequestData
        {
            [JsonProperty("requestType")]
            public string RequestType { get; set; }

            [JsonProperty("taxYear")]
            public int TaxYear { get; set; }

            [JsonProperty("employerReg")]
            public string EmployerReg { get; set; }

            [JsonProperty("payrollRunReference")]
            public string PayrollRunReference { get; set; }

            [JsonProperty("submissionID")]
            public string SubmissionID { get; set; }

            [JsonProperty("softwareUsed")]
            public string SoftwareUsed { get; set; }

            [JsonProperty("softwareVersion")]
            public string SoftwareVersion { get; set; }

            [JsonProperty("agentTAIN")]
            public string AgentTain { get; set; }

            [JsonProperty("fileDate")]
            public DateTime? FileDate { get; set; }

            [JsonProperty("contributionRequestBody")]
            public RequestBody ContributionRequestBody { get; set; }
        }

        public class RequestBody
        {
            [JsonProperty("contributionDataset")]
            public List<ContributionDataItem> ContributionDataset { get; set; }

            [JsonProperty("lineItemIDsToDelete")]
            public List<string> LineItemIdsToDelete { get; set; }
        }

        public class ContributionDataItem
        {
            [JsonProperty("lineItemID")]
            public string LineItemId { get; set; }

            [JsonProperty("previousLineItemID")]
            public string PreviousLineItemId { get; set; }

            [JsonProperty("employeePPSN")]
            public string EmployeePpsNumber { get; set; }

            [JsonProperty("employmentID")]
            public string EmploymentID { get; set; }

            [JsonProperty("employeeFirstName")]
            public string EmployeeFirstName { get; set; }

            [JsonProperty("employeeFamilyName")]
            public string EmployeeFamilyName { get; set; }

            [JsonProperty("aepnNumber")]
            public int? AepnNumber { get; set; }

            [JsonProperty("aepnDownloadDateTime")]
            public string AepnDownloadDateTime { get; set; }

            [JsonProperty("payDate")]
            public DateTime? PayDate { get; set; }

            [JsonProperty("frequency")]
            public string Frequency { get; set; }

            [JsonProperty("grossPay")]
            public decimal GrossPay { get; set; }

            [JsonProperty("erContribution")]
            public decimal EmployerContribution { get; set; }

            [JsonProperty("eeContribution")]
            public decimal EmployeeContribution { get; set; }

            [JsonProperty("exitDate")]
            public DateTime? ExitDate { get; set; }

            [JsonProperty("payReason")]
            public string PayReason { get; set; }
        }
    }
}
