/*
 * Describes an entity that carries the inputs for National Insurance, together with its chosen
 * table.
 */
namespace Belvovan.UK.BrightPay.Data
{
	public interface IEntityWithNationalInsuranceTable : IEntityWithId
	{
		bool IsFemale { get; }

		int NationalInsuranceAge { get; set; }
		int NationalInsuranceContractedOutPensionScheme { get; set; }
		bool IsInAnotherJob { get; set; }
		bool IsEntitledToReducedRateNICs { get; set; }
		bool IsExemptFromNICs { get; set; }

		/// <summary>
		/// The table is held twice, as a key Id and as the related object.
		/// </summary>
		int NationalInsuranceTableId { get; set; }
		NationalInsuranceTable NationalInsuranceTable { get; set; }
	}
}
