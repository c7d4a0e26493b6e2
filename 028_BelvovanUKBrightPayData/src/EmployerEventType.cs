using System.ComponentModel;

namespace Belvovan.UK.BrightPay.Data
{
	/// <summary>
	/// Implicit values, so reordering changes the stored or compared numbers; only the named kinds
	/// carry a Description text.
	/// </summary>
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
		Other
	}
}
