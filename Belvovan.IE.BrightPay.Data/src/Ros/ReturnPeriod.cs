/*
 * Holds the start and end dates of a return period, each setter storing
 * RosSubmission.DeconvertDateForEnvironment of the assigned value rather than the raw JSON date.
 */
using Newtonsoft.Json;
using System;

namespace Belvovan.IE.BrightPay.Data.Ros
{
  public class ReturnPeriod
  {
    private DateTime _startDate;
    private DateTime _endDate;

    [JsonProperty( PropertyName = "periodStartDate" )]
    public DateTime StartDate
    {
      get { return _startDate; }
      set { _startDate = RosSubmission.DeconvertDateForEnvironment( value ); }
    }


    [JsonProperty( PropertyName = "periodEndDate" )]
    public DateTime EndDate
    {
      get { return _endDate; }
      set { _endDate = RosSubmission.DeconvertDateForEnvironment( value ); }
    }
  }
}
