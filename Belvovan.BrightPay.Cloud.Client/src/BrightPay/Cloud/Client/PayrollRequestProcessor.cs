/*
 * Pulls employee self-service requests for one cloud payroll, applies them to a local payroll
 * context, reports each outcome back to the server, and uploads the payroll when it has changed.
 * SetProperties must run first: it loads the application keys, stores the payroll info and builds
 * the cloud client that every other method dereferences. A host calls DownloadRequests, which
 * polls only once the stored poll period has passed and records the server's poll and upload
 * periods. The host then passes the returned items to ProcessRequests. ProcessRequests dispatches
 * each item by type to a handler, saves or raises an event, completes the request on the server,
 * and then checks whether an upload is due. Polling and upload timing are kept in the local status
 * store, keyed by the cloud payroll ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Common.Services;
using Belvovan.BrightPay.Cloud.Data;
using Belvovan.BrightPay.Cloud.Client.PayrollRequests;

namespace Belvovan.BrightPay.Cloud.Client
{
  /// <summary>
  /// An instance serves whichever payroll SetProperties last received; calling it again rebuilds
  /// the client for the new payroll.
  /// </summary>
  public class PayrollRequestProcessor
  {
    private CloudApplicationInfo cloudAppInfo;
    private CloudPayrollInfo cloudPayrollInfo;
    private IBrightPayCloudClient cloudClient;

    public string CloudPayrollID
    {
      get
      {
        // Returns an empty string rather than null until SetProperties has supplied payroll info.
        string sCloudPayrollID = string.Empty;
        if (this.cloudPayrollInfo != null)
          sCloudPayrollID = this.cloudPayrollInfo.CloudPayrollID;
        return sCloudPayrollID;
      }
    }

    /// <summary>
    /// When true, processed requests are handed to the request-processed event instead of being
    /// saved here with context.Save.
    /// </summary>
    private bool IsRunningInBrightPay = false;

    private IBrightPayCloudClient GetCloudClient()
    {
      // Reads both cloudAppInfo and cloudPayrollInfo, so it can only run after both fields are
      // set.
      CloudClientConfiguration config = new CloudClientConfiguration()
      {
        ApplicationName = "brightpay",
        ApplicationVersion = VersionConstants.BrightPayVersion,
        KeyID = cloudAppInfo.KeyName,
        KeySecret = cloudAppInfo.KeySecret,
        PayrollID = cloudPayrollInfo.CloudPayrollID
      };
      BrightPayCloudClient privClient = new BrightPayCloudClient();
      privClient.SetConfiguration(config);
      return privClient;
    }

    /// <summary>
    /// Call this to initialize the cloud client for a payroll
    /// </summary>
    public void SetProperties(CloudPayrollInfo cloudPayrollInfo, bool bIsRunningInBrightPay = false)
    {
      this.cloudAppInfo = CloudApplicationInfo.Load();
      this.cloudPayrollInfo = cloudPayrollInfo;
      this.IsRunningInBrightPay = bIsRunningInBrightPay;
      // Built last because GetCloudClient reads the two fields assigned just above; a null
      // cloudPayrollInfo makes it throw.
      this.cloudClient = GetCloudClient();
    }

    /// <summary>
    /// Call this method each time requests should be checked
    /// This method downloads requests once the poll period has elapsed and updates the polling settings for the local payroll
    /// </summary>
    public ClientGetPayrollRequestsOutput DownloadRequests(ClientGetPayrollRequestsInput input)
    {
      // Stays null if GetPayrollRequests throws, so a caller can receive null after a failed poll
      // even though the failure has been reported through HandleException.
      ClientGetPayrollRequestsOutput resultOutput = null;

      // No network call is made inside the poll period; the else branch returns an empty
      // successful result, so callers can treat "not yet" the same as "nothing to do".
      if (ReadyToCheckRequests())
      {
        try
        {
          Console.WriteLine("Polling requests for {0}", cloudPayrollInfo.Name);
          resultOutput = cloudClient.GetPayrollRequests(input);
          // The server's periods are stored only on success; a failed result or an exception
          // resets them to the defaults. In every case the poll time is stamped as now, so the
          // next attempt waits a full period.
          if (resultOutput.Result == CloudResult.Success)
          {
            // stamp client database with settings
            StampPollingEvent(resultOutput.PollPeriodSeconds, resultOutput.UploadPeriodMinutes);
          }
          else
          {
            StampPollingEvent(PayrollRequestConstants.DefaultPollPeriod, PayrollRequestConstants.DefaultUploadPeriod);
          }
        }
        catch(Exception ex)
        {
          HandleException(ex, "Error Downloading payroll requests for payroll {0}", cloudPayrollInfo.Name);
          StampPollingEvent(PayrollRequestConstants.DefaultPollPeriod, PayrollRequestConstants.DefaultUploadPeriod);
        }
      }
      else
      {
        resultOutput = new ClientGetPayrollRequestsOutput();
        resultOutput.Result = CloudResult.Success; 
        resultOutput.Requests = new List<ClientPayrollRequestItem>();
      }

      return resultOutput;
    }

    /// <summary>
    /// Call this method data is downloaded and  you want to process the requests
    /// </summary>
    public void ProcessRequests(List<ClientPayrollRequestItem> requests, IContext context)
    {
      // A failure that escapes ProcessRequest, such as CompletePayrollRequest throwing, skips the
      // remaining items in this batch but does not prevent the upload check below.
      try
      {
        if (requests.Count > 0)
        {
          Console.WriteLine("Processing requests for {0}", cloudPayrollInfo.Name);
          foreach (ClientPayrollRequestItem request in requests)
            ProcessRequest(request, context);
        }
      }
      catch (Exception ex)
      {
        HandleException(ex, "Error processing payroll requests for payroll {0}", cloudPayrollInfo.Name);
      }

      // upload payroll database file
      if (ReadyToUpload())
      {
        try
        {
          UploadDatabase(context);
        }
        catch(Exception ex)
        {
          HandleException(ex, "Error uploading payroll database file for {0}", cloudPayrollInfo.Name);
        }
      }
    }

    private void ProcessRequest(ClientPayrollRequestItem request, IContext context)
    {
      ClientCompletePayrollRequestInput completionInputData = null;
      try
      {
        Console.WriteLine("Processing \"{0}\" request for payroll \"{1}\".", request.Type, cloudPayrollInfo.Name);
        // If going to implement extra request types then add more cases to this switch statement
        switch (request.Type)
        {
          case PayrollRequestTypeEnum.EmployeeEditDetails:
            completionInputData = ProcessUpdateDetailsRequest(context, request);
            break;
          case PayrollRequestTypeEnum.EmployeeLeaveRequest:
            completionInputData = ProcessLeaveRequest(context, request);
            break;
          case PayrollRequestTypeEnum.EmployeeResetPassword:
            completionInputData = ProcessResetPasswordRequest(context, request);
            break;
        }

        // The save or event happens before the server is told the request is complete; an
        // exception from Save is caught below and turns the outcome into CompleteWithError.
        if (IsRunningInBrightPay == false)
          context.Save();
        else
        {
          // A failure in the event handler is only reported; it does not change the completion
          // result the handler already chose.
          try
          {
            CloudService.RaiseRequestProcessedEvent(this, new PayrollRequestProcessedEventArgs(){Request = request, Context = context});
          }
          catch (Exception ex)
          {
            this.HandleException(ex, "Error calling RaiseRequestProcessedEvent callback for payroll request {0}", request.RequestID);
          }
        }
      }
      catch (Exception ex)
      {
        // Replaces whatever the handler returned, including a Complete result, with
        // CompleteWithError carrying the message, type and stack trace of the exception and its
        // inner exceptions.
        completionInputData = GetCompletionInputForException(ex, request.RequestID);
      }
      // Reached on both the success and the failure path, so each processed item gets a completion
      // call; if this call throws, the exception escapes to ProcessRequests.
      cloudClient.CompletePayrollRequest(completionInputData);
    }

    private ClientCompletePayrollRequestInput ProcessResetPasswordRequest(IContext context, ClientPayrollRequestItem request)
    {
      ClientCompletePayrollRequestInput completeInput = new ClientCompletePayrollRequestInput()
      {
        RequestID = request.RequestID
      };
      IEmployee employee = GetEmployee(context, request.EmployeeID);
      if (employee == null)
        return EmployeeNotFound(request);
      // The request data is stored as the employee's document password without any parsing.
      employee.DocumentPassword = request.Data;
      completeInput.Status = PayrollRequestStatus.Complete;
      return completeInput;
    }

    private ClientCompletePayrollRequestInput ProcessLeaveRequest(IContext context, ClientPayrollRequestItem request)
    {
      ClientCompletePayrollRequestInput completeInput = null;
      // Status starts as CompleteWithError and only becomes Complete after every item has been
      // applied; any exception leaves this method and is converted in ProcessRequest.
      completeInput = new ClientCompletePayrollRequestInput()
      {
        RequestID = request.RequestID,
        Status = PayrollRequestStatus.CompleteWithError,
        CompletionData = string.Empty,
      };

      // If deserialising the XML payload throws, ProcessRequest turns the exception into a
      // CompleteWithError completion.
      LeaveRequestData requestData = XmlService.ObjectFromXml<LeaveRequestData>(request.Data);
      IEmployee employee = GetEmployee(context, request.EmployeeID);
      if (employee == null)
        return EmployeeNotFound(request);

      foreach (LeaveRequestItem daydata in requestData.Items)
      {
        // Only the date part of each item is used, so a time of day in the payload cannot select a
        // different day.
        IDay day = employee.GetDay(daydata.Date.Date);
        // All three leave flags are cleared before the type is applied, so each day ends with at
        // most one flag set; "cancel-leave", or any unrecognised type, leaves the day with none.
        day.IsUnpaidLeave = false;
        day.IsHolidayLeave = false;
        day.IsSick = false;
        // Any duration other than "full-day" counts as half a day: "half-day-am" gives 0.5, and so
        // does an unexpected value such as an empty string.
        day.NumberOfDays = daydata.Duration == "full-day" ? 1.0M : 0.5M;
        // Existing notes are kept and separated by a blank line, so notes "Dentist" become
        // "Dentist", a blank line, then the request detail, followed by any half-day and comment
        // lines.
        if (string.IsNullOrWhiteSpace(day.Notes) == false)
          day.Notes += "\n\n";
        day.Notes += requestData.RequestDetail + "\n";
        if (daydata.Duration == "half-day-am")
        {
          day.Notes += "\nHalf day AM";
        }
        if (daydata.Duration == "half-day-pm")
        {
          day.Notes += "\nHalf day PM";
        }
        // Comments are appended to every day in the request, not once per request.
        if (string.IsNullOrWhiteSpace(requestData.Comments) == false)
        {
          day.Notes += "\n";
          day.Notes += requestData.Comments;
        }
        switch (daydata.Type)
        {
          case "annual-leave":
            day.IsHolidayLeave = true;
            break;
          case "unpaid-leave":
            day.IsUnpaidLeave = true;
            break;
          case "sick-leave":
            day.IsSick = true;
            break;
          case "cancel-leave":
            break;
        }
      }

      completeInput.Status = PayrollRequestStatus.Complete;

      return completeInput;
    }

    private ClientCompletePayrollRequestInput ProcessUpdateDetailsRequest(IContext context, ClientPayrollRequestItem request)
    {
      ClientCompletePayrollRequestInput completeInput = null;
      // Status starts as CompleteWithError and is set to Complete only after all modified fields
      // have been applied.
      completeInput = new ClientCompletePayrollRequestInput()
      {
        RequestID = request.RequestID,
        Status = PayrollRequestStatus.CompleteWithError,
        CompletionData = string.Empty
      };

      EditDetailsData detailsData = XmlService.ObjectFromXml<EditDetailsData>(request.Data);
      IEmployee employee = GetEmployee(context, request.EmployeeID);
      if (employee == null)
        return this.EmployeeNotFound(request);

      // Each field is written only when its Modified flag is set, so unmodified fields keep their
      // local values even if the payload carries a value for them.
      if (detailsData.Address1.Modified) employee.AddressLine1 = detailsData.Address1.Value;
      if (detailsData.Address2.Modified) employee.AddressLine2 = detailsData.Address2.Value;
      if (detailsData.Address3.Modified) employee.AddressLine3 = detailsData.Address3.Value;
      if (detailsData.Address4.Modified) employee.AddressLine4 = detailsData.Address4.Value;
      if (detailsData.PostCode.Modified) employee.PostCode = detailsData.PostCode.Value;
      // Country is stored as an integer. A value that is not a number makes Convert.ToInt32 throw
      // after the earlier address fields have already been written to the employee, and
      // ProcessRequest reports the exception as CompleteWithError.
      if (detailsData.Country.Modified) employee.Country = Convert.ToInt32(detailsData.Country.Value);
      if (detailsData.Nationality.Modified) employee.Nationality = detailsData.Nationality.Value;
      if (detailsData.PassportNumber.Modified) employee.PassportNumber = detailsData.PassportNumber.Value;
      // If any one of the six emergency fields is modified, all six values are passed together, so
      // the unmodified ones are written with whatever the payload holds for them.
      if (detailsData.EmergencyAdditionalInformation.Modified || detailsData.EmergencyAddress.Modified || 
          detailsData.EmergencyMobile.Modified || detailsData.EmergencyName.Modified || detailsData.EmergencyPhone.Modified || 
          detailsData.EmergencyRelationship.Modified)
      {
        employee.UpdateEmergencyContact(detailsData.EmergencyName.Value, detailsData.EmergencyRelationship.Value, detailsData.EmergencyPhone.Value, detailsData.EmergencyMobile.Value, detailsData.EmergencyAddress.Value, detailsData.EmergencyAdditionalInformation.Value);
      }
      if (detailsData.EmailAddress.Modified)
      {
        employee.UpdateEmailAddress(detailsData.EmailAddress.Value);
      }
      if (detailsData.Phone.Modified)
      {
        employee.UpdatePhoneNumber(detailsData.Phone.Value);
      }
      if (detailsData.Mobile.Modified)
      {
        employee.UpdateMobileNumber(detailsData.Mobile.Value);
      }
      completeInput.Status = PayrollRequestStatus.Complete;
      return completeInput;
    }

    private string GetExceptionString(Exception ex)
    {
      StringBuilder s = new StringBuilder();
      // The output is a header line and a blank line, then a block of details for each exception
      // in the chain.
      s.AppendLine("An exception occurred when attempting to process the payroll request:").AppendLine();
      PopulateExceptionDetails(ex, s);

      return s.ToString();
    }

    /// <summary>
    /// Recurses through InnerException, so a chain of three nested exceptions yields three blocks
    /// of message, type name and stack trace, outermost first.
    /// </summary>
    private static void PopulateExceptionDetails(Exception ex, StringBuilder sb)
    {
      sb.AppendLine(ex.Message).AppendLine();
      sb.AppendLine(ex.GetType().ToString()).AppendLine();
      sb.AppendLine(ex.StackTrace).AppendLine();
      if (ex.InnerException != null)
      {
        PopulateExceptionDetails(ex.InnerException, sb);
      }
    }

    private ClientCompletePayrollRequestInput GetCompletionInputForException(Exception ex, string sRequestID)
    {
      return new ClientCompletePayrollRequestInput()
      {
        Status = PayrollRequestStatus.CompleteWithError,
        CompletionData = GetExceptionString(ex),
        RequestID = sRequestID
      };
    }

    /// <summary>
    /// Helper method to try to raise an exception event
    /// </summary>
    private void HandleException(Exception ex, string _sMessage, params object[] values)
    {
      // If formatting fails, for example a template using {1} with only one value, the unformatted
      // template is sent. Any exception from raising the event is swallowed, so reporting never
      // throws into the catch blocks that call this.
      try
      {
        string sMessage = _sMessage;
        try { if (values != null) sMessage = string.Format(_sMessage, values); } catch { }
        CloudService.RaiseCloudClientExceptionEvent(this, ex, sMessage, null);
      }
      catch { }
    }

    /// <summary>
    /// Helper method returns an employee from a guid
    /// </summary>
    private IEmployee GetEmployee(IContext context, string sEmployeeGuid)
    {
      // Matches the Guid string exactly and returns the first match, or null when none matches;
      // the handlers turn null into an "Employee not found" completion.
      return context.Employees.Where(e => e.Guid == sEmployeeGuid).FirstOrDefault();
    }

    /// <summary>
    /// Helper method to return a "EmployeeNotFound" error 
    /// </summary>
    private ClientCompletePayrollRequestInput EmployeeNotFound(ClientPayrollRequestItem request)
    {
      return new ClientCompletePayrollRequestInput()
      {
        CompletionData = "Employee not found",
        RequestID = request.RequestID,
        Status = PayrollRequestStatus.CompleteWithError
      };
    }

    private void StampPollingEvent(int iPollPeriod, int iUploadPeriod)
    {
      // Reads the status row, which is created with defaults if absent, overwrites both periods
      // and the poll time, and writes it back through a separate database context.
      PayrollStatus status = CloudDBContext.GetPayrollStatus(cloudPayrollInfo.CloudPayrollID);
      status.PollPeriodSeconds = iPollPeriod;
      status.UploadPeriodMinutes = iUploadPeriod;
      status.LastPollTimestamp = DateTimeService.CurrentTimeUTC;
      CloudDBContext.UpatePayrollStatus(status);
    }

    private bool ReadyToCheckRequests()
    {
      // Polls only when strictly more seconds than PollPeriodSeconds have passed: with 300, a poll
      // exactly 300 seconds ago returns false and one 301 seconds ago returns true.
      PayrollStatus status = CloudDBContext.GetPayrollStatus(cloudPayrollInfo.CloudPayrollID);
      TimeSpan lastPollSpan = DateTimeService.TimeSince(status.LastPollTimestampUTC);
      if (lastPollSpan.TotalSeconds > status.PollPeriodSeconds)
        return true;
      return false;
    }

    private bool ReadyToUpload()
    {
      PayrollStatus status = CloudDBContext.GetPayrollStatus(cloudPayrollInfo.CloudPayrollID);
      // An upload needs both a file newer than the last uploaded file timestamp and more than
      // UploadPeriodMinutes since that timestamp. With 15 minutes, a file changed after an upload
      // made 10 minutes ago waits until 15 minutes have passed.
      DateTime fileDate = FileService.GetLastModifiedUtc(cloudPayrollInfo.DbPath);
      DateTime statusDate = status.LastUploadFileTimestamp;
      if (fileDate > statusDate)
      {
        TimeSpan lastUploadSpan = DateTimeService.TimeSince(statusDate);
        if (lastUploadSpan.TotalMinutes > status.UploadPeriodMinutes)
        {
          return true;
        }
      }
      return false;
    }

    private void UploadDatabase(IContext context)
    {
      // Sends the cloud payroll ID and the in-memory payroll context, not the database path that
      // ReadyToUpload checked.
      SavePayrollToCloudInput input = new SavePayrollToCloudInput()
      {
        CloudPayrollID = this.CloudPayrollID,
        Context = context
      };
      CloudService.SavePayrollToCloud(input);
    }
  }
}
