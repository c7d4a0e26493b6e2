/*
 * Runs a single PAD request through the context's employer and turns the outcome into a
 * ProcessPadRequestOutput. Errors are read back from the request after processing. Any exception
 * is reported through the cloud client exception event, attached to the request and returned in
 * the output rather than rethrown.
 */
using System;
using System.Linq;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.BrightPay.Cloud.Client.PadRequests
{
    public class PadRequestProcessor
    {
        public ProcessPadRequestOutput ProcessRequest(ClientPadRequestModel padRequest, IContext context)
        {
            var retVal = new ProcessPadRequestOutput();

            try
            {
                context.Employer.ProcessPadRequest(context, padRequest);

                // Success needs both a request with no errors and no employee with errors; an
                // error at either level falls through to Failed.
                if (padRequest.Errors.Count == 0)
                {
                    if (!padRequest.Employees.Where(e => e.Errors.Any()).Any())
                    {
                        retVal.Result = CloudResult.Success;
                        return retVal;
                    }
                }

                retVal.Result = CloudResult.Failed;
                retVal.Message = "PAD request failed.";
            }
            catch (Exception ex)
            {
                HandleException(ex, "Error processing PAD request for payroll {0}", context.Employer.Name);
                // The error is also attached to the request, so the request itself shows the
                // failure as well as the returned output.
                padRequest.AddError("An error occurred processing this request.", ex);
                retVal.ClientException = ex;
                retVal.Result = CloudResult.Failed;
            }

            return retVal;
        }

        private void HandleException(Exception ex, string _sMessage, params object[] values)
        {
            try
            {
                // Exceptions are swallowed here so that reporting an error
                // never causes the application to fail.
                var message = _sMessage;
                try
                {
                    // With value "X", "Error processing PAD request for payroll {0}" becomes
                    // "...payroll X". If formatting throws, the unformatted template is reported
                    // instead.
                    if (values != null)
                    {
                        message = string.Format(_sMessage, values);
                    }
                }
                catch
                {
                }

                CloudService.RaiseCloudClientExceptionEvent(this, ex, message, null);
            }
            catch
            {
            }
        }
    }
}
