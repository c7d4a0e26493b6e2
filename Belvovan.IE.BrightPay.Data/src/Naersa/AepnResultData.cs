using System;
using Newtonsoft.Json;

namespace Belvovan.IE.BrightPay.Data.Naersa
{
    /// <summary>
    /// One auto-enrolment pre-notification (AEPN) as the NAERSA service returns it and as Aepn keeps it in
    /// ResponseJson. Property names follow the service's AEPN dataset.
    /// </summary>
    public class AepnResultData
    {
        [JsonProperty("employeePPSN")]
        public string EmployeePpsNumber { get; set; }

        [JsonProperty("employmentID")]
        public string EmploymentId { get; set; }

        [JsonProperty("employeeFirstName")]
        public string EmployeeFirstName { get; set; }

        [JsonProperty("employeeFamilyName")]
        public string EmployeeFamilyName { get; set; }

        [JsonProperty("aepnNumber")]
        public int AepnNumber { get; set; }

        [JsonProperty("aepnIssueDate")]
        public DateTime IssueDate { get; set; }

        [JsonProperty("aepnDownloadDateTime")]
        public DateTime DownloadDateTime { get; set; }

        [JsonProperty("aepnEnrolmentDate")]
        public DateTime? EnrolmentDate { get; set; }

        [JsonProperty("enrolmentStatus")]
        public AeEnrolmentStatus EnrolmentStatus { get; set; }

        [JsonProperty("erContributionRate")]
        public decimal EmployerContributionRate { get; set; }

        [JsonProperty("eeContributionRate")]
        public decimal EmployeeContributionRate { get; set; }
    }
}
