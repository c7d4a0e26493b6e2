using Belvovan.Utilities.Documents;

namespace Belvovan.IE.BrightPay.Data
{
    /// <summary>
    /// Someone a document can be e-mailed to (an employee): the option offered for them, or null
    /// when they have neither an e-mail address nor a document password.
    /// </summary>
    public interface IEmailRecipient
    {
        RecipientOption GetRecipientOption(bool isSelected = false);
    }
}
