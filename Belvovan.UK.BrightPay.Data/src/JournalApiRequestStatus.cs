/*
 * Lists the states of a journal API request, each with a fixed integer value.
 */
namespace Belvovan.UK.BrightPay.Data
{
	#region Using Directives

	
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;

	#endregion
	
	public enum JournalApiRequestStatus
	{
		/// <summary>
		/// Zero is the enum default, so an unassigned status reads as Idle.
		/// </summary>
		Idle = 0,
		Sending = 1,
		Failure = 2,
		Unauthorised = 3,
		Rejected = 5,
		Accepted = 6
	}
}
