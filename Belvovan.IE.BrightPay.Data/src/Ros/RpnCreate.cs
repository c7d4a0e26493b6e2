/*
 * Builds a JSON request listing new employees, gives its path and body to the submission runner
 * through IRosSubmissionSource, and turns a successful reply into RPN records. Populate must run
 * before the content is read, because GetContent only returns the JSON that Populate stored.
 * ProcessResponse parses the reply on the calling thread, then does all entity work inside a
 * synchronous Send on the given SynchronizationContext. There it creates RPN and no-RPN records,
 * saves, rechecks the RPN status of the period's open payslips and saves again. The period passed
 * to the constructor supplies the entities context, the employer and the dates used throughout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Belvovan.Utilities;
using Belvovan.IE.Workings;

namespace Belvovan.IE.BrightPay.Data.Ros
{
    public class RpnCreate : IRosSubmissionSource
    {
        private readonly Period _period;

        /// <summary>
        /// Filled by Populate and returned unchanged as the request body; null until Populate has
        /// completed.
        /// </summary>
        public string RequestJson { get; set; }

        /// <summary>
        /// Set to Completed only when a 200 reply carries no validation errors; otherwise left as
        /// it was.
        /// </summary>
        public RosStatus RosStatus { get; set; }

        /// <summary>
        /// Holds the last deserialized 200 reply; while it is null, GetValidationErrors returns
        /// null.
        /// </summary>
        public RpnCreateResponse RosResponse { get; set; }

        public RpnCreate(Period period)
        {
            _period = period;
        }

        public async Task Populate(List<Employee> employees, RosSubmission submission = null)
        {
            // The optional submission only mirrors progress: Populating while the JSON is written,
            // Idle afterwards.
            if (submission != null)
            {
                submission.Status = RosSubmissionStatus.Populating;
            }

            // The date format makes employmentStartDate serialize as a date with no time part.
            using (var sw = new StringWriter())
            using (var jw = new JsonTextWriter(sw) { DateFormatString = "yyyy-MM-dd" })
            {
                await jw.WriteStartObjectAsync();

                // Format "N" gives 32 hex digits with no hyphens, and every call produces a fresh
                // request id.
                await jw.WritePropertyNameAndValueAsync("requestId", Guid.NewGuid().ToString("N"));

                await jw.WriteStartArrayAsync("newEmployeeDetails");

                foreach (var employee in employees)
                {
                    await jw.WriteStartObjectAsync();

                    // Each employee entry always gets employeeID and name objects, but null or
                    // empty values are left out, so either object can end up empty.
                    await jw.WriteStartObjectAsync("employeeID");
                    if (!string.IsNullOrEmpty(employee.PpsNumber))
                    {
                        await jw.WritePropertyNameAndValueAsync("employeePpsn", employee.PpsNumber);
                    }
                    if (!string.IsNullOrEmpty(employee.EmploymentId))
                    {
                        await jw.WritePropertyNameAndValueAsync("employmentID", employee.EmploymentId);
                    }
                    await jw.WriteEndObjectAsync();

                    await jw.WriteStartObjectAsync("name");
                    if (!string.IsNullOrEmpty(employee.Name))
                    {
                        await jw.WritePropertyNameAndValueAsync("firstName", employee.Name);
                    }
                    if (!string.IsNullOrEmpty(employee.Surname))
                    {
                        await jw.WritePropertyNameAndValueAsync("familyName", employee.Surname);
                    }
                    await jw.WriteEndObjectAsync();

                    // Without a start date the property is omitted rather than written as null.
                    if (employee.StartDate.HasValue)
                    {
                        await jw.WritePropertyNameAndValueAsync("employmentStartDate", employee.StartDate.Value);
                    }

                    await jw.WriteEndObjectAsync();
                }

                await jw.WriteEndArrayAsync();

                await jw.WriteEndObjectAsync();

                RequestJson = sw.ToString();
            }

            if (submission != null)
            {
                submission.Status = RosSubmissionStatus.Idle;
            }
        }
        
        string IRosSubmissionSource.GetPath()
        {
            var basePath = string.Format("/rpn/{0}/{1}", Uri.EscapeDataString(_period.Context.Employer.EmployerRegistrationNumber),
                Uri.EscapeDataString(RosSubmission.ConvertDateForEnvironment(Constants.StartOfPayrollCalendar).Year.ToString()));
            // Only the simulator gets a periodEndDate query; the separator is '&' if the path
            // already holds a '?', else '?'.
            if (RosSubmission.Environment == RosEnvironment.Simulator && _period != null)
            {
                basePath += string.Format("{0}periodEndDate={1:yyyy-MM-dd}", (basePath.IndexOf('?') > -1 ? "&" : "?"), _period.EndDate);
            }

            return basePath;
        }

        string IRosSubmissionSource.GetContent()
        {
            return RequestJson;
        }

        bool IRosSubmissionSource.ProcessResponse(SynchronizationContext syncContext, DateTime dateTimeSent, int statusCode, Dictionary<string, object> headers, string json)
        {
            // Any status other than 200 fails at once and leaves RosResponse and RosStatus
            // untouched.
            if (statusCode != 200)
            {
                return false;
            }

            var isSuccess = true;
            RosResponse = JsonConvert.DeserializeObject<RpnCreateResponse>(json);

            // Send runs the callback synchronously, so isSuccess is final by the time it is
            // returned, and all entity work happens on the context's thread.
            syncContext.Send(s =>
            {
                // Validation errors end the callback before any record is created and leave
                // RosStatus unchanged.
                if (RosResponse.ValidationErrors != null && RosResponse.ValidationErrors.Count > 0)
                {
                    isSuccess = false;
                    return;
                }

                RosStatus = RosStatus.Completed;

                var now = _period.Context.GetVirtualCurrentDateTime();
                // Nothing is written or saved when both lists are null or empty.
                if (RosResponse.Rpns != null && RosResponse.Rpns.Count > 0 || RosResponse.NoRpns != null && RosResponse.NoRpns.Count > 0)
                {
                    if (RosResponse.Rpns != null && RosResponse.Rpns.Count > 0)
                    {
                        foreach (var rpn in RosResponse.Rpns)
                        {
                            Rpn.CreateFromRosRpnResult(_period.Context, rpn, dateTimeSent, now, headers);
                        }
                    }
                   
                    if (RosResponse.NoRpns != null && RosResponse.NoRpns.Count > 0)
                    {
                        foreach (var noRpn in RosResponse.NoRpns)
                        {
                          Rpn.CreateNoRpn(_period.Context, noRpn, _period.StartDate, dateTimeSent, now, headers);  
                        }
                    }

                    // This first save stores the new RPN records before the payslip checks run.
                    _period.Context.SaveChanges();

                    foreach (var payslip in _period.Payslips.Where(e => e.IsOpen && !e.IsScheduled))
                    {
                        // For a payslip in a prepayment group, the loop starts from
                        // GetPrePayingPayslip, or from the payslip itself when that returns null,
                        // and checks every payslip GetThisAndPrePaidPayslips yields.
                        if (payslip.PrePayingPeriodNumber.HasValue || payslip.HasPrePaidPayslips())
                        {
                            // IMPORTANT: update ALL prepayments

                            foreach (var prePaidPayslip in (payslip.GetPrePayingPayslip() ?? payslip).GetThisAndPrePaidPayslips())
                            {
                                prePaidPayslip.CheckRpnRetrievedOrMatchedStatus();
                            }
                        }
                        else
                        {
                            payslip.CheckRpnRetrievedOrMatchedStatus();
                        }
                    }

                    // The second save stores the status changes made by the payslip checks.
                    _period.Context.SaveChanges();
                }
            }, null);

            return isSuccess;
        }

        /// <summary>
        /// Validation errors are never ignored, whatever the HTTP status.
        /// </summary>
        bool IRosSubmissionSource.IsIgnoreValidationErrors(HttpStatusCode statusCode, List<RosError> validationErrors)
        {
            return false;
        }

        List<RosError> IRosSubmissionSource.GetValidationErrors()
        {
            return RosResponse?.ValidationErrors;
        }
    }
}
