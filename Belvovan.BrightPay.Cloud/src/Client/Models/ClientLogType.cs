namespace Belvovan.BrightPay.Cloud.Client.Models
{
    /// <summary>
    /// The kind of a client log entry, sent as ClientLogInput.LogType. 0 is left for an unset value.
    /// </summary>
    public enum ClientLogType : short
    {
        Exception = 1
    }

    /// <summary>
    /// The same log kinds under the name the client's own error logging reads; the numbers must match ClientLogType.
    /// </summary>
    public enum CloudClientResultType : short
    {
        Exception = ClientLogType.Exception
    }
}
