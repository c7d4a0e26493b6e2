/*
 * Declares two enumerations: the possible results of starting a payroll edit session, and the
 * states such a session can be in.
 */
using System.Data.SQLite;
using System.Runtime.CompilerServices;

namespace Belvovan.BrightPay.Cloud.Client.TpmConnector
{
    public enum vbPayrollEditSessionResultEnum { Success, NoNetworkConnection, LocalPayrollVersionOutOfDate, PayrollEditSessionInProgress, PayrollEditSessionClosed, Failure }
    public enum PayrollEditSessionStateEnum { Valid, Offline, SessionForciblyClosed }
}
