/*
 * The read-only payslip data needed for an assessment: period type and dates, employee pensionable
 * pay, and the AE status, worker category and optional assessment and deferral dates.
 */
using System;
using Belvovan.UK.Workings;

namespace Belvovan.UK.BrightPay.Data
{
	public interface IAssessmentPayslip
	{
		PeriodType PeriodType { get; }
		DateTime PeriodStartDate { get; }
		DateTime PeriodEndDate { get; }
		decimal EmployeePensionablePay { get; }

		AeStatus AeStatus { get; }
		AeWorkerCategory AeWorkerCategory { get; }
		DateTime? AeAssessmentDate { get; }
		DateTime? AeDeferralDate { get; }
	}
}
