/*
 * An email recipient with name, address and document password, which can build a RecipientOption,
 * unselected by default.
 */
using Belvovan.Utilities.Documents;

namespace Belvovan.UK.BrightPay.Data
{
	public interface IEmailRecipient
	{
		string Name { get; }
		string EmailAddress { get; }
		string DocumentPassword { get; }

		RecipientOption GetRecipientOption(bool isSelected = false);
	}
}
