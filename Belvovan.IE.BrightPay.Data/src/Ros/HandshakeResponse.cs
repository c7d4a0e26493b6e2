/*
 * Deserialization target for a handshake reply: a connection status string and the
 * validationErrors list that Handshake checks to decide success.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Belvovan.IE.BrightPay.Data.Ros
{
  public class HandshakeResponse : IRosResponse
  {
    [JsonProperty( PropertyName = "connectionStatus" )]
    [JsonConverter( typeof( JsonEmptyOrWhiteSpaceToNullStringConverter ) )]
    public string ConnectionStatus { get; set; }

    [JsonProperty( PropertyName = "validationErrors" )]
    public List<RosError> ValidationErrors { get; set; }
  }
}
