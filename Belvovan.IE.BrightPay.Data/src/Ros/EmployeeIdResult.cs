/*
 * Holds an employee's PPSN and employment ID as read from or written to JSON, with one
 * environment-dependent rule applied to the employment ID.
 */
using Newtonsoft.Json;
using System;

namespace Belvovan.IE.BrightPay.Data.Ros
{
  public class EmployeeIdResult
  {
    [JsonProperty( PropertyName = "employeePpsn" )]
    [JsonConverter( typeof( JsonEmptyOrWhiteSpaceToNullStringConverter ) )]
    public string PpsNumber { get; set; }

    private string _employmentId;

    [JsonProperty( PropertyName = "employmentID" )]
    [JsonConverter( typeof( JsonEmptyOrWhiteSpaceToNullStringConverter ) )]
    public string EmploymentId
    {
      get { return _employmentId; }
      // Reads RosSubmission.Environment at the moment of assignment: under Pit or PitPreviousYear
      // an exact "0" is stored as null, while "00", or "0" under any other environment, is kept as
      // given.
      set { _employmentId = ( RosSubmission.Environment == RosEnvironment.Pit || RosSubmission.Environment == RosEnvironment.PitPreviousYear ) && String.Equals( value, "0", StringComparison.Ordinal ) ? null : value; }
    }
  }
}
