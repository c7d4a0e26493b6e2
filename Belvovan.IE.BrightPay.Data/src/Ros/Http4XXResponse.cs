/*
 * Response shape that carries only the validationErrors list under the shared IRosResponse
 * interface.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Belvovan.IE.BrightPay.Data.Ros
{
  public class Http4XXResponse : IRosResponse
  {
    [JsonProperty( PropertyName = "validationErrors" )]
    public List<RosError> ValidationErrors { get; set; }
  }
}
