/*
 * An entity that belongs to an AeAccount, settable through Account.
 */
namespace Belvovan.UK.BrightPay.Data
{
	public interface IAeAccountItem : IEntity
	{
		AeAccount Account { get; set; }
	}
}
