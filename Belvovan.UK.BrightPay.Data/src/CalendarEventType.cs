/*
 * Lists the kinds of calendar event, most mapped to display text by a Description attribute;
 * values are implicit from 0 in declaration order, so inserting a member shifts every later value.
 */
using System.ComponentModel;

namespace Belvovan.UK.BrightPay.Data
{
	public enum CalendarEventType
	{
		[Description("Annual leave")]
		AnnualLeave,
		[Description("Unpaid leave")]
		UnpaidLeave,
		[Description("Absent")]
		Absence,
		[Description("On strike")]
		Strike,
		[Description("Sick leave")]
		SickLeave,
		[Description("Maternity leave")]
		MaternityLeave,
		[Description("Paternity leave")]
		PaternityLeave,
		[Description("Adoption leave")]
		AdoptionLeave,
		[Description("Shared parental leave")]
		SharedParentalLeave,
		[Description("Parental bereavement leave")]
		ParentalBereavementLeave,
		[Description("Neonatal care leave")]
		NeonatalCareLeave,
		/// <summary>
		/// The nine user-defined leave members have no Description attribute.
		/// </summary>
		UserDefinedLeave1,
		UserDefinedLeave2,
		UserDefinedLeave3,
		UserDefinedLeave4,
		UserDefinedLeave5,
		UserDefinedLeave6,
		UserDefinedLeave7,
		UserDefinedLeave8,
		UserDefinedLeave9,
		[Description("Review")]
		Review
	}
}
