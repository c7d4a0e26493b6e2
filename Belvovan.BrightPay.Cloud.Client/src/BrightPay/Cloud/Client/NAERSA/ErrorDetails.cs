using System.Collections.Generic;
using System.Text;
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Belvovan.BrightPay.Cloud.Client.NAERSA
{
    /// <summary>
    /// Represents a parameter for requesting an error details report from NAERSA.
    /// </summary>
    public class GetErrorDetailsRequest
    {
        /// <summary>
        /// Gets or sets the employer registration number.
        /// </summary>
        public string EmployerRegistrationNumber { get; set; }

        /// <summary>
        /// Gets or sets the Software Version.
        /// </summary>
        public string SoftwareVersion { get; set; }

        /// <summary>
        /// Gets or sets the agent's TAIN (if applicable).
        /// </summary>
        public string AgentTain { get; set; }

        /// <summary>
        /// Gets or sets the tax year for which the request is submitted.
        /// </summary>
        public int TaxYear { get; set; }
      
        /// <summary>
        /// Gets or sets the payroll run reference.
        /// </summary>
        public string PayrollRunReference { get; set; }

        /// <summary>
        /// Gets or sets the submission ID.
        /// </summary>
        public string SubmissionId { get; set; }

        /// <summary>
        /// Gets the HTTP query string using the values in the object.
        /// </summary>
        /// <returns>Returns the HTTP query string using the values in the object.</returns>
        public string ToQueryString()
        {
            // Builds the same query string as the status check, with a fixed software name and
            // only the version URL-encoded.
            var queryString = new StringBuilder("?softwareUsed=BelvovanPayrollManager&softwareVersion=" + HttpUtility.UrlEncode(this.SoftwareVersion));

            // The agentTAIN parameter is added only when a non-blank value is set, and it is
            // appended without encoding.
            if (!string.IsNullOrWhiteSpace(this.AgentTain))
            {
                queryString.Append("&agentTAIN=" + this.AgentTain);
            }

            return queryString.ToString();
        }
    }

    /// <summary>
    /// Report of errors and warnings for one upload, split into contribution-level and record-level
    /// lists.
    /// </summary>
    public class ContributionErrorDetailsResponse
    {
        [JsonPropertyName("inputFields")]
        [Required]
        public ErrorDetailsInputFields InputFields { get; set; }

        [JsonPropertyName("data")]
        [Required]
        public ErrorDetailsResponseData Data { get; set; }

        [JsonPropertyName("errors")]
        [Required]
        public Errors Errors { get; set; }
    }

    public class ErrorDetailsInputFields
    {
        [JsonPropertyName("taxYear")]
        [Required]
        [Range(2025, 2500)]
        public int TaxYear { get; set; }

        [JsonPropertyName("agentTAIN")]
        [StringLength(6, MinimumLength = 1)]
        [RegularExpression("[0-9]{5}[A-Wa-w]")]
        public string AgentTAIN { get; set; }

        [JsonPropertyName("employerReg")]
        [Required]
        [StringLength(10, MinimumLength = 8)]
        [RegularExpression("[0-9]{7,8}[A-Wa-w][A-ITWXZa-itwxz ]?")]
        public string EmployerReg { get; set; } = string.Empty;

        [JsonPropertyName("payrollRunReference")]
        [Required]
        [StringLength(50, MinimumLength = 1)]
        [RegularExpression(@"[A-Za-z0-9_\-]*")]
        public string PayrollRunReference { get; set; } = string.Empty;

        [JsonPropertyName("submissionID")]
        [Required]
        [StringLength(50, MinimumLength = 1)]
        [RegularExpression(@"[A-Za-z0-9_\-]*")]
        public string SubmissionID { get; set; } = string.Empty;

        [JsonPropertyName("softwareUsed")]
        [Required]
        [StringLength(100, MinimumLength = 1)]
        public string SoftwareUsed { get; set; } = string.Empty;

        [JsonPropertyName("softwareVersion")]
        [Required]
        [StringLength(100, MinimumLength = 1)]
        public string SoftwareVersion { get; set; } = string.Empty;
    }

    public class ErrorDetailsResponseData
    {
        /// <summary>
        /// Element types are TpmNaersaErrorDetail and TpmNaersaRecordDetail, not the
        /// ContributionError and ContributionWarning classes below.
        /// </summary>
        [JsonPropertyName("contributionErrors")]
        [Required]
        public List<TpmNaersaErrorDetail> ContributionErrors { get; set; }

        [JsonPropertyName("contributionWarnings")]
        [Required]
        public List<TpmNaersaErrorDetail> ContributionWarnings { get; set; }

        [JsonPropertyName("recordErrors")]
        [Required]
        public List<TpmNaersaRecordDetail> RecordErrors { get; set; }

        [JsonPropertyName("recordWarnings")]
        [Required]
        public List<TpmNaersaRecordDetail> RecordWarnings { get; set; }
    }

    /// <summary>
    /// Code and message pair; Code is limited to letters, digits, underscore and hyphen.
    /// </summary>
    public class ContributionError
    {
        [JsonPropertyName("code")]
        [Required]
        [StringLength(100, MinimumLength = 1)]
        [RegularExpression(@"[A-Za-z0-9_\-]*")]
        public string Code { get; set; } = string.Empty;

        [JsonPropertyName("message")]
        [Required]
        [StringLength(500, MinimumLength = 1)]
        public string Message { get; set; } = string.Empty;
    }

    /// <summary>
    /// Same shape and limits as ContributionError.
    /// </summary>
    public class ContributionWarning
    {
        [JsonPropertyName("code")]
        [Required]
        [StringLength(100, MinimumLength = 1)]
        [RegularExpression(@"[A-Za-z0-9_\-]*")]
        public string Code { get; set; } = string.Empty;

        [JsonPropertyName("message")]
        [Required]
        [StringLength(500, MinimumLength = 1)]
        public string Message { get; set; } = string.Empty;
    }
}
