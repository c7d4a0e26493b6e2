namespace Belvovan.UK.BrightPay.Data.Importing
{
    /// <summary>
    /// One choice offered to the user (e.g. a company in a multi-company source): the key the
    /// importer reads back and the text shown.
    /// </summary>
    public class ImporterOption
    {
        public object Key { get; set; }
        public string Value { get; set; }

        public ImporterOption(object key, string value)
        {
            Key = key;
            Value = value;
        }
    }
}
