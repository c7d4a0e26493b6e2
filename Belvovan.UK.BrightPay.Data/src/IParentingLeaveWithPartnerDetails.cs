/*
 * A parenting leave entity that also exposes the partner's names and National Insurance number.
 */
namespace Belvovan.UK.BrightPay.Data
{
	public interface IParentingLeaveWithPartnerDetails : IEntity, IParentingLeave
	{
		string PartnerName { get; }
		string PartnerMiddleName { get; }
		string PartnerSurname { get; }
		string PartnerNationalInsuranceNumber { get; }
	}
}
