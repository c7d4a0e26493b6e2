namespace Belvovan.Windows.Validation
{
    /// <summary>
    /// Checks a value against the format for a UK postcode.
    /// </summary>
    public sealed class UkPostCodeValidationRule : RegexValidationRule
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public UkPostCodeValidationRule()
        {
            this.Message = "An invalid UK postcode has been entered.";
            // Only upper-case letters match and at most one space is allowed before the inward
            // part, so "SW1A 1AA" and "SW1A1AA" pass and "sw1a 1aa" fails.
            this.Pattern = "[A-Z]{1,2}[0-9R][0-9A-Z]? ?[0-9][A-Z]{2}";
        }
    }
}
