/*
 * Deserialization target for a PSR acknowledgement: status and ID strings through
 * JsonEmptyOrWhiteSpaceToNullStringConverter, plus the validationErrors list shared with the other
 * IRosResponse types.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Belvovan.IE.BrightPay.Data.Ros
{
  public class PsrAcknowledgement : IRosResponse
  {
    [JsonProperty( PropertyName = "acknowledgementStatus" )]
    [JsonConverter( typeof( JsonEmptyOrWhiteSpaceToNullStringConverter ) )]
    public string AcknowledgementStatus { get; set; }

    [JsonProperty( PropertyName = "acknowledgementID" )]
    [JsonConverter( typeof( JsonEmptyOrWhiteSpaceToNullStringConverter ) )]
    public string AcknowledgementId { get; set; }

    [JsonProperty( PropertyName = "validationErrors" )]
    public List<RosError> ValidationErrors { get; set; }
  }
}
