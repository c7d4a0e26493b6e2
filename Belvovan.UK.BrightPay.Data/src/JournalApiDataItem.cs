namespace Belvovan.UK.BrightPay.Data
{
    /// <summary>
    /// An item an accounting service lists for the journal settings (a company, a project): its
    /// identifier, the key it is chosen by, the text shown for it and any value it carries.
    /// </summary>
    public class JournalApiDataItem
    {
        public int? ID { get; set; }

        public string Key { get; set; }

        public string Description { get; set; }

        public decimal? Value { get; set; }
    }
}
