/*
 * Deserialization target for a returns reconciliation reply: employer and agent identifiers,
 * return period, last-updated date, version, period totals, per-run details and validation errors.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Belvovan.IE.BrightPay.Data.Ros
{
  public class ReturnLookupResponse : IRosResponse
  {

    [JsonProperty( PropertyName = "employerReg" )]
    [JsonConverter( typeof( JsonEmptyOrWhiteSpaceToNullStringConverter ) )]
    public string EmployerRegistrationNumber { get; set; }

    [JsonProperty( PropertyName = "agentTAIN" )]
    [JsonConverter( typeof( JsonEmptyOrWhiteSpaceToNullStringConverter ) )]
    public string AgentTain { get; set; }

    [JsonProperty( PropertyName = "returnPeriod" )]
    public ReturnPeriod Period { get; set; }

    private DateTime _dateLastUpdated;

    [JsonProperty( PropertyName = "dateLastUpdated" )]
    public DateTime DateLastUpdated
    {
      get { return _dateLastUpdated; }
      // Stores the result of RosSubmission.DeconvertDateForEnvironment, so the value read back is
      // the adjusted date, the same treatment ReturnPeriod and PayrollRunDetails give their dates.
      set { _dateLastUpdated = RosSubmission.DeconvertDateForEnvironment( value ); }
    }

    [JsonProperty( PropertyName = "version" )]
    [JsonConverter( typeof( JsonEmptyOrWhiteSpaceToNullStringConverter ) )]
    public string Version { get; set; }

    [JsonProperty( PropertyName = "periodSummary" )]
    public ReturnTotals Totals { get; set; }

    /// <summary>
    /// Each run's own amounts sit in PayrollRunDetails, next to the period-level figures in Totals.
    /// </summary>
    [JsonProperty( PropertyName = "payrollRunDetails" )]
    public List<PayrollRunDetails> PayrollRuns { get; set; }

    [JsonProperty( PropertyName = "validationErrors" )]
    public List<RosError> ValidationErrors { get; set; }
  }
}
