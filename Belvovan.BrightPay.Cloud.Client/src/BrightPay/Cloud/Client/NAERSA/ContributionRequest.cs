/*
 * Builds the contribution upload, where ContributionRequest wraps one ContributionData. Its header
 * fields go into the JSON body, and some of them also go into the query string built by
 * ToQueryString. The body carries a list of line items and a list of line item IDs to delete. Each
 * line item ties gross pay and employer and employee contributions to an AepnNumber and download
 * time. A line item may point at a previous line item, or through the link fields at a line item
 * in another tax year and payroll run.
 */
using System.Collections.Generic;
using System.Text;
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Belvovan.BrightPay.Cloud.Client.NAERSA
{
    public class ContributionRequest
    {
        [JsonPropertyName("data")]
        [Required]
        public ContributionData Data { get; set; }

        /// <summary>
        /// Reads every value from Data, so Data must be set first. The software name comes from
        /// Data.SoftwareUsed and is not URL-encoded, while the version is. The agent value is added
        /// only when it has non-whitespace content. fileDate is appended in every case, so a null
        /// FileDate yields a trailing "&amp;fileDate=" with no value.
        /// </summary>
        public string ToQueryString()
        {
            var queryString = new StringBuilder("?softwareUsed=" + this.Data.SoftwareUsed + "&softwareVersion=" + HttpUtility.UrlEncode(this.Data.SoftwareVersion));

            if (!string.IsNullOrWhiteSpace(this.Data.AgentTAIN))
            {
                queryString.Append("&agentTAIN=" + this.Data.AgentTAIN);
            }

            queryString.Append("&fileDate=" + this.Data.FileDate);

            return queryString.ToString();
        }
    }

    public class ContributionData
    {
        /// <summary>
        /// Both length limits are 10, so the value must be exactly ten characters.
        /// </summary>
        [JsonPropertyName("requestType")]
        [Required]
        [StringLength(10, MinimumLength = 10)]
        public string RequestType { get; set; }

        [JsonPropertyName("taxYear")]
        [Required]
        [Range(2025, 2500)]
        public int TaxYear { get; set; }

        [JsonPropertyName("employerReg")]
        [Required]
        [StringLength(10, MinimumLength = 8)]
        [RegularExpression("[0-9]{7,8}[A-Wa-w][A-ITWXZa-itwxz ]?")]
        public string EmployerReg { get; set; }

        [JsonPropertyName("payrollRunReference")]
        [Required]
        [StringLength(50, MinimumLength = 1)]
        [RegularExpression(@"[A-Za-z0-9_\-]*")]
        public string PayrollRunReference { get; set; }

        [JsonPropertyName("submissionID")]
        [Required]
        [StringLength(50, MinimumLength = 1)]
        [RegularExpression(@"[A-Za-z0-9_\-]*")]
        public string SubmissionID { get; set; }

        /// <summary>
        /// Same character set as the employee name fields, except that the double quote is left
        /// out.
        /// </summary>
        [JsonPropertyName("softwareUsed")]
        [Required]
        [StringLength(100, MinimumLength = 1)]
        [RegularExpression(@"[A-Za-z0-9áéíóúÁÉÍÓÚ =_^,~!/'@:;£€$#%&'<>\\.*()[\]{}+\-?|]*")]
        public string SoftwareUsed { get; set; }

        [JsonPropertyName("softwareVersion")]
        [Required]
        [StringLength(100, MinimumLength = 1)]
        [RegularExpression(@"[A-Za-z0-9áéíóúÁÉÍÓÚ =_^,~!/'@:;£€$#%&'<>\\.*()[\]{}+\-?|]*")]
        public string SoftwareVersion { get; set; }

        [JsonPropertyName("agentTAIN")]
        [StringLength(6, MinimumLength = 1)]
        [RegularExpression("[0-9]{5}[A-Wa-w]")]
        public string AgentTAIN { get; set; }

        [JsonPropertyName("fileDate")]
        [RegularExpression("[0-9]{4}-[0-9]{2}-[0-9]{2}")]
        public string FileDate { get; set; }

        [JsonPropertyName("contributionRequestBody")]
        [Required]
        public ContributionRequestBody ContributionRequestBody { get; set; }
    }

    public class ContributionRequestBody
    {
        [JsonPropertyName("contributionDataset")]
        public List<ContributionDatasetItem> ContributionDataset { get; set; }

        /// <summary>
        /// MaxLength counts list elements here, so at most 12000 IDs are allowed. A null list
        /// passes.
        /// </summary>
        [JsonPropertyName("lineItemIDsToDelete")]
        [MaxLength(12000)]
        public List<string> LineItemIDsToDelete { get; set; }
    }

    public class ContributionDatasetItem
    {
        [JsonPropertyName("lineItemID")]
        [Required]
        [StringLength(50, MinimumLength = 1)]
        [RegularExpression(@"[A-Za-z0-9_\-]*")]
        public string LineItemID { get; set; }

        /// <summary>
        /// Optional, so null passes both attributes. An empty string, however, fails the minimum
        /// length of 1.
        /// </summary>
        [JsonPropertyName("previousLineItemID")]
        [StringLength(50, MinimumLength = 1)]
        [RegularExpression(@"[A-Za-z0-9_\-]*")]
        public string PreviousLineItemID { get; set; }

        [JsonPropertyName("employeePPSN")]
        [Required]
        [StringLength(10, MinimumLength = 8)]
        [RegularExpression("[0-9]{7,8}[A-Wa-w][A-ITWXZa-itwxz ]?")]
        public string EmployeePPSN { get; set; }

        [JsonPropertyName("employmentID")]
        [Required]
        [StringLength(20, MinimumLength = 1)]
        [RegularExpression(@"[A-Za-z0-9_\-]*")]
        public string EmploymentID { get; set; }

        [JsonPropertyName("employeeFirstName")]
        [Required]
        [StringLength(50, MinimumLength = 1)]
        [RegularExpression(@"[A-Za-z0-9áéíóúÁÉÍÓÚ =_^,~!/'@:;£€$#%&""'<>\\.*()[\]{}+\-?|]*")]
        public string EmployeeFirstName { get; set; }

        [JsonPropertyName("employeeFamilyName")]
        [Required]
        [StringLength(50, MinimumLength = 1)]
        [RegularExpression(@"[A-Za-z0-9áéíóúÁÉÍÓÚ =_^,~!/'@:;£€$#%&""'<>\\.*()[\]{}+\-?|]*")]
        public string EmployeeFamilyName { get; set; }

        [JsonPropertyName("aepnNumber")]
        [Required]
        [Range(1, 9999)]
        public int AepnNumber { get; set; }

        /// <summary>
        /// The shape is a date, one space, then a time, as in "2025-03-01 14:05:00". Only the digit
        /// layout is checked.
        /// </summary>
        [JsonPropertyName("aepnDownloadDateTime")]
        [Required]
        [RegularExpression("[0-9]{4}-[0-9]{2}-[0-9]{2} [0-9]{2}:[0-9]{2}:[0-9]{2}")]
        public string AepnDownloadDateTime { get; set; }

        [JsonPropertyName("payDate")]
        [Required]
        [RegularExpression("[0-9]{4}-[0-9]{2}-[0-9]{2}")]
        public string PayDate { get; set; }

        /// <summary>
        /// Must be a defined PayFrequency member. Required cannot fail on an enum, so a missing
        /// field deserializes to the default value and is judged only by EnumDataType.
        /// </summary>
        [JsonPropertyName("frequency")]
        [Required]
        [EnumDataType(typeof(PayFrequency))]
        public PayFrequency Frequency { get; set; }

        /// <summary>
        /// Gross pay may be negative down to -999999999, while both contribution amounts below
        /// start at 0.
        /// </summary>
        [JsonPropertyName("grossPay")]
        [Required]
        [Range(-999999999, 999999999.99)]
        public decimal GrossPay { get; set; }

        [JsonPropertyName("erContribution")]
        [Required]
        [Range(0, 999999999.99)]
        public decimal ErContribution { get; set; }

        [JsonPropertyName("eeContribution")]
        [Required]
        [Range(0, 999999999.99)]
        public decimal EeContribution { get; set; }

        /// <summary>
        /// Nullable and optional; when set it is checked as a PayReason value, as Frequency is
        /// checked as a PayFrequency value.
        /// </summary>
        [JsonPropertyName("payReason")]
        [EnumDataType(typeof(PayReason))]
        public PayReason? PayReason { get; set; }

        /// <summary>
        /// The link fields are all optional. A null LinkTaxYear passes the range check; a set one
        /// must fall within 2025–2500 inclusive.
        /// </summary>
        [JsonPropertyName("linktaxYear")]
        [Range(2025, 2500)]
        public int? LinkTaxYear { get; set; }

        [JsonPropertyName("linkpayrollRunReference")]
        [StringLength(50, MinimumLength = 1)]
        [RegularExpression(@"[A-Za-z0-9_\-]*")]
        public string LinkPayrollRunReference { get; set; }

        [JsonPropertyName("linklineItemID")]
        [StringLength(50, MinimumLength = 1)]
        [RegularExpression(@"[A-Za-z0-9_\-]*")]
        public string LinkLineItemID { get; set; }

        [JsonPropertyName("exitDate")]
        [RegularExpression("[0-9]{4}-[0-9]{2}-[0-9]{2}")]
        public string ExitDate { get; set; }
    }
}
