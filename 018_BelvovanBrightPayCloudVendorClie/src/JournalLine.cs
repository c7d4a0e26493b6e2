namespace Belvovan.BrightPay.Cloud.Vendor.Client
{
	/// <summary>
	/// One line of the journal posted to a vendor (PostJournalsRequest.Content). Nothing in the
	/// product builds or reads its members, so it declares none.
	/// </summary>
	public class JournalLine
	{
	}
}
