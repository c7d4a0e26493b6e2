/*
 * Models the upload-status check. A request object builds the query string for the call, and a
 * response is read back from JSON as the echoed input fields, the status data and an errors block.
 * ToQueryString uses only the software version and the optional agent value; the employer number,
 * tax year, run reference and submission ID are not part of it.
 */
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Text;

namespace Belvovan.BrightPay.Cloud.Client.NAERSA
{
    public class CheckContributionStatusRequest
    {
        public string EmployerRegistrationNumber { get; set; }

        public string SoftwareVersion { get; set; }

        public string AgentTain { get; set; }

        public int TaxYear { get; set; }

        public string PayrollRunReference { get; set; }

        public string SubmissionId { get; set; }

        /// <summary>
        /// Starts with a fixed software name and the URL-encoded version, then appends the agent
        /// value only when it has non-whitespace content. For version "1.2 beta" and agent
        /// "12345A", the result ends "&amp;softwareVersion=1.2+beta&amp;agentTAIN=12345A". The
        /// agent value is appended as it stands, without encoding.
        /// </summary>
        public string ToQueryString()
        {
            var queryString = new StringBuilder("?softwareUsed=BelvovanPayrollManager&softwareVersion=" + HttpUtility.UrlEncode(this.SoftwareVersion));

            if (!string.IsNullOrWhiteSpace(this.AgentTain))
            {
                queryString.Append("&agentTAIN=" + this.AgentTain);
            }

            return queryString.ToString();
        }
    }

    public class ContributionUploadStatusResponse
    {
        [JsonPropertyName("inputFields")]
        [Required]
        public ContributionStatusInputFields InputFields { get; set; }

        [JsonPropertyName("data")]
        [Required]
        public ContributionStatusData Data { get; set; }

        [JsonPropertyName("errors")]
        [Required]
        public Errors Errors { get; set; }
    }

    public class ContributionStatusInputFields
    {
        /// <summary>
        /// Both ends of the range are inclusive. Required cannot fail on an int, so only the range
        /// rejects a missing value read as 0.
        /// </summary>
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

        [JsonPropertyName("softwareUsed")]
        [Required]
        [StringLength(100, MinimumLength = 1)]
        public string SoftwareUsed { get; set; }

        [JsonPropertyName("softwareVersion")]
        [Required]
        [StringLength(100, MinimumLength = 1)]
        public string SoftwareVersion { get; set; }

        /// <summary>
        /// Optional, so null passes both attributes. A set value must be exactly five digits and a
        /// letter A–W, so the pattern, not the 1–6 length, fixes it at six characters.
        /// </summary>
        [JsonPropertyName("agentTAIN")]
        [StringLength(6, MinimumLength = 1)]
        [RegularExpression("[0-9]{5}[A-Wa-w]")]
        public string AgentTAIN { get; set; }
    }

    public class ContributionStatusData
    {
        [JsonPropertyName("contributionUploadStatus")]
        [Required]
        [StringLength(50, MinimumLength = 1)]
        public string ContributionUploadStatus { get; set; }
    }
}
