using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Belvovan.IE.BrightPay.Data.Ros;
using Belvovan.Utilities;

namespace Belvovan.IE.BrightPay.Data
{
    public partial class Psr : EntityObject, IRosSubmissionSource, IOnSaving
    {
        private static readonly Random Random = new Random();

        /// <summary>
        /// Any status other than 200 is reported as failure without touching the entity; the body
        /// is only parsed on 200.
        /// </summary>
        bool IRosSubmissionSource.ProcessResponse(SynchronizationContext syncContext, DateTime dateTimeSent, int statusCode, Dictionary<string, object> headers, string json)
        {
            if (statusCode != (int) HttpStatusCode.OK)
                return false;
            var isSuccess = true;
            // All entity changes and the save run on the captured synchronization context, so the
            // context is only touched from that thread. isSuccess is written inside the callback
            // and relies on Send being synchronous.
            syncContext.Send(
                s =>
                {
                    // The current status picks the expected body: NotSent expects an
                    // acknowledgement, Pending expects a final response. Any other status saves
                    // without changes and still returns true.
                    switch (RosStatus)
                    {
                        case RosStatus.NotSent:
                            {
                                _rosResponse = JsonConvert.DeserializeObject<PsrAcknowledgement>(json);

                                // An acknowledgement only counts if its status is ACKNOWLEDGED and
                                // it carries no validation errors; otherwise the PSR stays NotSent
                                // and the caller gets false, with errors available through
                                // GetValidationErrors.
                                if (string.Equals(((PsrAcknowledgement) _rosResponse).AcknowledgementStatus, "ACKNOWLEDGED", StringComparison.OrdinalIgnoreCase) && (_rosResponse.ValidationErrors == null || _rosResponse.ValidationErrors.Count == 0))
                                {
                                    RosStatus = RosStatus.Pending;
                                    RequestDateTime = dateTimeSent;
                                    AcknowledgementDateTime = Period.Context.GetVirtualCurrentDateTime();
                                    AcknowledgementHeaders = CollectionUtilities.Serialise(headers);
                                    AcknowledgementJson = json;

                                    // Every associated payslip gets the request's send time, which
                                    // GetUndoablePayslips later uses to find each payslip's latest
                                    // sent association.
                                    foreach (var association in PayslipAssociations)
                                    {
                                        association.DateSent = dateTimeSent;
                                    }
                                }
                                else
                                {
                                    isSuccess = false;
                                }

                                break;
                            }
                        case RosStatus.Pending:
                            {
                                _rosResponse = JsonConvert.DeserializeObject<PsrResponse>(json);
                                // COMPLETED and PROCESSED are both treated as final. Any other
                                // status except PENDING leaves the PSR unchanged yet still returns
                                // true.
                                if (string.Equals(((PsrResponse) _rosResponse).Status, "COMPLETED", StringComparison.OrdinalIgnoreCase) || string.Equals(((PsrResponse) _rosResponse).Status, "PROCESSED", StringComparison.OrdinalIgnoreCase))
                                {
                                    RosStatus = RosStatus.Completed;
                                    ResponseDateTime = Period.Context.GetVirtualCurrentDateTime();
                                    ResponseHeaders = CollectionUtilities.Serialise(headers);
                                    ResponseJson = json;
                                    // A missing invalid-payslip list means every payslip is
                                    // accepted. Matching ignores case, so "li1" and "LI1" are the
                                    // same line item.
                                    var invalidLineItemIds = ((PsrResponse) _rosResponse).InvalidPayslips?.Select(e => e.LineItemId).ToList() ?? new List<string>();
                                    foreach (var association in PayslipAssociations)
                                    {
                                        if (invalidLineItemIds.Contains(association.LineItemId, StringComparer.OrdinalIgnoreCase))
                                        {
                                            association.DateRejected = Period.Context.GetVirtualCurrentDateTime();
                                            // A rejection clears any earlier acceptance date so
                                            // the association is never both accepted and rejected.
                                            association.DateAccepted = null;
                                            association.Payslip.PsrStatus = Data.PsrStatus.Rejected;
                                        }
                                        else
                                        {
                                            association.DateAccepted = Period.Context.GetVirtualCurrentDateTime();
                                            association.Payslip.PsrStatus = Data.PsrStatus.Accepted;
                                            association.Payslip.OnPsrAccepted();
                                        }
                                    }

                                    // If the PSR was a delete PSR, we undo the deleted payslips
                                    if (IsDeletion)
                                    {
                                        // The delete request is read back from the stored request
                                        // JSON, so RequestJson must hold a PsrRequest for deletion
                                        // PSRs.
                                        var psrRequest = JsonConvert.DeserializeObject<PsrRequest>(RequestJson);
                                        var lineItemIds = psrRequest.LineItemIdsToDelete?.Select(e => e.Value).ToList();
                                        if (lineItemIds != null && lineItemIds.Count > 0)
                                        {
                                            // This searches every association in the context, not
                                            // just this PSR's, because the deleted line items
                                            // belong to earlier submissions.
                                            foreach (var association in Period.Context.PsrPayslipAssociations.Where(e => lineItemIds.Contains(e.LineItemId)))
                                            {
                                                association.Payslip.PsrStatus = PsrStatus.NotSent;
                                                association.Payslip.OnPsrUndone(true);
                                            }
                                        }
                                    }
                                }
                                else if (string.Equals(((PsrResponse) _rosResponse).Status, "PENDING", StringComparison.OrdinalIgnoreCase))
                                {
                                    RosStatus = RosStatus.Pending;
                                }

                                break;
                            }
                    }

                    // The save runs in every branch, including a failed acknowledgement, so any
                    // partial changes are persisted too.
                    Period.Context.SaveChanges();
                },
                null);

            return isSuccess;
        }

        bool IRosSubmissionSource.IsIgnoreValidationErrors(HttpStatusCode statusCode, List<RosError> validationErrors) => false;
        List<RosError> IRosSubmissionSource.GetValidationErrors() => _rosResponse?.ValidationErrors;

        /// <summary>
        /// Updates whether the <see cref="Period"/> is waiting for a PSR response.
        /// </summary>
        /// <param name="entities">The entities.</param>
        /// <param name="entry"></param>
        public void OnSaving(Entities entities, ObjectStateEntry entry)
        {
            // A PSR detached from its period has no flag to update.
            if (Period == null)
                return;

            // The period only waits while this PSR is Pending; saving any PSR of the period
            // overwrites the flag from that PSR alone.
            Period.IsPsrWaitingForResponse = RosStatus == RosStatus.Pending;
        }

        /// <summary>
        /// For example, period type "Weekly", number 3 and suffix "A" give "BP-Weekly-3-A". A blank
        /// suffix drops both the dash and the suffix.
        /// </summary>
        internal static string GetPayrollRunReference(Period period) => $"BP-{period.Type.Name}-{period.Number}{(!string.IsNullOrWhiteSpace(period.Context.Employer.PayrollRunReferenceSuffix) ? "-" + period.Context.Employer.PayrollRunReferenceSuffix : null)}";

        /// <summary>
        /// Gets the payslips for a period which are undoable.
        /// </summary>
        /// <param name="period">The <see cref="Period"/>.</param>
        /// <returns>The payslips.</returns>
        public static IEnumerable<Payslip> GetUndoablePayslips(Period period)
        {
            var payrollRunReference = GetPayrollRunReference(period);

            // Only closed payslips that are Accepted or CorrectionNotSent are considered.
            foreach (var payslip in period.Payslips.Where(e => !e.IsOpen && (e.PsrStatus == PsrStatus.Accepted || e.PsrStatus == PsrStatus.CorrectionNotSent)))
            {
                // Only the latest sent association decides; older accepted submissions do not make
                // a payslip undoable.
                var latestSentAssociation = payslip.PsrAssociations.Where(e => e.DateSent != null).OrderByDescending(e => e.DateSent).FirstOrDefault();
                // It must be an accepted, non-manual, non-deletion PSR from this period's run
                // reference, compared with exact case.
                if (latestSentAssociation == null || (latestSentAssociation.DateAccepted == null || latestSentAssociation.Psr.IsManual || latestSentAssociation.Psr.IsDeletion || !string.Equals(latestSentAssociation.Psr.PayrollRunReference, payrollRunReference, StringComparison.Ordinal)))
                    continue;

                yield return payslip;
            }
        }

        /// <summary>
        /// Manually marks payslips as already accepted by Revenue.
        /// </summary>
        /// <param name="context">The <see cref="Entities"/>.</param>
        /// <param name="employees">The <see cref="Employee"/>s whose payslip should be marked. These could span over multiple periods.</param>
        public static async Task ManuallyMarkAsAccepted(Entities context, IEnumerable<Employee> employees)
        {
            var employeeIds = employees.Select(e => e.Id).ToList();
            // Periods are only those holding at least one closed, not yet accepted payslip of the
            // given employees, so each period is handled once with its own payslips.
            foreach (var period in context.Periods.Where(e => e.Payslips.Any(f => !f.IsOpen && f.PsrStatus != PsrStatus.Accepted && employeeIds.Contains(f.EmployeeId))))
            {
                await ManuallyMarkAsAccepted(period, context.Payslips.Where(e => e.PeriodId == period.Id && !e.IsOpen && e.PsrStatus != PsrStatus.Accepted && employeeIds.Contains(e.EmployeeId)));
            }
        }

        /// <summary>
        /// Manually marks payslips as already accepted by Revenue.
        /// </summary>
        /// <param name="period">The <see cref="Period"/>.</param>
        /// <param name="payslips">The <see cref="Payslip"/>s.</param>
        public static async Task ManuallyMarkAsAccepted(Period period, IEnumerable<Payslip> payslips)
        {
            // The filter is materialised so later enumerations see the same list after statuses
            // change below.
            payslips = payslips.Where(e => e.PsrStatus != PsrStatus.Accepted).ToList();

            // These Psrs will be deleted if they become empty
            var psrToCheck = new List<Psr>();

            // Remove any unaccepted PsrAssociations for payslips so we can start with a clean list of payslips, remembering
            // the PSRs they belonged to.
            foreach (var payslip in payslips)
            {
                // The ToList copy is needed because DeleteObject removes items from the collection
                // being enumerated. Accepted associations are kept.
                foreach (var association in payslip.PsrAssociations.Where(e => e.DateAccepted == null).ToList())
                {
                    if (!psrToCheck.Contains(association.Psr))
                        psrToCheck.Add(association.Psr);

                    period.Context.DeleteObject(association);
                }

                // A rejected payslip falls back to Accepted only if a real, non-manual PSR
                // accepted it earlier; otherwise it becomes NotSent.
                if (payslip.PsrStatus == PsrStatus.Rejected)
                    payslip.PsrStatus = payslip.PsrAssociations.Any(e => e.DateAccepted != null && !e.Psr.IsManual) ? PsrStatus.Accepted : PsrStatus.NotSent;
            }

            // This runs after all deletions so a PSR shared by several payslips is judged once, on
            // its final contents.
            foreach (var emptyPsr in psrToCheck.Where(e => !e.PayslipAssociations.Any()))
                emptyPsr.Delete();

            // With nothing to mark, only the cleanup above happens.
            if (!payslips.Any())
                return;

            // Create a new manual psr
            var dateTimeNow = period.Context.GetVirtualCurrentDateTime();
            var psr = CreateManualPsr(period);
            // Sent, response and acceptance times are all set to the same current time, so the
            // manual PSR reads as sent and accepted at once.
            await psr.Populate(payslips.ToList());
            psr.RequestDateTime = dateTimeNow;
            psr.ResponseDateTime = dateTimeNow;
            foreach (var psrPayslipAssociation in psr.PayslipAssociations)
            {
                psrPayslipAssociation.DateSent = dateTimeNow;
                psrPayslipAssociation.DateAccepted = dateTimeNow;
                psrPayslipAssociation.Payslip.PsrStatus = PsrStatus.Accepted;
                psrPayslipAssociation.Payslip.OnPsrAccepted();
            }
        }

        /// <summary>
        /// Gets the payslips for a period whose manual marking as accepted by Revenue can be undone.
        /// </summary>
        /// <param name="period">The period.</param>
        /// <returns>The payslips.</returns>
        public static IEnumerable<Payslip> GetUnmarkableAsAcceptedPayslips(Period period)
        {
            var payrollRunReference = GetPayrollRunReference(period);
            // Only payslips accepted through a sent and accepted manual PSR of this period's run
            // reference qualify.
            return period.Payslips.Where(e => e.PsrStatus == PsrStatus.Accepted && e.PsrAssociations.Any(f => f.DateSent != null && f.DateAccepted != null && f.Psr.IsManual && string.Equals(f.Psr.PayrollRunReference, payrollRunReference, StringComparison.Ordinal)));
        }

        /// <summary>
        /// <para>Marks the given payslips as not yet having been accepted by Revenue.</para>
        /// <para>These payslips must be of <see cref="PsrStatus.Accepted"/> in their <strong>PsrStatus</strong> property for this function to consider handling them.</para>
        /// <para>Their associations with manual PSRs are removed. If other <see cref="PsrPayslipAssociation"/>s remain, the payslip is checked for a due correction,
        /// otherwise it is marked as <see cref="PsrStatus.NotSent"/>.</para>
        /// </summary>
        /// <param name="period">The <see cref="Period"/>.</param>
        /// <param name="payslips">The <see cref="Payslip"/>s.</param>
        public static async Task ManuallyUnmarkAsAccepted(Period period, IEnumerable<Payslip> payslips)
        {
            // Materialised so the loop works on a fixed set while statuses change.
            payslips = payslips.Where(e => e.PsrStatus == PsrStatus.Accepted).ToList();

            // These Psrs are deleted if they contain no more payslip associations after we process the payslips. Otherwise
            // they are repopulated using the payslips that remain so that the correct information is stored in the request.
            var psrToCheck = new List<Psr>();

            // Remove the manual PsrAssociations for payslips, remembering the PSRs they belonged to.
            foreach (var payslip in payslips)
            {
                // ToList is needed because associations are deleted during the loop. Only manual
                // associations are removed.
                foreach (var association in payslip.PsrAssociations.ToList())
                {
                    if (association.Psr.IsManual)
                    {
                        if (!psrToCheck.Contains(association.Psr))
                            psrToCheck.Add(association.Psr);

                        period.Context.DeleteObject(association);
                    }
                }

                // Remaining real submissions decide the status through the correction check; with
                // none left the payslip is back to NotSent.
                if (payslip.PsrAssociations.Any())
                    payslip.CheckIfPsrCorrectionIsDue();
                else
                    payslip.PsrStatus = PsrStatus.NotSent;

                payslip.OnPsrUndone(false);
            }

            foreach (var psr in psrToCheck)
            {
                // Shrunk manual PSRs are repopulated so their stored request matches the payslips
                // they still hold.
                if (psr.PayslipAssociations.Any())
                    await psr.Populate(psr.PayslipAssociations.Select(e => e.Payslip).ToList());
                else
                    psr.Delete();
            }
        }
    }
}
