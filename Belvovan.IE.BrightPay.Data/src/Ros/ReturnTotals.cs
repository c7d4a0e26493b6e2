/*
 * Holds the period-level tax on income, PRSI, USC and LPT amounts from a returns reconciliation
 * reply, each read as 0 if the JSON omits it.
 */
using Newtonsoft.Json;

namespace Belvovan.IE.BrightPay.Data.Ros
{
  public class ReturnTotals
  {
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
