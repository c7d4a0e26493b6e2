using Newtonsoft.Json;

namespace Belvovan.IE.BrightPay.Data.Ros
{
  /// <summary>
  /// A validation error or warning returned by the Revenue PAYE service: its code, description and the
  /// location in the payload or URL it refers to.
  /// </summary>
  public class RosError
  {
    [JsonProperty( PropertyName = "code" )]
    public string Code { get; set; }

    [JsonProperty( PropertyName = "description" )]
    public string Description { get; set; }

    [JsonProperty( PropertyName = "path" )]
    public string Path { get; set; }
  }
}
