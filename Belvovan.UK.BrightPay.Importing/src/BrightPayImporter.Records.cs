using System;
using Belvovan.UK.BrightPay.Data;

namespace Belvovan.UK.BrightPay.Importing
{
	public partial class BrightPayImporter
	{
		/// <summary>
		/// The payslip an employee's repeatable items are taken from, with the payslip-level
		/// settings carried over to the new year.
		/// </summary>
		private class PayslipRecord
		{
			public long Id { get; }

			public DateTime PeriodEndDate { get; }

			public bool IsZeroPayTaxRefundWithheld { get; set; }

			public bool IsUsingAlternateSickPayScheme { get; set; }

			public AeStatus? AeStatus { get; set; }

			public AeWorkerCategory? AeWorkerCategory { get; set; }

			public long? AeEnrolmentId { get; set; }

			public PayslipRecord(long id, DateTime periodEndDate)
			{
				this.Id = id;
				this.PeriodEndDate = periodEndDate;
			}
		}

		/// <summary>
		/// The payslip a subcontractor's repeatable items are taken from.
		/// </summary>
		private class SubcontractorPayslipRecord
		{
			public long Id { get; }

			public DateTime PeriodEndDate { get; }

			public bool IsCostOfMaterialsAddedToBasicPay { get; set; }

			public bool IsVatAddedToBasicPay { get; set; }

			public SubcontractorPayslipRecord(long id, DateTime periodEndDate)
			{
				this.Id = id;
				this.PeriodEndDate = periodEndDate;
			}
		}
	}
}
