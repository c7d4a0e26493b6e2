/*
 * Groups enums for HMRC gateway submissions and related payroll settings. Most carry DataContract
 * and EdmEnumType so they can be serialized and mapped into the BrightPayModel entity model, with
 * explicit numeric values and Description display text. GatewaySubmissionResult and
 * HmrcPaymentFrequency have neither attribute and take implicit values from 0.
 */
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;

namespace Belvovan.UK.BrightPay.Data
{
	[DataContract, EdmEnumType(NamespaceName = "BrightPayModel", Name = "FpsPayrollIdChange")]
	public enum FpsPayrollIdChange
	{
		[EnumMember, Description("Detect automatically")]
		Auto = 0,

		[EnumMember, Description("Force include 'Change of Payroll ID' indicator on next FPS")]
		Forced = 1
	}

	[DataContract, EdmEnumType(NamespaceName = "BrightPayModel", Name = "GatewayMessageType")]
	public enum GatewayMessageType
	{
		[EnumMember, Description("Submission Request")]
		SubmissionRequest = 0,

		[EnumMember, Description("Submission Acknowledgement")]
		SubmissionAcknowledgement = 1,

		[EnumMember, Description("Submission Poll")]
		SubmissionPoll = 2,

		[EnumMember, Description("Submission Response")]
		SubmissionResponse = 3,

		[EnumMember, Description("Submission Error")]
		SubmissionError = 4,

		[EnumMember, Description("Delete Request")]
		DeleteRequest = 5,

		[EnumMember, Description("Delete Response")]
		DeleteResponse = 6,

		/// <summary>
		/// Values 7 to 10 record how a submission was cancelled: by the user, at application
		/// shutdown, on a connection error or on polling timeout.
		/// </summary>
		[EnumMember, Description("Cancelled by User")]
		Cancelled_User = 7,

		[EnumMember, Description("Cancelled (Application Shutdown)")]
		Cancelled_AppShutdown = 8,

		[EnumMember, Description("Cancelled (Connection Error)")]
		Cancelled_ConnectionError = 9,

		[EnumMember, Description("Cancelled (Polling Timeout)")]
		Cancelled_PollTimeout = 10
	}

	[DataContract, EdmEnumType(NamespaceName = "BrightPayModel", Name = "GatewaySubmissionInvalidity")]
	public enum GatewaySubmissionInvalidity
	{
		/// <summary>
		/// Numbering starts at 1, so Superficial is 2 and None is 3, and default 0 matches no
		/// member.
		/// </summary>
		[EnumMember, Description("Total")]
		Total = 1,

		[EnumMember, Description("Superficial")]
		Superficial,

		[EnumMember, Description("None")]
		None
	}

	public enum GatewaySubmissionResult
	{
		Accepted,
		Rejected,
		Cancelled
	}

	[DataContract, EdmEnumType(NamespaceName = "BrightPayModel", Name = "GatewaySubmissionStatus")]
	public enum GatewaySubmissionStatus
	{
		[EnumMember, Description("Ready to send")]
		ReadyToSend = 0,

		[EnumMember, Description("Sending to HMRC")]
		Sending = 1,

		/// <summary>
		/// ReadyToPoll, ReadyToReject and ReadyToAccept share one display text, as do Rejecting and
		/// Accepting, so the Description cannot tell these states apart.
		/// </summary>
		[EnumMember, Description("No response from HMRC")]
		ReadyToPoll = 2,

		[EnumMember, Description("Waiting for response from HMRC")]
		Polling = 3,

		[EnumMember, Description("No response from HMRC")]
		ReadyToReject = 4,

		[EnumMember, Description("Acknowledging response from HMRC")]
		Rejecting = 5,

		[EnumMember, Description("Rejected by HMRC")]
		Rejected = 6,

		[EnumMember, Description("No response from HMRC")]
		ReadyToAccept = 7,

		[EnumMember, Description("Acknowledging response from HMRC")]
		Accepting = 8,

		[EnumMember, Description("Accepted by HMRC")]
		Accepted = 9,

		[EnumMember, Description("Answered by HMRC")]
		Answered = 10
	}

	[DataContract, EdmEnumType(NamespaceName = "BrightPayModel", Name = "GatewaySubmissionType")]
	public enum GatewaySubmissionType
	{
		/// <summary>
		/// Values are explicit and not contiguous; AdditionalFps is 6 though declared second, so
		/// declaration order gives no numeric order.
		/// </summary>
		[EnumMember, Description("Full Payment Submission")]
		Fps = 2,

		[EnumMember, Description("Additional Full Payment Submission")]
		AdditionalFps = 6,

		[EnumMember, Description("Employer Payment Summary")]
		Eps = 3,

		[EnumMember, Description("NINO Verification Request")]
		Nvr = 4,

		[EnumMember, Description("CIS300 Monthly Return")]
		Cis300 = 10,

		[EnumMember, Description("CIS Verification Request")]
		CisReq = 11,

		[EnumMember, Description("Expenses and Benefits")]
		Exb = 20
	}

	public enum HmrcPaymentFrequency
	{
		Month,
		Quarter
	}

	[DataContract, EdmEnumType(NamespaceName = "BrightPayModel", Name = "HoursWorkedStatus")]
	public enum HoursWorkedStatus
	{
		/// <summary>
		/// Bands run 1 to 5; each description makes the lower bound inclusive and the upper
		/// exclusive, so exactly 24 hours falls in Between24And30Hours.
		/// </summary>
		[EnumMember, Description("Less than 16 hours")]
		LessThan16Hours = 1,

		[EnumMember, Description("16 hours or more, but less than 24 hours")]
		Between16And24Hours = 2,

		[EnumMember, Description("24 hours or more, but less than 30 hours")]
		Between24And30Hours = 3,

		[EnumMember, Description("30 hours or more")]
		MoreThan30Hours = 4,

		[EnumMember, Description("Other")]
		Other = 5
	}
}
