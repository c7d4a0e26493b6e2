namespace Belvovan.UK.BrightPay.Data.Importing
{
    /// <summary>
    /// A progress report passed to the host: the percentage done and the text to show; a null text
    /// leaves the host's current text unchanged.
    /// </summary>
    public class ImporterProgress
    {
        public int Value { get; set; }
        public string Message { get; set; }
        public string AdditionalInformation { get; set; }
    }
}
