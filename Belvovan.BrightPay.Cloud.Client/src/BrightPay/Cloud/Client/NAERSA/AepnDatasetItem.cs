/*
 * Describes one employee enrolment record as JSON, with each property bound to a fixed camel-case
 * name and constrained by data-annotation attributes that a validator can check. A regular
 * expression must match the whole value. Null or empty strings pass the patterns and are stopped
 * only by Required and the minimum lengths.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Belvovan.BrightPay.Cloud.Client.NAERSA
{
    public class AepnDatasetItem
    {
        /// <summary>
        /// The pattern is seven or eight digits, a letter A–W, then an optional letter from the
        /// listed set or a space. "1234567T" has 8 characters and passes both the pattern and the
        /// 8–10 length.
        /// </summary>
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

        [JsonPropertyName("aepnEnrolmentDate")]
        [Required]
        [StringLength(10, MinimumLength = 10)]
        [RegularExpression("[0-9]{4}-[0-9]{2}-[0-9]{2}")]
        public string AepnEnrolmentDate { get; set; }

        /// <summary>
        /// With no length attribute, the pattern alone fixes the shape: a date, one space, then a
        /// time, as in "2025-03-01 14:05:00".
        /// </summary>
        [JsonPropertyName("aepnDownloadDateTime")]
        [Required]
        [RegularExpression("[0-9]{4}-[0-9]{2}-[0-9]{2} [0-9]{2}:[0-9]{2}:[0-9]{2}")]
        public string AepnDownloadDateTime { get; set; }

        [JsonPropertyName("aepnIssueDate")]
        [Required]
        [StringLength(10, MinimumLength = 10)]
        [RegularExpression("[0-9]{4}-[0-9]{2}-[0-9]{2}")]
        public string AepnIssueDate { get; set; }

        /// <summary>
        /// Required never fails on an int. An absent JSON field therefore leaves 0, which the
        /// inclusive 1–9999 range then rejects.
        /// </summary>
        [JsonPropertyName("aepnNumber")]
        [Required]
        [Range(1, 9999)]
        public int AepnNumber { get; set; }

        [JsonPropertyName("erContributionRate")]
        [Required]
        [Range(0, 99.99)]
        public decimal ErContributionRate { get; set; }

        [JsonPropertyName("eeContributionRate")]
        [Required]
        [Range(0, 99.99)]
        public decimal EeContributionRate { get; set; }
    }
}
