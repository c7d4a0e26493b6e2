/*
 * Describes one payroll run in a returns reconciliation reply: its reference, run date,
 * multi-period flag and the tax on income, PRSI, USC and LPT amounts.
 */
using Newtonsoft.Json;
using System;

namespace Belvovan.IE.BrightPay.Data.Ros
{
  public class PayrollRunDetails
  {
    private DateTime _date;

    [JsonProperty( PropertyName = "payrollRunReference" )]
    [JsonConverter( typeof( JsonEmptyOrWhiteSpaceToNullStringConverter ) )]
    public string PayrollRunReference { get; set; }

    [JsonProperty( PropertyName = "runDate" )]
    public DateTime Date
    {
      get { return _date; }
      // Stores whatever RosSubmission.DeconvertDateForEnvironment returns, so runDate is adjusted
      // as it is read, the counterpart of the ConvertDateForEnvironment call ReturnLookup applies
      // to outgoing dates.
      set { _date = RosSubmission.DeconvertDateForEnvironment( value ); }
    }

    [JsonProperty( PropertyName = "multiPeriod" )]
    public bool IsMultiPeriod { get; set; }

    [JsonProperty( PropertyName = "taxOnIncome" )]
    public decimal TaxOnIncome { get; set; }

    [JsonProperty( PropertyName = "prsi" )]
    public decimal Prsi { get; set; }

    [JsonProperty( PropertyName = "usc" )]
    public decimal Usc { get; set; }

    [JsonProperty( PropertyName = "lpt" )]
    public decimal Lpt { get; set; }
  }
}
