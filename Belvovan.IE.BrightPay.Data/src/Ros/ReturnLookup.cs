/*
 * Performs a returns reconciliation lookup for one period as an IRosSubmissionSource: the path is
 * built from the context's employer registration number and the two dates, no body is sent, and a
 * 200 reply is deserialized into ReturnLookupResponse. As in Handshake, success and
 * RosStatus.Completed are decided inside the supplied synchronization context, and two specific
 * leading error codes are reported as ignorable.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace Belvovan.IE.BrightPay.Data.Ros
{
  public class ReturnLookup : IRosSubmissionSource
  {
    private readonly Entities _context;
    private readonly DateTime _startDate;
    private readonly DateTime _endDate;

    public RosStatus RosStatus { get; set; }

    public ReturnLookupResponse RosResponse { get; set; }

    public ReturnLookup( Entities context, DateTime startDate, DateTime endDate )
    {
      _context = context;
      _startDate = startDate;
      _endDate = endDate;
    }

    string IRosSubmissionSource.GetPath()
    {
      // Both dates pass through RosSubmission.ConvertDateForEnvironment before yyyy-MM-dd
      // formatting, and the registration number is escaped because it forms a path segment.
      return String.Format( "/returns_reconciliation/{0}/?periodStartDate={1:yyyy-MM-dd}&periodEndDate={2:yyyy-MM-dd}",
        Uri.EscapeDataString( _context.Employer.EmployerRegistrationNumber ),
        RosSubmission.ConvertDateForEnvironment( _startDate ),
        RosSubmission.ConvertDateForEnvironment( _endDate )
      );
    }

    String IRosSubmissionSource.GetContent()
    {
      return null;
    }

    bool IRosSubmissionSource.ProcessResponse( SynchronizationContext syncContext, DateTime dateTimeSent, int statusCode, Dictionary<String, Object> headers, String json )
    {
      if ( statusCode != 200 )
      {
        return false;
      }

      var isSuccess = true;

      RosResponse = JsonConvert.DeserializeObject<ReturnLookupResponse>( json );
      // Send blocks until the delegate finishes, so isSuccess reflects the validation check by the
      // time it is returned.
      syncContext.Send( s =>
      {
        if ( RosResponse.ValidationErrors != null && RosResponse.ValidationErrors.Count > 0 )
        {
          isSuccess = false;
          return;
        }

        RosStatus = RosStatus.Completed;
      }, null );

      return isSuccess;
    }

    bool IRosSubmissionSource.IsIgnoreValidationErrors( HttpStatusCode statusCode, List<RosError> validationErrors )
    {
      // Only the first error is inspected: [3015, 1000] is ignorable, [1000, 3007] is not, and an
      // empty list is not.
      return validationErrors.Count > 0 && ( validationErrors[0].Code == "3007" || validationErrors[0].Code == "3015" );
    }

    List<RosError> IRosSubmissionSource.GetValidationErrors()
    {
      return RosResponse?.ValidationErrors;
    }
  }
}
