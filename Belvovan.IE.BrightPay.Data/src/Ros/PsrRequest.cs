/*
 * Top-level PSR request body: the payslips to send and the line item IDs to delete.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Belvovan.IE.BrightPay.Data.Ros
{
  public class PsrRequest
  {
    [JsonProperty( PropertyName = "payslips" )]
    public List<PsrPayslipRequest> Payslips { get; set; }

    [JsonProperty( PropertyName = "lineItemIDsToDelete" )]
    public List<PsrLineItemIdToDelete> LineItemIdsToDelete { get; set; }

    /// <summary>
    /// Wraps each ID in an object keyed lineItem, so lineItemIDsToDelete serializes as an array of
    /// objects.
    /// </summary>
    public class PsrLineItemIdToDelete
    {
      [JsonProperty( PropertyName = "lineItem" )]
      public string Value { get; set; }
    }
  }
}
