/*
 * Requests the employer's RPNs for the payroll year through a path with no request body, and
 * applies a 200 reply to the entities context. ProcessResponse deserializes the reply, then works
 * inside a synchronous Send on the given SynchronizationContext. There it stamps the period's
 * lookup date, creates records for each returned RPN, deletes unchanged RPNs left without an
 * employee, rechecks the period's open payslips and saves. The period is optional: without one, no
 * lookup date is stamped, no payslips are rechecked, and the simulator's period end falls back to
 * the context's virtual current time.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Threading;
using Newtonsoft.Json;
using Belvovan.IE.Workings;

namespace Belvovan.IE.BrightPay.Data.Ros
{
    public class RpnLookup : IRosSubmissionSource
    {
        private readonly Entities _context;
        private readonly Period _period;
        /// <summary>
        /// Only matters in the simulator, where it requests generated test data even when employees
        /// exist.
        /// </summary>
        private readonly bool _isSimulatorGenerationEnabled;

        public RosStatus RosStatus { get; set; }

        public RpnLookupResponse RosResponse { get; set; }

        public RpnLookup(Entities context, Period period, bool isSimulatorGenerationEnabled = false)
        {
            _context = context;
            _period = period;
            _isSimulatorGenerationEnabled = isSimulatorGenerationEnabled;
        }

        string IRosSubmissionSource.GetPath()
        {
            var basePath = string.Format("/rpn/{0}/{1}", Uri.EscapeDataString(_context.Employer.EmployerRegistrationNumber), 
                Uri.EscapeDataString(RosSubmission.ConvertDateForEnvironment(Constants.StartOfPayrollCalendar).Year.ToString()));
            if (RosSubmission.Environment == RosEnvironment.Simulator)
            {
                // With no employees the simulator is asked for 5 employees and 20 RPNs, otherwise
                // for 1 and 1. '%24' is a percent-encoded '$' joining the two counts, e.g.
                // generateEmployees=5%2420.
                if (_isSimulatorGenerationEnabled || !_context.Employees.Any())
                {
                    var generateEmployees = !_context.Employees.Any() ? 5 : 1;
                    var totalRpns = !_context.Employees.Any() ? 20 : 1;
                    basePath += string.Format("{0}generateEmployees={1}%24{2}", (basePath.IndexOf('?') > -1 ? "&" : "?"), generateEmployees, totalRpns);
                }

                // When a generateEmployees query was appended first, the '?' is already present,
                // so this separator becomes '&'.
                basePath += string.Format("{0}periodEndDate={1:yyyy-MM-dd}", (basePath.IndexOf('?') > -1 ? "&" : "?"), _period?.EndDate ?? _context.GetVirtualCurrentDateTime());
            }

            return basePath;
        }

        string IRosSubmissionSource.GetContent()
        {
            // The lookup sends no request body.
            return null;
        }

        bool IRosSubmissionSource.ProcessResponse(SynchronizationContext syncContext, DateTime dateTimeSent, int statusCode, Dictionary<string, object> headers, string json)
        {
            if (statusCode != 200)
            {
                return false;
            }

            var isSuccess = true;
            RosResponse = JsonConvert.DeserializeObject<RpnLookupResponse>(json);

            syncContext.Send(s =>
            {
                if (RosResponse.ValidationErrors != null && RosResponse.ValidationErrors.Count > 0)
                {
                    isSuccess = false;
                    return;
                }

                RosStatus = RosStatus.Completed;

                var now = _context.GetVirtualCurrentDateTime();
                if (_period != null)
                {
                    // Stamped whenever the reply has no validation errors, even if it lists no
                    // RPNs.
                    _period.MostRecentRpnLookupDate = now;
                }

                if (RosResponse.Rpns != null && RosResponse.Rpns.Count > 0)
                {
                    foreach (var rpn in RosResponse.Rpns)
                    {
                        Rpn.CreateFromRosRpnResult(_context, rpn, dateTimeSent, now, headers);
                    }

                    // After the RPNs are created, tracked RPNs still Unchanged and without an
                    // employee are deleted. ToList copies the matches first, so deleting does not
                    // alter the sequence being enumerated.
                    foreach (var rpn in _context.Local<Rpn>().Where(e => e.Employee == null && e.EntityState == EntityState.Unchanged).ToList())
                    {
                        _context.DeleteObject(rpn);
                    }

                    if (_period != null)
                    {
                        foreach (var payslip in _period.Payslips.Where(e => e.IsOpen && !e.IsScheduled))
                        {
                            if (payslip.PrePayingPeriodNumber.HasValue || payslip.HasPrePaidPayslips())
                            {
                                // IMPORTANT: update ALL prepayments

                                foreach (var prePaidPayslip in (payslip.GetPrePayingPayslip() ?? payslip).GetThisAndPrePaidPayslips())
                                {
                                    // Each check receives that payslip's own IsOpen value, so
                                    // closed payslips in the group are checked with false.
                                    prePaidPayslip.CheckRpnRetrievedOrMatchedStatus(prePaidPayslip.IsOpen);
                                }
                            }
                            else
                            {
                                payslip.CheckRpnRetrievedOrMatchedStatus(payslip.IsOpen);
                            }
                        }
                    }

                    // This save happens only when the reply lists at least one RPN.
                    _context.SaveChanges();
                }
            }, null);

            return isSuccess;
        }

        bool IRosSubmissionSource.IsIgnoreValidationErrors(HttpStatusCode statusCode, List<RosError> validationErrors)
        {
            // Validation errors are never ignored.
            return false;
        }

        List<RosError> IRosSubmissionSource.GetValidationErrors()
        {
            return RosResponse?.ValidationErrors;
        }
    }
}
