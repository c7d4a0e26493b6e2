/*
 * Holds an employee's first and family names, and routes every assignment, JSON deserialization
 * included, through StringUtilities.ToNameCase.
 */
using Newtonsoft.Json;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data.Ros
{
  public class EmployeeNameResult
  {
    private string _name;

    [JsonProperty( PropertyName = "firstName" )]
    [JsonConverter( typeof( JsonEmptyOrWhiteSpaceToNullStringConverter ) )]
    public string Name
    {
      get { return _name; }
      // The getter returns the ToNameCase result, not the text that was assigned, and the same
      // holds for Surname below.
      set { _name = StringUtilities.ToNameCase( value ); }
    }

    private string _surname;

    [JsonProperty( PropertyName = "familyName" )]
    [JsonConverter( typeof( JsonEmptyOrWhiteSpaceToNullStringConverter ) )]
    public string Surname
    {
      get { return _surname; }
      set { _surname = StringUtilities.ToNameCase( value ); }
    }
  }
}
