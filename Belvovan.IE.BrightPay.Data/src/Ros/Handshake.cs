/*
 * Performs the handshake call as an IRosSubmissionSource: the path carries the escaped employer
 * registration number, no body is sent, and a 200 reply is deserialized into HandshakeResponse.
 * Success is decided inside the supplied synchronization context, where RosStatus becomes
 * Completed only if the reply has no validation errors.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;

namespace Belvovan.IE.BrightPay.Data.Ros
{
  public class Handshake : IRosSubmissionSource
  {
    private readonly String _employerRegistrationNumber;

    public RosStatus RosStatus { get; set; }

    public HandshakeResponse RosResponse { get; set; }

    public Handshake( String employerRegistrationNumber )
    {
      _employerRegistrationNumber = employerRegistrationNumber;
    }

    String IRosSubmissionSource.GetPath()
    {
      return "/handshake/?employerRegistrationNumber=" + Uri.EscapeDataString( _employerRegistrationNumber );
    }

    String IRosSubmissionSource.GetContent()
    {
      return null;
    }

    bool IRosSubmissionSource.ProcessResponse( SynchronizationContext syncContext, DateTime dateTimeSent, int statusCode, Dictionary<String, Object> headers, String json )
    {
      // A non-200 status returns false before deserializing, so RosResponse keeps its earlier
      // value.
      if ( statusCode != 200 )
      {
        return false;
      }

      var isSuccess = true;

      RosResponse = JsonConvert.DeserializeObject<HandshakeResponse>( json );
      // Send runs the delegate synchronously on the given context, so RosStatus changes there and
      // isSuccess is settled before it is returned.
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

    /// <summary>
    /// No validation error counts as ignorable for this call.
    /// </summary>
    bool IRosSubmissionSource.IsIgnoreValidationErrors( HttpStatusCode statusCode, List<RosError> validationErrors )
    {
      return false;
    }

    List<RosError> IRosSubmissionSource.GetValidationErrors()
    {
      return RosResponse?.ValidationErrors;
    }
  }
}
