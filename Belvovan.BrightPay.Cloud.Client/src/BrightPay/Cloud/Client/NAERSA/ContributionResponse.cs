/*
 * Holds the JSON reply to a contribution update. The service echoes the input fields it received,
 * reports whether the file was acknowledged along with an acknowledgement number, and adds an
 * errors block. The attributes describe the expected shape for validation and do not affect
 * deserialization, which matches only the JsonPropertyName names.
 */
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Belvovan.BrightPay.Cloud.Client.NAERSA
{
    /// <summary>
    /// updateContributions response
    /// </summary>
    public class UpdateContributionsResponse
    {
        [JsonPropertyName("inputFields")]
        [Required]
        public UpdateContributionsInputFields InputFields { get; set; }

        [JsonPropertyName("data")]
        [Required]
        public UpdateContributionsData Data { get; set; }

        [JsonPropertyName("errors")]
        [Required]
        public Errors Errors { get; set; }
    }

    public class UpdateContributionsInputFields
    {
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
        /// Echoed agent value: when present, it is exactly five digits followed by a letter A–W.
        /// </summary>
        [JsonPropertyName("agentTAIN")]
        [StringLength(6, MinimumLength = 1)]
        [RegularExpression("[0-9]{5}[A-Wa-w]")]
        public string AgentTAIN { get; set; }

        /// <summary>
        /// Optional date in year-month-day digit layout. Null or empty passes the pattern.
        /// </summary>
        [JsonPropertyName("fileDate")]
        [RegularExpression("[0-9]{4}-[0-9]{2}-[0-9]{2}")]
        public string FileDate { get; set; }
    }

    public class UpdateContributionsData
    {
        /// <summary>
        /// Required cannot fail on a bool, so an absent field reads as false.
        /// </summary>
        [JsonPropertyName("fileAcknowledged")]
        [Required]
        public bool FileAcknowledged { get; set; }

        /// <summary>
        /// Must be 1 to 100 characters of letters, digits, underscore or hyphen. The pattern alone
        /// would allow an empty string, so the minimum length is what rejects it.
        /// </summary>
        [JsonPropertyName("acknowledgementNumber")]
        [Required]
        [StringLength(100, MinimumLength = 1)]
        [RegularExpression(@"[A-Za-z0-9_\-]*")]
        public string AcknowledgementNumber { get; set; }
    }

}
