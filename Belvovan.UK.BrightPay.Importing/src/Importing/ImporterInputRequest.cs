namespace Belvovan.UK.BrightPay.Data.Importing
{
    /// <summary>
    /// What an importer asks the host's file chooser for.
    /// </summary>
    public class ImporterInputRequest
    {
        public string Instructions { get; set; }
        public string WindowsFileSelectionFilter { get; set; }
        public bool IsMultipleFilesAccepted { get; set; }
    }
}
