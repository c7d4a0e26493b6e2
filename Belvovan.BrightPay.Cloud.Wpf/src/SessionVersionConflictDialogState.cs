namespace Belvovan.BrightPay.Cloud.Wpf
{
    /// <summary>
    /// The steps of SessionVersionConflictDialog: asking which version to keep, downloading the
    /// cloud's version, downloaded, or the download failed.
    /// </summary>
    public enum SessionVersionConflictDialogState
    {
        Confirm,
        Downloading,
        Downloaded,
        Error
    }
}
