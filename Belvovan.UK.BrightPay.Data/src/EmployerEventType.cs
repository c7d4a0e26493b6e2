/*
 * Lists employer calendar event types: reminders, birthdays, leave kinds, filing and form
 * deadlines, and meetings, most with display text from a Description attribute. Values are
 * implicit from 0 in declaration order, so a member added mid-list renumbers all that follow.
 */
using System.ComponentModel;

namespace Belvovan.UK.BrightPay.Data
{
	public enum EmployerEventType
	{
		[Description("Reminder")]
		Reminder,
		[Description("Birthday")]
		Birthday,
		[Description("Annual leave")]
		AnnualLeave,
		[Description("Unpaid leave")]
		UnpaidLeave,
		[Description("Absence")]
		Absence,
		[Description("On strike")]
		OnStrike,
		[Description("Sick leave")]
		SickLeave,
		[Description("Parenting leave")]
		ParentingLeave,
		/// <summary>
		/// The nine user-defined leave members carry no Description attribute.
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
		[Description("Other")]
		Other,
		/// <summary>
		/// From here the members name HMRC forms and submissions; the Description texts are
		/// lower-case or phrase-like in places, e.g. "starter checklist", to fit inside longer
		/// wording.
		/// </summary>
		[Description("P45")]
		P45,
		[Description("P45 and P46")]
		P45P46,
		[Description("P46")]
		P46,
		[Description("P46 (expat)")]
		P46Expat,
		[Description("P50")]
		P50,
		[Description("starter checklist")]
		Starters,
		[Description("leaver's P45")]
		Leavers,
		[Description("P60")]
		P60,
		[Description("P11D")]
		P11D,
		[Description("P32")]
		P32,
		[Description("EPS")]
		Eps,
		[Description("FPS")]
		Fps,
		[Description("CIS return")]
		Cis,
		[Description("Pension")]
		Pension,
		[Description("Auto enrolment")]
		AutoEnrolment,
		[Description("Year end")]
		YearEnd,
		/// <summary>
		/// The last group covers general workplace events such as induction, meetings and pay
		/// dates.
		/// </summary>
		[Description("Induction")]
		Induction,
		[Description("Office")]
		Office,
		[Description("Conference")]
		Conference,
		[Description("Meeting")]
		Meeting,
		[Description("Pay date")]
		Payroll,
		[Description("Handover")]
		Handover,
		[Description("Submission")]
		Submission,
		[Description("Review")]
		Review
	}
}
