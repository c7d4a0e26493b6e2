/*
 * Event argument types: one carries a processed payroll request with its context. The other
 * carries an exception with its message, error log ID and cloud payroll ID for reporting.
 */
using System;
using Belvovan.BrightPay.Cloud.Client.Models;
using Belvovan.BrightPay.Cloud.Data;

namespace Belvovan.BrightPay.Cloud.Client
{
    public class PayrollRequestProcessedEventArgs : EventArgs
    {
        public ClientPayrollRequestItem Request { get; set; }
        public IContext Context { get; set; }
    }

    public class CloudClientExceptionEventArgs : EventArgs
    {
        public Exception Exception { get; set; }

        public string Message { get; set; }

        public string ErrorLogID { get; set; }

        public string CloudPayrollID { get; set; }
    }
}
