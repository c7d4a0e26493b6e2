/*
 * Maps an address block from JSON onto typed properties with Newtonsoft.Json, sending the county,
 * Eircode, country code and each nested address line through
 * JsonEmptyOrWhiteSpaceToNullStringConverter.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Belvovan.IE.BrightPay.Data.Ros
{
  public class EmployeeAddressResult
  {
    [JsonProperty( PropertyName = "addressLines" )]
    public List<AddressLineResult> Lines { get; set; }

    [JsonProperty( PropertyName = "county" )]
    [JsonConverter( typeof( JsonEmptyOrWhiteSpaceToNullStringConverter ) )]
    public string County { get; set; }

    [JsonProperty( PropertyName = "eircode" )]
    [JsonConverter( typeof( JsonEmptyOrWhiteSpaceToNullStringConverter ) )]
    public string Eircode { get; set; }

    [JsonProperty( PropertyName = "countryCode" )]
    [JsonConverter( typeof( JsonEmptyOrWhiteSpaceToNullStringConverter ) )]
    public string CountryCode { get; set; }

    /// <summary>
    /// Wraps one line in an object keyed addressLine, so the addressLines array holds objects
    /// rather than bare strings.
    /// </summary>
    public class AddressLineResult
    {
      [JsonProperty( PropertyName = "addressLine" )]
      [JsonConverter( typeof( JsonEmptyOrWhiteSpaceToNullStringConverter ) )]
      public string Value { get; set; }
    }
  }
}
