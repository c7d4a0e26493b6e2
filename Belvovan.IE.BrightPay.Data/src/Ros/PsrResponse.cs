/*
 * Deserialization target for the reply to a PSR submission: submission ID and status, a summary of
 * totals and counts, lists of invalid payslips and payslip warnings, and the shared
 * validationErrors list.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Belvovan.IE.BrightPay.Data.Ros
{
  public class PsrResponse : IRosResponse
  {
    [JsonProperty( PropertyName = "submissionID" )]
    [JsonConverter( typeof( JsonEmptyOrWhiteSpaceToNullStringConverter ) )]
    public string SubmissionId { get; set; }

    [JsonProperty( PropertyName = "status" )]
    [JsonConverter( typeof( JsonEmptyOrWhiteSpaceToNullStringConverter ) )]
    public string Status { get; set; }

    [JsonProperty( PropertyName = "submissionSummary" )]
    public SubmissionSummaryData SubmissionSummary { get; set; }

    /// <summary>
    /// Holds the tax on income, PRSI, USC and LPT totals with the payslip and deletion counts; as
    /// value types they read as 0 when the JSON omits them.
    /// </summary>
    public class SubmissionSummaryData
    {
      [JsonProperty( PropertyName = "taxOnIncome" )]
      public decimal TaxOnIncome { get; set; }

      [JsonProperty( PropertyName = "prsi" )]
      public decimal Prsi { get; set; }

      [JsonProperty( PropertyName = "usc" )]
      public decimal Usc { get; set; }

      [JsonProperty( PropertyName = "lpt" )]
      public decimal Lpt { get; set; }

      [JsonProperty( PropertyName = "payslipCount" )]
      public int PayslipCount { get; set; }

      [JsonProperty( PropertyName = "payslipToDeleteCount" )]
      public int PayslipToDeleteCount { get; set; }
    }

    /// <summary>
    /// InvalidPayslips and PayslipWarnings share the PsrPayslipResult item type and stay null when
    /// the reply leaves them out.
    /// </summary>
    [JsonProperty( PropertyName = "invalidPayslips" )]
    public List<PsrPayslipResult> InvalidPayslips { get; set; }

    [JsonProperty( PropertyName = "payslipWarnings" )]
    public List<PsrPayslipResult> PayslipWarnings { get; set; }

    [JsonProperty( PropertyName = "validationErrors" )]
    public List<RosError> ValidationErrors { get; set; }
  }
}
