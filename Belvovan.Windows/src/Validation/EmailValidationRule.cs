namespace Belvovan.Windows.Validation
{
    /// <summary>
    /// Checks that the supplied email address is in a valid format.
    /// </summary>
    public sealed class EmailValidationRule : RegexValidationRule
    {
        /// <summary>
        /// Constructor. sets default validation message and regular expression pattern to be used for validation.
        /// </summary>
        public EmailValidationRule()
        {
            this.Message = "An invalid email address has been entered.";
            // The pattern has no anchors of its own because RegexValidationRule wraps it in ^(?: …
            // )$ before matching.
            this.Pattern = "[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?\\.)+[A-Za-z0-9](?:[A-Za-z0-9-]*[A-Za-z0-9])?";
        }
    }
}
