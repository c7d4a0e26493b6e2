namespace Belvovan.BrightPay.Cloud.Wpf
{
    /// <summary>
    /// The steps of SessionOtherSessionInProgressDialog: telling the user another session is open,
    /// asking to be notified when it closes, asked, or the request failed.
    /// </summary>
    public enum SessionOtherSessionInProgressDialogState
    {
        Alert,
        RequestingNotification,
        RequestedNotification,
        Error
    }
}
