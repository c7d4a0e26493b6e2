namespace Belvovan.BrightPay.Cloud.Client.Async
{
    /// <summary>
    /// Implemented by the application that owns the shared cloud client
    /// </summary>
    public interface IApplicationWithCloudClient
    {
        CloudClient CloudClient { get; }

        string CloudDialogTitle { get; }

        /// <summary>
        /// Replaces the employer file with the backup downloaded to <paramref name="backupPath"/>
        /// </summary>
        void CloudRestoreBackup(string cloudId, string employerFileName, string backupPath);

        void SynchroniseFile(string path);
    }
}
