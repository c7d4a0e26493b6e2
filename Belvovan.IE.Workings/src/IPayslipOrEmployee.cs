/*
 * Settings that payslips and employees share: period type, calculation basis, exclusion and
 * certificate flags, and PAYE and USC credits and cut-off points, each held per period and per
 * year.
 */
namespace Belvovan.IE.Workings
{
	public interface IPayslipOrEmployee
	{
		PeriodType PeriodType { get; }
		CalculationBasis CalculationBasis { get; }
		bool HasPayeExclusionOrder { get; }
		bool HasA1Certificate { get; }
		bool HasPayeMarginalRateRelief { get; }
		decimal PeriodPayeCredit { get; set; }
		decimal AnnualPayeCredit { get; set; }
		decimal PeriodPayeCutOffPoint { get; set; }
		decimal AnnualPayeCutOffPoint { get; set; }
		bool IsExemptFromUsc { get; }
		decimal PeriodUscCutOffPoint1 { get; set; }
		/// <summary>
		/// The second and third USC cut-off points are nullable, unlike the first.
		/// </summary>
		decimal? PeriodUscCutOffPoint2 { get; set; }
		decimal? PeriodUscCutOffPoint3 { get; set; }
		decimal AnnualUscCutOffPoint1 { get; set; }
		decimal? AnnualUscCutOffPoint2 { get; set; }
		decimal? AnnualUscCutOffPoint3 { get; set; }
		bool IsExcludedFromUscConcessionInWeek53 { get; }
		bool IsExemptFromPrsi { get; }
	}
}
